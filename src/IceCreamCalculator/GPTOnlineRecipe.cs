/*
 * Builds a ChatGPT prompt around a single piece of user text, opens it, and imports the recipe
 * JSON the user copies back. RunChatGPT_Click uses IsValidGelato to choose between a long fixed
 * prompt and a short one. It then URL-encodes the prompt onto ICCForm.GPTLink, clears the
 * clipboard and sets PollingClipboard. Activated_Handler reads and replaces the clipboard text on
 * each reactivation and imports it through A. Apply returns the recipe when that import closes the
 * dialog with OK.
 */
using a;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class GPTOnlineRecipe : Form
    {
        #region Instance Variables

        /// <summary>
        /// This is set only by Activated_Handler on a successful import and read by Apply after the
        /// dialog closes.
        /// </summary>
        public Recipe recipe = null;

        /// <summary>
        /// This is false until the link is opened, so earlier clipboard text is never imported; it
        /// stays true afterwards.
        /// </summary>
        public bool PollingClipboard = false;

        private IContainer components = null;
        private Label label2;
        private TextBox textBox2;
        private Panel infoPanel;
        private Label panel3;
        private Panel buttonPanel;
        private Button cancelButton;
        private Button button1;

        #endregion

        #region Constructor

        public GPTOnlineRecipe()
        {
            this.InitializeComponent();
            this.panel3.Text = "";
        }

        #endregion

        #region Public API

        public static Recipe Apply()
        {
            var dialog = new GPTOnlineRecipe();
            // OK only comes from a successful import; cancelButton gives null.
            return dialog.ShowDialog() == DialogResult.OK ? dialog.recipe : null;
        }

        #endregion

        #region Helper Functions

        private bool IsValidGelato(string response)
        {
            response = response.Trim();

            // Detect a statement of ingredients
            string pattern11 = baa.bgt.uH();

            // The text is trimmed first, and the case-insensitive IsMatch succeeds if the pattern
            // matches anywhere in it.
            return Regex.IsMatch(response, pattern11, RegexOptions.IgnoreCase);
        }

        #endregion

        #region Event Handlers

        private void RunChatGPT_Click(object sender, EventArgs e)
        {
            // The long prompt is built from fixed fragments in a fixed order, with the user text
            // inserted once near the start.
            string query = baa.bgt.uh();

            query = query + baa.bgt.uI() + this.textBox2.Text + baa.bgt.ui();

            query += baa.bgt.uJ();

            query += baa.bgt.uj();

            query += baa.bgt.uK();

            query += baa.bgt.uk();

            query += baa.bgt.uL();

            query += baa.bgt.ul();

            query += baa.bgt.uM();

            query += baa.bgt.um();

            query += baa.bgt.uN();

            query += baa.bgt.un();

            query += baa.bgt.uO();

            query += baa.bgt.uo();

            query += baa.bgt.uP();

            query += baa.bgt.up();

            query += baa.bgt.uQ();

            query += baa.bgt.uq();

            // When the text fails the check, all of the long query is discarded and replaced by
            // one fragment followed by the raw text.
            if (!this.IsValidGelato(this.textBox2.Text))
                query = baa.bgt.uR() + this.textBox2.Text;

            // Prep for the link
            string encodedQuery = System.Web.HttpUtility.UrlEncode(query);
            string url = ICCForm.GPTLink + baa.bgt.uc() + encodedQuery;

            // Clear so we avoid any bugs with left-over content
            Clipboard.Clear();

            this.PollingClipboard = true;

            // The button stays disabled for the rest of the dialog, so one dialog opens one link.
            this.button1.Enabled = false;

            this.panel3.Text = baa.bgt.uD();

            ICEAPI.ProcessStart(url, "");
        }

        void Activated_Handler(object sender, EventArgs e)
        {
            try
            {
                if (this.PollingClipboard && Clipboard.ContainsText())
                {
                    string rawJson = Clipboard.GetText();

                    // The clipboard is overwritten right after it is read, so a later activation
                    // sees the replacement instead of the same JSON.
                    Clipboard.SetText(baa.bgt.ad());

                    // our Internal Use Importer
                    var jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                    var imported = JsonSerializer.Deserialize<ImportedRecipe>(rawJson, jsonOptions);
                    // A forwards the text to ImportSS.RecipeImporter.ImportRecipe.
                    Recipe recipe = A.FromPublicJSON(rawJson);

                    // A null result leaves the dialog open with polling still on, so copying again
                    // and returning retries.
                    if (recipe != null)
                    {
                        this.recipe = recipe;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void Form1_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true; // Prevent the form from going into "help mode"
            // Opens an explanatory page instead of the help cursor.
            ICEAPI.ProcessStart(baa.bgt.ur(), "");
        }



        #endregion

        // the recipe JSON the prompts ask for (ImportedRecipe), as a recipe of the database's ingredients
        static class A { public static Recipe FromPublicJSON(string json) => ImportSS.RecipeImporter.ImportRecipe(json); }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button1 triggers RunChatGPT_Click, and Activated drives the clipboard check; unlike the
        /// other dialog, no Shown handler sets focus.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GPTOnlineRecipe));
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.infoPanel = new Panel();
            this.panel3 = new Label();
            this.buttonPanel = new Panel();
            this.cancelButton = new Button();
            this.button1 = new Button();
            this.infoPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // label2
            resources.ApplyResources(this.label2, baa.bgt.CY());
            this.label2.Name = baa.bgt.CY();
            // textBox2
            this.textBox2.AcceptsReturn = true;
            resources.ApplyResources(this.textBox2, baa.bgt.Et());
            this.textBox2.Name = baa.bgt.Et();
            // infoPanel
            resources.ApplyResources(this.infoPanel, baa.bgt.ce());
            this.infoPanel.BackColor = SystemColors.Info;
            this.infoPanel.Controls.Add(this.panel3);
            this.infoPanel.Name = baa.bgt.ce();
            // panel3
            resources.ApplyResources(this.panel3, baa.bgt.CX());
            this.panel3.Name = baa.bgt.CX();
            // buttonPanel
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.button1);
            resources.ApplyResources(this.buttonPanel, baa.bgt.T());
            this.buttonPanel.Name = baa.bgt.T();
            // cancelButton
            resources.ApplyResources(this.cancelButton, baa.bgt.cc());
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = baa.bgt.cc();
            this.cancelButton.UseVisualStyleBackColor = true;
            // button1
            resources.ApplyResources(this.button1, baa.bgt.cb());
            this.button1.Name = baa.bgt.cb();
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.RunChatGPT_Click);
            // GPTOnlineRecipe
            resources.ApplyResources(this, baa.bgt.u());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = baa.bgt.uS();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.Form1_HelpButtonClicked);
            this.Activated += new EventHandler(this.Activated_Handler);
            this.infoPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
