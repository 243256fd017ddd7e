/*
 * Shows a recipe as text made by base64.EncodeRecipe, with buttons to copy that text out or paste
 * another one in. Open decodes whatever the box holds. A text that decodes to null keeps the
 * dialog open with a warning; otherwise Apply returns the decoded recipe. Close returns null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the recipe as text to pass on; a recipe text pasted in is opened
  public class ShareRecipeForm : Form
  {
    TextBox textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
    Recipe2 result;

    public ShareRecipeForm(Recipe2 r)
    {
      Text = r.Name;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(480, 300);
      textBox.Text = base64.EncodeRecipe(r);
      FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
      Button copy = new Button { Text = LTF.Copy };
      Button paste = new Button { Text = LTF.Paste };
      Button ok = new Button { Text = LTF.Open, DialogResult = DialogResult.OK };
      Button cancel = new Button { Text = LTF.Close, DialogResult = DialogResult.Cancel };
      copy.Click += (s, e) => Clipboard.SetText(textBox.Text);
      paste.Click += (s, e) => textBox.Text = Clipboard.GetText();
      ok.Click += (s, e) =>
      {
        // The box's current text is decoded, so pressing Open without pasting returns the shown
        // recipe decoded again.
        result = base64.Decode(textBox.Text);
        if (result == null)
        {
          MessageBox.Show(LTF.InvalidValue, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // The Open button already set DialogResult to OK before this handler ran; None cancels
          // the closing.
          DialogResult = DialogResult.None;
        }
      };
      // Right-to-left flow: Close sits at the right edge, then Open, Paste and Copy.
      buttons.Controls.AddRange(new Control[] { cancel, ok, paste, copy });
      Controls.Add(textBox);
      Controls.Add(buttons);
      CancelButton = cancel;
    }

    public static Recipe2 Apply(Recipe2 r)
    {
      using (var f = new ShareRecipeForm(r))
        return f.ShowDialog() == DialogResult.OK ? f.result : null;
    }
  }
}
