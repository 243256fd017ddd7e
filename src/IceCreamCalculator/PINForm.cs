/*
 * Shows a modal PIN prompt and reports whether the entered PIN matched ICCForm.PINCode. Keys are
 * filtered to digits and every text change is checked. The dialog closes with OK only when four
 * digits equal the stored code; otherwise the user is told and may retype or cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // asks for the 4-digit PIN set in the settings (ICCForm.PINCode); a wrong one is refused and asked again
  public class PINForm : Form
  {
    TextBox pinTextBox = new TextBox { Name = "pinTextBox", Location = new Point(12, 27), Size = new Size(100, 20), MaxLength = 4, UseSystemPasswordChar = true };

    public PINForm()
    {
      Text = "PIN";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(187, 96);
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(56, 61) };
      pinTextBox.TextChanged += PINTextBox_TextChanged;
      pinTextBox.KeyDown += TextBox_KeyDown;
      Controls.AddRange(new Control[] { new Label { Text = "PIN:", Location = new Point(9, 9), AutoSize = true }, pinTextBox, cancel });
      CancelButton = cancel;
      Translator.TranslateControl(this);
    }

    /// <summary>
    /// Returns true only after a matching PIN; Cancel, Escape or closing the window returns false.
    /// </summary>
    public static bool Apply()
    {
      using (var form = new PINForm())
        return form.ShowDialog() == DialogResult.OK;
    }

    private void PINTextBox_TextChanged(object sender, EventArgs e)
    {
      if (pinTextBox.Text.Length != 4)
        return;
      if (pinTextBox.Text == ICCForm.PINCode)
      {
        DialogResult = DialogResult.OK;
        Close();
        return;
      }
      MessageBox.Show(LTF.WrongPINCode);
      // Selecting the whole wrong entry lets the next digit replace it, since MaxLength 4 would
      // block further typing.
      pinTextBox.SelectAll();
      pinTextBox.Focus();
    }

    // digits only, no paste (as SetPINForm)
    private void TextBox_KeyDown(object sender, KeyEventArgs e)
    {
      // Any non-digit key is swallowed, Backspace and arrows included, and so is any key pressed
      // with Ctrl alone, which keeps Ctrl+V from pasting.
      if (e.Modifiers == Keys.Control || (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
      {
        e.Handled = true;
        e.SuppressKeyPress = true;
      }
    }
  }
}
