/*
 * Offers an update when the update server reports a newer version number than the running build.
 * Apply fetches that number, decides whether to show the dialog and records the number in
 * ICCForm.CheckUpdateVer, while the constructor fills in the version labels and the info text.
 * Start can save the open recipe, then downloads the installer to the temp folder, records the
 * version, launches the download and ends the application.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

using static IceCreamCalculator.ICEAPI;

namespace IceCreamCalculator
{
    public class AutoUpdateForm : Form
    {
        private int ServerVer = 0;
        /// <summary>
        /// May be null; buttonStart_Click offers saving only when it is set and has unsaved
        /// changes.
        /// </summary>
        private Recipe standard = null!;

        private IContainer? components = null;
        private Label labelInfo = null!;
        private Label label1 = null!;
        private Label label2 = null!;
        private Label labelServVer = null!;
        private Label labelCurVer = null!;
        private Button buttonStart = null!;
        private Button buttonCancel = null!;
        private LinkLabel linkLabel1 = null!;

        public AutoUpdateForm(int ver, Recipe? standard)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            this.standard = standard;
            ServerVer = ver;

            labelCurVer.Text = ICCForm.VersionID.ToString();
            if (ICCForm.BetaVersion)
                labelCurVer.Text += BetaTestVersion;

            labelServVer.Text = ver.ToString();
            // The up-to-date text is used only when the running version is higher, or equal and
            // not beta; running 120 beta against server 120 keeps the default resource text.
            if (ICCForm.VersionID > ver)
            {
                labelInfo.Text = LTF.CurrentVersionIsUpToDate;
            }
            else if (ICCForm.VersionID == ver && !ICCForm.BetaVersion)
            {
                labelInfo.Text = LTF.CurrentVersionIsUpToDate;
            }
        }

        // the start-up check: the server's version, nothing shown
        [Obsolete]
        public static int Apply(Recipe2 standard)
        {
            return global::a.UpdateCheck.LatestVersion();
        }

        /// <summary>
        /// Unforced checks compare with the last checked version, not the running one: with
        /// CheckUpdateVer 120, a server value of 118 returns at once, 120 returns unless this is a
        /// beta, and 121 shows the dialog. A negative server value produces a message only when
        /// forced.
        /// </summary>
        public static int Apply(bool force = false, Recipe? standard = null)
        {
            int serverVer = global::a.UpdateCheck.LatestVersion();
            if (force && serverVer < 0)
            {
                MessageBox.Show(LTF.CanNotConnectToServer);
                return serverVer;
            }
            int cur = ICCForm.CheckUpdateVer;
            if (force == false)
            {
                if (serverVer < cur) return serverVer;
                else if (serverVer == cur)
                    if (ICCForm.BetaVersion == false)
                        return serverVer;
            }
            using (var x = new AutoUpdateForm(serverVer, standard))
            {
                // Stored before the dialog opens, so a later unforced check of a non-beta build
                // with the same server number stays silent, even if the user cancels.
                ICCForm.CheckUpdateVer = serverVer;
                x.ShowDialog();
            }
            return serverVer;
        }

        private void buttonStart_Click(object? sender, EventArgs e)
        {
            if (standard != null && standard.NeedSave)
                if (MessageBox.Show(LTF.SaveChangesQ, standard.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    standard.Save();
            var infomsg = ICEAPI.ShowInfoMessage(LTF.DownloadingLatestVersion + ArgForUpdate, false);
            var localPath = Path.Combine(Path.GetTempPath(), UpdateFileNameWin);
            global::a.UpdateCheck.DownloadLatest(localPath);
            infomsg.Dispose();
            // Success is judged only by a file existing at the temp path; on failure the method
            // returns, and the button's OK result closes the dialog.
            if (!File.Exists(localPath))
            {
                MessageBox.Show(LTF.CouldNotDownloadLatestVersion);
                return;
            }
            ICEAPI.SaveVersionInfo(ServerVer);
            Process pr2 = new Process();
            pr2.StartInfo.FileName = localPath;
            pr2.StartInfo.Arguments = UpdateScriptArgument;
            pr2.StartInfo.UseShellExecute = false;
            pr2.StartInfo.RedirectStandardOutput = true;
            pr2.StartInfo.RedirectStandardError = true;
            pr2.Start();
            // Exits without waiting for the started process.
            Environment.Exit(0);
        }

        private void linkLabel1_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            ICEAPI.ProcessStart(VersionsListURL, "");
        }

        private void AutoUpdateForm_HelpButtonClicked(object? sender, CancelEventArgs e)
        {
            // Cancelling stops the default help-cursor mode, so the click opens the help page
            // instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(HelpURL, "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoUpdateForm));
            labelInfo = new Label();
            label1 = new Label();
            label2 = new Label();
            labelServVer = new Label();
            labelCurVer = new Label();
            buttonStart = new Button();
            buttonCancel = new Button();
            linkLabel1 = new LinkLabel();
            SuspendLayout();
            // 
            // labelInfo
            // 
            resources.ApplyResources(labelInfo, "labelInfo");
            labelInfo.Name = "labelInfo";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // labelServVer
            // 
            labelServVer.Cursor = Cursors.Hand;
            resources.ApplyResources(labelServVer, "labelServVer");
            labelServVer.Name = "labelServVer";
            // 
            // labelCurVer
            // 
            labelCurVer.Cursor = Cursors.Hand;
            resources.ApplyResources(labelCurVer, "labelCurVer");
            labelCurVer.Name = "labelCurVer";
            // 
            // buttonStart
            // 
            buttonStart.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonStart, "buttonStart");
            buttonStart.Name = "buttonStart";
            buttonStart.UseVisualStyleBackColor = true;
            buttonStart.Click += new EventHandler(buttonStart_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            linkLabel1.BackColor = Color.Gainsboro;
            resources.ApplyResources(linkLabel1, "linkLabel1");
            linkLabel1.Name = "linkLabel1";
            linkLabel1.TabStop = true;
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // AutoUpdateForm
            // 
            AcceptButton = buttonStart;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(linkLabel1);
            Controls.Add(labelInfo);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(labelServVer);
            Controls.Add(labelCurVer);
            Controls.Add(buttonStart);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AutoUpdateForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new CancelEventHandler(AutoUpdateForm_HelpButtonClicked);
            ResumeLayout(false);
        }
    }
}
