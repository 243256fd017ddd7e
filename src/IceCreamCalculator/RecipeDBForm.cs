/*
 * Shows the recipe database as a filterable, sortable grid in a modal dialog and applies bulk
 * edits to the selected recipes. Apply opens the form, and Load copies A.DataStore.RecipesById
 * into Recipes. Load also restores the filter, sort and group choices that static fields kept from
 * the last time the dialog closed, then calls RefreshList. RefreshList rebuilds every row from
 * Recipes through the group, active, name, ingredient and tag filters. Each row carries its Recipe
 * in Cells[0].Tag, which the button handlers read back before writing through UpdateSQL or Save.
 * OK, double-click or the base builder fill OpenRecipes, which Apply returns to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator;

/// <summary>
/// Modal dialog over the recipe store; grid cell indices 0 to 12 follow the column order added in
/// InitializeComponent, so any column change must be matched in RefreshList and the handlers that
/// write Cells[n].
/// </summary>
public class RecipeDBForm : Form
{
    /// <summary>
    /// Result list that Apply hands back on DialogResult.OK; it is filled by btnOK_Click, by a
    /// double-click, or by btnBalanceST_Click with one newly built recipe.
    /// </summary>
    public List<Recipe> OpenRecipes = new();

    /// <summary>
    /// Working copy of the store's recipe list, taken in Load; delete and copy edit this list
    /// directly so RefreshList reflects them without reloading the store.
    /// </summary>
    private List<Recipe> Recipes;

    /// <summary>
    /// Tags chosen for filtering through btnSelectTags; an empty list turns the tag filter off.
    /// </summary>
    private List<Tag> tags = new();

    /// <summary>
    /// Window message value passed to SendMessage to turn grid redrawing off and back on around a
    /// full row rebuild.
    /// </summary>
    private const int WM_SETREDRAW = 11;

    /// <summary>
    /// These static fields outlive the form, so the next dialog opened in the same process starts
    /// with the same radio choice, sort and group.
    /// </summary>
    private static bool radioAllChecked = true;
    private static bool chActiveChecked = false;
    private static bool chInActiveChecked = false;

    /// <summary>
    /// Column object from the grid that last closed; Load looks it up again by Name because the new
    /// form owns different column objects.
    /// </summary>
    private static DataGridViewColumn sortColumn = null;
    private static ListSortDirection sortOrder = ListSortDirection.Ascending;
    /// <summary>
    /// Group text saved on close; GetGroups uses it only while the combo box is still empty, that
    /// is on the first fill.
    /// </summary>
    private static string groupToSelect = Utils.E();

    /// <summary>
    /// Win32 SendMessage, used here only with WM_SETREDRAW on the grid handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
    private extern static int SendMessage(IntPtr hWnd, int msg, bool wp, int lp);

    /// <summary>
    /// Set while controls are changed by code so their change handlers skip RefreshList and do not
    /// overwrite the saved radio state.
    /// </summary>
    private bool settingUp;

    /// <summary>
    /// Despite its name, when true RefreshList keeps only recipes with an ingredient changed after
    /// the recipe itself; chChanged flips it.
    /// </summary>
    private bool returnToTopOnRefresh;

    /// <summary>
    /// Shared styles for the name cell: bold black for active recipes, regular red for inactive
    /// ones.
    /// </summary>
    private DataGridViewCellStyle rowstyleActive;
    private DataGridViewCellStyle rowstyleInactive;

    /// <summary>
    /// When false, double-clicking a row does nothing, so the dialog can only close through its
    /// buttons.
    /// </summary>
    private bool openfiles;

    private IContainer components;
    private DataGridView recipeListView;
    private DataGridViewTextBoxColumn colName;
    private DataGridViewTextBoxColumn colWeight;
    private DataGridViewTextBoxColumn colCreated;
    private DataGridViewTextBoxColumn colChanged;
    private DataGridViewTextBoxColumn colInfo;
    private DataGridViewTextBoxColumn colTags;
    private DataGridViewTextBoxColumn colRating;
    private DataGridViewTextBoxColumn colID;
    private DataGridViewTextBoxColumn colRevision;
    private DataGridViewTextBoxColumn colAddIns;
    private DataGridViewTextBoxColumn colCost;
    private DataGridViewTextBoxColumn colCostKg;
    private DataGridViewTextBoxColumn colCostL;
    private Button btnCancel;
    private Button btnOK;
    private Panel panel3;
    private Button btnBalanceST;
    private Button btnCostChange;
    private Button btnRadar;
    private Button btnPerceptual;
    private Button btnExcel;
    private Button btnProduction;
    private Panel panel5;
    private Button btnUnlinkRevisions;
    private Button btnLinkRevisions;
    private Panel panel6;
    private Button btnChangeRating;
    private Button btnBlank;
    private Button btnTags;
    private Button btnChangeInfo;
    private Button btnCopy;
    private Button btnRename;
    private Button btnDelete;
    private Button btnEdit;
    private Button btnDisable;
    private Panel panel4;
    private CheckBox chCostCurrency;
    private CheckBox chChanged;
    private CheckBox chRCPX;
    private RadioButton chActive;
    private RadioButton radioAll;
    private CheckBox chtagand;
    private Button btnSelectTags;
    private TextBox baseBox;
    private Label baseLabel;
    private Label recordsLabel;
    private TextBox tagBox;
    private Label tagLabel;
    private Button btnClear;
    private TextBox nameBox;
    private Label nameLabel;
    private RadioButton chInActive;
    private ToolTip toolTip1;
    private Button btnSetGroup;
    private ComboBox comboBoxGroups;
    private Button btnRemoveGroup;
    private Button btnAddGroup;
    private Panel panel2;
    private Label groupLabel;
    private Button btnWebExport;

    /// <summary>
    /// Builds the controls, translates their texts, and turns on double buffering for the form and,
    /// through reflection on a non-public instance property named by Utils.ds(), for the grid as
    /// well.
    /// </summary>
    public RecipeDBForm(bool openfiles)
    {
        InitializeComponent();

        Translator.TranslateControl(this);

        this.DoubleBuffered = true;
        // Reflection is needed because the property is not public; a missing property would make
        // GetProperty return null and this call throw.
        recipeListView.GetType().GetProperty(Utils.ds(),
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.NonPublic).
            SetValue(recipeListView, true, null);

        this.openfiles = openfiles;

        // Both styles are built once here and assigned to many cells, so changing one later
        // changes every cell that uses it.
        rowstyleActive = new DataGridViewCellStyle();
        rowstyleActive.Font = new Font(Utils.ao(), (float)8.25,
            FontStyle.Bold);
        rowstyleActive.ForeColor = Color.Black;
        rowstyleActive.SelectionForeColor = Color.White;
        rowstyleInactive = new DataGridViewCellStyle();
        rowstyleInactive.Font = new Font(Utils.ao(), (float)8.25,
            FontStyle.Regular);
        rowstyleInactive.ForeColor = Color.Red;
        rowstyleInactive.SelectionForeColor = Color.Red;
    }

    /// <summary>
    /// Shows the dialog modally and disposes it afterwards; it returns OpenRecipes only on OK, and
    /// null for Cancel or closing.
    /// </summary>
    public static List<Recipe> Apply(bool openfiles)
    {
        using (var dlg = new RecipeDBForm(openfiles))
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.OpenRecipes;

        return null;
    }

    /// <summary>
    /// Runs once when the form is shown, and the order matters: the data is loaded, the saved radio
    /// state restored, the rows built, then columns sized and sorted.
    /// </summary>
    private void RecipeDB_Load(object sender, EventArgs e)
    {
        Recipes = A.DataStore.RecipesById.Values.ToList();

        // Buttons docked left in panel3 are widened to fit their translated text plus 38 pixels,
        // never below 75; for example, a text 50 wide gives 88, and one 20 wide gives 75.
        foreach (Control c in this.panel3.Controls)
        {
            if (c is Button)
            {
                Button b = c as Button;
                if (b.Dock == DockStyle.Left)
                {
                    Size size = TextRenderer.MeasureText(b.Text, b.Font);
                    b.Width = Math.Max(75, size.Width + 38);
                }
            }
        }

        // Each Checked assignment raises radioGroup_CheckedChanged; settingUp stops those calls
        // from saving half-restored values and refreshing three times.
        settingUp = true;
        radioAll.Checked = radioAllChecked;
        chActive.Checked = chActiveChecked;
        chInActive.Checked = chInActiveChecked;
        settingUp = false;

        RefreshList();

        // Column 4 (Info) sizes to its header with a 300 pixel minimum, and every other column
        // shares the remaining width.
        foreach (DataGridViewColumn c in recipeListView.Columns)
        {
            if (c.Index == 4)
            {
                c.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                c.MinimumWidth = 300;
                continue;
            }

            c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        recipeListView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        // The default order is newest change first, and the top row is selected; a sort saved from
        // the previous dialog then replaces the default order.
        recipeListView.Sort(recipeListView.Columns[3],
            ListSortDirection.Descending);

        if (recipeListView.Rows.Count > 0)
        {
            recipeListView.ClearSelection();
            recipeListView.Rows[0].Selected = true;
        }

        if (sortColumn != null)
            recipeListView.Sort(recipeListView.Columns[sortColumn.Name],
                sortOrder);
    }

    /// <summary>
    /// Returns the Recipe of the first selected row, or null when nothing is selected.
    /// </summary>
    private Recipe GetSelectedRecipe()
    {
        if (recipeListView.SelectedRows.Count <= 0)
            return null;

        return (Recipe)recipeListView.SelectedRows[0].Cells[0].Tag;
    }

    /// <summary>
    /// Rebuilds all grid rows from Recipes and keeps the user's place. The selection is restored
    /// first by recipe ID, or else by the old row index clamped to the new row count. The argument
    /// is stored in the field, so later plain calls reset the changed-only filter unless chChanged
    /// passes it again.
    /// </summary>
    private void RefreshList(bool returnToTopOnRefresh = false)
    {
        if (settingUp)
            return;

        // Refilling the group combo first keeps its indices current, which the group filter below
        // depends on.
        GetGroups();

        Recipe rec = GetSelectedRecipe();
        this.returnToTopOnRefresh = returnToTopOnRefresh;

        List<Recipe> recipes = Recipes;

        //sort revisions

        Dictionary<int, List<Recipe>> byRevisionID = new Dictionary<int, List<Recipe>>();
        foreach (var r in recipes)
        {
            if (!byRevisionID.ContainsKey(r.RevisionID))
                byRevisionID[r.RevisionID] = new List<Recipe>();
            byRevisionID[r.RevisionID].Add(r);
        }

        foreach (KeyValuePair<int, List<Recipe>> pair in byRevisionID)
            pair.Value.Sort((v, w) => w.Revision.CompareTo(v.Revision));

        int selInd = -1;
        if (this.recipeListView.SelectedRows.Count > 0)
            selInd = this.recipeListView.SelectedRows[0].Index;

        // Drawing is held off while rows are cleared and re-added, and turned back on near the end
        // of the method.
        SendMessage(this.recipeListView.Handle, WM_SETREDRAW, false, 0);
        this.recipeListView.Rows.Clear();

        // Both filters compare upper-invariant text, so matching ignores case; the name box is
        // also trimmed on both sides.
        string f1S = this.nameBox.Text.ToUpperInvariant().Trim();
        string f2S = this.baseBox.Text.ToUpperInvariant().Trim();

        int selectedRecipeInd = -1;
        foreach (Recipe r in recipes)
        {
            // Combo index 0 means all groups, index 1 keeps only recipes whose DBGroup equals
            // Utils.E(), and index 2 or higher keeps only the named group.
            if (comboBoxGroups.SelectedIndex == 1 &&
                r.DBGroup != Utils.E())
                continue;

            if (comboBoxGroups.SelectedIndex > 1 && r.DBGroup != comboBoxGroups.Text)
                continue;

            if (this.chActive.Checked && !r.Active)
                continue;
            if (this.chInActive.Checked && r.Active)
                continue;

            if (this.chRCPX.Checked && !r.RCPX)
                continue;

            // A negative RevisionID is replaced by the recipe's own ID here, which changes the
            // in-memory recipe.
            if (r.RevisionID < 0)
                r.RevisionID = r.ID;

            // Only the head of a revision chain is listed, meaning a recipe whose RevisionID
            // equals its own ID; linked older revisions stay hidden.
            if (r.ID != r.RevisionID)
                continue;

            string n = r.Name.ToUpperInvariant().Trim();


            string iS = r.AllIngredientsString.ToUpperInvariant();
            if (f1S != Utils.E())
            {
                if (!n.Contains(f1S))
                    continue;
            }

            if (tags.Count > 0)
                if (!this.Contains(r.Tags, this.tags, this.chtagand.Checked))
                    continue;

            if (f2S != Utils.E())
                if (!iS.Contains(f2S))
                    continue;

            // Filter for the changed-only mode: a recipe passes only when at least one
            // ingredient's ChangedDate is later than the recipe's ChangedDate.
            if (returnToTopOnRefresh)
                {
                    bool changed = false;
                    DateTime oldDate = r.ChangedDate;
                    foreach (Ingredient ing in r.Ingredients)
                    {
                        if (ing.ChangedDate > oldDate)
                        {
                            changed = true;
                            break;
                        }
                    }

                    if (!changed)
                        continue;
                }
        

            // The cells written here follow the column order; the three cost columns stay at
            // Utils.E() unless chCostCurrency is checked, and Cells[0].Tag keeps the recipe for
            // later lookups.
            int ind = this.recipeListView.Rows.Add();
            this.recipeListView.Rows[ind].Cells[0].Value = r.Name;
            this.recipeListView.Rows[ind].Cells[1].Value = r.TotalWeight.ToString(Utils.ax(), CultureInfo.InvariantCulture);
            this.recipeListView.Rows[ind].Cells[2].Value = r.CreatedDate.ToShortDateString();
            this.recipeListView.Rows[ind].Cells[3].Value = r.ChangedDate.ToShortDateString() + Utils.ad() +
                r.ChangedDate.ToShortTimeString();
            this.recipeListView.Rows[ind].Cells[4].Value = r.Info;
            this.recipeListView.Rows[ind].Cells[5].Value = global::IceCreamCalculator.Tag.ToString(r.Tags);
            this.recipeListView.Rows[ind].Cells[6].Value = r.RateOverall;
            this.recipeListView.Rows[ind].Cells[7].Value = r.ID;
            this.recipeListView.Rows[ind].Cells[8].Value = r.Revision;
            this.recipeListView.Rows[ind].Cells[9].Value = r.AddIns.Count.ToString();
            this.recipeListView.Rows[ind].Cells[10].Value =
                chCostCurrency.Checked ? r.CostStr(1) : Utils.E();
            this.recipeListView.Rows[ind].Cells[11].Value =
                chCostCurrency.Checked ? r.CostKgStr() : Utils.E();
            this.recipeListView.Rows[ind].Cells[12].Value =
                chCostCurrency.Checked ? r.CostLStr() : Utils.E();
            this.recipeListView.Rows[ind].Cells[8].ToolTipText =
                GetRevisionStr(byRevisionID, r);
            this.recipeListView.Rows[ind].Cells[0].Tag = r;

            // Flagged recipes get a green row background; btnBlank_Click sets and clears the same
            // colours.
            if (r.Flagged)
            {
                this.recipeListView.Rows[ind].DefaultCellStyle.BackColor =
                    Color.FromArgb(192, 255, 192);
                this.recipeListView.Rows[ind].DefaultCellStyle.SelectionBackColor =
                    Color.FromArgb(112, 175, 152);
            }

            if (r.Active)
                this.recipeListView.Rows[ind].Cells[0].Style = rowstyleActive;
            else
                this.recipeListView.Rows[ind].Cells[0].Style = rowstyleInactive;

            if (rec != null && rec.ID == r.ID)
                selectedRecipeInd = ind;
        }
        if (selectedRecipeInd >= 0)
        {
            this.recipeListView.ClearSelection();
            this.recipeListView.Rows[selectedRecipeInd].Selected = true;
        }

        // Re-applies the grid's current sort, because rows added by code are not placed in sorted
        // order.
        if (this.recipeListView.SortedColumn != null)
        {
            this.recipeListView.Sort(this.recipeListView.SortedColumn,
                this.recipeListView.SortOrder == SortOrder.Ascending ?
                ListSortDirection.Ascending :
                ListSortDirection.Descending);
        }

        // Fallback when the old recipe is no longer listed; for example, old index 9 with only 4
        // rows left selects row 3.
        if (selectedRecipeInd < 0 && selInd >= 0)
        {
            if (selInd >= this.recipeListView.Rows.Count)
                selInd = this.recipeListView.Rows.Count - 1;

            if (selInd >= 0)
            {
                this.recipeListView.ClearSelection();
                this.recipeListView.Rows[selInd].Selected = true;
            }
        }

        // Scrolls so the selected row is the first one shown.
        if (this.recipeListView.SelectedRows.Count > 0)
            this.recipeListView.FirstDisplayedScrollingRowIndex =
                this.recipeListView.SelectedRows[0].Index;

        SendMessage(this.recipeListView.Handle, WM_SETREDRAW, true, 0);
        this.recipeListView.Refresh();

        this.recordsLabel.Text = Utils.EU() +
            this.recipeListView.Rows.Count.ToString();
    }

    /// <summary>
    /// Refills the combo with the two fixed entries and then the store's groups, and keeps the
    /// current choice by text. A choice that is no longer present falls back to index 0. settingUp
    /// stops the index change from calling RefreshList again.
    /// </summary>
    private void GetGroups()
    {
        string curGroup = comboBoxGroups.Text;
        if (comboBoxGroups.Items.Count <= 0)
            curGroup = groupToSelect;

        comboBoxGroups.Items.Clear();
        {
            comboBoxGroups.Items.Add(LTF.All);
            comboBoxGroups.Items.Add(LTF.Unassigned);

            foreach (string group in A.DataStore.RecipeGroups)
                comboBoxGroups.Items.Add(group);

            int groupFound = comboBoxGroups.Items.IndexOf(curGroup);
            if (groupFound < 0)
                groupFound = 0;

            settingUp = true;
            comboBoxGroups.SelectedIndex = groupFound;
            settingUp = false;
        }
    }

    /// <summary>
    /// Builds the revision cell tooltip by joining, for every recipe in the same revision group,
    /// its name and revision number with Utils.pz() and Utils.v(), highest revision first.
    /// </summary>
    private string GetRevisionStr(Dictionary<int,
        List<Recipe>> byRevisionID, Recipe r)
    {
        if (!byRevisionID.ContainsKey(r.RevisionID))
            return Utils.E();

        string str = Utils.E();
        foreach (var rev in byRevisionID[r.RevisionID])
            str += rev.Name + Utils.pz() +
                rev.Revision.ToString() +
                Utils.v();

        return str;
    }

    /// <summary>
    /// Tag match used by the list filter, following the code exactly: with and set it returns true
    /// as soon as any given tag ID occurs in values, and false if none does. Without and it returns
    /// false at the first given tag missing from values, so true only when all are present.
    /// </summary>
    private bool Contains(List<Tag> values, List<Tag> given, bool and)
    {
        foreach (var rt in given)
        {
            if (values.Exists(t => t.ID == rt.ID))
            {
                if (!and)
                    continue;

                return true;
            }

            if (!and)
                return false;
        }

        if (and)
            return false;

        return true;
    }

    /// <summary>
    /// Text for the right-click popup: the recipe name, one line per ingredient with its weight,
    /// and the total cost. Calc runs first so these values are up to date.
    /// </summary>
    private string RecipeToolTip(Recipe rec)
    {
        string s = Utils.E();

        rec.Calc();

        s += rec.Name + Utils.af();
        foreach (Ingredient ing in rec.AllIngredients(true))
            s += ing.WeightStr + Utils.auT() +
                ing.Name + Utils.af();
        s += LTF.TotalCost + Utils.aut() +
            (rec.CostStr(1));

        return s;
    }

    /// <summary>
    /// Deletes all selected recipes after a confirmation that defaults to No. Each recipe is
    /// dropped from Recipes and the grid, and DeleteSQL is also called on every stored recipe whose
    /// RevisionID equals its ID, which covers its linked revisions.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)//delete
    {
        // Moving focus to the panel ends any grid editing before the selection is read; the other
        // action handlers do the same.
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete,
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2) ==
            DialogResult.Yes)
        {
            foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
            {
                Recipes.Remove((Recipe)row.Cells[0].Tag);
                Recipe mainRecipe = (Recipe)row.Cells[0].Tag;
                if (mainRecipe != null)
                {
                    mainRecipe.DeleteSQL();

                    foreach (var recipe in A.DataStore.RecipesById.Values.Where(
                        rr => rr.RevisionID == mainRecipe.ID).ToList())
                        recipe.DeleteSQL();
                }

                this.recipeListView.Rows.Remove(row);
            }
        }
    }

    /// <summary>
    /// Despite its name, this handler is wired to nameBox.TextChanged, so the list refilters on
    /// every keystroke.
    /// </summary>
    private void chkRateOverall_CheckedChanged(object sender, EventArgs e)
    {
        RefreshList();
    }

    /// <summary>
    /// Clears the name, tag and ingredient filters together with the chosen tag list, then rebuilds
    /// the list.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {
        this.nameBox.Text = Utils.E();
        this.tagBox.Text = Utils.E();
        this.baseBox.Text = Utils.E();
        tags.Clear();
        RefreshList();
    }

    /// <summary>
    /// btnOK has DialogResult.OK, so the form closes after this handler unless DialogResult is
    /// reset. Choosing more than 10 recipes asks for confirmation, and answering No sets None,
    /// which keeps the dialog open.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        OpenRecipes.Clear();
        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
            OpenRecipes.Add((Recipe)row.Cells[0].Tag);

        if (OpenRecipes.Count > 10)
        {
            if (MessageBox.Show(
                Utils.auU() + OpenRecipes.Count.ToString() +
                Utils.auu(),
                LTF.AreYouSureQ, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) !=
                DialogResult.Yes)
                this.DialogResult = DialogResult.None;
        }
    }

    /// <summary>
    /// A left double-click on a data row (RowIndex &gt;= 0) returns just that recipe and closes the
    /// dialog with OK, but only when the form was opened with openfiles.
    /// </summary>
    private void listView1_CellMouseDoubleClick(object sender,
        DataGridViewCellMouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
            return;

        if (!this.openfiles)
            return;

        if (e.RowIndex < 0)
            return;

        OpenRecipes.Clear();
        OpenRecipes.Add((Recipe)this.recipeListView.Rows[e.RowIndex].
            Cells[0].Tag);

        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Columns 1, 6 and 7 (weight, rating, ID) compare as numbers through
    /// ICEAPI.GetWeightForSorting, and columns 2 and 3 compare as parsed dates. If either value
    /// fails to parse, e.Handled stays false and the grid's default comparison applies.
    /// </summary>
    private void recipeListView_SortCompare(object sender,
        DataGridViewSortCompareEventArgs e)
    {
        if (e.Column.Index == 1 || e.Column.Index == 6 ||
            e.Column.Index == 7)
        {
            double d1, d2;
            if (ICEAPI.GetWeightForSorting(
                e.CellValue1.ToString(), out d1) &&
                ICEAPI.GetWeightForSorting(
                e.CellValue2.ToString(), out d2))
            {
                e.SortResult = d1.CompareTo(d2);
                e.Handled = true;
                return;
            }
        }
        else if (e.Column.Index == 2 || e.Column.Index == 3)
        {
            DateTime dt1, dt2;
            if (DateTime.TryParse(e.CellValue1.ToString(), out dt1) &&
                DateTime.TryParse(e.CellValue2.ToString(), out dt2))
            {
                e.SortResult = dt1.CompareTo(dt2);
                e.Handled = true;
            }
        }
    }

    private void btnRename_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        Rename();
    }

    /// <summary>
    /// Asks for a new name for each selected recipe in grid order, top to bottom. A cancelled
    /// prompt or a blank name stops the loop, leaving the remaining rows unchanged. Cells are
    /// updated in place, so the row order and filters are not applied again.
    /// </summary>
    private void Rename()
    {
        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow dgr in this.recipeListView.SelectedRows)
            rows.Add(dgr);

        rows.Sort((a, b) => a.Index.CompareTo(b.Index));

        foreach (DataGridViewRow dgr in rows)
        {
            Recipe r = ((Recipe)dgr.Cells[0].Tag);
            string newName = r.Name;

            if (!InputStringForm.Apply(LTF.Name, ref newName, false))
                break;
            newName = newName.Trim();
            if (newName == Utils.E())
                break;
            r.Name = newName;
            r.ChangedDate = DateTime.Now;
            r.UpdateSQL(false, true);
            dgr.Cells[0].Value = r.Name;
            dgr.Cells[3].Value = r.ChangedDate.ToShortDateString() + Utils.ad() + r.ChangedDate.ToShortTimeString();
        }

        this.recipeListView.Refresh();
    }

    /// <summary>
    /// F2 in the grid starts the same rename as the button.
    /// </summary>
    private void recipeListView_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.F2)
        {
            Rename();
        }
    }

    /// <summary>
    /// Passes each selected recipe's own Tags list to HashTagForm. On accept, every selected recipe
    /// is saved with a new ChangedDate. The tag column is then rebuilt from r.Tags for all rows, so
    /// any tag lists changed through the dialog are shown everywhere.
    /// </summary>
    private void btnTags_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow dgr in this.recipeListView.SelectedRows)
            rows.Add(dgr);

        rows.Sort((a, b) => a.Index.CompareTo(b.Index));
        List<List<Tag>> tags = new List<List<Tag>>();

        foreach (DataGridViewRow dgr in rows)
        {
            Recipe r = ((Recipe)dgr.Cells[0].Tag);
            tags.Add(r.Tags);
        }

        if (HashTagForm.Apply(tags))
        {
            foreach (DataGridViewRow dgr in rows)
            {
                Recipe r = ((Recipe)dgr.Cells[0].Tag);
                r.ChangedDate = DateTime.Now;
                r.UpdateSQL(false, true);
                dgr.Cells[5].Value = global::IceCreamCalculator.Tag.ToString(r.Tags);
                dgr.Cells[3].Value = r.ChangedDate.ToShortDateString() + Utils.ad() + r.ChangedDate.ToShortTimeString();
            }

            foreach (DataGridViewRow dgr in recipeListView.Rows)
            {
                Recipe r = ((Recipe)dgr.Cells[0].Tag);
                dgr.Cells[5].Value = global::IceCreamCalculator.Tag.ToString(r.Tags);
            }
        }
    }

    /// <summary>
    /// The first selected row in grid order supplies the recipe that RatingForm edits. On accept,
    /// its five rating values are copied to every selected recipe, each is saved with a new
    /// ChangedDate, and only the overall rating is shown.
    /// </summary>
    private void btnChangeRating_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow dgr in this.recipeListView.SelectedRows)
            rows.Add(dgr);

        rows.Sort((a, b) => a.Index.CompareTo(b.Index));
        Recipe rec = (Recipe)rows[0].Cells[0].Tag;

        if (RatingForm.Apply(rec))
        {
            foreach (DataGridViewRow dgr in rows)
            {
                Recipe r = ((Recipe)dgr.Cells[0].Tag);
                r.RateBody = rec.RateBody;
                r.RateColor = rec.RateColor;
                r.RateOverall = rec.RateOverall;
                r.RateTaste = rec.RateTaste;
                r.RateTexture = rec.RateTexture;
                r.ChangedDate = DateTime.Now;
                r.UpdateSQL(false, true);
                dgr.Cells[6].Value = r.RateOverall;
                dgr.Cells[3].Value = r.ChangedDate.ToShortDateString() + Utils.ad() + r.ChangedDate.ToShortTimeString();
            }
        }
    }

    /// <summary>
    /// Edits the first selected recipe's Info and writes that one text to every selected recipe;
    /// cancelling leaves them all unchanged.
    /// </summary>
    private void btnChangeInfo_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow dgr in this.recipeListView.SelectedRows)
            rows.Add(dgr);

        rows.Sort((a, b) => a.Index.CompareTo(b.Index));
        string info = ((Recipe)rows[0].Cells[0].Tag).Info;

        if (InputStringForm.Apply(LTF.Info, ref info, false))
        {
            foreach (DataGridViewRow dgr in rows)
            {
                Recipe r = ((Recipe)dgr.Cells[0].Tag);
                r.Info = info;
                r.ChangedDate = DateTime.Now;
                r.UpdateSQL(false, true);
                dgr.Cells[4].Value = info;
                dgr.Cells[3].Value = r.ChangedDate.ToShortDateString() + Utils.ad() + r.ChangedDate.ToShortTimeString();
            }
        }
    }

    /// <summary>
    /// The ingredient filter also refilters on every keystroke.
    /// </summary>
    private void baseBox_TextChanged(object sender, EventArgs e)
    {
        RefreshList();
    }

    /// <summary>
    /// Makes a copy of each selected recipe with ID -1 and saves it, then adds it to Recipes so
    /// RefreshList shows it. A blank name skips only that copy, but cancelling the prompt stops the
    /// whole loop.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow dgr in this.recipeListView.SelectedRows)
            rows.Add(dgr);

        rows.Sort((a, b) => a.Index.CompareTo(b.Index));

        foreach (DataGridViewRow dgr in rows)
        {
            Recipe r = new Recipe((Recipe)dgr.Cells[0].Tag);
            r.ID = -1;
            string newName = r.Name;

            if (!InputStringForm.Apply(LTF.Name, ref newName, false))
                break;
            newName = newName.Trim();
            if (newName != Utils.E())
            {
                r.Name = newName;
                r.ChangedDate = DateTime.Now;
                r.Save();
                Recipes.Add(r);
            }
        }

        RefreshList();
    }

    /// <summary>
    /// Replaces the tooltip text with its translation just before it shows. The handler detaches
    /// itself while doing so, so SetToolTip cannot start it again.
    /// </summary>
    private void toolTip1_Popup(object sender, PopupEventArgs e)
    {
        toolTip1.Popup -= toolTip1_Popup;

        toolTip1.SetToolTip(e.AssociatedControl,
            Translator.GetString(toolTip1.GetToolTip(e.AssociatedControl)));

        toolTip1.Popup += toolTip1_Popup;
    }

    /// <summary>
    /// HashTagForm edits the filter tag list in place; on accept, the read-only tag box shows the
    /// chosen tags and the list is filtered again.
    /// </summary>
    private void btnSelectTags_Click(object sender, EventArgs e)
    {
        if (HashTagForm.Apply(tags))
        {
            this.tagBox.Text = global::IceCreamCalculator.Tag.ToString(tags);
            RefreshList();
        }
    }

    private void chtagand_CheckedChanged(object sender, EventArgs e)
    {
        RefreshList();
    }

    /// <summary>
    /// For each selected recipe, saves a new Production built from its ID, the current time and
    /// r.Weight(), then opens it for editing. If the edit is accepted and not deleted, the
    /// production list is shown. SelectionChanged enables this button only when exactly one row is
    /// selected.
    /// </summary>
    private void btnProduction_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            Production prod = new Production(-1, r.ID, DateTime.Now,
                Utils.E(), r.Weight(), 0, -1);
            prod.Save();

            bool deleted;
            if (EditProdPanel.Apply(prod, Control.MousePosition,
                out deleted, false) && !deleted)
                ProductionForm.ShowProductions();
        }
    }

    /// <summary>
    /// Links two or more selected recipes into one revision chain. Any selected recipe with
    /// Revision above 1 aborts with a message. The newest by CreatedDate becomes the listed head
    /// with Revision equal to the count, and each older one gets RevisionID set to the head's ID
    /// and one less than the one before. For example, with three recipes the revisions are 3, 2 and
    /// 1. After RefreshList only the head is listed.
    /// </summary>
    private void btnLinkRevisions_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count < 2)
            return;

        List<Recipe> recipes = new List<Recipe>();
        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r.Revision > 1)
            {
                MessageBox.Show(Utils.auV());
                return;
            }

            recipes.Add(r);
        }

        recipes.Sort((a, b) => b.CreatedDate.CompareTo(a.CreatedDate));

        // The selection is moved to the head row so that, after the rebuild, the restore-by-ID
        // step keeps the user on the chain's visible recipe.
        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            if ((object)recipes[0] == row.Cells[0].Tag)
            {
                this.recipeListView.ClearSelection();
                row.Selected = true;
                break;
            }
        }

        recipes[0].Revision = recipes.Count;
        recipes[0].UpdateSQL(false, true);
        ICCForm.MainForm.UpdateTabRec(recipes[0]);

        for (int i = 1; i < recipes.Count; i++)
        {
            recipes[i].RevisionID = recipes[0].ID;
            recipes[i].Revision = recipes[i - 1].Revision - 1;
            recipes[i].UpdateSQL(false, true);
            ICCForm.MainForm.UpdateTabRec(recipes[i]);
        }

        RefreshList();
    }

    /// <summary>
    /// For each selected head, every recipe in Recipes whose RevisionID equals the head's ID
    /// becomes its own chain with Revision 1. The head itself matches too, so its revision is reset
    /// as well. Open tabs are updated through UpdateTabRec.
    /// </summary>
    private void btnUnlinkRevisions_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            for (int i = 0; i < Recipes.Count; i++)
            {
                Recipe rev = Recipes[i];
                if (rev.RevisionID == r.ID)
                {
                    rev.RevisionID = rev.ID;
                    rev.Revision = 1;
                    rev.UpdateSQL(false, true);
                    ICCForm.MainForm.UpdateTabRec(rev);
                }
            }
        }

        RefreshList();
    }

    /// <summary>
    /// Linking needs at least two selected rows, and starting a production needs exactly one.
    /// </summary>
    private void recipeListView_SelectionChanged(object sender, EventArgs e)
    {
        this.btnLinkRevisions.Enabled = this.recipeListView.SelectedRows != null &&
            this.recipeListView.SelectedRows.Count > 1;
        this.btnProduction.Enabled = this.recipeListView.SelectedRows != null &&
            this.recipeListView.SelectedRows.Count == 1;
    }

    /// <summary>
    /// Exports the selected recipes to a file named by ICEAPI.ExcelFileName() plus Utils.by(),
    /// passing the grid as well, then opens the file through ICEAPI.ProcessStart.
    /// </summary>
    private void btnExcel_Click(object sender, EventArgs e)
    {
        List<Recipe> recipes = new List<Recipe>();

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r != null)
                recipes.Add(r);
        }

        if (recipes.Count <= 0)
            return;

        string fileName = ICEAPI.ExcelFileName() + Utils.by();
        ICEAPI.ExportRecipesToExcel(recipes, fileName, this.recipeListView);
        ICEAPI.ProcessStart(fileName, Utils.E());
    }

    /// <summary>
    /// Cancelling the event stops the form's built-in help mode; the handler starts its own process
    /// with Utils.auv() instead.
    /// </summary>
    private void RecipeDB_HelpButtonClicked(object sender,
        System.ComponentModel.CancelEventArgs e)
    {
        e.Cancel = true;
        ICEAPI.ProcessStart(Utils.auv(), Utils.E());
    }

    /// <summary>
    /// Edits only the first selected recipe; it is saved and the list rebuilt only when
    /// EditRecipeForm returns true.
    /// </summary>
    private void btnEdit_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows.Count > 0)
        {
            Recipe rec = this.recipeListView.SelectedRows[0].Cells[0].Tag as Recipe;
            if (EditRecipeForm.Apply(rec))
            {
                rec.UpdateSQL(false, true);
                RefreshList();
            }
        }
    }

    /// <summary>
    /// Closing is handled by the button's DialogResult.Cancel set in InitializeComponent, so this
    /// handler has nothing to do.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Toggles the flag on the whole selection together: if any selected recipe is unflagged, all
    /// become flagged; otherwise all are unflagged. Each change is saved and the row recoloured in
    /// place.
    /// </summary>
    private void btnBlank_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        bool toSet = false;

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            if (!((Recipe)row.Cells[0].Tag).Flagged)
            {
                toSet = true;
                break;
            }
        }

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            r.Flagged = toSet;
            r.UpdateSQL(false, true);

            if (r.Flagged)
            {
                row.DefaultCellStyle.BackColor =
                    Color.FromArgb(192, 255, 192);
                row.DefaultCellStyle.SelectionBackColor =
                    Color.FromArgb(112, 175, 152);
            }
            else
            {
                // Unflagged rows get back the plain or alternating background according to whether
                // the row index is even or odd.
                if (row.Index % 2 == 1)
                {
                    row.DefaultCellStyle.BackColor =
                        this.recipeListView.AlternatingRowsDefaultCellStyle.BackColor;
                    row.DefaultCellStyle.SelectionBackColor =
                        this.recipeListView.AlternatingRowsDefaultCellStyle.SelectionBackColor;
                }
                else
                {
                    row.DefaultCellStyle.BackColor =
                        this.recipeListView.DefaultCellStyle.BackColor;
                    row.DefaultCellStyle.SelectionBackColor =
                        this.recipeListView.DefaultCellStyle.SelectionBackColor;
                }
            }
        }
    }

    /// <summary>
    /// Typing a character scrolls to the first row whose name starts with it, ignoring case; the
    /// selection is left as it was.
    /// </summary>
    private void listView1_KeyPress(object sender,
        KeyPressEventArgs e)
    {
        string c = e.KeyChar.ToString().ToUpperInvariant();
        foreach (DataGridViewRow row in this.recipeListView.Rows)
        {
            if (row.Cells[0].Value.ToString().ToUpperInvariant().StartsWith(c))
            {
                this.recipeListView.FirstDisplayedScrollingRowIndex = row.Index;
                break;
            }
        }
    }

    /// <summary>
    /// A right-click on a name cell shows the recipe summary from RecipeToolTip as a one-item
    /// context menu at the cursor, and also stores it as that cell's tooltip.
    /// </summary>
    private void recipeListView_CellMouseDown(object sender,
        DataGridViewCellMouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 0)
                {
                    Recipe rec = (Recipe)this.recipeListView.Rows[e.RowIndex].Cells[0].Tag;
                    string s = RecipeToolTip(rec);
                    this.recipeListView.Rows[e.RowIndex].Cells[0].ToolTipText = s;

                    ContextMenuStrip m = new ContextMenuStrip();
                    m.ShowCheckMargin = false;
                    m.ShowImageMargin = false;

                    m.Items.Add(new ToolStripMenuItem(s));
                    m.Show(Cursor.Position, ToolStripDropDownDirection.Default);
                }
            }
        }
    }

    /// <summary>
    /// Each radio in the group raises this handler, and the state is copied to the static fields so
    /// the next dialog starts with the same choice. Changes made while settingUp is true, such as
    /// during Load, are ignored.
    /// </summary>
    private void radioGroup_CheckedChanged(object sender, EventArgs e)
    {
        if (settingUp)
            return;

        radioAllChecked = radioAll.Checked;
        chActiveChecked = chActive.Checked;
        chInActiveChecked = chInActive.Checked;
        RefreshList();
    }

    /// <summary>
    /// Toggles Active in the same way as the flag: if any selected recipe is inactive, all become
    /// active; otherwise all become inactive. The name cell style is updated in place.
    /// </summary>
    private void btnDisable_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        bool toSet = false;

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            if (!((Recipe)row.Cells[0].Tag).Active)
            {
                toSet = true;
                break;
            }
        }

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            r.Active = toSet;
            r.UpdateSQL(false, true);

            if (r.Active)
                row.Cells[0].Style = rowstyleActive;
            else
                row.Cells[0].Style = rowstyleInactive;
        }
    }

    /// <summary>
    /// Saves the grid sort and the chosen group for the next dialog. Index 0 (all groups) is saved
    /// as Utils.E(), which GetGroups does not find, so it falls back to index 0.
    /// </summary>
    private void RecipeDB_FormClosing(object sender,
        FormClosingEventArgs e)
    {
        sortColumn = this.recipeListView.SortedColumn;
        sortOrder = this.recipeListView.SortOrder == SortOrder.Ascending ?
            ListSortDirection.Ascending :
            ListSortDirection.Descending;

        groupToSelect = Utils.E();
        if (comboBoxGroups.SelectedIndex > 0)
            groupToSelect = comboBoxGroups.Text;
    }

    private void chRCPX_CheckedChanged(object sender, EventArgs e)
    {
        RefreshList();
    }

    /// <summary>
    /// Flips the changed-only filter and passes the new value on, because RefreshList overwrites
    /// the field with its argument.
    /// </summary>
    private void chChanged_CheckedChanged(object sender, EventArgs e)
    {
        returnToTopOnRefresh = !returnToTopOnRefresh;
        RefreshList(returnToTopOnRefresh);
    }

    /// <summary>
    /// Sends the selected recipes to PerceptualChartForm, doing nothing when none are selected.
    /// </summary>
    private void btnPerceptual_Click(object sender, EventArgs e)
    {
        this.panel4.Focus();

        List<Recipe> recipes = new List<Recipe>();

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r != null)
                recipes.Add(r);
        }

        if (recipes.Count <= 0)
            return;

        PerceptualChartForm.Apply(recipes);
    }

    /// <summary>
    /// Sends the selected recipes to RadarChartForm, doing nothing when none are selected.
    /// </summary>
    private void btnRadar_Click(object sender, EventArgs e)
    {
        this.panel4.Focus();

        List<Recipe> recipes = new List<Recipe>();

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r != null)
                recipes.Add(r);
        }

        if (recipes.Count <= 0)
            return;

        RadarChartForm.Apply(recipes);
    }

    /// <summary>
    /// Gathers the distinct ingredient IDs used by all selected recipes, including those from
    /// AllIngredients(true). It passes copies of the matching stored ingredients to CostChangeForm,
    /// skipping IDs that are not in IngredientsById.
    /// </summary>
    private void btnCostChange_Click(object sender, EventArgs e)
    {
        this.panel3.Focus();

        if (this.recipeListView.SelectedRows == null ||
            this.recipeListView.SelectedRows.Count <= 0)
            return;

        DALVEREX.Telnora.Set<int> ids = new DALVEREX.Telnora.Set<int>();
        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            foreach (Ingredient ing in ((Recipe)row.Cells[0].Tag).AllIngredients(true))
                ids.Add(ing.ID);
        }

        if (ids.Count <= 0)
            return;

        List<Ingredient> ingredients = new List<Ingredient>();
        foreach (int id in ids)
        {
            if (A.DataStore.IngredientsById.ContainsKey(id))
                ingredients.Add(new Ingredient(A.DataStore.IngredientsById[id]));
        }

        CostChangeForm.Apply(ingredients, false);
    }

    private void chCostCurrency_CheckedChanged(object sender, EventArgs e)
    {
        RefreshList();
    }

    /// <summary>
    /// Ignores index changes made by GetGroups or other code that sets settingUp.
    /// </summary>
    private void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (settingUp)
            return;

        RefreshList();
    }

    /// <summary>
    /// Builds the group menu on mouse down, with an Unassigned entry tagged Utils.E() followed by
    /// one entry per stored group. No menu appears when the store has no groups.
    /// </summary>
    private void btnSetGroup_MouseDown(object sender, MouseEventArgs e)
    {
        this.panel3.Focus();

        if (A.DataStore.RecipeGroups.Count <= 0)
            return;

        ContextMenuStrip m = new ContextMenuStrip();
        m.ShowCheckMargin = false;
        m.ShowImageMargin = false;
        ToolStripMenuItem mi = new ToolStripMenuItem(
            LTF.Unassigned, null, new EventHandler(OnSetGroup));
        mi.Tag = Utils.E();
        m.Items.Add(mi);

        m.Items.Add(new ToolStripSeparator());

        foreach (string group in A.DataStore.RecipeGroups)
        {
            mi = new ToolStripMenuItem(group, null,
                new EventHandler(OnSetGroup));
            mi.Tag = group;
            m.Items.Add(mi);
        }

        m.Show(btnSetGroup, new Point(), ToolStripDropDownDirection.AboveRight);
    }

    /// <summary>
    /// Writes the chosen menu item's Tag text as DBGroup on each selected recipe, saves it, and
    /// rebuilds the list; an item without a string Tag is ignored.
    /// </summary>
    private void OnSetGroup(object sender, EventArgs e)
    {
        ToolStripMenuItem m = sender as ToolStripMenuItem;
        if (m == null)
            return;

        string group = m.Tag as string;

        if (group == null)
            return;

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            r.DBGroup = group;
            r.UpdateSQL(false, true);
        }

        RefreshList();
    }

    private void btnSetGroup_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Adds a trimmed group name that is not already stored and selects it. That selection already
    /// starts RefreshList through SelectedIndexChanged, before the explicit call below.
    /// </summary>
    private void btnAddGroup_Click(object sender, EventArgs e)
    {
        this.panel2.Focus();

        string newGroup = Utils.E();

        if (InputStringForm.Apply(LTF.Name, ref newGroup, false))
        {
            newGroup = newGroup.Trim();

            if (A.DataStore.RecipeGroups.Contains(newGroup))
            {
                MessageBox.Show(LTF.AlreadyExists);
                return;
            }

            A.DataStore.RecipeGroups.Add(newGroup);
            int ind = comboBoxGroups.Items.Add(newGroup);
            comboBoxGroups.SelectedIndex = ind;
            RefreshList();
        }
    }

    /// <summary>
    /// Indices 0 and 1 are the fixed entries and cannot be removed. After confirmation the group is
    /// removed from the store and the combo, and the selection moves to the next entry, or the
    /// previous one if it was last. Every stored recipe in that group gets DBGroup set to Utils.E()
    /// and is saved.
    /// </summary>
    private void btnRemoveGroup_Click(object sender, EventArgs e)
    {
        this.panel2.Focus();

        if (comboBoxGroups.SelectedIndex < 2)
            return;

        if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete,
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            return;

        string group = comboBoxGroups.Text;
        A.DataStore.RecipeGroups.Remove(group);
        int ind = comboBoxGroups.SelectedIndex;
        comboBoxGroups.Items.RemoveAt(ind);
        if (ind >= comboBoxGroups.Items.Count)
            ind--;

        comboBoxGroups.SelectedIndex = ind;

        foreach (Recipe r in A.DataStore.RecipesById.Values)
        {
            if (r.DBGroup == group)
            {
                r.DBGroup = Utils.E();
                r.Save();
            }
        }

        RefreshList();
    }

    /// <summary>
    /// Builds a common base from the selected recipes. Each is copied and brought to
    /// BalanceWeight(1000, -1), and only ingredients present in every copy are kept, each at its
    /// smallest weight. For example, milk 600 and sugar 150 with milk 550 and cream 200 gives milk
    /// 550.
    /// </summary>
    private void btnBalanceST_Click(object sender, EventArgs e)
    {
        this.panel2.Focus();

        List<Recipe> recipes = new List<Recipe>();

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r != null)
            {
                r = new Recipe(r);
                r.BalanceWeight(1000, -1);
                recipes.Add(r);
            }
        }

        if (recipes.Count <= 0)
            return;

        // Starts from the first recipe; if it lists the same ingredient ID twice, the later weight
        // replaces the earlier one.
        Dictionary<int, double> ingCommon = new Dictionary<int, double>();
        {
            foreach (Ingredient ing in recipes[0].Ingredients)
            {
                ingCommon[ing.ID] = ing.Weight;
            }
        }

        for (int i = 1; i < recipes.Count; i++)
        {
            Recipe rec = recipes[i];

            // ToList takes a snapshot so entries can be removed from ingCommon during the loop; an
            // ingredient missing from the current recipe is removed.
            foreach (var pair in ingCommon.ToList())
            {
                double minWeight = double.MaxValue;
                foreach (Ingredient ing in rec.Ingredients)
                {
                    if (ing.ID == pair.Key)
                    {
                        minWeight = Math.Min(minWeight,
                            ing.Weight);
                    }
                }

                if (minWeight < double.MaxValue)
                {
                    ingCommon[pair.Key] = Math.Min(ingCommon[pair.Key],
                        minWeight);
                }
                else
                {
                    ingCommon.Remove(pair.Key);
                }
            }
        }

        // The base is made from fresh copies of the stored ingredients at the common weights; zero
        // weights and IDs no longer stored are skipped.
        Recipe r1 = new Recipe();

        foreach (var pair in ingCommon)
        {
            if (pair.Value > 0 && A.DataStore.IngredientsById.ContainsKey(pair.Key))
            {
                Ingredient ing = new Ingredient(A.DataStore.IngredientsById[pair.Key]);
                ing.Weight = pair.Value;
                r1.Ingredients.Add(ing);
            }
        }

        r1.Name = Utils.kQ();

        // On acceptance in CreateBaseForm, the base is balanced again and returned as the dialog's
        // only result; if no common ingredient is left, a message is shown instead.
        if (r1.Ingredients.Count > 0)
        {
            if (CreateBaseForm.Apply(recipes, r1))
            {
                r1.BalanceWeight(1000, -1);
                OpenRecipes.Clear();
                OpenRecipes.Add(r1);

                this.DialogResult = DialogResult.OK;
                return;
            }
        }
        else
            MessageBox.Show(Utils.auW());
    }

    /// <summary>
    /// Hands the selected recipes to the web export dialog, doing nothing when none are selected.
    /// </summary>
    private void btnWebExport_Click(object sender, EventArgs e)
    {
        this.panel4.Focus();

        List<Recipe> recipes = new List<Recipe>();

        foreach (DataGridViewRow row in this.recipeListView.SelectedRows)
        {
            Recipe r = ((Recipe)row.Cells[0].Tag);
            if (r != null)
                recipes.Add(r);
        }

        if (recipes.Count <= 0)
            return;

        RecipeWebExportExtensions.ShowRecipeWebExportDialogWithOptions(
            recipes
        );
    }

    /// <summary>
    /// Disposes the designer container, which owns toolTip1, then the form's own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out every control and wires the events. The column order here fixes the
    /// cell indices used elsewhere. btnOK and btnCancel carry OK and Cancel dialog results.
    /// nameBox.TextChanged is wired to chkRateOverall_CheckedChanged and btnDelete to
    /// button1_Click. panel3 sits inside panel4, and combo entries are filled later by GetGroups.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(RecipeDBForm));
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        this.recipeListView = new DataGridView();
        this.colName = new DataGridViewTextBoxColumn();
        this.colWeight = new DataGridViewTextBoxColumn();
        this.colCreated = new DataGridViewTextBoxColumn();
        this.colChanged = new DataGridViewTextBoxColumn();
        this.colInfo = new DataGridViewTextBoxColumn();
        this.colTags = new DataGridViewTextBoxColumn();
        this.colRating = new DataGridViewTextBoxColumn();
        this.colID = new DataGridViewTextBoxColumn();
        this.colRevision = new DataGridViewTextBoxColumn();
        this.colAddIns = new DataGridViewTextBoxColumn();
        this.colCost = new DataGridViewTextBoxColumn();
        this.colCostKg = new DataGridViewTextBoxColumn();
        this.colCostL = new DataGridViewTextBoxColumn();
        this.btnCancel = new Button();
        this.btnOK = new Button();
        this.panel3 = new Panel();
        this.btnBalanceST = new Button();
        this.btnCostChange = new Button();
        this.btnRadar = new Button();
        this.btnPerceptual = new Button();
        this.btnExcel = new Button();
        this.btnProduction = new Button();
        this.panel5 = new Panel();
        this.btnUnlinkRevisions = new Button();
        this.btnLinkRevisions = new Button();
        this.panel6 = new Panel();
        this.btnChangeRating = new Button();
        this.btnBlank = new Button();
        this.btnTags = new Button();
        this.btnChangeInfo = new Button();
        this.btnCopy = new Button();
        this.btnRename = new Button();
        this.btnDelete = new Button();
        this.btnEdit = new Button();
        this.btnDisable = new Button();
        this.panel4 = new Panel();
        this.chCostCurrency = new CheckBox();
        this.chChanged = new CheckBox();
        this.chRCPX = new CheckBox();
        this.chActive = new RadioButton();
        this.radioAll = new RadioButton();
        this.chtagand = new CheckBox();
        this.btnSelectTags = new Button();
        this.baseBox = new TextBox();
        this.baseLabel = new Label();
        this.recordsLabel = new Label();
        this.tagBox = new TextBox();
        this.tagLabel = new Label();
        this.btnClear = new Button();
        this.nameBox = new TextBox();
        this.nameLabel = new Label();
        this.chInActive = new RadioButton();
        this.toolTip1 = new ToolTip(this.components);
        this.btnSetGroup = new Button();
        this.comboBoxGroups = new ComboBox();
        this.btnRemoveGroup = new Button();
        this.btnAddGroup = new Button();
        this.panel2 = new Panel();
        this.groupLabel = new Label();
        this.btnWebExport = new Button();
        ((ISupportInitialize)this.recipeListView).BeginInit();
        this.panel3.SuspendLayout();
        this.panel4.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // recipeListView
        // 
        this.recipeListView.AllowUserToAddRows = false;
        this.recipeListView.AllowUserToDeleteRows = false;
        this.recipeListView.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
        this.recipeListView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = Color.Azure;
        dataGridViewCellStyle2.Font = new Font(Utils.Do(), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = Color.Azure;
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
        this.recipeListView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        resources.ApplyResources(this.recipeListView, Utils.gX());
        this.recipeListView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.recipeListView.Columns.AddRange(new DataGridViewColumn[] {
            this.colName,
            this.colWeight,
            this.colCreated,
            this.colChanged,
            this.colInfo,
            this.colTags,
            this.colRating,
            this.colID,
            this.colRevision,
            this.colAddIns,
            this.colCost,
            this.colCostKg,
            this.colCostL});
        this.recipeListView.EditMode = DataGridViewEditMode.EditOnEnter;
        this.recipeListView.EnableHeadersVisualStyles = false;
        this.recipeListView.Name = Utils.gX();
        this.recipeListView.ReadOnly = true;
        this.recipeListView.RowHeadersVisible = false;
        this.recipeListView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        this.recipeListView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.recipeListView.ShowEditingIcon = false;
        this.recipeListView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.listView1_CellMouseDoubleClick);
        this.recipeListView.CellMouseDown += new DataGridViewCellMouseEventHandler(this.recipeListView_CellMouseDown);
        this.recipeListView.SelectionChanged += new EventHandler(this.recipeListView_SelectionChanged);
        this.recipeListView.SortCompare += new DataGridViewSortCompareEventHandler(this.recipeListView_SortCompare);
        this.recipeListView.KeyDown += new KeyEventHandler(this.recipeListView_KeyDown);
        this.recipeListView.KeyPress += new KeyPressEventHandler(this.listView1_KeyPress);
        // 
        // colName
        // 
        resources.ApplyResources(this.colName, Utils.ev());
        this.colName.Name = Utils.ev();
        this.colName.ReadOnly = true;
        // 
        // colWeight
        // 
        this.colWeight.FillWeight = 20F;
        resources.ApplyResources(this.colWeight, Utils.JE());
        this.colWeight.Name = Utils.JE();
        this.colWeight.ReadOnly = true;
        // 
        // colCreated
        // 
        this.colCreated.FillWeight = 20F;
        resources.ApplyResources(this.colCreated, Utils.eu());
        this.colCreated.Name = Utils.eu();
        this.colCreated.ReadOnly = true;
        // 
        // colChanged
        // 
        this.colChanged.FillWeight = 50F;
        resources.ApplyResources(this.colChanged, Utils.gx());
        this.colChanged.Name = Utils.gx();
        this.colChanged.ReadOnly = true;
        // 
        // colInfo
        // 
        dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
        this.colInfo.DefaultCellStyle = dataGridViewCellStyle3;
        resources.ApplyResources(this.colInfo, Utils.gY());
        this.colInfo.Name = Utils.gY();
        this.colInfo.ReadOnly = true;
        // 
        // colTags
        // 
        resources.ApplyResources(this.colTags, Utils.Oe());
        this.colTags.Name = Utils.Oe();
        this.colTags.ReadOnly = true;
        // 
        // colRating
        // 
        this.colRating.FillWeight = 10F;
        resources.ApplyResources(this.colRating, Utils.gZ());
        this.colRating.Name = Utils.gZ();
        this.colRating.ReadOnly = true;
        // 
        // colID
        // 
        this.colID.FillWeight = 10F;
        resources.ApplyResources(this.colID, Utils.gy());
        this.colID.Name = Utils.gy();
        this.colID.ReadOnly = true;
        // 
        // colRevision
        // 
        this.colRevision.FillWeight = 10F;
        resources.ApplyResources(this.colRevision, Utils.rb());
        this.colRevision.Name = Utils.rb();
        this.colRevision.ReadOnly = true;
        // 
        // colAddIns
        // 
        resources.ApplyResources(this.colAddIns, Utils.kk());
        this.colAddIns.Name = Utils.kk();
        this.colAddIns.ReadOnly = true;
        // 
        // colCost
        // 
        resources.ApplyResources(this.colCost, Utils.kK());
        this.colCost.Name = Utils.kK();
        this.colCost.ReadOnly = true;
        // 
        // colCostKg
        // 
        resources.ApplyResources(this.colCostKg, Utils.rC());
        this.colCostKg.Name = Utils.rC();
        this.colCostKg.ReadOnly = true;
        // 
        // colCostL
        // 
        resources.ApplyResources(this.colCostL, Utils.ahR());
        this.colCostL.Name = Utils.ahR();
        this.colCostL.ReadOnly = true;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, Utils.Gq());
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Name = Utils.Gq();
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, Utils.cb());
        this.btnOK.DialogResult = DialogResult.OK;
        this.btnOK.Name = Utils.cb();
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new EventHandler(this.btnOK_Click);
        // 
        // panel3
        // 
        this.panel3.BackColor = SystemColors.ControlLight;
        this.panel3.Controls.Add(this.btnBalanceST);
        this.panel3.Controls.Add(this.btnCostChange);
        this.panel3.Controls.Add(this.btnRadar);
        this.panel3.Controls.Add(this.btnPerceptual);
        this.panel3.Controls.Add(this.btnExcel);
        this.panel3.Controls.Add(this.btnProduction);
        this.panel3.Controls.Add(this.panel5);
        this.panel3.Controls.Add(this.btnUnlinkRevisions);
        this.panel3.Controls.Add(this.btnLinkRevisions);
        this.panel3.Controls.Add(this.panel6);
        this.panel3.Controls.Add(this.btnChangeRating);
        this.panel3.Controls.Add(this.btnBlank);
        this.panel3.Controls.Add(this.btnTags);
        this.panel3.Controls.Add(this.btnChangeInfo);
        this.panel3.Controls.Add(this.btnCopy);
        this.panel3.Controls.Add(this.btnRename);
        this.panel3.Controls.Add(this.btnDelete);
        this.panel3.Controls.Add(this.btnEdit);
        this.panel3.Controls.Add(this.btnDisable);
        resources.ApplyResources(this.panel3, Utils.cF());
        this.panel3.Name = Utils.cF();
        // 
        // btnBalanceST
        // 
        resources.ApplyResources(this.btnBalanceST, Utils.Sd());
        this.btnBalanceST.FlatAppearance.BorderSize = 0;
        this.btnBalanceST.Name = Utils.Sd();
        this.toolTip1.SetToolTip(this.btnBalanceST, resources.GetString(Utils.aKv()));
        this.btnBalanceST.UseVisualStyleBackColor = true;
        this.btnBalanceST.Click += new EventHandler(this.btnBalanceST_Click);
        // 
        // btnCostChange
        // 
        resources.ApplyResources(this.btnCostChange, Utils.MU());
        this.btnCostChange.FlatAppearance.BorderSize = 0;
        this.btnCostChange.Name = Utils.MU();
        this.toolTip1.SetToolTip(this.btnCostChange, resources.GetString(Utils.Mu()));
        this.btnCostChange.UseVisualStyleBackColor = true;
        this.btnCostChange.Click += new EventHandler(this.btnCostChange_Click);
        // 
        // btnRadar
        // 
        resources.ApplyResources(this.btnRadar, Utils.auw());
        this.btnRadar.FlatAppearance.BorderSize = 0;
        this.btnRadar.Name = Utils.auw();
        this.toolTip1.SetToolTip(this.btnRadar, resources.GetString(Utils.auX()));
        this.btnRadar.UseVisualStyleBackColor = true;
        this.btnRadar.Click += new EventHandler(this.btnRadar_Click);
        // 
        // btnPerceptual
        // 
        resources.ApplyResources(this.btnPerceptual, Utils.iv());
        this.btnPerceptual.FlatAppearance.BorderSize = 0;
        this.btnPerceptual.Name = Utils.iv();
        this.toolTip1.SetToolTip(this.btnPerceptual, resources.GetString(Utils.MR()));
        this.btnPerceptual.UseVisualStyleBackColor = true;
        this.btnPerceptual.Click += new EventHandler(this.btnPerceptual_Click);
        // 
        // btnExcel
        // 
        resources.ApplyResources(this.btnExcel, Utils.KF());
        this.btnExcel.FlatAppearance.BorderSize = 0;
        this.btnExcel.Name = Utils.KF();
        this.toolTip1.SetToolTip(this.btnExcel, resources.GetString(Utils.aux()));
        this.btnExcel.UseVisualStyleBackColor = true;
        this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
        // 
        // btnProduction
        // 
        resources.ApplyResources(this.btnProduction, Utils.Nc());
        this.btnProduction.FlatAppearance.BorderSize = 0;
        this.btnProduction.Name = Utils.Nc();
        this.toolTip1.SetToolTip(this.btnProduction, resources.GetString(Utils.adI()));
        this.btnProduction.UseVisualStyleBackColor = true;
        this.btnProduction.Click += new EventHandler(this.btnProduction_Click);
        // 
        // panel5
        // 
        this.panel5.BackColor = Color.DarkGray;
        resources.ApplyResources(this.panel5, Utils.cG());
        this.panel5.Name = Utils.cG();
        // 
        // btnUnlinkRevisions
        // 
        resources.ApplyResources(this.btnUnlinkRevisions, Utils.auY());
        this.btnUnlinkRevisions.FlatAppearance.BorderSize = 0;
        this.btnUnlinkRevisions.Name = Utils.auY();
        this.toolTip1.SetToolTip(this.btnUnlinkRevisions, resources.GetString(Utils.auy()));
        this.btnUnlinkRevisions.UseVisualStyleBackColor = true;
        this.btnUnlinkRevisions.Click += new EventHandler(this.btnUnlinkRevisions_Click);
        // 
        // btnLinkRevisions
        // 
        resources.ApplyResources(this.btnLinkRevisions, Utils.tE());
        this.btnLinkRevisions.FlatAppearance.BorderSize = 0;
        this.btnLinkRevisions.Name = Utils.tE();
        this.toolTip1.SetToolTip(this.btnLinkRevisions, resources.GetString(Utils.auZ()));
        this.btnLinkRevisions.UseVisualStyleBackColor = true;
        this.btnLinkRevisions.Click += new EventHandler(this.btnLinkRevisions_Click);
        // 
        // panel6
        // 
        this.panel6.BackColor = Color.DarkGray;
        resources.ApplyResources(this.panel6, Utils.ck());
        this.panel6.Name = Utils.ck();
        // 
        // btnChangeRating
        // 
        resources.ApplyResources(this.btnChangeRating, Utils.NJ());
        this.btnChangeRating.FlatAppearance.BorderSize = 0;
        this.btnChangeRating.Name = Utils.NJ();
        this.toolTip1.SetToolTip(this.btnChangeRating, resources.GetString(Utils.auz()));
        this.btnChangeRating.UseVisualStyleBackColor = true;
        this.btnChangeRating.Click += new EventHandler(this.btnChangeRating_Click);
        // 
        // btnBlank
        // 
        resources.ApplyResources(this.btnBlank, Utils.cc());
        this.btnBlank.FlatAppearance.BorderSize = 0;
        this.btnBlank.Name = Utils.cc();
        this.toolTip1.SetToolTip(this.btnBlank, resources.GetString(Utils.nP()));
        this.btnBlank.UseVisualStyleBackColor = true;
        this.btnBlank.Click += new EventHandler(this.btnBlank_Click);
        // 
        // btnTags
        // 
        resources.ApplyResources(this.btnTags, Utils.he());
        this.btnTags.FlatAppearance.BorderSize = 0;
        this.btnTags.Name = Utils.he();
        this.toolTip1.SetToolTip(this.btnTags, resources.GetString(Utils.aHL()));
        this.btnTags.UseVisualStyleBackColor = true;
        this.btnTags.Click += new EventHandler(this.btnTags_Click);
        // 
        // btnChangeInfo
        // 
        resources.ApplyResources(this.btnChangeInfo, Utils.hF());
        this.btnChangeInfo.FlatAppearance.BorderSize = 0;
        this.btnChangeInfo.Name = Utils.hF();
        this.toolTip1.SetToolTip(this.btnChangeInfo, resources.GetString(Utils.aHn()));
        this.btnChangeInfo.UseVisualStyleBackColor = true;
        this.btnChangeInfo.Click += new EventHandler(this.btnChangeInfo_Click);
        // 
        // btnCopy
        // 
        resources.ApplyResources(this.btnCopy, Utils.aVA());
        this.btnCopy.FlatAppearance.BorderSize = 0;
        this.btnCopy.Name = Utils.aVA();
        this.toolTip1.SetToolTip(this.btnCopy, resources.GetString(Utils.aVa()));
        this.btnCopy.UseVisualStyleBackColor = true;
        this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
        // 
        // btnRename
        // 
        resources.ApplyResources(this.btnRename, Utils.dD());
        this.btnRename.FlatAppearance.BorderSize = 0;
        this.btnRename.Name = Utils.dD();
        this.toolTip1.SetToolTip(this.btnRename, resources.GetString(Utils.lp()));
        this.btnRename.UseVisualStyleBackColor = true;
        this.btnRename.Click += new EventHandler(this.btnRename_Click);
        // 
        // btnDelete
        // 
        resources.ApplyResources(this.btnDelete, Utils.arg());
        this.btnDelete.FlatAppearance.BorderSize = 0;
        this.btnDelete.Name = Utils.arg();
        this.toolTip1.SetToolTip(this.btnDelete, resources.GetString(Utils.aVB()));
        this.btnDelete.UseVisualStyleBackColor = true;
        this.btnDelete.Click += new EventHandler(this.button1_Click);
        // 
        // btnEdit
        // 
        resources.ApplyResources(this.btnEdit, Utils.aVb());
        this.btnEdit.FlatAppearance.BorderSize = 0;
        this.btnEdit.Name = Utils.aVb();
        this.toolTip1.SetToolTip(this.btnEdit, resources.GetString(Utils.aVC()));
        this.btnEdit.UseVisualStyleBackColor = true;
        this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
        // 
        // btnDisable
        // 
        resources.ApplyResources(this.btnDisable, Utils.CR());
        this.btnDisable.FlatAppearance.BorderSize = 0;
        this.btnDisable.Name = Utils.CR();
        this.toolTip1.SetToolTip(this.btnDisable, resources.GetString(Utils.aHm()));
        this.btnDisable.UseVisualStyleBackColor = true;
        this.btnDisable.Click += new EventHandler(this.btnDisable_Click);
        // 
        // panel4
        // 
        this.panel4.Controls.Add(this.chCostCurrency);
        this.panel4.Controls.Add(this.chChanged);
        this.panel4.Controls.Add(this.chRCPX);
        this.panel4.Controls.Add(this.chActive);
        this.panel4.Controls.Add(this.radioAll);
        this.panel4.Controls.Add(this.chtagand);
        this.panel4.Controls.Add(this.btnSelectTags);
        this.panel4.Controls.Add(this.panel3);
        this.panel4.Controls.Add(this.baseBox);
        this.panel4.Controls.Add(this.baseLabel);
        this.panel4.Controls.Add(this.recordsLabel);
        this.panel4.Controls.Add(this.tagBox);
        this.panel4.Controls.Add(this.tagLabel);
        this.panel4.Controls.Add(this.btnClear);
        this.panel4.Controls.Add(this.nameBox);
        this.panel4.Controls.Add(this.nameLabel);
        this.panel4.Controls.Add(this.chInActive);
        resources.ApplyResources(this.panel4, Utils.ce());
        this.panel4.Name = Utils.ce();
        // 
        // chCostCurrency
        // 
        resources.ApplyResources(this.chCostCurrency, Utils.aVc());
        this.chCostCurrency.Name = Utils.aVc();
        this.chCostCurrency.UseVisualStyleBackColor = true;
        this.chCostCurrency.CheckedChanged += new EventHandler(this.chCostCurrency_CheckedChanged);
        // 
        // chChanged
        // 
        resources.ApplyResources(this.chChanged, Utils.aVD());
        this.chChanged.Name = Utils.aVD();
        this.toolTip1.SetToolTip(this.chChanged, resources.GetString(Utils.aVd()));
        this.chChanged.UseVisualStyleBackColor = true;
        this.chChanged.CheckedChanged += new EventHandler(this.chChanged_CheckedChanged);
        // 
        // chRCPX
        // 
        resources.ApplyResources(this.chRCPX, Utils.aVE());
        this.chRCPX.Name = Utils.aVE();
        this.toolTip1.SetToolTip(this.chRCPX, resources.GetString(Utils.aVe()));
        this.chRCPX.UseVisualStyleBackColor = true;
        this.chRCPX.CheckedChanged += new EventHandler(this.chRCPX_CheckedChanged);
        // 
        // chActive
        // 
        resources.ApplyResources(this.chActive, Utils.aVF());
        this.chActive.Name = Utils.aVF();
        this.chActive.UseVisualStyleBackColor = true;
        this.chActive.CheckedChanged += new EventHandler(this.radioGroup_CheckedChanged);
        // 
        // radioAll
        // 
        resources.ApplyResources(this.radioAll, Utils.ahM());
        this.radioAll.Checked = true;
        this.radioAll.Name = Utils.ahM();
        this.radioAll.TabStop = true;
        this.radioAll.UseVisualStyleBackColor = true;
        this.radioAll.CheckedChanged += new EventHandler(this.radioGroup_CheckedChanged);
        // 
        // chtagand
        // 
        resources.ApplyResources(this.chtagand, Utils.CU());
        this.chtagand.Name = Utils.CU();
        this.chtagand.UseVisualStyleBackColor = true;
        this.chtagand.CheckedChanged += new EventHandler(this.chtagand_CheckedChanged);
        // 
        // btnSelectTags
        // 
        this.btnSelectTags.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.btnSelectTags, Utils.aVf());
        this.btnSelectTags.Name = Utils.aVf();
        this.toolTip1.SetToolTip(this.btnSelectTags, resources.GetString(Utils.aVG()));
        this.btnSelectTags.UseVisualStyleBackColor = true;
        this.btnSelectTags.Click += new EventHandler(this.btnSelectTags_Click);
        // 
        // baseBox
        // 
        resources.ApplyResources(this.baseBox, Utils.kT());
        this.baseBox.Name = Utils.kT();
        this.baseBox.TextChanged += new EventHandler(this.baseBox_TextChanged);
        // 
        // baseLabel
        // 
        resources.ApplyResources(this.baseLabel, Utils.CS());
        this.baseLabel.Name = Utils.CS();
        // 
        // recordsLabel
        // 
        resources.ApplyResources(this.recordsLabel, Utils.CX());
        this.recordsLabel.Name = Utils.CX();
        // 
        // tagBox
        // 
        resources.ApplyResources(this.tagBox, Utils.CT());
        this.tagBox.Name = Utils.CT();
        this.tagBox.ReadOnly = true;
        // 
        // tagLabel
        // 
        resources.ApplyResources(this.tagLabel, Utils.CV());
        this.tagLabel.Name = Utils.CV();
        // 
        // btnClear
        // 
        this.btnClear.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.btnClear, Utils.eY());
        this.btnClear.Name = Utils.eY();
        this.toolTip1.SetToolTip(this.btnClear, resources.GetString(Utils.no()));
        this.btnClear.UseVisualStyleBackColor = true;
        this.btnClear.Click += new EventHandler(this.btnClear_Click);
        // 
        // nameBox
        // 
        resources.ApplyResources(this.nameBox, Utils.CZ());
        this.nameBox.Name = Utils.CZ();
        this.nameBox.TextChanged += new EventHandler(this.chkRateOverall_CheckedChanged);
        // 
        // nameLabel
        // 
        resources.ApplyResources(this.nameLabel, Utils.CY());
        this.nameLabel.Name = Utils.CY();
        // 
        // chInActive
        // 
        resources.ApplyResources(this.chInActive, Utils.aVg());
        this.chInActive.Name = Utils.aVg();
        this.chInActive.UseVisualStyleBackColor = true;
        this.chInActive.CheckedChanged += new EventHandler(this.radioGroup_CheckedChanged);
        // 
        // toolTip1
        // 
        this.toolTip1.Popup += new PopupEventHandler(this.toolTip1_Popup);
        // 
        // btnSetGroup
        // 
        this.btnSetGroup.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.btnSetGroup, Utils.aVH());
        this.btnSetGroup.Name = Utils.aVH();
        this.toolTip1.SetToolTip(this.btnSetGroup, resources.GetString(Utils.aVh()));
        this.btnSetGroup.UseVisualStyleBackColor = true;
        this.btnSetGroup.Click += new EventHandler(this.btnSetGroup_Click);
        this.btnSetGroup.MouseDown += new MouseEventHandler(this.btnSetGroup_MouseDown);
        // 
        // comboBoxGroups
        // 
        this.comboBoxGroups.AutoCompleteMode = AutoCompleteMode.Suggest;
        this.comboBoxGroups.AutoCompleteSource = AutoCompleteSource.ListItems;
        this.comboBoxGroups.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBoxGroups.FormattingEnabled = true;
        resources.ApplyResources(this.comboBoxGroups, Utils.NR());
        this.comboBoxGroups.Name = Utils.NR();
        this.toolTip1.SetToolTip(this.comboBoxGroups, resources.GetString(Utils.aVI()));
        this.comboBoxGroups.SelectedIndexChanged += new EventHandler(this.comboBoxGroups_SelectedIndexChanged);
        // 
        // btnRemoveGroup
        // 
        resources.ApplyResources(this.btnRemoveGroup, Utils.gz());
        this.btnRemoveGroup.FlatAppearance.BorderSize = 0;
        this.btnRemoveGroup.Name = Utils.gz();
        this.toolTip1.SetToolTip(this.btnRemoveGroup, resources.GetString(Utils.lO()));
        this.btnRemoveGroup.UseVisualStyleBackColor = true;
        this.btnRemoveGroup.Click += new EventHandler(this.btnRemoveGroup_Click);
        // 
        // btnAddGroup
        // 
        resources.ApplyResources(this.btnAddGroup, Utils.HA());
        this.btnAddGroup.FlatAppearance.BorderSize = 0;
        this.btnAddGroup.Name = Utils.HA();
        this.toolTip1.SetToolTip(this.btnAddGroup, resources.GetString(Utils.lP()));
        this.btnAddGroup.UseVisualStyleBackColor = true;
        this.btnAddGroup.Click += new EventHandler(this.btnAddGroup_Click);
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.btnWebExport);
        this.panel2.Controls.Add(this.btnRemoveGroup);
        this.panel2.Controls.Add(this.btnAddGroup);
        this.panel2.Controls.Add(this.btnSetGroup);
        this.panel2.Controls.Add(this.comboBoxGroups);
        this.panel2.Controls.Add(this.groupLabel);
        this.panel2.Controls.Add(this.btnOK);
        this.panel2.Controls.Add(this.btnCancel);
        resources.ApplyResources(this.panel2, Utils.cf());
        this.panel2.Name = Utils.cf();
        // 
        // groupLabel
        // 
        resources.ApplyResources(this.groupLabel, Utils.DP());
        this.groupLabel.Name = Utils.DP();
        // 
        // btnWebExport
        // 
        resources.ApplyResources(this.btnWebExport, Utils.rj());
        this.btnWebExport.Name = Utils.rj();
        this.btnWebExport.UseVisualStyleBackColor = true;
        this.btnWebExport.Click += new EventHandler(this.btnWebExport_Click);
        // 
        // RecipeDBForm
        // 
        this.AcceptButton = this.btnOK;
        resources.ApplyResources(this, Utils.u());
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.recipeListView);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel4);
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = Utils.aVi();
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.HelpButtonClicked += new CancelEventHandler(this.RecipeDB_HelpButtonClicked);
        this.FormClosing += new FormClosingEventHandler(this.RecipeDB_FormClosing);
        this.Load += new EventHandler(this.RecipeDB_Load);
        ((ISupportInitialize)this.recipeListView).EndInit();
        this.panel3.ResumeLayout(false);
        this.panel4.ResumeLayout(false);
        this.panel4.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
