/*
 * Edits the cell formats of a TableFormat in a dialog. The combo box chooses which region's format
 * the controls show: whole table, header, even or odd rows, even or odd columns, or first column.
 * UpdateFromCurrentSetting copies that format into the controls. Changed copies the controls back
 * into it and redraws the preview. The dontUpdate flag keeps handlers from writing back while code
 * sets check boxes, and the group toggles (whole, vertical, horizontal) cascade to the individual
 * side boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DALVEREX.DORROTRA.Report3
{
  public partial class TableFormatForm : Form
  {
    public TableFormat Current = new TableFormat();
    /// <summary>
    /// True while code, not the user, is setting controls, so handlers skip calling Changed.
    /// </summary>
    bool dontUpdate = false;
    List<PictureBox> allPreviews = new List<PictureBox>();

    /// <summary>
    /// InitializeComponent must run first; the Load handler later reads Current to fill the
    /// controls.
    /// </summary>
    public TableFormatForm(TableFormat cur)
    {
      InitializeComponent();

      Current = cur;
    }
    /// <summary>
    /// Raises CheckedChanged with dontUpdate set, so group handlers return at once and
    /// B_CheckedChanged resyncs the groups without calling Changed. The flag is cleared to false
    /// afterwards.
    /// </summary>
    void SetChecked(CheckBox cb, bool value)
    {
      dontUpdate = true;
      cb.Checked = value;
      dontUpdate = false;
    }
    /// <summary>
    /// Cascades to all eight border boxes, then writes them into the selected cell once.
    /// </summary>
    void BWhole_CheckedChanged(object sender, EventArgs e)
    {
      if (dontUpdate) return;

      if (BWhole.Checked)
      {
        SetChecked(BVert, true);
        SetChecked(BHor, true);
        SetChecked(BLeft, true);
        SetChecked(BRight, true);
        SetChecked(BBot, true);
        SetChecked(BTop, true);
        SetChecked(BInnerH, true);
        SetChecked(BInnerV, true);
      }
      else
      {
        SetChecked(BVert, false);
        SetChecked(BHor, false);
        SetChecked(BLeft, false);
        SetChecked(BRight, false);
        SetChecked(BBot, false);
        SetChecked(BTop, false);
        SetChecked(BInnerH, false);
        SetChecked(BInnerV, false);
      }

      Changed();
    }

    /// <summary>
    /// Clears every border box, itself included; its own handler re-enters with the flag set and
    /// returns, so the box acts as a one-shot "no borders" button.
    /// </summary>
    void BCenter_CheckedChanged(object sender, EventArgs e)
    {
      if (dontUpdate) return;

      if (BCenter.Checked)
      {
        SetChecked(BWhole, false);
        SetChecked(BCenter, false);
        SetChecked(BVert, false);
        SetChecked(BHor, false);
        SetChecked(BLeft, false);
        SetChecked(BRight, false);
        SetChecked(BBot, false);
        SetChecked(BTop, false);
        SetChecked(BInnerH, false);
        SetChecked(BInnerV, false);
      }

      Changed();
    }
    /// <summary>
    /// Toggles the four outer sides together, then resyncs Whole and Horizontal from the sides.
    /// </summary>
    void BVert_CheckedChanged(object sender, EventArgs e)
    {
      if (dontUpdate) return;

      if (BVert.Checked)
      {
        SetChecked(BLeft, true);
        SetChecked(BRight, true);
        SetChecked(BBot, true);
        SetChecked(BTop, true);
      }
      else
      {
        SetChecked(BLeft, false);
        SetChecked(BRight, false);
        SetChecked(BBot, false);
        SetChecked(BTop, false);
      }

      CheckWholeAndStuff();
      Changed();
    }
    /// <summary>
    /// Example: if Left, Right, Top and Bot are checked but InnerH is not, BVert ends checked and
    /// BWhole and BHor end unchecked.
    /// </summary>
    void CheckWholeAndStuff()
    {
      bool allSet = BLeft.Checked && BRight.Checked && BBot.Checked && BTop.Checked && BInnerH.Checked && BInnerV.Checked;
      bool vertsSet = BLeft.Checked && BRight.Checked && BBot.Checked && BTop.Checked;
      bool horzSet = BInnerH.Checked && BInnerV.Checked;

      SetChecked(BWhole, allSet);
      SetChecked(BVert, vertsSet);
      SetChecked(BHor, horzSet);
    }
    void BHor_CheckedChanged(object sender, EventArgs e)
    {
      if (dontUpdate) return;

      if (BHor.Checked)
      {
        SetChecked(BInnerH, true);
        SetChecked(BInnerV, true);
      }
      else
      {
        SetChecked(BInnerH, false);
        SetChecked(BInnerV, false);
      }

      CheckWholeAndStuff();
      Changed();
    }
    /// <summary>
    /// Runs on programmatic changes too; wasChanged records whether this was one, so only a user
    /// click writes back to the cell.
    /// </summary>
    void B_CheckedChanged(object sender, EventArgs e)
    {
      bool wasChanged = dontUpdate;

      CheckWholeAndStuff();

      if (!wasChanged) Changed();
    }

    /// <summary>
    /// A colour button's BackColor is itself the stored colour; the cell is updated only when a
    /// colour is confirmed.
    /// </summary>
    void PickColor(object a, MouseEventArgs b)
    {
      Button clicked = a as Button;
      var clr = clicked.BackColor;

      if (ColorForm.SelectColor(ref clr))
      {
        clicked.BackColor = clr;

        Changed();
      }
    }
    /// <summary>
    /// Setting SelectedIndex raises SelectedIndexChanged, which already loads the controls; the
    /// default colours are then overwritten from the cell.
    /// </summary>
    void TableFormatForm_Load(object sender, EventArgs e)
    {
      CBType.SelectedIndex = 0;
      BBack.BackColor = Color.White;
      BBorder.BackColor = Color.Black;
      BText.BackColor = Color.Black;
      UpdateFromCurrentSetting();

      TBName.Text = Current.Name;
    }
    void NumThickness_ValueChanged(object sender, EventArgs e)
    {
      if (!dontUpdate) Changed();
    }
    /// <summary>
    /// Index 0, or any index not listed below such as -1, falls back to the whole-table format.
    /// </summary>
    TableCellFormat TriggerToCell()
    {
      TableCellFormat cell = Current.Table;
      var trigger = CBType.SelectedIndex;

      if (trigger == 1)
        cell = Current.Header;
      else if (trigger == 2)
        cell = Current.EvenRows;
      else if (trigger == 3)
        cell = Current.OddRows;
      else if (trigger == 4)
        cell = Current.EvenColumns;
      else if (trigger == 5)
        cell = Current.OddColumns;
      else if (trigger == 6)
        cell = Current.FirstColumn;

      return cell;
    }
    void UpdateFromCurrentSetting()
    {
      dontUpdate = true;

      var curCell = TriggerToCell();

      BBack.BackColor = curCell.BackColor;
      BBorder.BackColor = curCell.BorderColor;
      BText.BackColor = curCell.TextColor;
      // NumericUpDown rejects values outside its range, so BorderWidth must lie between 0 and 6
      // here.
      NumThickness.Value = (decimal)curCell.BorderWidth;
      SetChecked(BLeft, curCell.BLeft);
      SetChecked(BRight, curCell.BRight);
      SetChecked(BTop, curCell.BTop);
      SetChecked(BBot, curCell.BBot);
      SetChecked(BInnerH, curCell.BInnerH);
      SetChecked(BInnerV, curCell.BInnerV);

      CheckWholeAndStuff();
      RefreshPreviews();

      dontUpdate = false;
    }
    /// <summary>
    /// Copies every control into the selected cell, whichever control changed.
    /// </summary>
    void Changed()
    {
      var curCell = TriggerToCell();

      curCell.BackColor = BBack.BackColor;
      curCell.BorderColor = BBorder.BackColor;
      curCell.TextColor = BText.BackColor;
      curCell.BorderWidth = (float)NumThickness.Value;
      curCell.BLeft = BLeft.Checked;
      curCell.BRight = BRight.Checked;
      curCell.BBot = BBot.Checked;
      curCell.BTop = BTop.Checked;
      curCell.BInnerH = BInnerH.Checked;
      curCell.BInnerV = BInnerV.Checked;

      RefreshPreviews();
    }

    /// <summary>
    /// Draws into a fresh bitmap the size of the picture box, cleared to its back colour, then
    /// renders the whole format, not only the selected region.
    /// </summary>
    void RefreshPreviews()
    {
      PreviewImage.Image = new Bitmap(PreviewImage.Width, PreviewImage.Height);
      var width = PreviewImage.Width;
      var height = PreviewImage.Height;

      using (var graph = Graphics.FromImage(PreviewImage.Image))
      {
        graph.Clear(PreviewImage.BackColor);

        Current.PreviewDraw(graph, width, height);
      }
      PreviewImage.Invalidate();
    }

    void BUpdate_Click(object sender, EventArgs e)
    {
      UpdateFromCurrentSetting();
    }

    /// <summary>
    /// Reloads the saved text, so the preview shows the round-tripped result and later edits go to
    /// the reloaded object.
    /// </summary>
    void BGetCode_Click(object sender, EventArgs e)
    {
      var format = Current.Save();

      MessageBox.Show(format);
      Clipboard.SetText(format);

      Current = TableFormat.Load(format);
      RefreshPreviews();
    }

    /// <summary>
    /// The name is copied only on OK; DialogResult.OK then closes the dialog.
    /// </summary>
    void BOK_Click(object sender, EventArgs e)
    {
      Current.Name = TBName.Text;
    }
  }
}
