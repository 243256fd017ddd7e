/*
 * Shows a small dialog naming the installed version, with a link that opens the versions list.
 * Apply shows it only when forced or when ICCForm.CheckMessageVer is below ICCForm.VersionID.
 * After the dialog closes, whichever way, it stores VersionID as the version already shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the note shown once after the program was updated (settings hold an older version than VersionID); force: shown anyway
  public class MessageForm : Form
  {
    public MessageForm()
    {
      Text = Constants.PrgName.Trim();
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = ShowInTaskbar = ShowIcon = false;
      StartPosition = FormStartPosition.CenterScreen;
      ClientSize = new Size(384, 104);
      var link = new LinkLabel { Text = ICEAPI.VersionsListURL, Location = new Point(12, 40), AutoSize = true };
      link.LinkClicked += (s, e) => ICEAPI.ProcessStart(ICEAPI.VersionsListURL, "");
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(297, 70) };
      // For example VersionID 312 is shown as 3.12 and 305 as 3.05, after Constants.PrgName.
      Controls.AddRange(new Control[] { new Label { Text = LTF.Updated + ": " + Constants.PrgName + (ICCForm.VersionID / 100) + "." + (ICCForm.VersionID % 100).ToString("00"), Location = new Point(12, 12), AutoSize = true }, link, ok });
      // Enter and Escape both close the dialog with OK.
      AcceptButton = CancelButton = ok;
    }

    public static void Apply(bool force)
    {
      if (!force && ICCForm.CheckMessageVer >= ICCForm.VersionID)
        return;
      using (var form = new MessageForm())
        form.ShowDialog();
      ICCForm.CheckMessageVer = ICCForm.VersionID;
    }
  }
}
