/*
 * Every grid row's Tag holds a copy of one of the stocktaking's items, so nothing reaches the
 * stocktaking before OK. Quantity and price text is checked while typed and written into the row's
 * copy when the edit ends. AddProduct changes or adds those copies; it is called by Add and by
 * ScanProductForm, which is given this form. Update saves quantities on the products themselves at
 * once, apart from OK and Cancel. OK's click handler copies the name, type and lines into the
 * stocktaking before the dialog closes, while Cancel drops the copies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    // edits a stocktaking: its name, type and counted products (picked from the inventory or scanned, each scan counts one more);
    // Update sets the products' quantities to the counts; OK saves the stocktaking
    public class EditStocktakingForm : Form
    {
        private StockTaking inv;
        private TextBox tbName = new TextBox();
        private ComboBox cbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private DataGridView grid = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public EditStocktakingForm(StockTaking inv)
        {
            this.inv = inv;
            Text = LTF.Inventory + " - " + inv.Name;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(584, 480);
            Controls.Add(new Label { Text = LTF.Name, AutoSize = true, Location = new Point(12, 15) });
            tbName.SetBounds(80, 12, 250, 20);
            // A stocktaking whose name equals Lang.Empty() gets today's short date as its proposed
            // name.
            tbName.Text = inv.Name == Lang.Empty() ? DateTime.Now.ToShortDateString() : inv.Name;
            cbType.SetBounds(342, 12, 230, 20);
            cbType.Items.AddRange(new object[] { "Undefined", "Cocktail", "Flavour", "Ready Made" });
            // Type is an index into the four entries; an out-of-range value such as -1 or 7 shows
            // as the first, Undefined.
            cbType.SelectedIndex = inv.Type >= 0 && inv.Type < cbType.Items.Count ? inv.Type : 0;
            Controls.Add(tbName);
            Controls.Add(cbType);
            grid.SetBounds(12, 44, 560, 350);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("name", LTF.ProductName);
            grid.Columns.Add("qty", LTF.Quantity);
            grid.Columns.Add("price", "Price");
            grid.Columns[0].ReadOnly = true;
            // With the default fill weight of 100 on the other two columns, the name takes 300 of
            // 500 parts, three fifths of the width.
            grid.Columns[0].FillWeight = 300;
            // Quantity or price text that GetWeight can't read cancels validation, keeping the
            // user in the cell.
            grid.CellValidating += Grid_CellValidating;
            grid.CellEndEdit += Grid_CellValidated; // Mono raises CellValidated before the edit is in the cell
            Controls.Add(grid);
            // Copies, so edits made before Cancel don't reach the stocktaking's own items.
            foreach (StockTakingItem it in inv.Items)
                AddLine(new StockTakingItem(it.ProdId, it.StocktakingId, it.Name, it.Qty, it.Price));
            Btn(LTF.Add, 12, 404, (s, e) =>
            {
                foreach (Product p in InventoryForm.Apply(true))
                    AddProduct(p);
            });
            Btn("Scan", 108, 404, (s, e) => ScanProductForm.Apply(this));
            Btn(LTF.Delete, 204, 404, (s, e) =>
            {
                // MultiSelect is off and rows are selected whole, so at most one row is removed.
                if (grid.SelectedRows.Count > 0)
                    grid.Rows.Remove(grid.SelectedRows[0]);
            });
            Btn(LTF.Update, 300, 404, ButtonUpdate_Click);
            Button ok = Btn(LTF.OK, 386, 444, ButtonOK_Click);
            ok.DialogResult = DialogResult.OK;
            Button cancel = Btn("Cancel", 482, 444, null);
            cancel.DialogResult = DialogResult.Cancel;
            // Without this, pressing Cancel while a cell holds rejected text would be blocked by
            // that cell's validation.
            cancel.CausesValidation = false;
            CancelButton = cancel;
            Translator.TranslateControl(this);
        }

        public static bool Apply(StockTaking inv)
        {
            using (EditStocktakingForm form = new EditStocktakingForm(inv))
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        // the product counted once more
        public void AddProduct(Product p)
        {
            // Lines match on product ID, so scanning one product three times leaves a single line
            // with quantity 3. A product not yet listed gets a new line with quantity 1 and its
            // LastPrice. Either way, the current cell moves to the line's quantity.
            foreach (DataGridViewRow row in grid.Rows)
            {
                StockTakingItem it = (StockTakingItem)row.Tag;
                if (it.ProdId == p.ID)
                {
                    it.Qty += 1;
                    row.Cells[1].Value = FormatNumber(it.Qty);
                    grid.CurrentCell = row.Cells[1];
                    return;
                }
            }
            AddLine(new StockTakingItem(p.ID, inv.ID, p.Name, 1, p.LastPrice));
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[1];
        }

        private void AddLine(StockTakingItem it)
        {
            int r = grid.Rows.Add(it.Name, FormatNumber(it.Qty), FormatNumber(it.Price));
            grid.Rows[r].Tag = it;
        }

        private static string FormatNumber(double d)
        {
            // Up to three decimals, no trailing zeros, invariant culture: 3 gives 3, 2.5 gives
            // 2.5, 1.23456 gives 1.235.
            return d.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private Button Btn(string caption, int x, int y, EventHandler click)
        {
            Button b = new Button { Text = caption, Location = new Point(x, y), Size = new Size(90, 25), UseVisualStyleBackColor = true };
            b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            if (click != null)
                b.Click += click;
            Controls.Add(b);
            return b;
        }

        private List<StockTakingItem> Lines()
        {
            // The tagged items in the grid's row order; rows removed with Delete are left out.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (StockTakingItem)r.Tag).ToList();
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 is the read-only name; columns 1 and 2 must hold text GetWeight accepts.
            if (e.ColumnIndex > 0 && !ICEAPI.GetWeight(Convert.ToString(e.FormattedValue), out _))
                e.Cancel = true;
        }

        private void Grid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (row -1) and the name column are ignored; column 1 sets the item's
            // quantity, column 2 its price.
            if (e.RowIndex < 0 || e.ColumnIndex <= 0)
                return;
            StockTakingItem it = (StockTakingItem)grid.Rows[e.RowIndex].Tag;
            double d = ICEAPI.GetWeight(Convert.ToString(grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            if (e.ColumnIndex == 1)
                it.Qty = d;
            else
                it.Price = d;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // Only lines linked to a product are written, each product saved on its own; the
            // stocktaking itself is not saved here.
            foreach (StockTakingItem it in Lines().Where(x => x.Prod != null))
            {
                it.Prod.Quantity = it.Qty;
                it.Prod.Save();
            }
            MessageBox.Show(LTF.InventoryUpdated, LTF.Inventory);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // The name is trimmed, and the lines replace the stocktaking's Items as a new list in
            // row order.
            inv.Name = tbName.Text.Trim();
            inv.Type = cbType.SelectedIndex;
            inv.Items = Lines();
            inv.Save();
        }
    }
}
