/*
 * Shows a resizable modal editor for multi-line text under a caption; Apply builds it, shows it
 * and writes the edited text back through ref only on OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a longer text (several lines) edited under a caption
  public class InputTextForm : Form
  {
    /// <summary>
    /// AcceptsReturn lets Enter add a new line, and the form sets no AcceptButton, so only a click
    /// on OK confirms.
    /// </summary>
    TextBox textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Dock = DockStyle.Fill };

    public InputTextForm(string caption, string text)
    {
      Text = caption;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(420, 260);
      textBox.Text = text;
      // Right-to-left flow puts the first added control rightmost, so Cancel sits at the right
      // edge with OK to its left.
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel };
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(textBox);
      // Added after the Fill text box so the bottom button strip is docked first and the text box
      // fills only the space above it.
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
