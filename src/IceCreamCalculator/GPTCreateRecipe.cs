/*
 * Builds a ChatGPT prompt from the user's description, an optional second text and a chosen radio
 * option, then reads a recipe back from the clipboard. Apply shows the dialog modally.
 * button1_Click builds the prompt, URL-encodes it onto ICCForm.GPTLink, clears the clipboard, sets
 * copiable and launches the link. Each time the window is reactivated, Activated_Handler tries to
 * import the clipboard text through RecipeJson. The first successful import closes the dialog with
 * OK, and Apply returns that recipe; otherwise Apply returns null.
 */
using a;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json;
using System.Web;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class GPTCreateRecipe : Form
    {
        #region Instance Variables

        // Save opening the link URL to ensure that the correct data is being pasted into the program
        private bool copiable = false;

        // Recipe imported from the clipboard
        public Recipe recipe = null;

        private IContainer components = null;
        private Panel buttonPanel;
        private Button cancelButton;
        private Button button1;
        private Label label2;
        private TextBox textBox2;
        private Label label1;
        private TextBox textBox1;
        private Panel infoPanel;
        /// <summary>
        /// Despite its name this is a Label; it is the status line inside infoPanel.
        /// </summary>
        private Label panel3;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private RadioButton radioButton8;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for GPTCreateRecipe
        /// </summary>
        public GPTCreateRecipe()
        {
            this.InitializeComponent();
            // The status line starts blank and only gets text once button1_Click opens the link.
            this.panel3.Text = "";
        }

        #endregion

        #region Public API

        /// <summary>
        /// Static method which launches the recipe generation window.
        /// </summary>
        public static Recipe Apply()
        {
            var dialog = new GPTCreateRecipe();
            // OK is set only by Activated_Handler after a successful import; cancelButton carries
            // DialogResult.Cancel, so cancelling yields null.
            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.recipe;
            else
                return null;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // This is the text of the checked radio button, or an empty string if none is checked;
            // radioButton3 starts checked.
            string selectedValue = GetSelectedValue();

            // One option is blanked out of the prompt entirely, and two others get an extra
            // fragment appended before use.
            if (selectedValue == baa.bgt.Ux())
                selectedValue = "";
            else if (selectedValue == baa.bgt.lJ())
                selectedValue += baa.bgt.UY();
            else if (selectedValue == baa.bgt.Uy())
                selectedValue += baa.bgt.UZ();

            // The description is wrapped in fixed fragments; the textBox2 section is added only
            // when that box is non-empty, then three fixed fragments always close the prompt in
            // this order.
            string prompt = baa.bgt.Uz() + this.textBox1.Text + baa.bgt.ad() + selectedValue + baa.bgt.uA();

            if (this.textBox2.Text != "")
                prompt = prompt + baa.bgt.ua() + this.textBox2.Text + baa.bgt.v();

            prompt += baa.bgt.uB();
            prompt += baa.bgt.ub();
            prompt += baa.bgt.uC();

            // The prompt becomes a single query value, e.g. a space becomes "+", so it survives
            // inside the URL.
            string encodedPrompt = HttpUtility.UrlEncode(prompt);

            string url = ICCForm.GPTLink + baa.bgt.uc() + encodedPrompt;

            // Clear so we avoid any bugs with left-over content
            Clipboard.Clear();

            // Watch the clipboard when the window is activated again
            copiable = true;

            // Disable the URL that launches ChatGPT since we've just used it
            this.button1.Enabled = false;

            // Tell users to wait for data to copy
            this.panel3.Text = baa.bgt.uD();

            ICEAPI.ProcessStart(url, "");
        }

        #endregion

        #region Event Handlers

        // Return the text from the radio button that is selected
        private string GetSelectedValue()
        {
            // Only the form's direct children are scanned, which is where all eight radio buttons
            // are added. Sharing one parent makes them mutually exclusive, so at most one matches.
            foreach (Control control in Controls)
            {
                if (control is RadioButton rb && rb.Checked)
                {
                    return rb.Text;
                }
            }
            return string.Empty;
        }

        void Activated_Handler(object sender, EventArgs e)
        {
            // If a link was opened, read the recipe that was copied to the clipboard
            try
            {
                // Activated also fires on first display, but copiable is still false then, so
                // clipboard text from before the link was opened is ignored.
                if (copiable && Clipboard.ContainsText())
                {
                    string rawJson = Clipboard.GetText();

                    // our Import Parser
                    var jsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                    var imported = JsonSerializer.Deserialize<ImportedRecipe>(rawJson, jsonOptions);
                    // If the conversion throws or returns null, the dialog stays open. copiable
                    // stays true, so the next activation tries the clipboard again.
                    Recipe recipe = RecipeJson.FromPublicJSON(rawJson);

                    if (recipe != null)
                    {
                        this.recipe = recipe;
                        // Setting DialogResult before Close is what makes ShowDialog in Apply
                        // return OK.
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is wired to Shown, not to a button, so the cursor lands in the description box when
        /// the dialog first appears.
        /// </summary>
        void helpButton1_Click(object sender, EventArgs e)
        {
            textBox1.Focus();
        }


        private void Form1_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling the event keeps the form out of the question-mark help mode.
            e.Cancel = true;
            // Launch a web page where this is explained in detail
            ICEAPI.ProcessStart(baa.bgt.ud(), "");
        }

        #endregion

        // the recipe JSON the prompts ask for (ImportedRecipe), as a recipe of the database's ingredients
        static class RecipeJson { public static Recipe FromPublicJSON(string json) => ImportSS.RecipeImporter.ImportRecipe(json); }

        #region Designer

        /// <summary>
        /// Releases designer components, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and texts come from the form's resources, keyed by each control's name.
        /// The Activated, Shown and HelpButtonClicked handlers are connected here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GPTCreateRecipe));
            this.buttonPanel = new Panel();
            this.cancelButton = new Button();
            this.button1 = new Button();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.infoPanel = new Panel();
            this.panel3 = new Label();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.radioButton7 = new RadioButton();
            this.radioButton8 = new RadioButton();
            this.buttonPanel.SuspendLayout();
            this.infoPanel.SuspendLayout();
            this.SuspendLayout();
            // buttonPanel
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.button1);
            resources.ApplyResources(this.buttonPanel, baa.bgt.T());
            this.buttonPanel.Name = baa.bgt.T();
            // cancelButton
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, baa.bgt.cc());
            this.cancelButton.Name = baa.bgt.cc();
            this.cancelButton.UseVisualStyleBackColor = true;
            // button1
            resources.ApplyResources(this.button1, baa.bgt.cb());
            this.button1.Name = baa.bgt.cb();
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // label2
            resources.ApplyResources(this.label2, baa.bgt.CY());
            this.label2.Name = baa.bgt.CY();
            // textBox2
            this.textBox2.AcceptsReturn = true;
            resources.ApplyResources(this.textBox2, baa.bgt.Et());
            this.textBox2.Name = baa.bgt.Et();
            // label1
            resources.ApplyResources(this.label1, baa.bgt.CV());
            this.label1.Name = baa.bgt.CV();
            // textBox1
            resources.ApplyResources(this.textBox1, baa.bgt.uE());
            this.textBox1.Name = baa.bgt.uE();
            // infoPanel
            this.infoPanel.BackColor = SystemColors.Info;
            this.infoPanel.Controls.Add(this.panel3);
            resources.ApplyResources(this.infoPanel, baa.bgt.ce());
            this.infoPanel.Name = baa.bgt.ce();
            // panel3
            resources.ApplyResources(this.panel3, baa.bgt.CX());
            this.panel3.Name = baa.bgt.CX();
            // radioButton1
            resources.ApplyResources(this.radioButton1, baa.bgt.ue());
            this.radioButton1.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton1.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton1.Name = baa.bgt.ue();
            this.radioButton1.UseVisualStyleBackColor = true;
            // radioButton2
            resources.ApplyResources(this.radioButton2, baa.bgt.Uy());
            this.radioButton2.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton2.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton2.Name = baa.bgt.Uy();
            this.radioButton2.UseVisualStyleBackColor = true;
            // radioButton3
            resources.ApplyResources(this.radioButton3, baa.bgt.uF());
            this.radioButton3.Checked = true;
            this.radioButton3.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton3.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton3.Name = baa.bgt.uF();
            this.radioButton3.TabStop = true;
            this.radioButton3.UseVisualStyleBackColor = true;
            // radioButton4
            resources.ApplyResources(this.radioButton4, baa.bgt.JL());
            this.radioButton4.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton4.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton4.Name = baa.bgt.JL();
            this.radioButton4.UseVisualStyleBackColor = true;
            // radioButton5
            resources.ApplyResources(this.radioButton5, baa.bgt.uf());
            this.radioButton5.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton5.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton5.Name = baa.bgt.uf();
            this.radioButton5.UseVisualStyleBackColor = true;
            // radioButton6
            resources.ApplyResources(this.radioButton6, baa.bgt.JM());
            this.radioButton6.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton6.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton6.Name = baa.bgt.JM();
            this.radioButton6.UseVisualStyleBackColor = true;
            // radioButton7
            resources.ApplyResources(this.radioButton7, baa.bgt.uG());
            this.radioButton7.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton7.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton7.Name = baa.bgt.uG();
            this.radioButton7.UseVisualStyleBackColor = true;
            // radioButton8
            resources.ApplyResources(this.radioButton8, baa.bgt.Ux());
            this.radioButton8.FlatAppearance.BorderColor = Color.Gray;
            this.radioButton8.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.radioButton8.Name = baa.bgt.Ux();
            this.radioButton8.UseVisualStyleBackColor = true;
            // GPTCreateRecipe
            resources.ApplyResources(this, baa.bgt.u());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.radioButton8);
            this.Controls.Add(this.radioButton7);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.radioButton5);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton4);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = baa.bgt.ug();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.Form1_HelpButtonClicked);
            this.Activated += new EventHandler(this.Activated_Handler);
            this.Shown += new EventHandler(this.helpButton1_Click);
            this.buttonPanel.ResumeLayout(false);
            this.infoPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
