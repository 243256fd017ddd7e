/*
 * Turns tab-separated text from the clipboard into Ingredient objects and saves them. The first
 * pasted line becomes the grid's column headers and each later line a row. Double-clicking a
 * column asks MapColumns for a mapping number and a unit factor, which are stored per column
 * index. Preview reads every row through those mappings into Ingredient objects, swaps the grid
 * for a fixed set of named columns showing them, and keeps the pasted columns and rows so a second
 * press restores them. OK saves the previewed ingredients, and refuses to close until a preview
 * exists.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace IceCreamCalculator;

/// <summary>
/// Provides the dialog that allows to clipboard from Excel to insert into ingredients database table.
/// </summary>
public partial class BulkImport : Form
{
    /// <summary>
    /// Pasted header text per column index, used to rebuild the header whenever that column's
    /// mapping changes or is cleared.
    /// </summary>
    private Dictionary<int, string> columnOrigNames = new();

    /// <summary>
    /// Mapping number per pasted column index. A value of 0 means unmapped and matches no case in
    /// GetIngredients; positive values select which Ingredient property the cell fills.
    /// </summary>
    private Dictionary<int, int> ColNameToMap = new();

    /// <summary>
    /// Multiplier per pasted column index that GetVal applies to every parsed number; it starts at
    /// 1, so values pass unchanged until MapColumns sets another factor.
    /// </summary>
    private Dictionary<int, double> ColNameToUnit = new();

    /// <summary>
    /// Result of the last preview; btnOk_Click saves exactly these objects, not the grid contents.
    /// </summary>
    private List<Ingredient> ingredients = new();

    /// <summary>
    /// True while the grid shows the preview instead of the pasted data; it blocks mapping changes
    /// and is required before saving.
    /// </summary>
    private bool isPreviewed = false;

    /// <summary>
    /// Pasted column objects, kept so leaving the preview can re-add them with their headers and
    /// mapping colours intact.
    /// </summary>
    private List<DataGridViewColumn> userOrigColumns = new();

    /// <summary>
    /// Pasted row objects, kept for the same restore as the columns.
    /// </summary>
    private List<DataGridViewRow> userOrigRows = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="BulkImport"/> class.
    /// </summary>
    public BulkImport()
    {
        InitializeComponent();
        // Runs after InitializeComponent because it works on controls that must already exist.
        Translator.TranslateControl(this);
        DBGRes.DoubleBuffer(grIngredients, true);
    }

    /// <summary>
	/// Applies the dialog.
	/// </summary>
    public static void Apply()
    {
        // The form is disposed once the modal dialog returns; its DialogResult is not read here
        // because saving already happened in btnOk_Click.
        using var form = new BulkImport();
        form.ShowDialog();
    }

    private void btnFromClipboard_Click(object sender, EventArgs e)
    {
        var clipDataO = (DataObject)Clipboard.GetDataObject();

        // Only text content is used; other clipboard content leaves the grid and all stored state
        // untouched.
        if (clipDataO.GetDataPresent(DataFormats.Text))
        {
            // Starts a fresh paste. ColNameToMap and ColNameToUnit are not recreated; their
            // entries are overwritten below for each new column index.
            grIngredients.Rows.Clear();
            grIngredients.Columns.Clear();
            columnOrigNames = new();
            userOrigColumns = new();
            userOrigRows = new();

            // Trailing CR and LF are trimmed first so a final line break does not produce an empty
            // last row. For example "A\tB\r\n1\t2\r\n" splits into "A\tB" and "1\t2".
            var splitRowsByEnter = Regex.Split(
                clipDataO.GetData(DataFormats.Text).ToString().TrimEnd("\r\n".ToCharArray()),
                "\r\n");

            // Each tab-separated field of the header line becomes one column, with the field used
            // as both name and header text.
            foreach (var colName in splitRowsByEnter[0].Split('\t'))
            {
                var colIndex = grIngredients.Columns.Add(colName, colName);
                userOrigColumns.Add(grIngredients.Columns[colIndex]);
                columnOrigNames[colIndex] = colName;
                // Sorting is disabled so rows stay in pasted order and header clicks do not
                // reorder them.
                grIngredients.Columns[colIndex].SortMode =
                    DataGridViewColumnSortMode.NotSortable;
                // Every new column starts unmapped, with unit factor 1.
                ColNameToMap[colIndex] = 0;
                ColNameToUnit[colIndex] = 1;
            }

            var i0 = 0;
            for (var i = 1; i < splitRowsByEnter.Length; i++)
            {
                var splitItemsByTab = splitRowsByEnter[i].Split('\t');

                var rowIndex = grIngredients.Rows.Add();
                var cnt = grIngredients.Rows.Count;
                using (var dr = grIngredients.Rows[i0])
                {
                    // Fields fill cells by position, so the n-th field of a line lands under the
                    // n-th header.
                    for (var i2 = 0; i2 < splitItemsByTab.Length; i2++)
                    {
                        dr.Cells[i2].Value = splitItemsByTab[i2];
                    }
                }

                // Keeps the row object so Back can re-add it.
                userOrigRows.Add(grIngredients.Rows[rowIndex]);

                i0++;
            }
        }
    }

    private void grIngredients_ColumnHeaderMouseClick(
        object sender,
        DataGridViewCellEventArgs e)
    {
    }

    private void grIngredients_ColumnHeaderMouseDoubleClick(
        object sender,
        DataGridViewCellEventArgs e)
    {
        // Mappings are only changed on the pasted data; in preview the columns are the fixed ones
        // from InitGrid, whose indices do not match the stored mappings.
        if (isPreviewed)
        {
            return;
        }

        var rowIndex = e.RowIndex;
        var colIndex = e.ColumnIndex;

        // MapColumns.Apply receives the column's current mapping and unit. Only when it returns
        // true do its outputs replace them; otherwise the column stays as it was.
        if (MapColumns.Apply(
                ColNameToMap[colIndex],
                ColNameToUnit[colIndex],
                out var mapping,
                out var unit))
        {
            ColNameToMap[colIndex] = mapping;
            ColNameToUnit[colIndex] = unit;

            // A mapping of 0 or less restores the plain pasted header. For example, a column "Fat"
            // given mapping 11 shows "Fat: " followed by MapColumns.Mappings[11], in red.
            if (mapping <= 0)
            {
                grIngredients.Columns[colIndex].HeaderText =
                    columnOrigNames[colIndex];
            }
            else
            {
                grIngredients.Columns[colIndex].HeaderText =
                    columnOrigNames[colIndex] + ": " +
                    MapColumns.Mappings[mapping];
            }

            var color = mapping > 0 ? Color.Red : Color.Black;
            grIngredients.Columns[colIndex].HeaderCell.Style.ForeColor =
                color;
            // Header text length may have changed, so the column widths are recomputed.
            grIngredients.AutoResizeColumns();
        }
    }

    private void btnBulkPreview_Click(object sender, EventArgs e)
    {
        if (!isPreviewed)
        {
            // GetIngredients has to run before the rows are cleared because it reads the pasted
            // cells and the per-index mappings.
            ingredients = GetIngredients();
            grIngredients.Rows.Clear();
            // Replaces the pasted columns with the named columns that AddIngredients addresses by
            // name.
            InitGrid();
            AddIngredients(ingredients!);

            foreach (DataGridViewColumn dgvc in grIngredients.Columns)
            {
                // Fill mode with a 50-pixel minimum replaces the per-column size modes that AddCol
                // set.
                dgvc.AutoSizeMode =
                    DataGridViewAutoSizeColumnMode.Fill;
                dgvc.MinimumWidth = 50;
            }

            grIngredients.AutoResizeColumns();
            grIngredients.AutoResizeColumnHeadersHeight();

            // The same button now offers returning to the pasted data.
            btnBulkPreview.Text = LTF.Back;
        }
        else
        {
            // Back: the kept column and row objects are re-added in their original order, so
            // indices match ColNameToMap and ColNameToUnit again.
            grIngredients.Rows.Clear();
            grIngredients.Columns.Clear();

            foreach (DataGridViewColumn dc in userOrigColumns)
            {
                _ = grIngredients.Columns.Add(dc);
            }

            foreach (DataGridViewRow dr in userOrigRows)
            {
                _ = grIngredients.Rows.Add(dr);
            }

            btnBulkPreview.Text = LTF.Preview;
        }

        // The flag flips only after the grid has been rebuilt for the new mode.
        this.isPreviewed = !this.isPreviewed;
    }

    /// <summary>
    /// Cells show the item's own string form rather than the raw numeric value.
    /// </summary>
    private string GetIngVal(IngredientItem item) => item.ValStr;

    /// <summary>
    /// Adds one row per ingredient, keeps the Ingredient in the row's Tag, and writes its values
    /// into cells found by column name. Each name used here must be one of the columns that
    /// InitGrid adds.
    /// </summary>
    private void AddIngredients(List<Ingredient> ingrs)
    {
        foreach (var ingr in ingrs)
        {
            var rowIndex = grIngredients.Rows.Add();

            var dgvRow = grIngredients.Rows[rowIndex];

            dgvRow.Tag = ingr;
            dgvRow.Cells["հՓրγπռ"].Value = ingr.Name;
            dgvRow.Cells["2"].Value = ingr.ID.ToString();
            dgvRow.Cells["3"].Value = ingr.Category;
            dgvRow.Cells["14"].Value = GetIngVal(ingr.MilkFat);
            dgvRow.Cells["15"].Value = GetIngVal(ingr.CacaoFat);
            dgvRow.Cells["11"].Value = GetIngVal(ingr.TotalFat);
            dgvRow.Cells["21"].Value = GetIngVal(ingr.Protein);
            dgvRow.Cells["18"].Value = GetIngVal(ingr.TotalSugars);
            dgvRow.Cells["19"].Value = GetIngVal(ingr.Lactose);
            dgvRow.Cells["10"].Value = GetIngVal(ingr.MSNF);
            dgvRow.Cells["8"].Value = GetIngVal(ingr.OtherSolids);
            dgvRow.Cells["9"].Value = GetIngVal(ingr.CocoaSolids);
            dgvRow.Cells["24"].Value = GetIngVal(ingr.Stabilizers);
            dgvRow.Cells["32"].Value = GetIngVal(ingr.Emulsifiers);
            dgvRow.Cells["7"].Value = GetIngVal(ingr.TotalSolids);
            dgvRow.Cells["6"].Value = GetIngVal(ingr.Water);
            dgvRow.Cells["22"].Value = GetIngVal(ingr.Salt);
            dgvRow.Cells["23"].Value = GetIngVal(ingr.Alcohol);
            dgvRow.Cells["30"].Value = GetIngVal(ingr.HF);
            dgvRow.Cells["4"].Value = GetIngVal(ingr.PAC);
            dgvRow.Cells["5"].Value = GetIngVal(ingr.POD);
            dgvRow.Cells["33"].Value = ingr.NutrientsVerified;
            dgvRow.Cells["34"].Value = ingr.ChangedDate.ToShortDateString();
            dgvRow.Cells["35"].Value = GetIngVal(ingr.Energy);
            dgvRow.Cells["6"].Value = GetIngVal(ingr.Water);
            dgvRow.Cells["12"].Value = GetIngVal(ingr.SaturatedFat);
            dgvRow.Cells["36"].Value = GetIngVal(ingr.TransFat);
            dgvRow.Cells["37"].Value = GetIngVal(ingr.OtherFat);
            dgvRow.Cells["38"].Value = GetIngVal(ingr.Cholesterol);
            dgvRow.Cells["26"].Value = GetIngVal(ingr.Sodium);
            dgvRow.Cells["39"].Value = GetIngVal(ingr.Carbohydrates);
            dgvRow.Cells["16"].Value = GetIngVal(ingr.Fiber);
            dgvRow.Cells["40"].Value = GetIngVal(ingr.AddedSugars);
            dgvRow.Cells["20"].Value = GetIngVal(ingr.Polyols);
            // Density values use two decimals in invariant culture, so 1.0345 is shown as "1.03"
            // whatever the user's culture.
            dgvRow.Cells["41"].Value = ingr.GramPermL.ToString(
                "N2",
                CultureInfo.InvariantCulture);
            dgvRow.Cells["31"].Value = ingr.EstimatedDensity.ToString(
                "N2",
                CultureInfo.InvariantCulture);
            dgvRow.Cells["21"].Value = GetIngVal(ingr.Protein);
            dgvRow.Cells["42"].Value = GetIngVal(ingr.VitaminD);
            dgvRow.Cells["28"].Value = GetIngVal(ingr.Calcium);
            dgvRow.Cells["43"].Value = GetIngVal(ingr.Iron);
            dgvRow.Cells["27"].Value = GetIngVal(ingr.Potassium);
            dgvRow.Cells["44"].Value = GetIngVal(ingr.TSNF);

            // Cost and amount are stored as they are, not through GetIngVal.
            dgvRow.Cells["25"].Value = ingr.CostPerKg;
            dgvRow.Cells["29"].Value = ingr.IngredientAmountStr;
        }
    }

    /// <summary>
    /// Defines the preview columns in display order. The name doubles as the header text, and the
    /// flag controls visibility, so hidden columns still hold their values.
    /// </summary>
    private void InitGrid()
    {
        var grid = this.grIngredients;
        grid.Columns.Clear();

        this.AddCol(grid, "հՓրγπռ", true, 200);
        this.AddCol(grid, "3", true, 150);
        this.AddCol(grid, "2", false);
        this.AddCol(grid, "33", false);
        this.AddCol(grid, "34", false);
        this.AddCol(grid, "35", true);
        this.AddCol(grid, "6", true);
        this.AddCol(grid, "4", true);
        this.AddCol(grid, "5", true);
        this.AddCol(grid, "30", false);
        this.AddCol(grid, "7", true);
        this.AddCol(grid, "8", true);
        this.AddCol(grid, "9", true);
        this.AddCol(grid, "44", false);
        this.AddCol(grid, "10", true);
        this.AddCol(grid, "24", true);
        this.AddCol(grid, "32", false);
        this.AddCol(grid, "25", true);
        this.AddCol(grid, "11", true);
        this.AddCol(grid, "12", true);
        this.AddCol(grid, "36", true);
        this.AddCol(grid, "14", true);
        this.AddCol(grid, "15", true);
        this.AddCol(grid, "37", true);
        this.AddCol(grid, "38", false);
        this.AddCol(grid, "26", false);
        this.AddCol(grid, "22", true);
        this.AddCol(grid, "23", true);
        this.AddCol(grid, "39", true);
        this.AddCol(grid, "16", true);
        this.AddCol(grid, "18", true);
        this.AddCol(grid, "20", true);
        this.AddCol(grid, "41", false);
        this.AddCol(grid, "31", false);
        this.AddCol(grid, "40", false);
        this.AddCol(grid, "19", true);
        this.AddCol(grid, "21", true);
        this.AddCol(grid, "42", false);
        this.AddCol(grid, "28", false);
        this.AddCol(grid, "43", false);
        this.AddCol(grid, "27", false);
        this.AddCol(grid, "29", false);
    }

    /// <summary>
    /// A positive width fixes the column at that size with autosizing off; the default -1 sizes it
    /// to its header. Every preview column is read-only and can be sorted by clicking its header.
    /// </summary>
    private void AddCol(DataGridView grid, string name, bool visible,
        int width = -1)
    {
        var idx = grid.Columns.Add(name, name);

        if (width > 0)
        {
            grid.Columns[idx].Width = width;
            grid.Columns[idx].AutoSizeMode =
                DataGridViewAutoSizeColumnMode.None;
        }
        else
        {
            grid.Columns[idx].AutoSizeMode =
                DataGridViewAutoSizeColumnMode.ColumnHeader;
        }

        grid.Columns[idx].SortMode =
            DataGridViewColumnSortMode.Automatic;
        grid.Columns[idx].ReadOnly = true;
        grid.Columns[idx].Visible = visible;
    }

    /// <summary>
    /// Builds one Ingredient from every grid row. Each cell's column mapping selects its target;
    /// cells in unmapped columns, or with mapping numbers not listed, are ignored. Cost goes
    /// through GetVal, and every other numeric target goes through GetProcVal, which divides by
    /// 100.
    /// </summary>
    private List<Ingredient> GetIngredients()
    {
        var ingrs = new List<Ingredient>();

        foreach (DataGridViewRow dr in grIngredients.Rows)
        {
            var ingr = new Ingredient();

            foreach (DataGridViewCell cell in dr.Cells)
            {
                var mapping = ColNameToMap[cell.ColumnIndex];

                switch (mapping)
                {
                    case 1:
                        ingr.Name = cell.Value.ToString();
                        break;
                    case 2:
                        ingr.Category.Name = cell.Value.ToString();
                        break;
                    case 3:
                        ingr.Energy.Val = GetProcVal(cell);
                        break;
                    case 4:
                        ingr.PAC.Val = GetProcVal(cell);
                        break;
                    case 5:
                        ingr.POD.Val = GetProcVal(cell);
                        break;
                    case 6:
                        ingr.Water.Val = GetProcVal(cell);
                        break;
                    case 7:
                        ingr.TotalSolids.Val = GetProcVal(cell);
                        break;
                    case 8:
                        ingr.OtherSolids.Val = GetProcVal(cell);
                        break;
                    case 9:
                        ingr.CocoaSolids.Val = GetProcVal(cell);
                        break;
                    case 10:
                        ingr.MSNF.Val = GetProcVal(cell);
                        break;
                    case 11:
                        ingr.TotalFat.Val = GetProcVal(cell);
                        break;
                    case 12:
                        ingr.SaturatedFat.Val = GetProcVal(cell);
                        break;
                    case 13:
                        ingr.TransFat.Val = GetProcVal(cell);
                        break;
                    case 14:
                        ingr.MilkFat.Val = GetProcVal(cell);
                        break;
                    case 15:
                        ingr.CacaoFat.Val = GetProcVal(cell);
                        break;
                    case 16:
                        ingr.Carbohydrates.Val = GetProcVal(cell);
                        break;
                    case 17:
                        ingr.Fiber.Val = GetProcVal(cell);
                        break;
                    case 18:
                        ingr.TotalSugars.Val = GetProcVal(cell);
                        break;
                    case 19:
                        ingr.Lactose.Val = GetProcVal(cell);
                        break;
                    case 20:
                        ingr.Polyols.Val = GetProcVal(cell);
                        break;
                    case 21:
                        ingr.Protein.Val = GetProcVal(cell);
                        break;
                    case 22:
                        ingr.Salt.Val = GetProcVal(cell);
                        break;
                    case 23:
                        ingr.Alcohol.Val = GetProcVal(cell);
                        break;
                    case 24:
                        ingr.Stabilizers.Val = GetProcVal(cell);
                        break;
                    case 25:
                        ingr.CostPerKg = GetVal(cell);
                        break;
                    case 26:
                        ingr.Cholesterol.Val = GetProcVal(cell);
                        break;
                    case 27:
                        ingr.Sodium.Val = GetProcVal(cell);
                        break;
                    case 28:
                        ingr.VitaminD.Val = GetProcVal(cell);
                        break;
                    case 29:
                        ingr.Calcium.Val = GetProcVal(cell);
                        break;
                    case 30:
                        ingr.Iron.Val = GetProcVal(cell);
                        break;
                    case 31:
                        ingr.Potassium.Val = GetProcVal(cell);
                        break;
                    case 32:
                        ingr.Emulsifiers.Val = GetProcVal(cell);
                        break;
                }
            }

            // Non-positive total solids are handed to ClearTotalSolids before water is derived.
            if (ingr.TotalSolids.Val <= 0)
            {
                ingr.ClearTotalSolids();
            }

            // Water is always derived and overrides any mapped water column. For example, solids
            // 0.35 and alcohol 0.05 give water 0.60.
            ingr.Water.Val = 1 - ingr.TotalSolids.Val - ingr.Alcohol.Val;

            // Runs only after the water value is final.
            ingr.GramPerL();

            // Rows named LTF.Untitled get LTF.UntitledIngredient followed by the number of
            // ingredients collected so far, for example 2 for the third row.
            if (ingr.Name == LTF.Untitled)
            {
                ingr.Name = LTF.UntitledIngredient + ingrs.Count;
            }

            ingrs.Add(ingr);
        }

        return ingrs;
    }

    /// <summary>
    /// Treats the cell as a percentage. For example "12.5" with unit factor 1 becomes 0.125.
    /// </summary>
    private double GetProcVal(DataGridViewCell cell) => GetVal(cell) * 0.01;

    /// <summary>
    /// Tries the current culture first and the invariant culture with NumberStyles.Any second; a
    /// null, empty or unparsable cell gives 0. The result is then multiplied by the column's unit
    /// factor. Because the current culture is tried first, "1,5" reads as 1.5 where the comma is
    /// the decimal separator and as 15 where it separates thousands.
    /// </summary>
    private double GetVal(DataGridViewCell cell)
    {
        double val = 0;
        var colIdx = cell.ColumnIndex;

        if (!double.TryParse(cell.Value?.ToString(), out val))
        {
            if (!double.TryParse(
                    cell.Value?.ToString(),
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out val))
            {
                val = default;
            }
        }

        return val * ColNameToUnit[colIdx];
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // DialogResult None cancels the close that the OK button's own DialogResult would trigger,
        // so the dialog stays open until a preview exists.
        if (!this.isPreviewed)
        {
            MessageBox.Show(LTF.PressPreviewFirst);
            this.DialogResult = DialogResult.None;
            return;
        }

        // With a preview, each previewed ingredient is saved, and then the dialog closes with OK.
        foreach (var ingr in this.ingredients)
        {
            ingr.Save();
        }
    }

    private void button2_HelpButtonClicked(object sender,
        CancelEventArgs e)
    {
        // Cancelling stops the form's built-in help mode, and the help page is opened instead.
        e.Cancel = true;
        ICEAPI.ProcessStart("https://docs.example/bulk-import/");
    }
}
