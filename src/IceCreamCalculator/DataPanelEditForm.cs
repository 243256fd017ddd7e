/*
 * A dialog that edits one figure, either a chart's DataItem or a DataPanel. Exactly one of the two
 * is passed in, and that choice decides the title, whether the formula fields or the scale and
 * temperature fields are shown, and which object OkButton_Click writes back to. The Apply
 * overloads compute the recipe first, pass its data by name for the value preview, and supply a
 * picker for choosing the data name. Nothing is written when the dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // edits a chart's data item or a data panel: the figure shown, its caption and wished range (a bar's scale, a panel's formula)
  public class DataPanelEditForm : Form
  {
    readonly DataItem item;
    readonly DataPanel panel;
    readonly Dictionary<string, RecipeData> data;
    readonly Func<List<string>> select;
    readonly TextBox dataBox = new TextBox { ReadOnly = true };
    readonly TextBox captionBox = new TextBox();
    readonly Label valueLabel = new Label { AutoSize = true };
    readonly CheckBox minCheck = new CheckBox { Text = "Min", AutoSize = true };
    readonly TextBox minBox = new TextBox();
    readonly CheckBox maxCheck = new CheckBox { Text = "Max", AutoSize = true };
    readonly TextBox maxBox = new TextBox();
    readonly CheckBox tempCheck = new CheckBox { Text = "Temperature", AutoSize = true };
    readonly TextBox scaleBox = new TextBox();
    readonly CheckBox formulaCheck = new CheckBox { Text = "Formula", AutoSize = true };
    readonly TextBox formulaBox = new TextBox();

    DataPanelEditForm(DataItem item, DataPanel panel, Dictionary<string, RecipeData> data, Func<List<string>> select)
    {
      this.item = item;
      this.panel = panel;
      this.data = data;
      this.select = select;
      Text = panel != null ? "Data panel" : "Chart data";
      ClientSize = new Size(420, 250);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
      Button selectButton = new Button { Text = "..." };
      selectButton.Click += SelectButton_Click;
      Add("Data", 12, dataBox, 260);
      selectButton.SetBounds(382, 11, 26, 22);
      Add("Caption", 42, captionBox, 290);
      Add("Value", 72, valueLabel, 290);
      minCheck.Location = new Point(12, 102);
      minBox.SetBounds(118, 100, 100, 20);
      maxCheck.Location = new Point(12, 132);
      maxBox.SetBounds(118, 130, 100, 20);
      tempCheck.Location = new Point(240, 102);
      Controls.AddRange(new Control[] { selectButton, minCheck, minBox, maxCheck, maxBox });
      // A panel gets the formula fields, and a chart item gets Scale and the Temperature box. For
      // a panel, tempCheck is never placed on the form and is set only from the chosen data.
      if (panel != null)
      {
        formulaCheck.Location = new Point(12, 162);
        formulaBox.SetBounds(118, 160, 290, 20);
        Controls.AddRange(new Control[] { formulaCheck, formulaBox });
      }
      else
      {
        Add("Scale", 162, scaleBox, 100);
        Controls.Add(tempCheck);
      }
      minBox.Validating += Number_Validating;
      maxBox.Validating += Number_Validating;
      scaleBox.Validating += Number_Validating;
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      ok.SetBounds(252, 212, 75, 26);
      ok.Click += OkButton_Click;
      // With CausesValidation off, Cancel can close the dialog even while a number box holds
      // invalid text.
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, CausesValidation = false };
      cancel.SetBounds(333, 212, 75, 26);
      Controls.AddRange(new Control[] { ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
      Translator.TranslateControl(this);

      if (panel != null)
      {
        Fill(panel.DataName, panel.Caption, panel.MinValue, panel.MaxValue, panel.EnableMin, panel.EnableMax, panel.IsTemp);
        formulaCheck.Checked = panel.UseFormula;
        formulaBox.Text = panel.Formula;
      }
      else
      {
        Fill(item.DataName, item.Caption, item.Min, item.Max, item.UseMin, item.UseMax, item.IsTemperature);
        scaleBox.Text = item.Scale.ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
      }
    }

    void Add(string caption, int y, Control c, int width)
    {
      Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(12, y + 3) });
      c.SetBounds(118, y, width, 20);
      Controls.Add(c);
    }

    // range limits are kept in °C and shown in the chosen unit
    void Fill(string dataName, string caption, double min, double max, bool useMin, bool useMax, bool temp)
    {
      dataBox.Text = dataName;
      captionBox.Text = caption;
      minCheck.Checked = useMin;
      maxCheck.Checked = useMax;
      tempCheck.Checked = temp;
      // Limits are stored in °C. When temp is set they are shown through CtoF, the inverse of what
      // Limit applies on OK.
      minBox.Text = (temp ? ICEAPI.CtoF(min) : min).ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
      maxBox.Text = (temp ? ICEAPI.CtoF(max) : max).ToString(ICEAPI.OutFormat(), CultureInfo.InvariantCulture);
      ShowValue();
    }

    void ShowValue()
    {
      // Looks up the current name in the computed recipe data; an unknown name shows "-".
      valueLabel.Text = data.TryGetValue(dataBox.Text, out RecipeData d) ? d.Value1 : "-";
    }

    double Limit(TextBox box)
    {
      double v = ICEAPI.GetWeight(box.Text);
      // The text is parsed with GetWeight and then passed through FtoC if Temperature is ticked
      // when OK is pressed. Toggling the box therefore reinterprets the numbers shown rather than
      // converting them.
      return tempCheck.Checked ? ICEAPI.FtoC(v) : v;
    }

    void SelectButton_Click(object sender, EventArgs e)
    {
      List<string> l = select();
      // An empty selection leaves everything unchanged, and only the first selected name is used.
      if (l.Count <= 0) return;
      // The caption is replaced only while it is empty or still equals the translated old data
      // name, so a caption the user typed survives a new selection.
      if (captionBox.Text == "" || captionBox.Text == Translator.GetString(dataBox.Text)) captionBox.Text = Translator.GetString(l[0]);
      dataBox.Text = l[0];
      // Only panels take the temperature flag from the chosen data.
      if (panel != null && data.TryGetValue(l[0], out RecipeData d)) tempCheck.Checked = d.istemp;
      ShowValue();
    }

    void Number_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ICEAPI.ValidateDoubleString(sender, e, null, null);
    }

    void OkButton_Click(object sender, EventArgs e)
    {
      if (panel != null)
      {
        panel.DataName = dataBox.Text;
        panel.Caption = captionBox.Text;
        panel.EnableMin = minCheck.Checked;
        panel.EnableMax = maxCheck.Checked;
        panel.IsTemp = tempCheck.Checked;
        panel.MinValue = Limit(minBox);
        panel.MaxValue = Limit(maxBox);
        panel.UseFormula = formulaCheck.Checked;
        panel.Formula = formulaBox.Text;
        // The panel branch leaves item untouched, and scale is written only for chart items.
        return;
      }
      item.DataName = dataBox.Text;
      item.Caption = captionBox.Text;
      item.UseMin = minCheck.Checked;
      item.UseMax = maxCheck.Checked;
      item.IsTemperature = tempCheck.Checked;
      item.Min = Limit(minBox);
      item.Max = Limit(maxBox);
      item.Scale = ICEAPI.GetWeight(scaleBox.Text);
    }

    static bool Show(DataPanelEditForm f)
    {
      // Disposes the form after the modal run and returns true only on OK, once OkButton_Click has
      // written the fields.
      using (f) return f.ShowDialog() == DialogResult.OK;
    }

    public static bool Apply(DataItem item, Recipe r)
    {
      // Calc runs before GetDataDict so that the preview values are current.
      r.Calc();
      return Show(new DataPanelEditForm(item, null, r.GetDataDict(), () => SelectDataForm2.Apply(r, true, true, true)));
    }

    public static bool Apply(DataItem item, Recipe2 r)
    {
      // The data dictionary comes from the result that Calc(true, 4) returns.
      return Show(new DataPanelEditForm(item, null, r.Calc(true, 4).GetDataDict(), () => SelectDataForm2.Apply(r, true, true, true)));
    }

    public static bool Apply(DataPanel panel, Recipe r)
    {
      r.Calc();
      return Show(new DataPanelEditForm(null, panel, r.GetDataDict(), () => SelectDataForm2.Apply(r, true, true, true)));
    }
  }
}
