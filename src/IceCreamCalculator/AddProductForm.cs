/*
 * A modal dialog asks for a product name and barcode. Apply builds the form over the caller's
 * list, shows it and, on OK, hands back the product that ButtonOK_Click created. The click handler
 * does all the work: it trims the name and refuses an empty one or one that matches any listed
 * name in any case. It then saves the new product and appends it to the very list object the
 * caller passed, so that list already holds the product when Apply returns. Apply reports success
 * only when the handler has set DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    // a new product of the inventory by its name and barcode: saved and added to the list; a name the list has already is refused
    public class AddProductForm : Form
    {
        /// <summary>
        /// The caller's list itself, not a copy: the duplicate check reads it and a new product is
        /// added to it.
        /// </summary>
        private List<Product> list;
        /// <summary>
        /// Null until the OK handler succeeds; Apply reads it only after an OK result.
        /// </summary>
        private Product product;
        private TextBox tbName = new TextBox();
        private TextBox tbUPC = new TextBox();

        public AddProductForm(List<Product> list)
        {
            this.list = list;
            Text = LTF.New;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(384, 110);
            Controls.Add(new Label { Text = LTF.ProductName, AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = LTF.UPC, AutoSize = true, Location = new Point(12, 43) });
            tbName.SetBounds(120, 12, 250, 20);
            tbUPC.SetBounds(120, 40, 250, 20);
            Controls.Add(tbName);
            Controls.Add(tbUPC);
            Button ok = new Button { Text = LTF.OK, Location = new Point(186, 75), Size = new Size(90, 25) };
            Button cancel = new Button { Text = "Cancel", Location = new Point(280, 75), Size = new Size(90, 25), DialogResult = DialogResult.Cancel };
            ok.Click += ButtonOK_Click;
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter runs ButtonOK_Click through AcceptButton. The OK button has no DialogResult of
            // its own, so the dialog stays open when the name is refused.
            AcceptButton = ok;
            CancelButton = cancel;
            Translator.TranslateControl(this);
        }

        public static bool Apply(List<Product> list, out Product p)
        {
            p = null;
            using (AddProductForm form = new AddProductForm(list))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                p = form.product;
            }
            return true;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            string name = tbName.Text.Trim();
            if (name == Lang.Empty())
                return;
            // Case is ignored, so "Vanilla" is refused when "vanilla" is listed; the barcode is
            // not checked against the list.
            if (list.Any(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show(LTF.NameAlreadyExists, LTF.Info);
                return;
            }
            product = new Product { Name = name, UPC = tbUPC.Text.Trim() };
            product.Save();
            list.Add(product);
            DialogResult = DialogResult.OK;
        }
    }
}
