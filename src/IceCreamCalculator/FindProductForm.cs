/*
 * Shows a modal dialog that finds a product by the UPC typed into its text box. The static Apply
 * shows the dialog and returns the matched product after OK, or null otherwise. The search runs
 * when Enter is pressed or when the text box is validated. A match stores the product in res and
 * sets DialogResult to OK, which closes the dialog. Otherwise the box is cleared and refocused.
 * Both buttons return Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class FindProductForm:Form
    {
        /// <summary>
        /// Set only on a UPC match, and read by the static Apply after the dialog returns OK.
        /// </summary>
        private Product res;
        private List<Product> prods;
        private System.ComponentModel.IContainer components;
        private TextBox tb;
        private Button btnCancel;
        private Button btnClose;

        public FindProductForm(List<Product> prods)
        {
            InitializeComponent();

            Translator.TranslateControl(this);

            this.prods = prods;
        }

        /// <summary>
        /// Returns null on Cancel, the close box or Escape.
        /// </summary>
        public static Product Apply(List<Product> prods)
        {
            using (var w = new FindProductForm(prods))
            {
                if (w.ShowDialog() == DialogResult.OK)
                    return w.res;
            }

            return null;
        }

        private void tb_Validated(object sender, EventArgs e)
        {
            Apply();
        }

        private void Apply()
        {
            // The text is trimmed, so " 123 " matches the UPC "123". The comparison below is exact
            // and case-sensitive.
            var s = tb.Text.Trim();
            
            if (s == ICEAPI.EmptyString)
            {
                tb.Text = ICEAPI.EmptyString;
                tb.Focus();
                return;
            }

            // The first product in list order whose UPC matches wins, so later products with the
            // same UPC are never returned.
            foreach (var prod in prods)
            {
                if (prod.UPC == s)
                {
                    res = prod;

                    DialogResult = DialogResult.OK;
                    return;
                }
            }

            MessageBox.Show(LTF.NotFound);
            tb.Text = ICEAPI.EmptyString;
            tb.Focus();
        }

        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode==Keys.Enter)
            {
                // Suppressing the key press keeps Enter from reaching the text box as input.
                e.SuppressKeyPress = true;
                Apply();
            }
        }

        private void FormProg_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the built-in help cursor mode, so only the help page opens.
            e.Cancel = true;
            ICEAPI.ProcessStart(ICEAPI.HelpPageFindProductForm, ICEAPI.EmptyString);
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FindProductForm));
            tb = new TextBox();
            btnCancel = new Button();
            btnClose = new Button();
            SuspendLayout();

            resources.ApplyResources(tb, "tb");
            tb.Name = "tb";
            tb.KeyDown += new KeyEventHandler(tb_KeyDown);
            tb.Validated += new EventHandler(tb_Validated);

            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.TabStop = false;
            btnCancel.UseVisualStyleBackColor = true;

            btnClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.Name = "btnClose";
            btnClose.TabStop = false;
            btnClose.UseVisualStyleBackColor = true;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(btnCancel);
            Controls.Add(btnClose);
            Controls.Add(tb);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FindProductForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(FormProg_HelpButtonClicked);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
