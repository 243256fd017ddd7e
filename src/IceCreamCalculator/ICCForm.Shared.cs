/*
 * Binds the ICCForm partial class together: the current recipe is the selected tab's Tag.
 * currentRecipe, MainInstance and recipe all read and write legacyRecipe, whose setter also resets
 * the converted recipe's undo. Long runs of properties and one-line methods give further names to
 * the same designer controls, cell styles, flags and routines, so each name reaches one shared
 * object or method and changing one changes all. The handlers that follow act on activeRecipe and
 * then, as they need, mark it NeedSave, add an undo step and refresh through ForceCalc or
 * DisplayResults. At load the data store is read, the recipe table built and then Form1_Load runs.
 */
namespace IceCreamCalculator;

// ICCForm and Form1 are one window: what the two generations' files use and neither declares.
public partial class ICCForm : Form
{
    // The one current recipe is the selected tab's Recipe (activeRecipe). The legacy files' Recipe2 (legacyRecipe) is converted into it when set.
    Recipe activeRecipe => recipeTabs.SelectedTab?.Tag as Recipe;
    Recipe2 legacyRecipeValue;
    Recipe2 legacyRecipe
    {
        get => legacyRecipeValue;
        set
        {
            // The value is kept even when null; a null stops before conversion, so the tab keeps
            // its Recipe.
            legacyRecipeValue = value;
            if (value == null) return;
            // Needs a selected tab: with none, SelectedTab is null and this line throws.
            recipeTabs.SelectedTab.Tag = value.ToRecipe();
            // activeRecipe now returns the converted recipe, so ResetUndo reaches it and not the
            // one it replaced.
            activeRecipe.ResetUndo();
        }
    }
    /// <summary>
    /// These names are one store: assigning recipe replaces the open tab's recipe just as assigning
    /// legacyRecipe does.
    /// </summary>
    Recipe2 currentRecipe { get => legacyRecipe; set => legacyRecipe = value; }
    Recipe2 MainInstance { get => legacyRecipe; set => legacyRecipe = value; }
    Recipe RecipeCompareTo;
    Recipe2 recipe { get => legacyRecipe; set => legacyRecipe = value; }
    RecipeInfo2 hortexmixcalc16;

    // ICCForm.SecondDesigner's V() names of the controls InitializeComponent builds (iccform_V_wiring.tsv)
    Panel recipeButtonsPanel => recipeToolbar;
    DataGridView recipeIngredientGrid => ingredientGrid;
    PrintDialog printerDialog => recipePrintDialog;
    Label weightUnitLabel => ingredientWeightUnitLabel;
    Button modifyIngredientWeightButton => ingredientModifyWeightButton;
    Label rangeLabel => amountRangeLabel;
    RangeControl amountRange => amountRangeControl;
    Button ingredientMoreButton => ingredientOptionsButton;
    TrackBar weightTrackBar => ingredientWeightTrackBar;
    TextBox ingredientWeightTextBox => ingredientWeightBox;
    Label ingredientLabel => ingredientNameLabel;
    Button undoRecipeButton => undoButton;
    Button redoRecipeButton => redoButton;
    TextBox totalWeightTextBox => totalWeightBox;

    // the readable rewrites' names of the same controls
    DataGridView dataGridView1 => ingredientGrid;
    DataGridView gridRecipe => ingredientGrid;
    DataGridView dataGrid => ingredientGrid;
    DataGridView pictureBoxBindedControl => ingredientGrid;
    DataGridView dataGridView2 => dataStringsGrid;
    TabControl tabControl => recipeTabs;
    TabControl tabs => recipeTabs;
    TabPage tabPlus => newTabTab;
    TabPage contextMenuTab => clickedTab;
    /// <summary>
    /// mainTable, focusControl, pnlHidden, myProperties1, panel3 and, further down, panelGrid are
    /// all recipeToolbar, the panel the toolbar handlers below focus.
    /// </summary>
    Panel mainTable => recipeToolbar;
    Panel focusControl => recipeToolbar;
    Panel pnlHidden => recipeToolbar;
    Panel myProperties1 => recipeToolbar;
    Panel panel3 => recipeToolbar;
    Panel panelButtons => toolbarPanel;
    Panel panelTopButtons => toolbarPanel;
    Panel panel6 => panelsArea;
    Panel panelC3 => panelsArea;
    Panel panelTable => panelsArea;
    Panel panelTables => panelsArea;
    Panel pnlResize => gridSizer;
    Panel panel5 => ingredientBar;
    Panel scoop => firmnessPanel;
    /// <summary>
    /// chart1, chart2 and CurveBox are one chart, so series added through one name appear under the
    /// others.
    /// </summary>
    System.Windows.Forms.DataVisualization.Charting.Chart chart1 => freezingCurveChart;
    System.Windows.Forms.DataVisualization.Charting.Chart chart2 => freezingCurveChart;
    System.Windows.Forms.DataVisualization.Charting.Chart CurveBox => freezingCurveChart;
    WindowsFormsApp7.ChartControl customChart1 => barChart;
    ComboBoxListEx comboBoxCharts => chartComboBox;
    ToolTip toolTip1 => toolTip;
    NumericUpDown nUDevap => evaporationBox;
    TrackBar nudoverrun => overrunTrackBar;
    TrackBar doverrun => overrunTrackBar;
    Label lbloverrun => overrunLabel;
    Label lblName => panelLayoutNameLabel;
    Label lblScoopability => scoopabilityLabel;
    TextBox lblResultMass => finalWeightBox;
    TextBox lblWeight => totalWeightBox;
    Button bAddName => addInsButton;
    Button bDataUndo => undoButton;
    Button bDataRedo => redoButton;
    ComboBoxListEx comboBoxChart => chartComboBox;
    RichTextBox richTextBoxGlobalComments => notesBox;
    Panel panelMenu => ingredientBar;
    Panel panelInfo => infoPanel;
    Panel panelWater => firmnessPanel;
    Panel panelGrid => recipeToolbar;
    NumericUpDown numE => evaporationBox;
    TrackBar numOverrun => overrunTrackBar;
    Label labelOverrun => overrunLabel;
    Label label5 => scoopabilityLabel;
    RichTextBox textBoxD => notesBox;
    TextBox usable => finalWeightBox;
    TextBox totalWeight => totalWeightBox;
    TextBox textWeight => ingredientWeightBox;
    Button bu1 => undoButton;
    Button bu2 => redoButton;
    Button buttonSaveRecipe => saveButton;
    Button btnDB => recipeDatabaseButton;
    Button btnMenu => toolsButton;
    Button buttonAddIns => addInsButton;
    Button btnOverrun => overrunButton;
    Button btnProduce => produceButton;
    Button btnRating => ratingButton;
    Button btnMilkCream => milkCreamButton;
    Button btnPlanning => productionButton;
    SplitContainer splitContainer => panelsSplitContainer;
    SplitContainer editorHintSplitter => panelsSplitContainer;
    PrintDialog printDialog => recipePrintDialog;
    PrintPreviewDialog printPreviewDialog => recipePrintPreviewDialog;
    /// <summary>
    /// Aliases share style objects: sumRowStyle and menuStyle are both DataGridViewCellStyle1, so
    /// changing a property of one changes every cell using either.
    /// </summary>
    DataGridViewCellStyle sumRowStyle => DataGridViewCellStyle1;
    DataGridViewCellStyle menuStyle => DataGridViewCellStyle1;
    DataGridViewCellStyle addInRowStyle => DataGridViewCellStyle7;
    DataGridViewCellStyle cellStyleAddIn => DataGridViewCellStyle7;
    /// <summary>
    /// errorStyle and dataGridViewCellStyleOutsideRange are one style, as are printStyle and
    /// dataGridViewCellStyleInsideRange.
    /// </summary>
    DataGridViewCellStyle errorStyle => DataGridViewCellStyle8;
    DataGridViewCellStyle printStyle => DataGridViewCellStyle3;
    DataGridViewCellStyle standardIngredientStyle => DataGridViewCellStyle9;
    DataGridViewCellStyle cellStyleStdRecipe => DataGridViewCellStyle9;
    DataGridViewCellStyle emptyIngredientStyle => DataGridViewCellStyle4;
    DataGridViewCellStyle dataGridViewCellStyleAddInfo => DataGridViewCellStyle7;
    DataGridViewCellStyle dataGridViewCellStyleOutsideRange => DataGridViewCellStyle8;
    DataGridViewCellStyle dataGridViewCellStyleInsideRange => DataGridViewCellStyle3;

    // fields of the obfuscated files and the rewrites
    bool autoApplyGridSettings, ignoreSplitterMove, suppressChanges, suppressChartSelection, suppressNotesChange, updatingGridRow, gridSizerDragging, updatingIngredientRow, resettingWeightTrackBar, sorting, fillingIP, inSetting, panelResize, isLoading, BackupRestoreExit, UseTX;
    /// <summary>
    /// fillingInProgress, filling and fillingIP are one flag; only fillingInProgress is read-only.
    /// </summary>
    bool fillingInProgress => fillingIP;
    bool filling { get => fillingIP; set => fillingIP = value; }
    bool disableTBC { get => inSetting; set => inSetting = value; }
    bool disableChartName { get => suppressChartSelection; set => suppressChartSelection = value; }
    /// <summary>
    /// CWat and LastWaterPoint16 both hold waterPoint16; HWat and LastWaterPoint13 both hold
    /// waterPoint13.
    /// </summary>
    double CWat { get => waterPoint16; set => waterPoint16 = value; }
    double HWat { get => waterPoint13; set => waterPoint13 = value; }
    double LastWaterPoint16 { get => waterPoint16; set => waterPoint16 = value; }
    double LastWaterPoint13 { get => waterPoint13; set => waterPoint13 = value; }
    double CP, HP;
    const string DB2 = "/DB2.ice";
    bool isSorting { get => sorting; set => sorting = value; }
    List<string> recentFiles = new List<string>(), usedCategories = new List<string>();
    List<int> recentRecipeIds = new List<int>();
    List<int> recentIDs => recentRecipeIds;
    /// <summary>
    /// versionText is fixed from VersionID when the form is created.
    /// </summary>
    string versionText = VersionID.ToString(), brixBeforeEdit, cellValueBeforeEdit, panelTXname, panelPlotInfo;
    string current_cell_input_char { get => cellValueBeforeEdit; set => cellValueBeforeEdit = value; }
    string totalWeightDescription => baa.bgt.TY();
    string PrgVersion => VersionToString(VersionID);
    RecipeInfo2 compareRecipeInfo;
    Recipe2 compareRecipe2;
    /// <summary>
    /// panelControls and toolTX are the same list, panels; panelTX is a separate list.
    /// </summary>
    List<Control> panelControls => panels;
    List<Control> toolTX => panels;
    List<Control> panelTX;
    Dictionary<Control, Control> panelChildOwners => _dataPanelChilds;
    Dictionary<Control, Control> toolTXMap = new Dictionary<Control, Control>(); // the tab switch's own map of its panels; the drag map (panelChildOwners) keeps a chart panel's children
    double waterPoint16, waterPoint13, trackBarStartWeight, weightTrackBarBase;
    TabPage clickedTab, currentTab;
    DataPanel clickedDataPanel;
    ChartPanel clickedChartPanel;
    Point dragStartPoint;
    int gridSizerStartY, panelResizeStartY;
    Dictionary<Control, int> buttonPositions = new Dictionary<Control, int>();
    Dictionary<Control, int> buttonPosition => buttonPositions;
    /// <summary>
    /// The Win32 message number that switches a window's redrawing off and on.
    /// </summary>
    const int WM_SETREDRAW = 11;
    /// <summary>
    /// f_df holds the same text as f2.
    /// </summary>
    const string f0 = "f0", f2 = "f2", f3 = "f3", f_df = "f2";

    // grid column names of ICCForm.IngredientGrid and ICCForm.cs, as ICCForm.RecipeTable's InitRecipeTable makes them
    const string ING_NAME = Constants.IngredientColumn, ING_WEIGHT = Constants.WeightColumn, ING_MINVAL = Constants.MinColumn, ING_MAXVAL = Constants.MaxColumn;
    const string ING_CONVERT = Constants.VolumeColumn, ING_SCALE = Constants.ScaleColumn, ING_COST = Constants.CostColumn, ING_COSTKG = Constants.CostPerKgColumn;
    const string IndexName = ING_NAME, IndexWeight = ING_WEIGHT, IndexFinal = Constants.WeightPrColumn, IndexIngredientPercentage = Constants.FatColumn;
    const string IndexVolume = ING_CONVERT, IndexCost = ING_COST, IndexCostPerKg = ING_COSTKG, IndexSortOrder = Constants.SortOrderColumn;
    const string IndexScale = ING_SCALE, IndexScaledWeight = Constants.ScaledWeightColumn, IndexHF = Constants.HfLinkColumn, IndexPAC = Constants.PacColumn;
    const string IndexPOD = Constants.PodColumn, IndexFinalWater = Constants.FWaterColumn, IndexWater = Constants.WaterColumn;
    /// <summary>
    /// IndexWaterFrozen names the same column as IndexFinalWater, and IndexWaterNF the same as
    /// IndexWater.
    /// </summary>
    const string IndexWaterFrozen = Constants.FWaterColumn, IndexWaterNF = Constants.WaterColumn;
    string IndexWaterFinal => baa.bgt.hP();
    string IndexHFWeight => baa.bgt.hq();
    string IndexPACWeight => baa.bgt.HK();
    string IndexPODWeight => baa.bgt.Hk();

    // the names the obfuscated files call, for the member that does that job
    void Recalculate() => ForceCalc();
    void Recalc() => ForceCalc();
    void ReCalc() => ForceCalc();
    void Recompute() => ForceCalc();
    void RecalculateTable() => ForceCalc();
    void UpdateRecipeIngredientDataGridView() => ForceCalc();
    void UpdateIngredients() => ForceCalc();
    void StringToInterface() => ForceCalc();
    void LoadRecipe() => ForceCalc();
    void ResetDisplay() => ForceCalc();
    void UpdateDBSizing() => ForceCalc();
    /// <summary>
    /// These three run DisplayResults, not ForceCalc.
    /// </summary>
    void ShowResults() => DisplayResults();
    void RefreshResults() => DisplayResults();
    void TriggerRecalc() => DisplayResults();
    void UpdateFormulasAndGrid() => UpdateIngredientFormulasAndDataGridView();
    void RefreshIngredientCells() => UpdateIngredientCells();
    void RefreshIngredientRow(int row) => UpdateIngredientRow(row);
    bool SaveRecipe2(Recipe2 r) => Save(r);
    void DeleteIngredient() => DeleteSelectedIngredient();
    void EditIngredient() => EditSelectedIngredient();
    void AddStandardPanels() => AddDefaultPanels();
    void ResetBalanceItems() => SetDefaultBalanceItems();
    void LoadGridLayout(string name) => ApplyGridLayout(name);
    /// <summary>
    /// Copies the split container's current splitter distance into SplitterDistance.
    /// </summary>
    void StoreSplitterDistance() => SplitterDistance = panelsSplitContainer.SplitterDistance;
    void RefreshCalculation() => ForceCalc();
    double ChartDeviation(Dictionary<string, RecipeData> data, ICCChart chart, out double centerDeviation) => CalculateChartDeviation(data, chart, out centerDeviation);
    ICCChart GetComboBoxItemByTag(string name) => FindChartByName(name);
    double CtoDegUser(double t) => cvtemp(t);
    void AddRowDataGridView(Ingredient2 x) => addGridRow(x);
    void AfterDataChange() => updateGrid();
    void UpdatePlot(RecipeInfo2 re) => UpdateChart(re);
    void UpdateDiagrams(RecipeInfo2 re) => updateChartData(re);
    /// <summary>
    /// This handler passes its own sender and arguments on; ArrangePanels() and DoArrangePanels
    /// below pass null for both.
    /// </summary>
    void btnMinimizeLayout_Click(object sender, EventArgs e) => ArrangePanels(sender, e);
    bool Revision() => SomeTabHasChanges();
    void DrawPanels() => ArrangePanels();
    void ResetCombos() => LoadCharts();
    void RedrawAssistTextBoxes() => ForceCalc();
    /// <summary>
    /// SetIngredientCells and the one-argument AddIngredientRow go to AddNewIngredientRow, while
    /// the overload with an index goes to AddNewIngredient, a different method.
    /// </summary>
    void SetIngredientCells(Ingredient ing, int row) => AddNewIngredientRow(ing, row);
    void AddIngredientRow(Ingredient ing) => AddNewIngredientRow(ing);
    void AddIngredientRow(Ingredient ing, int idx) => AddNewIngredient(ing, idx);
    void AddPanel(Control p) => AddPanelControl(p);
    void ArrangePanels() => ArrangePanels(null, null);
    void DoArrangePanels() => ArrangePanels(null, null);
    void SetModified(bool modified) => UpdatePanelState(modified);
    /// <summary>
    /// Runs the column auto-resize click handler with no sender or arguments.
    /// </summary>
    void ApplyGridSettings() => AutoResizeColumns_Click(null, null);
    void InitTables() => InitRecipeTable();
    void InsertRecipeInput(Recipe r) => OpenRecipe(r);
    /// <summary>
    /// Both names run HSplitter3FirstMost.
    /// </summary>
    void RefreshForm1() => HSplitter3FirstMost();
    void UpdatePanelInfo() => HSplitter3FirstMost();
    /// <summary>
    /// The recipe argument is not used; UpdateCDataPanels runs without it.
    /// </summary>
    void UpdateRecipeData(Recipe r) => UpdateCDataPanels();
    void ApplyMinMaxStyle() => UpdateIngredientUserDefinedControls();
    /// <summary>
    /// Both names run UpdateTab for the given tab.
    /// </summary>
    void GetTabCaptionAndFilename(TabPage t) => UpdateTab(t);
    void SetTabColors(TabPage t) => UpdateTab(t);
    bool SaveRecipeIntoFile(Recipe2 r) => Save(r);
    void SaveRecentAs() => SaveAs2_Click(null, null);
    void SaveRecent() => SaveMainInstance();
    void SelectAndShowPanel(string name) => LoadPanelLayout(name);
    void ShowRecipeGrid(string name) => LoadGrid(name);
    void SaveUsedIngredients() => SaveFavourites();
    void editIng() => EditSelectedIngredient();
    public void OpenRecipe(Recipe r)
    {
        // Only a recipe with a non-negative ID is added to the recent IDs; any recipe, whatever
        // its ID, gets its own tab.
        if (r.ID >= 0) AddRecentID(r.ID);
        AddRecipeTab(r);
    }

    /// <summary>
    /// The first stored layout of the recipe grid's table with that name, or null when there is
    /// none.
    /// </summary>
    TableLayout FindGridLayout(string name) => global::A.DataStore.TableLayoutsById.Values.FirstOrDefault(t => t.TableName == ICEAPI.RecipeGridTableName && t.Name == name);
    void ApplyGridLayout(string name)
    {
        // With no layout of that name, every column is shown instead, and widths and order stay as
        // they are.
        if (FindGridLayout(name) is TableLayout t) ApplyGridLayout(t);
        else ShowDefaultColumns();
    }
    void ShowDefaultColumns()
    {
        foreach (DataGridViewColumn c in ingredientGrid.Columns) c.Visible = true;
    }
    // the layout the grid has now, kept under its name
    void SaveCurrentGrid()
    {
        // Reuses the stored layout under GridName or makes a new one; its items are cleared first,
        // so a column removed since is not kept.
        var t = FindGridLayout(GridName) ?? new TableLayout { Name = GridName, TableName = ICEAPI.RecipeGridTableName };
        t.Items.Clear();
        // One item per column, with its name, width, display position and visibility.
        foreach (DataGridViewColumn c in ingredientGrid.Columns) t.Items.Add(new TableItem(c.Name, c.Width, c.DisplayIndex, c.Visible));
        t.Save();
    }
    void EnumCategories()
    {
        // A missing file leaves the list unchanged; each line of an existing one is appended to
        // what the list already holds.
        if (File.Exists(ICEAPI.DataFolder + Consts.UsedCategoriesFile)) usedCategories.AddRange(File.ReadAllLines(ICEAPI.DataFolder + Consts.UsedCategoriesFile));
    }
    // the open tabs' recipes, kept in a file at closing and opened again at start
    void SavePrimary(string file) => File.WriteAllLines(file, recipeTabs.TabPages.Cast<TabPage>().Select(p => p.Tag as Recipe).Where(r => r != null && r.ID >= 0).Select(r => r.ID.ToString()));
    void LoadPrimary(string file)
    {
        // The file must exist, or ReadAllLines throws. Lines that aren't numbers, IDs not in
        // Recipes and the active recipe's own ID are skipped. Each other ID opens new
        // Recipe(Recipes[id]) in a tab.
        foreach (var s in File.ReadAllLines(file))
            if (int.TryParse(s, out int id) && Recipes.ContainsKey(id) && activeRecipe?.ID != id) OpenRecipe(new Recipe(Recipes[id]));
    }
    // + / - beside PAC (4) and POD (2): the 1 % step ICCForm.Buttons takes for stabilizers, on the ingredients that carry more of it
    // per gram than the mix; the others balanced to keep the total weight, the locked ones kept
    void StepPacOrPod(int n, bool up)
    {
        // n = 4 takes PAC; any other n takes POD.
        Func<Ingredient, double> v = i => (n == 4 ? i.PAC : i.POD).Val;
        // The total is read before any weight changes, so BalanceWeight is given the weight the
        // recipe had.
        double mix = v(activeRecipe.IMix), total = activeRecipe.Weight();
        var kept = new List<int>();
        for (int k = 0; k < activeRecipe.Ingredients.Count; k++)
        {
            var i = activeRecipe.Ingredients[k];
            // An unlocked ingredient above the mix's value is scaled by 1.01: 100 g becomes 101 g
            // going up, or about 99.01 g going down. One equal to the mix is left alone, and
            // add-ins are not looped over.
            if (!i.Locked && v(i) > mix) i.Weight *= up ? 1.01 : 1 / 1.01;
            // The indices passed as kept are the locked rows and the rows just scaled.
            if (i.Locked || v(i) > mix) kept.Add(k);
        }
        activeRecipe.BalanceWeight(total, kept);
        activeRecipe.NeedSave = true;
        // The undo step is taken after the change, then ForceCalc recalculates.
        activeRecipe.AddUndo();
        ForceCalc();
    }

    // the window's start: the data store, the recipe table, then Form1's settings (ICCForm.Buttons's part runs when shown)
    void ICCForm_Load(object sender, EventArgs e)
    {
        global::A.DataStore.Load();
        InitRecipeTable();
        Form1_Load(sender, e);
    }

    // designer events whose job no handler of either generation does under any name
    void DeleteIngredientButton_Click(object sender, EventArgs e) => DeleteSelectedIngredient();
    void EditIngredientButton_Click(object sender, EventArgs e) => EditSelectedIngredient();
    void AddIngredientButton_Click(object sender, EventArgs e) => AddIngredientClick2(sender, e);
    void RatingButton_Click(object sender, EventArgs e)
    {
        // The stars are repainted only when RatingForm.Apply returns true.
        if (RatingForm.Apply(activeRecipe)) ratingButton.Invalidate();
    }
    // the Rating button shows the recipe's overall rating as five stars, filled up to it, as RatingForm draws them
    void RatingButton_Paint(object sender, PaintEventArgs e)
    {
        // No tab, or a tab without a Recipe, draws no stars.
        if (activeRecipe == null) return;
        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        // The radius is at most 7: a 40 px button with a 13 px font gives (40 - 13 - 2) / 2 =
        // 12.5, cut to 7; a 25 px button gives 5.
        float r = Math.Min(7, (ratingButton.Height - ratingButton.Font.Height - 2) / 2f); // above the caption
        for (int i = 0; i < 5; i++)
        {
            // Star centres lie 2r+2 apart, the third (i = 2) at the button's middle, each r+1
            // below the top; the inner radius passed is 0.45 r.
            var star = Calculate5StarPoints(new PointF(ratingButton.Width / 2 + (i - 2) * (2 * r + 2), r + 1), r, r * 0.45f);
            // With RateOverall 3 the first three stars are filled gold; all five are outlined.
            if (i < activeRecipe.RateOverall) e.Graphics.FillPolygon(Brushes.Gold, star);
            e.Graphics.DrawPolygon(Pens.Black, star);
        }
    }
    // the tooltips are translated as they pop up, as DesignChartForm's and InventoryForm's are
    void ToolTip_Popup(object sender, PopupEventArgs e)
    {
        // Unhooked around SetToolTip and hooked again after, so resetting the text while it pops
        // up does not run this handler from within itself.
        toolTip.Popup -= ToolTip_Popup;
        toolTip.SetToolTip(e.AssociatedControl, Translator.GetString(toolTip.GetToolTip(e.AssociatedControl)));
        toolTip.Popup += ToolTip_Popup;
    }
    // Lock: the selected ingredient's weight stays when the others are balanced (its mark in the grid turns red)
    void LockButton_Click(object sender, EventArgs e)
    {
        recipeToolbar.Focus();
        // Nothing happens without a selected cell, or when its row's Tag is no Ingredient.
        if (ingredientGrid.SelectedCells.Count == 0 || !(ingredientGrid.Rows[ingredientGrid.SelectedCells[0].RowIndex].Tag is Ingredient ing)) return;
        // Only marks the recipe for saving and repaints; no undo step is added.
        ing.Locked = !ing.Locked;
        activeRecipe.NeedSave = true;
        ingredientGrid.Refresh();
    }
    // Sort: the ingredients that have a Sort order first, in it, as AddIngredient places them; the others after them
    void SortButton_Click(object sender, EventArgs e)
    {
        recipeToolbar.Focus();
        // OrderBy keeps equal keys in their order, so sort orders 2, -1, 0, -3 give 0, 2, then -1
        // and -3 as they stood.
        activeRecipe.Ingredients = activeRecipe.Ingredients.OrderBy(i => i.SortOrder < 0 ? int.MaxValue : i.SortOrder).ToList();
        activeRecipe.NeedSave = true;
        activeRecipe.AddUndo();
        ForceCalc();
    }
    // Active: the recipe set active or not, kept in the database as RecipeDBForm keeps it (there and on the button: red if not)
    void ActiveButton_Click(object sender, EventArgs e)
    {
        recipeToolbar.Focus();
        activeRecipe.Active = !activeRecipe.Active;
        // A recipe known in Recipes has the flag written to its entry there through UpdateSQL at
        // once; one not found there is only marked for saving.
        if (Recipes.TryGetValue(activeRecipe.ID, out var r))
        {
            r.Active = activeRecipe.Active;
            r.UpdateSQL(false, false);
        }
        else activeRecipe.NeedSave = true;
        DisplayResults();
    }
    // Tools: its menu opens on the mouse's press; the click leaves the focus on the main panel, as the other buttons do
    void ToolsButton_Click(object sender, EventArgs e) => FocusMainPanel_Click(sender, e);
    // entering the weight bar or the range control ends the grid's edit first
    void WeightControls_Enter(object sender, EventArgs e) => CommitCellEdit(sender, e);
    // a right click on the grids beside their rows: the menu their cells give (the data strings': without Delete);
    // on the ingredients' column headers too, for which Mono raises no CellMouseDown; as it sorts by a header's click of
    // any button, a right-clicked column sorts again only by a left click
    void IngredientGrid_MouseDown(object sender, MouseEventArgs e)
    {
        var hit = ingredientGrid.HitTest(e.X, e.Y);
        if (hit.Type == DataGridViewHitTestType.ColumnHeader && ingredientGrid.Columns[hit.ColumnIndex].SortMode != DataGridViewColumnSortMode.NotSortable)
            ingredientGrid.Columns[hit.ColumnIndex].SortMode = e.Button == MouseButtons.Right ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.Automatic;
        // HitTest gives column -1 on empty space, so the menu handler receives row -1, with a
        // column only for a header.
        if (e.Button == MouseButtons.Right && hit.Type is DataGridViewHitTestType.None or DataGridViewHitTestType.ColumnHeader)
            dataGridView1_CellMouseDown(ingredientGrid, new DataGridViewCellMouseEventArgs(hit.ColumnIndex, -1, e.X, e.Y, e));
    }
    void DataStringsGrid_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right && dataStringsGrid.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
            StringsTable_CellMouseClick(dataStringsGrid, new DataGridViewCellMouseEventArgs(-1, -1, e.X, e.Y, e));
    }
    void WizardButton_Click(object sender, EventArgs e)
    {
        // The out argument always assigns ChartName, even when the wizard returns no recipe, which
        // then opens nothing.
        var r = Wizard2Form.Apply(out ChartName);
        if (r != null) OpenRecipe(r);
    }
    /// <summary>
    /// A null result opens nothing; each returned recipe gets its own tab.
    /// </summary>
    void RecipeDatabaseButton_Click(object sender, EventArgs e) => RecipeDBForm.Apply(true)?.ForEach(OpenRecipe);
    void UndoButton_Click(object sender, EventArgs e)
    {
        // Undo returns the recipe that replaces the tab's Tag, so activeRecipe is that object from
        // then on; Redo below works the same way.
        if (!activeRecipe.U.CanUndo()) return;
        recipeTabs.SelectedTab.Tag = activeRecipe.Undo();
        ForceCalc();
    }
    void RedoButton_Click(object sender, EventArgs e)
    {
        if (!activeRecipe.U.CanRedo()) return;
        recipeTabs.SelectedTab.Tag = activeRecipe.Redo();
        ForceCalc();
    }
    void ProductionButton_Click(object sender, EventArgs e) => ProductionForm.ShowProductions();
    // RCPX: the production list kept (the first) or a new one; its form opens the recipes chosen in it
    void ProductionListButton_Click(object sender, EventArgs e)
    {
        // The list is saved only when its form returns true; the form is given an empty list of
        // Recipe2.
        var rx = RCPX.Lists.Values.FirstOrDefault() ?? new RCPX();
        if (RCPXForm.Apply(rx, new List<Recipe2>())) rx.Save();
    }
    void fontcell_Click(object sender, EventArgs e)
    {
        // The dialog starts at the grid's font and is disposed at the method's end; the font
        // changes only on OK.
        using var d = new FontDialog { Font = ingredientGrid.Font };
        if (d.ShowDialog() == DialogResult.OK) ingredientGrid.Font = d.Font;
    }
    // the Form1 files' tag list (recent GUIDs file, recipe tags)
    static class RTAGS
    {
        static readonly List<string> l = new List<string>();
        /// <summary>
        /// Except drops tags already listed and repeats within the new ones, so l = [a] with tags
        /// [b, a, b] leaves [a, b].
        /// </summary>
        public static void Add(IEnumerable<string> tags) => l.AddRange(tags.Except(l).ToList());
        /// <summary>
        /// One tag per line.
        /// </summary>
        public static string Get => string.Join(Environment.NewLine, l);
    }

    enum ColId { Name, Balance }

    /// <summary>
    /// Inside ICCForm this nested class hides the namespace's GridCache; it has Primary in place of
    /// Preferred and works out Pos from ID each time.
    /// </summary>
    class GridCache
    {
        public string Name;
        public ICEAPI.IDS ID;
        public bool Primary, Visible;
        public int Width;
        public int Pos => (int)ID;
        public GridCache(string name, ICEAPI.IDS id, bool primary, int width, bool visible)
        {
            Name = name; ID = id; Primary = primary; Width = width; Visible = visible;
        }
    }
}
