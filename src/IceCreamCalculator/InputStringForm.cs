/*
 * Shows a fixed-size modal dialog with one text box under a caption and returns the typed text
 * through a ref parameter. Ask builds the form, shows it and copies Value back only when the
 * dialog ends with OK. Apply and both GetDouble overloads are thin entry points onto Ask. In
 * number mode the OK handler parses the text with ICEAPI.GetWeight and checks it with
 * ICEAPI.IsWithin before it lets the dialog close, so GetDouble parses text that already passed
 * that check.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // one line asked for under a caption; number: only a number (within min..max when max > 0) is taken
  public class InputStringForm : Form
  {
    TextBox textBox = new TextBox { Location = new Point(12, 32), Width = 300, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
    bool number;
    /// <summary>
    /// Bounds handed to ICEAPI.IsWithin; Apply and the two-argument GetDouble pass 0 for both.
    /// </summary>
    double min, max;

    public InputStringForm(string caption, string value, bool number, double min, double max)
    {
      this.number = number;
      this.min = min;
      this.max = max;
      Text = caption;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(324, 96);
      textBox.Text = value;
      // OK carries no DialogResult of its own, so pressing it only runs OkClick, which decides
      // whether the dialog closes.
      Button ok = new Button { Text = LTF.OK, Location = new Point(156, 62) };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(237, 62) };
      ok.Click += OkClick;
      Controls.AddRange(new Control[] { new Label { Text = caption, Location = new Point(12, 10), AutoSize = true }, textBox, ok, cancel });
      // Enter goes through the same OkClick check, and Escape closes with Cancel.
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public string Value => textBox.Text;

    void OkClick(object sender, EventArgs e)
    {
      // GetWeight runs first, so v is only compared after a successful parse; on failure a warning
      // quoting the text is shown and the dialog stays open for another try.
      if (number && !(ICEAPI.GetWeight(textBox.Text, out double v) && ICEAPI.IsWithin(v, min, max)))
      {
        MessageBox.Show(LTF.InvalidValue + ": " + textBox.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      DialogResult = DialogResult.OK; // set only when valid: under Mono a dialog whose OK result is reset to None still closes
    }

    static bool Ask(string caption, ref string value, bool number, double min, double max)
    {
      using (var f = new InputStringForm(caption, value, number, min, max))
      {
        // Cancel, Escape and the window's close box all end with a result other than OK, and value
        // is then left untouched.
        if (f.ShowDialog() != DialogResult.OK) return false;
        value = f.Value;
        return true;
      }
    }

    public static bool Apply(string caption, ref string value, bool number) => Ask(caption, ref value, number, 0, 0);

    public static bool GetDouble(string caption, ref double value) => GetDouble(caption, ref value, 0, 0);

    public static bool GetDouble(string caption, ref double value, double min, double max)
    {
      // The box starts with the current number written in the invariant culture and
      // ICEAPI.DoubleToStrFormat.
      string s = value.ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture);
      if (!Ask(caption, ref s, true, min, max)) return false;
      value = ICEAPI.GetWeight(s);
      return true;
    }
  }
}
