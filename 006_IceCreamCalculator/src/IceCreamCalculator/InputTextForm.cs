using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a longer text (several lines) edited under a caption
  public class InputTextForm : Form
  {
    TextBox textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Dock = DockStyle.Fill };

    public InputTextForm(string caption, string text)
    {
      Text = caption;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(420, 260);
      textBox.Text = text;
      Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(252, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(334, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
      buttons.Controls.AddRange(new Control[] { ok, cancel });
      Controls.Add(textBox);
      Controls.Add(buttons);
      CancelButton = cancel;
    }

    public static bool Apply(string caption, ref string text)
    {
      using (var f = new InputTextForm(caption, text))
      {
        if (f.ShowDialog() != DialogResult.OK) return false;
        text = f.textBox.Text;
        return true;
      }
    }
  }
}
