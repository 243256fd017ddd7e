/*
 * Shows the product inventory in a grid. Rows can be filtered, edited, exported and used to update
 * ingredient prices, or the same form can act as a product picker. _originalList is loaded from
 * Database.Products on Load and holds the working set. Every filter change, button action and
 * dialog result that changes it calls Refresh, which rebuilds the grid rows from that list, sums
 * the shown values and restores the selection. The constructor flag hides the editing buttons in
 * panelTop. Whether that panel is visible then decides whether a double-click edits a product or
 * picks it for the caller of Apply.
 */
namespace IceCreamCalculator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    public class InventoryForm : Form
    {
        /// <summary>
        /// Window message sent through SendMessage with wParam false and then true. This stops the
        /// grid from painting while Refresh rebuilds it, then lets it paint again.
        /// </summary>
        private const int
            WM_SETREDRAW = 11;

        /// <summary>
        /// Set to true only while Refresh is rebuilding the rows, and back to false at its end.
        /// </summary>
        private bool refreshingInventory = false;
        /// <summary>
        /// Working copy of all products that the grid shows. The filters only hide rows and never
        /// remove entries. New, recipe, ingredient and delete actions add to it or remove from it
        /// directly.
        /// </summary>
        private List<Product> _originalList = new List<Product>();
        /// <summary>
        /// Products chosen in picker mode. Apply returns it only when the dialog ends with OK.
        /// </summary>
        private List<Product> _selectedList = new List<Product>();

        private IContainer components;
        private DataGridView inventory;

        /// <summary>
        /// Win32 SendMessage from user32. The bool wParam carries the on or off flag for
        /// WM_SETREDRAW.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int SendMessage(
            nint hWnd,
            int uMsg,
            bool wParam,
            int lParam);

        /// <summary>
        /// Runs InitializeComponent before translating, so the controls exist to be translated.
        /// DoubleBuffered is protected on DataGridView, so reflection is used to turn it on.
        /// Passing sel as true hides panelTop, which puts the form into picker mode for the
        /// double-click handler.
        /// </summary>
        public InventoryForm(bool sel)
        {
            InitializeComponent();
            Translator.TranslateControl(this);
            inventory.GetType().GetProperty(
                "DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).SetValue(inventory, true, null);
            if (sel)
            {
                panelTop.Visible = false;
            }
        }

        /// <summary>
        /// Copies the product values and sorts them by Name with string.CompareTo, so the first,
        /// unsorted fill of the grid shows them alphabetically.
        /// </summary>
        private void InventoryForm_Load(object sender, EventArgs e)
        {
            _originalList = Database.Products.Values.ToList();
            _originalList.Sort((x, y) => x.Name.CompareTo(y.Name));
            Refresh(null);
        }

        /// <summary>
        /// Shows the form modally and returns the products collected in _selectedList if it closes
        /// with OK. Cancel or closing the window gives a new empty list instead. The form is
        /// disposed after the list is read.
        /// </summary>
        public static List<Product> Apply(
                bool sel)
        {
            using (
                InventoryForm form = new InventoryForm(sel))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form._selectedList;
                }
            }
            return new List<Product>();
        }

        /// <summary>
        /// Each row keeps its Product in the Tag of its product cell. The grid has MultiSelect off,
        /// so the first selected row is the only one. Returns null when no row is selected.
        /// </summary>
        private Product SelectedProduct()
        {
            if (inventory.SelectedRows.Count > 0)
            {
                return (Product)inventory.SelectedRows[0].Cells[productColumn.Name].Tag;
            }
            return null;
        }

        /// <summary>
        /// With and false, every word must occur in source: the first missing word returns false,
        /// otherwise the result is true. With and true, the first word found returns true, and
        /// finding none returns false. Words are trimmed but the comparison is case-sensitive, so
        /// callers pass upper-cased text. For example, source "MILK,NUTS" with words ["MILK","
        /// NUTS"] and and false gives true.
        /// </summary>
        private bool Search(
            string source,
            string[] words,
            bool and)
        {
            foreach (string wrd in words)
            {
                if (source.Contains(wrd.Trim()))
                {
                    if (and == true)
                    {
                        return true;
                    }
                }
                else
                {
                    if (and == false)
                    {
                        return false;
                    }
                }
            }
            if (and == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds all grid rows from _originalList through the name, tag and below-minimum
        /// filters. It then reselects either the given product or the one that was selected before,
        /// falling back to the old row index. Finally it updates the total label.
        /// </summary>
        private void Refresh(Product selectedProduct = null)
        {
            // The product given by the caller takes precedence over the current selection. Callers
            // pass a newly created or edited product so that it ends up selected.
            Product srcprod = SelectedProduct();

            if (selectedProduct != null)
            {
                srcprod = selectedProduct;
            }

            refreshingInventory = true;
            // The row index is saved before Clear, so a selection can still be restored by
            // position when the product is no longer shown.
            int prev = -1;
            if (inventory.SelectedRows.Count > 0)
            {
                prev = inventory.SelectedRows[0].Index;
            }
            inventory.Rows.Clear();
            // Painting is turned off only after Clear and turned on again at the end. Each row is
            // filled cell by cell, so this avoids repainting during the loop.
            SendMessage(inventory.Handle, WM_SETREDRAW, false, 0);
            double total = 0;
            int scrollTo = -1;
            foreach (Product prd in _originalList)
            {
                // Matching ignores case, because both the name and the box text are upper-cased
                // before Contains is called.
                if (tbxName.Text.Trim().ToUpperInvariant() == Lang.Empty() || prd.Name.ToUpperInvariant().Contains(tbxName.Text.Trim().ToUpperInvariant()))
                {
                    // The tag box is split on commas and every part must appear in the product's
                    // tag string (and false). An empty box splits into one empty word, which
                    // Contains always matches, so no product is filtered out.
                    string[] tgs = tbxTags.Text.Trim().ToUpperInvariant().Split(',');
                    if (!Search(IceCreamCalculator.Tag.ToString(prd.Tags).ToUpperInvariant(), tgs, false))
                    {
                        continue;
                    }
                    // With the box checked, only products whose Quantity is at or below MinLevel
                    // remain. A quantity equal to the minimum is still shown.
                    if (cbxBelowMinimum.Checked && prd.Quantity > prd.MinLevel)
                    {
                        continue;
                    }
                    int index = inventory.Rows.Add();
                    inventory.Rows[index].Cells[productColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[productColumn.Name].Value = prd.Name;
                    inventory.Rows[index].Cells[notesColumn.Name].Value = IceCreamCalculator.Tag.ToString(prd.Tags);
                    inventory.Rows[index].Cells[notesColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[quantityColumn.Name].Value = prd.Quantity;
                    inventory.Rows[index].Cells[quantityColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[minColumn.Name].Value = prd.MinLevel;
                    inventory.Rows[index].Cells[minColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    // Shows the total weight rather than the unit weight. For example, Quantity 4
                    // and Weight 0.25 give 1, formatted by Lang.Fmt() with invariant culture.
                    inventory.Rows[index].Cells[weightColumn.Name].Value = (prd.Quantity * prd.Weight).ToString(Lang.Fmt(), CultureInfo.InvariantCulture);
                    inventory.Rows[index].Cells[weightColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[valueColumn.Name].Value = prd.TotalValue(null).ToString(Lang.Fmt(), CultureInfo.InvariantCulture);
                    inventory.Rows[index].Cells[valueColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[bestBeforeColumn.Name].Value = prd.OldestBestBefore.ToShortDateString();
                    inventory.Rows[index].Cells[bestBeforeColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[createdColumn.Name].Value = prd.Created.ToShortDateString();
                    inventory.Rows[index].Cells[createdColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    inventory.Rows[index].Cells[changedColumn.Name].Value = prd.Changed.ToShortDateString();
                    inventory.Rows[index].Cells[changedColumn.Name].ToolTipText = LTF.DoubleClickToEdit;
                    // The Product is stored in the Tag of the product cell. SelectedProduct, the
                    // export, the price check and the cell handlers all read it back from there.
                    inventory.Rows[index].Cells[productColumn.Name].Tag = prd;

                    // The total covers only the rows that pass the filters, not the whole
                    // _originalList.
                    total += prd.TotalValue(null);
                    if (prd == srcprod)
                    {
                        scrollTo = index;
                    }
                }
            }

            // scrollTo is the index at the time the row was added. The row is selected before
            // sorting, and the Selected flag moves with the row when Sort reorders it.
            if (scrollTo >= 0)
            {
                inventory.ClearSelection();
                inventory.Rows[scrollTo].Selected = true;
            }

            // Rows are added in _originalList order, so a column sort the user chose is applied
            // again here. Otherwise every refresh would drop it.
            if (inventory.SortedColumn != null)
            {
                inventory.Sort(inventory.SortedColumn, inventory.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }

            // Used only when the preferred product was not found. An index past the end is clamped
            // to the last row: a previous index 7 with 5 rows left selects row 4. An empty grid
            // clamps to -1, and then nothing is selected.
            if (scrollTo < 0 && prev > 0)
            {
                if (prev >= inventory.Rows.Count)
                {
                    prev = inventory.Rows.Count - 1;
                }
                if (prev >= 0)
                {
                    inventory.ClearSelection();
                    inventory.Rows[prev].Selected = true;
                }
            }
            // Scrolling happens after sorting, so it uses the row's final position.
            if (inventory.SelectedRows.Count > 0)
            {
                ScrollToRow(inventory, inventory.SelectedRows[0].Index);
            }

            SendMessage(inventory.Handle, WM_SETREDRAW, true, 0);
            inventory.Refresh();
            // The label combines the translated word, a space and the sum of the shown values.
            lblTotalValue.Text = LTF.Total + Lang.Space() + total.ToString(Lang.Fmt(), CultureInfo.InvariantCulture);
            refreshingInventory = false;
        }

        /// <summary>
        /// Scrolls only when the row is outside the visible window. For example, with 10 visible
        /// rows, the first one at 20 and a target of 35, the first displayed row becomes 26, so row
        /// 35 is the last one visible. A row above the window becomes the first one shown.
        /// </summary>
        private void ScrollToRow(DataGridView grid, int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < grid.RowCount)
            {
                int visibleRows = grid.DisplayedRowCount(false);
                int firstVisibleRow = grid.FirstDisplayedScrollingRowIndex;
                if (rowIndex < firstVisibleRow)
                {
                    grid.FirstDisplayedScrollingRowIndex = rowIndex;
                }
                else if (rowIndex >= firstVisibleRow + visibleRows)
                {
                    grid.FirstDisplayedScrollingRowIndex = rowIndex - visibleRows + 1;
                }
            }
        }

        private void Inventory_CellMouseDoubleClick(
                object sender,
                DataGridViewCellMouseEventArgs e)
        {
            // A negative row index means a header was clicked, and there is no product to act on.
            if (e.RowIndex < 0) // Header
            {
                return;
            }
            Product product = (Product)inventory.Rows[e.RowIndex].Cells[productColumn.Name].Tag;
            if (product == null)
            {
                return;
            }

            // A hidden panelTop means picker mode. The product is collected and setting
            // DialogResult closes the modal dialog with OK. In normal mode, the product is opened
            // for editing and the grid is rebuilt only if that dialog reports a change.
            if (panelTop.Visible == false)
            {

                _selectedList.Add(product);

                DialogResult = DialogResult.OK;

            }
            else
            {
                if (IngredientSourceForm.Apply(product))
                {
                    Refresh(null);
                }
            }
        }

        /// <summary>
        /// Builds a table with a header row and one row of 13 cells per product, in the same column
        /// order as the headers, and writes it as a single named sheet. The result of
        /// CreateExcelDocument is returned unchanged.
        /// </summary>
        private bool ExportToExcelFile(
            string sheetName,
            List<Product> products,
            string fileName)
        {
            List<List<string>> sheetContent = new List<List<string>>();

            // Headers
            sheetContent.Add(new List<string>()
                  {Lang.ProductName,
                   Lang.Quantity,
                   Lang.Value,
                   Lang.Note,
                   Lang.Vendor,
                   Lang.Location,
                   Lang.Tags,
                   Lang.UPC,
                   Lang.UID,
                   Lang.MinimumLevel,
                   Lang.Ingredient,
                   Lang.Created,
                   Lang.Changed});

            // Data
            for (int i = 0; i < products.Count; i++)
            {
                List<string> newLine = new List<string>();
                Product prod = products[i];

                newLine.Add(prod.Name);
                newLine.Add(prod.Quantity.ToString(Lang.Fmt(), CultureInfo.InvariantCulture));
                newLine.Add(prod.TotalValue(null).ToString(Lang.Fmt(), CultureInfo.InvariantCulture));
                if (prod != null)
                {
                    // Environment.NewLine is replaced first, then any lone '\n' that remains. With
                    // CRLF as NewLine, "a\r\nb" becomes "a b" instead of getting two spaces, and
                    // the row stays on one line.
                    string note = prod.Note;
                    note = note.Replace(Environment.NewLine, Lang.Space());
                    note = note.Replace(Convert.ToString('\n'), Lang.Space());
                    newLine.Add(note);
                    newLine.Add(prod.Vendor);
                    newLine.Add(prod.Location);
                    newLine.Add(IceCreamCalculator.Tag.ToString(prod.Tags));
                    // The UPC is written with Lang.Apos() in front of it rather than as the bare
                    // value.
                    newLine.Add(Lang.Apos() + prod.UPC);
                    newLine.Add(prod.UserID);
                    newLine.Add(prod.MinLevel.ToString(Lang.Fmt(), CultureInfo.InvariantCulture));
                    // A product whose IngredientId is not in Database.Ingredients gets an empty
                    // cell, so the columns after it stay aligned with the headers.
                    if (Database.Ingredients.ContainsKey(prod.IngredientId))
                    {
                        newLine.Add(Database.Ingredients[prod.IngredientId].Name);
                    }
                    else
                    {
                        newLine.Add(Lang.Empty());
                    }
                    newLine.Add(prod.Created.ToShortDateString());
                    newLine.Add(prod.Changed.ToShortDateString());
                }
                sheetContent.Add(newLine);
            }

            return ExportToExcel.CreateExcelFile.CreateExcelDocument(
                new Dictionary<string, List<List<string>>>() { [sheetName] = sheetContent },
                fileName);
        }

        /// <summary>
        /// Writes one line per product with fields separated by Lang.Semi(). Every field, the last
        /// included, is followed by the separator. The header order here differs from the Excel
        /// export, so the two files do not share a column layout. If the file cannot be opened, a
        /// message is shown and false is returned before anything is written.
        /// </summary>
        private bool ExportToCSV(
            List<Product> p,
            string fileName)
        {
            StreamWriter w = null;
            try
            {
                w = new StreamWriter(fileName, false, Encoding.Default);
            }
            catch
            {
                _ = MessageBox.Show(fileName + LTF.E_186);
                return false;
            }
            // Headers
            w.Write(LTF.ProductName + Lang.Semi());
            w.Write(LTF.Note + Lang.Semi());
            w.Write(LTF.Vendor + Lang.Semi());
            w.Write(LTF.Location + Lang.Semi());
            w.Write(LTF.Tags + Lang.Semi());
            w.Write(LTF.UPC + Lang.Semi());
            w.Write(LTF.UID + Lang.Semi());
            w.Write(LTF.Quantity + Lang.Semi());
            w.Write(LTF.MinimumLevel + Lang.Semi());
            w.Write(LTF.Value + Lang.Semi());
            w.Write(LTF.Ingredient + Lang.Semi());
            w.Write(LTF.Created + Lang.Semi());
            w.Write(LTF.Changed + Lang.Semi());
            w.WriteLine();

            // Data
            for (int i = 0; i < p.Count; i++)
            {
                Product prd = p[i];
                string note = prd.Note;
                note = note.Replace(Environment.NewLine, Lang.Space());
                note = note.Replace(Convert.ToString('\n'), Lang.Space());
                w.Write(prd.Name + Lang.Semi());
                w.Write(note + Lang.Semi());
                w.Write(prd.Vendor + Lang.Semi());
                w.Write(prd.Location + Lang.Semi());
                w.Write(IceCreamCalculator.Tag.ToString(prd.Tags) + Lang.Semi());
                w.Write(prd.UPC + Lang.Semi());
                w.Write(prd.UserID + Lang.Semi());
                w.Write(prd.Quantity.ToString(Lang.Fmt(), CultureInfo.InvariantCulture) + Lang.Semi());
                w.Write(prd.MinLevel.ToString(Lang.Fmt(), CultureInfo.InvariantCulture) + Lang.Semi());
                w.Write(prd.TotalValue(null).ToString(Lang.Fmt(), CultureInfo.InvariantCulture) + Lang.Semi());
                if (Database.Ingredients.ContainsKey(prd.IngredientId))
                {
                    w.Write(Database.Ingredients[prd.IngredientId].Name + Lang.Semi());
                }
                else
                {
                    // An unknown ingredient still writes the separator, which keeps the fields
                    // after it in their columns.
                    w.Write(Lang.Semi());
                }
                w.Write(prd.Created.ToShortDateString() + Lang.Semi());
                w.Write(prd.Changed.ToShortDateString() + Lang.Semi());
                w.WriteLine();
            }
            w.Close();
            return true;
        }

        /// <summary>
        /// Exports the rows that are shown, in their current filter and sort order. Yes asks for a
        /// CSV path, No writes an .xlsx file to ICEAPI.ExcelFileName() and opens it, and Cancel
        /// does nothing. The default button is No.
        /// </summary>
        private void BtnExport_Click(
                object sender,
                EventArgs e)
        {
            // Moving focus away from the grid lets a cell that is still being edited finish its
            // edit before the rows are read.
            panelTop.Focus();
            List<Product> p = [];
            foreach (DataGridViewRow row in inventory.Rows)
            {
                p.Add((Product)row.Cells[productColumn.Name].Tag);
            }

            string fileName = ICEAPI.ExcelFileName();

            DialogResult result = MessageBox.Show(LTF.SaveToFileQ, LTF.Save, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Cancel)
            {
                return;
            }
            if (result == DialogResult.No)
            {
                if (ExportToExcelFile(Lang.SheetInventory(), p, fileName + Lang.XLSX()) == true)
                {
                    _ = ICEAPI.ProcessStart(fileName + Lang.XLSX(), Lang.Empty());
                    return;
                }
            }
            else
            {
                SaveFileDialog s = new SaveFileDialog();
                s.FileName = LTF.ListOfInventoryProducts;
                s.Filter = "CSV - separated by ;|*.csv";
                if (s.ShowDialog() == DialogResult.OK)
                {
                    _ = ExportToCSV(p, s.FileName);
                }
            }
        }

        private void TextBox1_TextChanged(
                object sender,
                EventArgs e)
        {
            Refresh(null);
        }

        private void TextBox2_TextChanged(
                object sender,
                EventArgs e)
        {
            Refresh(null);
        }

        private void CbxBelowMinimum_CheckedChanged(
                object sender,
                EventArgs e)
        {
            Refresh(null);
        }

        /// <summary>
        /// Each of the three assignments raises its change event, which calls Refresh. Values that
        /// are already cleared raise none.
        /// </summary>
        private void BtnClearSearch_Click(
                object sender,
                EventArgs e)
        {
            tbxName.Text = Lang.Empty();
            tbxTags.Text = Lang.Empty();
            cbxBelowMinimum.Checked = false;
        }

        private void BtnTagsSearch_Click(
                object sender,
                EventArgs e)
        {
            // Preselects the tags whose upper-cased names equal one of the comma-separated entries
            // in the box. The dialog edits list t in place. OK writes the chosen tags back, and
            // any other result clears the tag filter.
            List<Tag> t = Globals.Tags.Values.Where(x => tbxTags.Text.ToUpperInvariant().Split(',').Any(w => w.Trim() == x.Name.ToUpperInvariant())).ToList();
            if (HashTagForm.Apply(t) == true)
            {
                tbxTags.Text = IceCreamCalculator.Tag.ToString(t);
            }
            else
            {
                tbxTags.Text = Lang.Empty();
            }
            Refresh(null);
        }

        private void BtnNew_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            // If the add dialog succeeds, Refresh selects p as long as it is present in
            // _originalList.
            if (AddProductForm.Apply(_originalList, out Product p) == true)
            {
                Refresh(p);
            }
        }

        private void BtnFromIngredient_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            // The new product is added to _originalList only if the source dialog confirms it, so
            // a cancelled product never appears in the grid.
            Product p = new Product();
            if (IngredientSourceForm.Apply(p) == true)
            {
                _originalList.Add(p);
                Refresh(p);
            }
        }

        private void BtnDelete_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            Product p = SelectedProduct();

            if (p == null)
            {
                return;
            }

            if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The product is removed from the database first, then from the working list, and
                // the grid is rebuilt without it.
                p.DeleteSQL();
                _ = _originalList.Remove(p);
                Refresh(null);
            }
        }

        private void BtnFindProduct_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            // A null result means nothing was picked. The grid is rebuilt only if the edit dialog
            // reports a change, and the edited product is then selected.
            Product p2 = FindProductForm.Apply(_originalList);
            if (p2 != null)
            {
                if (IngredientSourceForm.Apply(p2))
                {
                    Refresh(p2);
                }
            }
        }

        private void Reset_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            // The stocktaking dialog runs without a result check, so the grid is always rebuilt
            // after it closes.
            StocktakingForm.Apply();
            Refresh(null);
        }

        private void BtnAdd_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            Product p = SelectedProduct();

            if (p == null)
            {
                return;
            }
            // Each click adds one unit, saves the product at once and rebuilds the grid, so the
            // weight, value and total follow the change.
            p.Quantity += 1.0d;
            p.Save();
            Refresh(null);
        }

        private void BtnSub_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            Product p = SelectedProduct();

            if (p == null)
            {
                return;
            }
            p.Quantity -= 1.0d;
            // The quantity never goes below zero. For example, 0.4 minus 1 gives -0.6, which is
            // set to 0.
            if (p.Quantity < 0)
            {
                p.Quantity = 0;
            }
            p.Save();
            Refresh(null);
        }

        private void InventoryForm_HelpButtonClicked(
                object sender,
                CancelEventArgs e)
        {
            // Cancelling the event suppresses the default context-help cursor and opens the help
            // file instead.
            e.Cancel = true;
            _ = ICEAPI.ProcessStart(ICEAPI.HelpFile(), Lang.Empty());
        }

        private void InventoryForm_Shown(
                object sender,
                EventArgs e)
        {
            Location = new Point(Math.Max(Left, 0), Math.Max(Top, 0)); // Mono's CenterParent may leave it off the screen
            tbxName.SelectAll();
            tbxName.Focus();
        }

        private void ButtonOK_Click(
                object sender,
                EventArgs e)
        {
            // button1 has DialogResult OK, so the form closes after this handler. With MultiSelect
            // off, at most one product is added.
            foreach (DataGridViewRow row in inventory.SelectedRows)
            {
                _selectedList.Add(row.Cells[productColumn.Name].Tag as Product);
            }
        }

        /// <summary>
        /// For each shown product that has an ingredient, at least one item and a positive Weight,
        /// the first item's Price is divided by Weight and compared with the ingredient's
        /// CostPerKg. A difference larger than 1 is reported. For example, price 120 and weight 0.5
        /// give 240, which against 200 is listed. Nothing is saved until the user confirms.
        /// </summary>
        private void btnPrices_Click(
                object sender,
                EventArgs e)
        {
            panelTop.Focus();
            var sb = new StringBuilder();

            var dict = new Dictionary<Ingredient, double>();

            foreach (DataGridViewRow row in inventory.Rows)
            {
                var prd = (Product)row.Cells[productColumn.Name].Tag;
                if (prd.IngredientId >= 0 && prd.Items.Count > 0 && Database.Ingredients.ContainsKey(prd.IngredientId))
                {
                    var ing = Database.Ingredients[prd.IngredientId];
                    var weighth = prd.Weight;

                    if (weighth > 0)
                    {
                        var pr = prd.Items[0].Price / weighth;

                        var cost = pr;
                        var cost1 = ing.CostPerKg;
                        if (Math.Abs(cost - cost1) > 1)
                        {
                            sb.AppendLine(ing.Name + Lang.Space() + ing.CostPerKgStr + Lang.Arrow() + pr.ToString(Lang.Fmt(), CultureInfo.InvariantCulture));
                            // Several products can share one ingredient. Each one adds a line to
                            // the message, but the dictionary keeps only the last value per
                            // ingredient, and that value is the one saved.
                            dict[ing] = cost;
                        }
                    }
                }
            }

            if (sb.ToString() == Lang.Empty())
            {
                _ = MessageBox.Show(LTF.E_188, LTF.Cost);
                return;
            }

            if (MessageBox.Show(LTF.PricesWereChangedQ + sb.ToString(), LTF.Cost, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                foreach (var key in dict.Keys)
                {
                    key.CostPerKg = dict[key];
                    key.Save();
                }
                // The count is the number of distinct ingredients that were updated, not the
                // number of lines listed.
                _ = MessageBox.Show(dict.Keys.Count.ToString() + LTF.PricesWereChanged);
            }
        }

        private void toolTip_Popup(object? sender, PopupEventArgs e)
        {
            // The handler is detached while the tooltip text is replaced with its translation, so
            // setting the tooltip inside its own Popup event does not call back into this handler.
            this.toolTip.Popup -= toolTip_Popup;
            toolTip.SetToolTip(e.AssociatedControl, Translator.GetString(toolTip.GetToolTip(e.AssociatedControl)));
            this.toolTip.Popup += toolTip_Popup;
        }

        private void BtnRecipe_Click(object sender, EventArgs e)
        {
            panelTop.Focus();
            // Only the first recipe returned is used. A null list and an empty list both end the
            // action.
            List<Recipe> recs = RecipeDBForm.Apply(true);
            if (recs == null)
                return;
            if (recs.Count == 0)
            {
                return;
            }
            var rec = recs[0];
            // A recipe that already has a product opens that product for editing. Otherwise a new
            // product is prepared from the recipe's name and ID, with Weight scaled by 0.001: a
            // recipe weight of 1500 gives 1.5. It joins _originalList only if the dialog confirms
            // it.
            var prods = Database.Products.Values.Where(xx => xx.RecipeId == rec.ID).ToList();
            if (prods.Count == 0)
            {
                Product prd = new Product();
                prd.Name = rec.Name;
                prd.Weight = 0.001 * rec.Weight();
                prd.RecipeId = rec.ID;
                if (IngredientSourceForm.Apply(prd) == true)
                {
                    _originalList.Add(prd);
                    Refresh(prd);
                }
            }
            else
            {
                if (IngredientSourceForm.Apply(prods[0]))
                {
                    Refresh(prods[0]);
                }
            }
        }

        private void inventory_ValidatingCell(object? sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 2 is quantityColumn, the only column that is not read-only. Non-empty text
            // that ICEAPI.GetWeight cannot parse cancels validation, which keeps the cell in edit
            // mode. Empty text passes.
            if (e.ColumnIndex == 2 && e.FormattedValue.ToString().Trim() != Lang.Empty())
            {
                if (!ICEAPI.GetWeight(e.FormattedValue.ToString().Trim(), out _))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// This handler is wired to CellEndEdit. It parses the committed quantity text again and
        /// saves it to the row's product.
        /// </summary>
        private void inventory_CellValidated(object? sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) // Header
            {
                return;
            }
            if (e.ColumnIndex == 2)
            {
                Product product = (Product)inventory.Rows[e.RowIndex].Cells[productColumn.Name].Tag;
                if (product == null)
                {
                    return;
                }
                product.Quantity = ICEAPI.GetWeight(inventory.Rows[e.RowIndex].Cells[2].Value.ToString());
                product.Save();
            }
        }

        /// <summary>
        /// Disposes the components container, which owns the tooltip, before the base form cleans
        /// up its controls.
        /// </summary>
        protected override void Dispose(
                bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the event handlers. The grid's column order
        /// fixes index 2 as the quantity column that the validation handlers check. The grid uses
        /// full-row selection with MultiSelect off, so at most one row is selected at a time.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InventoryForm));
            inventory = new DataGridView();
            panelButtons = new Panel();
            button1 = new Button();
            button2 = new Button();
            lblTotalValue = new Label();
            panelSearch = new Panel();
            checkBoxHover12 = new CheckBox();
            buttonClearSearch = new Button();
            btnTagsSearch = new Button();
            cbxBelowMinimum = new CheckBox();
            tbxTags = new TextBox();
            label2 = new Label();
            tbxName = new TextBox();
            label1 = new Label();
            panelTop = new Panel();
            buttonRecipeSelect = new Button();
            buttonNew = new Button();
            button5 = new Button();
            btnAdd = new Button();
            btnSub = new Button();
            button3 = new Button();
            btnPrices = new Button();
            btnFindProduct = new Button();
            BtnFromIngredient = new Button();
            btnDelete = new Button();
            toolTip = new ToolTip(components);
            productColumn = new DataGridViewTextBoxColumn();
            notesColumn = new DataGridViewTextBoxColumn();
            quantityColumn = new DataGridViewTextBoxColumn();
            minColumn = new DataGridViewTextBoxColumn();
            weightColumn = new DataGridViewTextBoxColumn();
            valueColumn = new DataGridViewTextBoxColumn();
            bestBeforeColumn = new DataGridViewTextBoxColumn();
            createdColumn = new DataGridViewTextBoxColumn();
            changedColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)inventory).BeginInit();
            panelButtons.SuspendLayout();
            panelSearch.SuspendLayout();
            panelTop.SuspendLayout();
            SuspendLayout();
            // 
            // inventory
            // 
            inventory.AllowUserToAddRows = false;
            inventory.AllowUserToDeleteRows = false;
            inventory.AllowUserToResizeColumns = false;
            inventory.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            inventory.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.Azure;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            inventory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            inventory.ColumnHeadersHeight = 24;
            inventory.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            inventory.Columns.AddRange(new DataGridViewColumn[] { productColumn, notesColumn, quantityColumn, minColumn, weightColumn, valueColumn, bestBeforeColumn, createdColumn, changedColumn });
            inventory.Dock = DockStyle.Fill;
            inventory.EditMode = DataGridViewEditMode.EditOnEnter;
            inventory.EnableHeadersVisualStyles = false;
            inventory.Location = new Point(0, 119);
            inventory.MultiSelect = false;
            inventory.Name = "inventory";
            inventory.RowHeadersVisible = false;
            inventory.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            inventory.ScrollBars = ScrollBars.Vertical;
            inventory.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            inventory.ShowEditingIcon = false;
            inventory.Size = new Size(1280, 465);
            inventory.TabIndex = 220;
            inventory.CellMouseDoubleClick += Inventory_CellMouseDoubleClick;
            inventory.CellEndEdit += inventory_CellValidated; // Mono raises CellValidated before the edit is in the cell
            inventory.CellValidating += inventory_ValidatingCell;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(button1);
            panelButtons.Controls.Add(button2);
            panelButtons.Controls.Add(lblTotalValue);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 584);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(1280, 56);
            panelButtons.TabIndex = 221;
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.None;
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(537, 17);
            button1.Name = "button1";
            button1.Size = new Size(100, 23);
            button1.TabIndex = 2;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            button1.Click += ButtonOK_Click;
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.None;
            button2.DialogResult = DialogResult.Cancel;
            button2.Location = new Point(643, 17);
            button2.Name = "button2";
            button2.Size = new Size(100, 23);
            button2.TabIndex = 1;
            button2.Text = "Cancel";
            button2.UseVisualStyleBackColor = true;
            // 
            // lblTotalValue
            // 
            lblTotalValue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTotalValue.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            lblTotalValue.ImeMode = ImeMode.NoControl;
            lblTotalValue.Location = new Point(1008, 17);
            lblTotalValue.Name = "lblTotalValue";
            lblTotalValue.Size = new Size(266, 23);
            lblTotalValue.TabIndex = 0;
            lblTotalValue.Text = "-";
            lblTotalValue.TextAlign = ContentAlignment.TopRight;
            toolTip.SetToolTip(lblTotalValue, "lblTotalValue");
            // 
            // panelSearch
            // 
            panelSearch.BackColor = Color.Gainsboro;
            panelSearch.Controls.Add(checkBoxHover12);
            panelSearch.Controls.Add(buttonClearSearch);
            panelSearch.Controls.Add(btnTagsSearch);
            panelSearch.Controls.Add(cbxBelowMinimum);
            panelSearch.Controls.Add(tbxTags);
            panelSearch.Controls.Add(label2);
            panelSearch.Controls.Add(tbxName);
            panelSearch.Controls.Add(label1);
            panelSearch.Dock = DockStyle.Top;
            panelSearch.Location = new Point(0, 67);
            panelSearch.Name = "panelSearch";
            panelSearch.Size = new Size(1280, 52);
            panelSearch.TabIndex = 219;
            // 
            // checkBoxHover12
            // 
            checkBoxHover12.AutoSize = true;
            checkBoxHover12.ImeMode = ImeMode.NoControl;
            checkBoxHover12.Location = new Point(363, 8);
            checkBoxHover12.Name = "checkBoxHover12";
            checkBoxHover12.Size = new Size(37, 17);
            checkBoxHover12.TabIndex = 275;
            checkBoxHover12.Text = "...";
            checkBoxHover12.UseVisualStyleBackColor = true;
            // 
            // buttonClearSearch
            // 
            buttonClearSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonClearSearch.ImeMode = ImeMode.NoControl;
            buttonClearSearch.Location = new Point(1136, 24);
            buttonClearSearch.Name = "buttonClearSearch";
            buttonClearSearch.Size = new Size(138, 23);
            buttonClearSearch.TabIndex = 274;
            buttonClearSearch.Text = "X";
            buttonClearSearch.TextAlign = ContentAlignment.MiddleLeft;
            buttonClearSearch.UseVisualStyleBackColor = true;
            buttonClearSearch.Click += BtnClearSearch_Click;
            // 
            // btnTagsSearch
            // 
            btnTagsSearch.FlatAppearance.BorderSize = 0;
            btnTagsSearch.FlatStyle = FlatStyle.Flat;
            btnTagsSearch.Image = (Image)resources.GetObject("btnTagsSearch.Image");
            btnTagsSearch.ImeMode = ImeMode.NoControl;
            btnTagsSearch.Location = new Point(441, 20);
            btnTagsSearch.Name = "btnTagsSearch";
            btnTagsSearch.Size = new Size(28, 28);
            btnTagsSearch.TabIndex = 273;
            btnTagsSearch.UseVisualStyleBackColor = true;
            btnTagsSearch.Click += BtnTagsSearch_Click;
            // 
            // cbxBelowMinimum
            // 
            cbxBelowMinimum.AutoSize = true;
            cbxBelowMinimum.ImeMode = ImeMode.NoControl;
            cbxBelowMinimum.Location = new Point(491, 28);
            cbxBelowMinimum.Name = "cbxBelowMinimum";
            cbxBelowMinimum.Size = new Size(83, 17);
            cbxBelowMinimum.TabIndex = 217;
            cbxBelowMinimum.Text = "Minimum";
            toolTip.SetToolTip(cbxBelowMinimum, "cbxBelowMinimum");
            cbxBelowMinimum.UseVisualStyleBackColor = true;
            cbxBelowMinimum.CheckedChanged += CbxBelowMinimum_CheckedChanged;
            // 
            // tbxTags
            // 
            tbxTags.Location = new Point(205, 25);
            tbxTags.Name = "tbxTags";
            tbxTags.ReadOnly = true;
            tbxTags.Size = new Size(232, 20);
            tbxTags.TabIndex = 215;
            tbxTags.TextChanged += TextBox2_TextChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(205, 9);
            label2.Name = "label2";
            label2.Size = new Size(26, 13);
            label2.TabIndex = 216;
            label2.Text = "Tags";
            // 
            // tbxName
            // 
            tbxName.Location = new Point(9, 25);
            tbxName.Name = "tbxName";
            tbxName.Size = new Size(190, 20);
            tbxName.TabIndex = 213;
            tbxName.TextChanged += TextBox1_TextChanged;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(9, 9);
            label1.Name = "label1";
            label1.Size = new Size(35, 13);
            label1.TabIndex = 214;
            label1.Text = "Name";
            // 
            // panelTop
            // 
            panelTop.Controls.Add(buttonRecipeSelect);
            panelTop.Controls.Add(btnPrices);
            panelTop.Controls.Add(btnAdd);
            panelTop.Controls.Add(btnSub);
            panelTop.Controls.Add(button3);
            panelTop.Controls.Add(buttonNew);
            panelTop.Controls.Add(button5);
            panelTop.Controls.Add(btnFindProduct);
            panelTop.Controls.Add(BtnFromIngredient);
            panelTop.Controls.Add(btnDelete);
            panelTop.Dock = DockStyle.Top;
            panelTop.Location = new Point(0, 0);
            panelTop.Name = "panelTop";
            panelTop.Size = new Size(1280, 67);
            panelTop.TabIndex = 218;
            // 
            // buttonRecipeSelect
            // 
            buttonRecipeSelect.ImeMode = ImeMode.NoControl;
            buttonRecipeSelect.Location = new Point(199, 3);
            buttonRecipeSelect.Margin = new Padding(2);
            buttonRecipeSelect.Name = "buttonRecipeSelect";
            buttonRecipeSelect.Size = new Size(93, 61);
            buttonRecipeSelect.TabIndex = 511;
            buttonRecipeSelect.Text = "Recipe";
            toolTip.SetToolTip(buttonRecipeSelect, "Create product from recipe");
            buttonRecipeSelect.UseVisualStyleBackColor = true;
            buttonRecipeSelect.Click += BtnRecipe_Click;
            // 
            // buttonNew
            // 
            buttonNew.ImeMode = ImeMode.NoControl;
            buttonNew.Location = new Point(102, 3);
            buttonNew.Margin = new Padding(2);
            buttonNew.Name = "buttonNew";
            buttonNew.Size = new Size(93, 61);
            buttonNew.TabIndex = 2;
            buttonNew.Text = "New";
            toolTip.SetToolTip(buttonNew, "Create product from recipe");
            buttonNew.UseVisualStyleBackColor = true;
            buttonNew.Click += BtnNew_Click;
            // 
            // button5
            // 
            button5.ImeMode = ImeMode.NoControl;
            button5.Location = new Point(5, 3);
            button5.Margin = new Padding(2);
            button5.Name = "button5";
            button5.Size = new Size(93, 61);
            button5.TabIndex = 3;
            button5.Text = "Export";
            toolTip.SetToolTip(button5, "Export to Excel");
            button5.UseVisualStyleBackColor = true;
            button5.Click += BtnExport_Click;
            // 
            // btnAdd
            // 
            btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAdd.FlatAppearance.BorderSize = 0;
            btnAdd.FlatStyle = FlatStyle.Flat;
            btnAdd.Image = (Image)resources.GetObject("btnAdd.Image");
            btnAdd.ImeMode = ImeMode.NoControl;
            btnAdd.Location = new Point(1212, 33);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(28, 28);
            btnAdd.TabIndex = 508;
            toolTip.SetToolTip(btnAdd, "Add 1");
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += BtnAdd_Click;
            // 
            // btnSub
            // 
            btnSub.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSub.FlatAppearance.BorderSize = 0;
            btnSub.FlatStyle = FlatStyle.Flat;
            btnSub.Image = (Image)resources.GetObject("btnSub.Image");
            btnSub.ImeMode = ImeMode.NoControl;
            btnSub.Location = new Point(1246, 33);
            btnSub.Name = "btnSub";
            btnSub.Size = new Size(28, 28);
            btnSub.TabIndex = 509;
            toolTip.SetToolTip(btnSub, "Subtract 1");
            btnSub.UseVisualStyleBackColor = true;
            btnSub.Click += BtnSub_Click;
            // 
            // button3
            // 
            button3.ImeMode = ImeMode.NoControl;
            button3.Location = new Point(588, 3);
            button3.Name = "button3";
            button3.Size = new Size(93, 61);
            button3.TabIndex = 7;
            button3.Text = "Reset";
            toolTip.SetToolTip(button3, "Reset product quantity");
            button3.UseVisualStyleBackColor = true;
            button3.Click += Reset_Click;
            // 
            // btnPrices
            // 
            btnPrices.ImeMode = ImeMode.NoControl;
            btnPrices.Location = new Point(687, 3);
            btnPrices.Name = "btnPrices";
            btnPrices.Size = new Size(93, 61);
            btnPrices.TabIndex = 510;
            btnPrices.Text = "Prices";
            toolTip.SetToolTip(btnPrices, "Calculte ingredient price from product selling price");
            btnPrices.UseVisualStyleBackColor = true;
            btnPrices.Click += btnPrices_Click;
            // 
            // btnFindProduct
            // 
            btnFindProduct.ImeMode = ImeMode.NoControl;
            btnFindProduct.Location = new Point(490, 3);
            btnFindProduct.Margin = new Padding(2);
            btnFindProduct.Name = "btnFindProduct";
            btnFindProduct.Size = new Size(93, 61);
            btnFindProduct.TabIndex = 6;
            btnFindProduct.Text = "Read";
            toolTip.SetToolTip(btnFindProduct, "Find the saved product in database");
            btnFindProduct.UseVisualStyleBackColor = true;
            btnFindProduct.Click += BtnFindProduct_Click;
            // 
            // BtnFromIngredient
            // 
            BtnFromIngredient.ImeMode = ImeMode.NoControl;
            BtnFromIngredient.Location = new Point(296, 3);
            BtnFromIngredient.Margin = new Padding(2);
            BtnFromIngredient.Name = "BtnFromIngredient";
            BtnFromIngredient.Size = new Size(93, 61);
            BtnFromIngredient.TabIndex = 4;
            BtnFromIngredient.Text = "To select";
            toolTip.SetToolTip(BtnFromIngredient, "Edit ingredient");
            BtnFromIngredient.UseVisualStyleBackColor = true;
            BtnFromIngredient.Click += BtnFromIngredient_Click;
            // 
            // btnDelete
            // 
            btnDelete.ImeMode = ImeMode.NoControl;
            btnDelete.Location = new Point(393, 3);
            btnDelete.Margin = new Padding(2);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(93, 61);
            btnDelete.TabIndex = 5;
            btnDelete.Text = "Delete";
            toolTip.SetToolTip(btnDelete, "Delete product");
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += BtnDelete_Click;
            // 
            // toolTip
            // 
            toolTip.Popup += toolTip_Popup;
            // 
            // productColumn
            // 
            productColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            productColumn.HeaderText = "Name";
            productColumn.MinimumWidth = 200;
            productColumn.Name = "productColumn";
            productColumn.ReadOnly = true;
            // 
            // notesColumn
            // 
            notesColumn.HeaderText = "Notes";
            notesColumn.MinimumWidth = 100;
            notesColumn.Name = "notesColumn";
            notesColumn.ReadOnly = true;
            notesColumn.Width = 300;
            // 
            // quantityColumn
            // 
            quantityColumn.FillWeight = 20F;
            quantityColumn.HeaderText = "Quantity";
            quantityColumn.MinimumWidth = 50;
            quantityColumn.Name = "quantityColumn";
            quantityColumn.Width = 50;
            // 
            // minColumn
            // 
            minColumn.HeaderText = "Minimum";
            minColumn.MinimumWidth = 50;
            minColumn.Name = "minColumn";
            minColumn.ReadOnly = true;
            // 
            // weightColumn
            // 
            weightColumn.FillWeight = 20F;
            weightColumn.HeaderText = "Weight kg";
            weightColumn.MinimumWidth = 100;
            weightColumn.Name = "weightColumn";
            weightColumn.ReadOnly = true;
            weightColumn.Width = 125;
            // 
            // valueColumn
            // 
            valueColumn.FillWeight = 20F;
            valueColumn.HeaderText = "Value CZK";
            valueColumn.MinimumWidth = 100;
            valueColumn.Name = "valueColumn";
            valueColumn.ReadOnly = true;
            valueColumn.Width = 125;
            // 
            // bestBeforeColumn
            // 
            bestBeforeColumn.HeaderText = "Best Before";
            bestBeforeColumn.Name = "bestBeforeColumn";
            bestBeforeColumn.ReadOnly = true;
            // 
            // createdColumn
            // 
            createdColumn.HeaderText = "Created";
            createdColumn.Name = "createdColumn";
            createdColumn.ReadOnly = true;
            // 
            // changedColumn
            // 
            changedColumn.HeaderText = "Changed";
            changedColumn.Name = "Changed";
            changedColumn.ReadOnly = true;
            // 
            // InventoryForm
            // 
            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = button2;
            ClientSize = new Size(1280, 640);
            Controls.Add(inventory);
            Controls.Add(panelButtons);
            Controls.Add(panelSearch);
            Controls.Add(panelTop);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InventoryForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Inventory";
            HelpButtonClicked += InventoryForm_HelpButtonClicked;
            Load += InventoryForm_Load;
            Shown += InventoryForm_Shown;
            ((System.ComponentModel.ISupportInitialize)inventory).EndInit();
            panelButtons.ResumeLayout(false);
            panelSearch.ResumeLayout(false);
            panelSearch.PerformLayout();
            panelTop.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Refresh and the other handlers address cells through each column's Name. A column's Name
        /// can differ from its field name without breaking those lookups.
        /// </summary>
        private DataGridViewTextBoxColumn productColumn;
        private DataGridViewTextBoxColumn notesColumn;
        private DataGridViewTextBoxColumn quantityColumn;
        private DataGridViewTextBoxColumn minColumn;
        private DataGridViewTextBoxColumn weightColumn;
        private DataGridViewTextBoxColumn valueColumn;
        private DataGridViewTextBoxColumn bestBeforeColumn;
        private DataGridViewTextBoxColumn createdColumn;
        private DataGridViewTextBoxColumn changedColumn;
        private Panel panelButtons;
        private Label lblTotalValue;
        private Panel panelSearch;
        private CheckBox checkBoxHover12;
        private Button buttonClearSearch;
        private Button btnTagsSearch;
        /// <summary>
        /// When checked, only products whose Quantity is at or below MinLevel are shown.
        /// </summary>
        private CheckBox cbxBelowMinimum;
        /// <summary>
        /// Read-only text that is filled by the tag dialog or cleared by the clear button. Each
        /// change refilters the grid.
        /// </summary>
        private TextBox tbxTags;
        private Label label2;
        private TextBox tbxName;
        private Label label1;
        /// <summary>
        /// Besides holding the editing buttons, its visibility is the flag that tells picker mode
        /// from edit mode.
        /// </summary>
        private Panel panelTop;
        private Button buttonRecipeSelect;
        private Button buttonNew;
        private Button button5;
        private Button btnAdd;
        private Button btnSub;
        private Button button3;
        private Button btnFindProduct;
        private Button BtnFromIngredient;
        private Button btnDelete;
        private Button btnPrices;
        private ToolTip toolTip;
        private Button button1;
        private Button button2;
    }
}
