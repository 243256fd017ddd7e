using System.Globalization;

namespace IceCreamCalculator
{
  // the code-built layout of the small dialogs (CostForm, AlcoholForm, ChocolateForm, CalcPACPOD, MapColumns): a caption and a field a row, OK and Cancel
  public class SimpleDialog : Form
  {
    protected readonly TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
    protected readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
    protected readonly Button okButton = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };

    protected SimpleDialog(string caption)
    {
      Text = caption;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = MaximizeBox = ShowInTaskbar = false;
      var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      // Right-to-left flow puts Cancel at the far right with OK to its left.
      buttons.Controls.AddRange(new Control[] { cancel, okButton });
      Controls.Add(grid);
      Controls.Add(buttons);
      AcceptButton = okButton;
      CancelButton = cancel;
    }

    protected override void OnLoad(EventArgs e)
    {
      Translator.TranslateControl(this);
      // The size is taken after translation, because translated captions change the grid's
      // preferred width. The width is never under 280, and the height is the rows plus the button
      // strip.
      ClientSize = new Size(Math.Max(grid.PreferredSize.Width, 280), grid.PreferredSize.Height + buttons.Height);
      base.OnLoad(e);
    }

    /// <summary>
    /// The grid has two columns, so each call fills one caption cell and one field cell. Adding a
    /// control without its label would shift every later caption into the field column.
    /// </summary>
    protected T Row<T>(string caption, T control) where T : Control
    {
      grid.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
      grid.Controls.Add(control);
      return control;
    }

    // a number field; typed text that is not a number is refused as everywhere in the program
    protected TextBox Number(string caption, double value)
    {
      // The start text is invariant-culture with at most four decimals, e.g. 2.5 shows "2.5" and
      // 1/3 shows "0.3333".
      var t = Row(caption, new TextBox { Width = 110, Text = value.ToString("0.####", CultureInfo.InvariantCulture) });
      t.Validating += ICEAPI.ValidateNumEntry;
      return t;
    }

    /// <summary>
    /// The field is read through GetWeight, the same parser its validator uses.
    /// </summary>
    protected static double Val(TextBox t) => ICEAPI.GetWeight(t.Text);
  }
}
