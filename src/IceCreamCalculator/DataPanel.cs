/*
 * A self-painted tile that shows one recipe figure: the caption on top, the value in bold below
 * it, and the compared recipe's value at the bottom when one is set. Its background comes from the
 * range check of a DataItem built from the panel's own fields: red when outside, green when
 * inside, and pale yellow when no limit is enabled. The panel converts to and from DataItem for
 * storage, can copy itself, widens to fit its text on Refresh, and can evaluate a formula over the
 * recipe data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a data panel of the main window: one figure of the recipe (its caption, value and the compared recipe's value),
  // green when it lies in the wished range, red outside it; the value may come from a formula over the recipe's data names
  public class DataPanel : UserControl
  {
    public int Pos;
    public string DataName = "";
    public string Caption = "";
    public double MinValue;
    public double MaxValue = 100;
    public bool EnableMin;
    public bool EnableMax;
    public bool IsTemp;
    public string DataValue = "";
    public double Val;
    public bool UseFormula;
    public string Formula = "";
    public string CompareValue = "-";

    static readonly Font captionFont = new Font(baa.bgt.Do(), 8.25f);
    static readonly Font valueFont = new Font(baa.bgt.Do(), 12f, FontStyle.Bold);

    public DataPanel()
    {
      SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
      Size = new Size(100, 60);
      Margin = new Padding(0);
      Left = -1;
      Top = -1;
    }

    public DataPanel(string dataName, string caption, int pos)
      : this()
    {
      DataName = dataName;
      Caption = caption;
      Pos = pos;
      // Width depends on Caption, so it is set only after Caption is assigned; DataValue is still
      // empty at this point.
      Width = CalcWidth;
    }

    public DataPanel(DataPanel d)
      : this(d.DataName, d.Caption, d.Pos)
    {
      MinValue = d.MinValue;
      MaxValue = d.MaxValue;
      EnableMin = d.EnableMin;
      EnableMax = d.EnableMax;
      IsTemp = d.IsTemp;
      UseFormula = d.UseFormula;
      Formula = d.Formula;
      Left = d.Left;
      Top = d.Top;
    }

    public DataPanel(DataItem d)
      : this(d.DataName, d.Caption, d.Pos)
    {
      MinValue = d.Min;
      MaxValue = d.Max;
      EnableMin = d.UseMin;
      EnableMax = d.UseMax;
      IsTemp = d.IsTemperature;
      Left = d.Left;
      Top = d.Top;
    }

    public DataItem AsDataItem()
    {
      // Scale 1, Feedback off and LimitErr on are fixed here. The formula fields, value and
      // compare value are not carried, so they do not survive a round trip through DataItem.
      return new DataItem(DataName, Caption, MinValue, MaxValue, EnableMin, EnableMax, 1, IsTemp, false, true) { Pos = Pos, Left = Left, Top = Top };
    }

    // the width the caption and the value need
    public int CalcWidth
    {
      get
      {
        int w = Math.Max(TextRenderer.MeasureText(Caption, captionFont).Width, TextRenderer.MeasureText(DataValue, valueFont).Width);
        // At least 100 px wide, with 8 px to spare on each side; for example, text 150 px wide
        // gives 166.
        return Math.Max(100, w + 16);
      }
    }

    public override void Refresh()
    {
      // Resizes before repainting so that a changed DataValue or Caption fits.
      Width = CalcWidth;
      base.Refresh();
    }

    public void SetTooltip(ToolTip toolTip, string text)
    {
      toolTip.SetToolTip(this, text);
    }

    // the formula's value over the recipe's data (data names stand for their values)
    public bool UpdateFormula(List<RecipeData> data, out double val)
    {
      Dictionary<string, double> vars = new Dictionary<string, double>();
      // A later entry with the same name overwrites an earlier one.
      foreach (RecipeData d in data) vars[d.Name] = d.V;
      IceCreamCalculator.Formula f = new IceCreamCalculator.Formula(DataName, Formula, 2, "", "");
      // Both out values of Eval are discarded. The result is read from f.val even when Eval
      // returns false, so only the return value tells whether val means anything.
      bool ok = f.Eval(vars, out _, out _);
      val = f.val;
      return ok;
    }

    public bool evalFormula(List<RecipeData> data, out double val) => UpdateFormula(data, out val);

    // right click (menu) and drag start
    internal void HookMouseDown(MouseEventHandler h) => MouseDown += h;

    // edit on double click
    internal void HookDoubleClick(EventHandler h) => DoubleClick += h;

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;
      // Checks the numeric Val, rounded to 2 decimals, and not the displayed DataValue text;
      // CheckRange converts temperature limits.
      int range = AsDataItem().CheckRange(Val, 2);
      Color back = range < 0 ? Color.FromArgb(255, 100, 100) : range > 0 ? Color.FromArgb(90, 240, 100) : Color.FromArgb(255, 255, 230);
      using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, ClientRectangle);
      g.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
      TextFormatFlags center = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
      TextRenderer.DrawText(g, Caption, captionFont, new Rectangle(0, 2, Width, captionFont.Height + 2), Color.Black, center);
      TextRenderer.DrawText(g, DataValue, valueFont, new Rectangle(0, captionFont.Height + 4, Width, valueFont.Height + 4), Color.Black, center);
      // Both "-" and an empty string mean there is no compared recipe, so the bottom line stays
      // blank.
      if (CompareValue != "-" && CompareValue != "")
        TextRenderer.DrawText(g, CompareValue, captionFont, new Rectangle(0, Height - captionFont.Height - 4, Width, captionFont.Height + 2), Color.DimGray, center);
    }
  }
}
