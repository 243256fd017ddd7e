/*
 * Edits one inventory product in a modal dialog and writes it back only when OK is pressed. The
 * product's purchase items are copied into a working list that Add, Edit and Delete change. Stored
 * items removed by Delete are kept aside until OK. ButtonOK_Click then copies the fields, tag
 * list, picture and item list onto the product, deletes the items kept aside and saves the
 * product. Cancel changes nothing on the product.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    // edits a product of the inventory: its data, the ingredient it is the stock of, its tags, picture and purchases (ProductItemForm)
    public class IngredientSourceForm : Form
    {
        private Product product;
        private List<ProductItem> items;
        /// <summary>
        /// Stored items (ID 0 or more) removed in the grid; they are deleted from the database only
        /// on OK.
        /// </summary>
        private List<ProductItem> deleted = new List<ProductItem>();
        private List<Tag> tags;
        private TextBox tbName, tbVendor, tbLocation, tbUPC, tbWeight, tbQuantity, tbMin, tbTags, tbNote;
        private ComboBox cbIngredient = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        private DataGridView grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public IngredientSourceForm(Product p)
        {
            product = p;
            items = p.Items.Select(x => new ProductItem(x)).ToList();
            tags = new List<Tag>(p.Tags);
            Text = LTF.Inventory + " - " + p.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(584, 600);
            // Field lays out each row with its label at x 12 and its control at x 120, and rows
            // are placed 28 pixels apart.
            tbName = Field(LTF.ProductName, 12, p.Name);
            tbVendor = Field(LTF.Vendor, 40, p.Vendor);
            tbLocation = Field(LTF.Location, 68, p.Location);
            tbUPC = Field(LTF.UPC, 96, p.UPC);
            Field(LTF.Ingredient, 124, cbIngredient);
            tbWeight = Field(LTF.Weight + " kg", 152, FormatNumber(p.Weight));
            tbQuantity = Field(LTF.Quantity, 180, FormatNumber(p.Quantity));
            tbMin = Field(LTF.MinimumLevel, 208, FormatNumber(p.MinLevel));
            // The tag box is read-only; tags change only through the tag dialog opened by the
            // button beside it.
            tbTags = Field(LTF.Tags, 236, IceCreamCalculator.Tag.ToString(tags));
            tbTags.ReadOnly = true;
            tbTags.Width = 210;
            tbNote = Field(LTF.Note, 264, p.Note);
            tbNote.Multiline = true;
            tbNote.Height = 60;
            // Numeric boxes are validated when focus leaves them. Cancel has CausesValidation off,
            // so the dialog can be closed while a box holds bad text.
            foreach (TextBox tb in new[] { tbWeight, tbQuantity, tbMin })
                tb.Validating += (s, e) => ICEAPI.ValidateDouble(s, e);
            Btn("...", 334, 234, 36, (s, e) =>
            {
                if (HashTagForm.Apply(tags))
                    tbTags.Text = IceCreamCalculator.Tag.ToString(tags);
            });
            // The first entry is an empty placeholder. It is selected when the product's
            // IngredientId matches no ingredient, and it is stored back as -1 on OK.
            cbIngredient.Items.Add(Lang.Empty());
            cbIngredient.Items.AddRange(Database.Ingredients.Values.OrderBy(i => i.Name).ToArray());
            cbIngredient.SelectedItem = Database.Ingredients.TryGetValue(p.IngredientId, out Ingredient ing) ? ing : (object)Lang.Empty();
            picture.SetBounds(400, 12, 172, 172);
            picture.Image = p.Image;
            picture.Click += Picture_Click;
            Controls.Add(picture);

            grid.SetBounds(12, 336, 560, 180);
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("purchaseDate", "Purchase date");
            grid.Columns.Add("quantity", LTF.Quantity);
            grid.Columns.Add("price", "Price");
            grid.Columns.Add("value", LTF.Value);
            grid.Columns.Add("bestBefore", "Best before");
            grid.Columns.Add("info", LTF.Info);
            grid.CellMouseDoubleClick += (s, e) => EditItem();
            Controls.Add(grid);
            Btn(LTF.Add, 12, 524, 90, (s, e) =>
            {
                // A new item belongs to this product and starts with the current date as both
                // purchase and best-before date. It is kept only if the item dialog returns true,
                // and its quantity is then added to the quantity box, so 2 plus 0.5 shows 2.5.
                ProductItem it = new ProductItem { ProductId = product.ID, PurchaseDate = DateTime.Now, BestBefore = DateTime.Now };
                if (ProductItemForm.Apply(it))
                {
                    items.Add(it);
                    tbQuantity.Text = FormatNumber(ICEAPI.GetWeight(tbQuantity.Text) + it.Quantity);
                    FillItems();
                }
            });
            Btn(LTF.Edit, 108, 524, 90, (s, e) => EditItem());
            Btn(LTF.Delete, 204, 524, 90, (s, e) =>
            {
                if (grid.SelectedRows.Count <= 0)
                    return;
                // Items not yet stored (negative ID) are simply dropped from the list.
                ProductItem it = (ProductItem)grid.SelectedRows[0].Tag;
                items.Remove(it);
                if (it.ID >= 0)
                    deleted.Add(it);
                FillItems();
            });
            // OK runs ButtonOK_Click on Click and also closes the dialog through its DialogResult.
            AcceptButton = Btn(LTF.OK, 386, 564, 90, ButtonOK_Click);
            ((Button)AcceptButton).DialogResult = DialogResult.OK;
            CancelButton = Btn("Cancel", 482, 564, 90, null);
            ((Button)CancelButton).DialogResult = DialogResult.Cancel;
            ((Button)CancelButton).CausesValidation = false;
            FillItems();
            Translator.TranslateControl(this);
        }

        public static bool Apply(Product p)
        {
            using (IngredientSourceForm form = new IngredientSourceForm(p))
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        private static string FormatNumber(double d)
        {
            // Up to three decimals with no trailing zeros, in the invariant culture: 2.5 gives
            // 2.5, 1.23456 gives 1.235 and 3 gives 3.
            return d.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private TextBox Field(string caption, int y, string text)
        {
            TextBox tb = new TextBox { Text = text };
            Field(caption, y, tb);
            return tb;
        }

        private void Field(string caption, int y, Control c)
        {
            Controls.Add(new Label { Text = caption, AutoSize = true, Location = new Point(12, y + 3) });
            c.SetBounds(120, y, 250, 20);
            Controls.Add(c);
        }

        private Button Btn(string caption, int x, int y, int w, EventHandler click)
        {
            Button b = new Button { Text = caption, UseVisualStyleBackColor = true };
            b.SetBounds(x, y, w, 25);
            if (click != null)
                b.Click += click;
            Controls.Add(b);
            return b;
        }

        private void FillItems()
        {
            // Items are sorted by purchase date, then by ID. Each grid row's Tag holds its item so
            // Edit and Delete can find it.
            items = items.OrderBy(x => x.PurchaseDate).ThenBy(x => x.ID).ToList();
            grid.Rows.Clear();
            foreach (ProductItem it in items)
            {
                int r = grid.Rows.Add(it.PurchaseDate.ToShortDateString(), FormatNumber(it.Quantity), FormatNumber(it.Price), FormatNumber(it.Value), it.BestBefore.ToShortDateString(), it.Info);
                grid.Rows[r].Tag = it;
            }
        }

        private void EditItem()
        {
            if (grid.SelectedRows.Count <= 0)
                return;
            ProductItem it = (ProductItem)grid.SelectedRows[0].Tag;
            // The dialog edits a copy, which replaces the original entry only on OK, so a
            // cancelled edit leaves the item unchanged.
            ProductItem copy = new ProductItem(it);
            if (ProductItemForm.Apply(copy))
            {
                items[items.IndexOf(it)] = copy;
                FillItems();
            }
        }

        private void Picture_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog d = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
            {
                // The chosen file becomes the picture at once but reaches the product only on OK.
                if (d.ShowDialog() == DialogResult.OK)
                    picture.Image = Image.FromFile(d.FileName);
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            product.Name = tbName.Text.Trim();
            product.Vendor = tbVendor.Text;
            product.Location = tbLocation.Text;
            product.UPC = tbUPC.Text.Trim();
            product.Note = tbNote.Text;
            // Weight, quantity and minimum level are parsed from the box text with
            // ICEAPI.GetWeight.
            product.Weight = ICEAPI.GetWeight(tbWeight.Text);
            product.Quantity = ICEAPI.GetWeight(tbQuantity.Text);
            product.MinLevel = ICEAPI.GetWeight(tbMin.Text);
            product.IngredientId = cbIngredient.SelectedItem is Ingredient i ? i.ID : -1;
            product.Image = picture.Image;
            product.Tags = tags;
            product.Items = items;
            // Removed stored items are deleted before the product is saved with its new item list.
            foreach (ProductItem it in deleted)
                it.DeleteSQL();
            product.Save();
        }
    }
}
