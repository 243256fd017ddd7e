/*
 * Drives ingredient and grid work through ICCForm's private handlers and the dialogs they open, on
 * a fresh database for each test. Window builds a temp data folder with a schema and two saved
 * ingredients, then a main window that is never shown, with a recipe open and calculated. The
 * statics main, milk and cream are set by Window and read by the tests and by the Current, Grid
 * and Total helpers. Every dialog is answered by a WhenShown timer armed before the handler that
 * opens it. Timers armed inside a callback answer dialogs opened from within a dialog.
 */
using System.Reflection;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The ingredient and grid jobs through the program's own forms and the main window's handlers: an ingredient
// created with nutrients, cost and an allergen and found again in the list; added to a recipe and replaced; its weight
// changed by hand and through the grid; the recipe rescaled to a total and to moulds; a weight typed as text refused.
// A dialog the code opens modally is answered by WhenShown<T>, as a user would.
public class IngredientJobTests
{
  /// <summary>
  /// Replaced by each Window call. Every helper in this class reads these statics.
  /// </summary>
  static ICCForm main;
  static Ingredient milk, cream;

  // a fresh database with two ingredients, and the main window (not shown) with a recipe of them open
  static Recipe Window(params (Ingredient i, double w)[] lines)
  {
    // A new folder and database for each call, so ingredients saved by one test are not seen by
    // another.
    string dir = Path.Combine(Path.GetTempPath(), "icc-ingredients-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    // The schema is created before Load reads from the new database file.
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    // Both ingredients are saved into the new database before the window opens.
    milk = Ing("Whole milk", 0.035, 0.125);
    cream = Ing("Cream", 0.35, 0.41);
    main = new ICCForm();
    ICCForm.MainForm = main;
    // The window is never shown. CreateControl and InitRecipeTable prepare it, so the grid
    // handlers can be called directly.
    main.CreateControl();
    Call(main, "InitRecipeTable");
    var r = new Recipe { Name = "Test" };
    // A null ingredient stands for milk, because callers build their tuples before Window has
    // created milk.
    foreach (var l in lines) r.Ingredients.Add(new Ingredient(l.i == null ? milk : l.i) { Weight = l.w });
    main.OpenRecipe(r);
    // ForceCalc fills the totals row that Total reads.
    Call(main, "ForceCalc");
    return r;
  }

  static Ingredient Ing(string name, double fat, double solids)
  {
    // Cost 1 per kg, and water is set to 1 − solids, e.g. milk with 0.125 solids gets 0.875 water.
    var i = new Ingredient { Name = name, NameUntranslated = name, CostPerKg = 1 };
    i.TotalFat.Val = fat; i.TotalSolids.Val = solids; i.Water.Val = 1 - solids;
    i.Save();
    return i;
  }

  static object Call(object o, string name, params object[] a) =>
    o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(o, a);
  static Recipe Current => main.CurrentRecipe;
  static DataGridView Grid => F<DataGridView>(main, "ingredientGrid");
  /// <summary>
  /// The Weight cell of the second-to-last grid row, read as a formatted string such as "850.00".
  /// </summary>
  static string Total => (string)Grid.Rows[Grid.Rows.Count - 2].Cells["Weight"].Value;

  // a value typed into a grid cell and the cell left, as the user does
  static bool Type(DataGridView g, int row, int col, string text)
  {
    g.CurrentCell = g.Rows[row].Cells[col];
    g.BeginEdit(true);
    g.EditingControl.Text = text;
    // EndEdit returns false when the grid refuses the typed value, and the cell then stays in edit
    // mode.
    return g.EndEdit();
  }

  /// <summary>
  /// Arms a timer that filters the ingredient database dialog by the given text and accepts it.
  /// </summary>
  static void Pick(string filter) => WhenShown<IngredientDatabaseForm>(f => { F<TextBox>(f, "filter").Text = filter; f.AcceptButton.PerformClick(); });

  [Fact]
  public void IngredientCreatedWithNutrientsCostAndAllergenIsSavedAndListed()
  {
    Window();
    WhenShown<IngredientDatabaseForm>(f =>
    {
      F<TextBox>(f, "filter").Text = "Hazelnut paste";
      // The editor's timer is armed inside the database dialog's callback, before newButton opens
      // the editor. The cost and info timers are likewise armed before their buttons are clicked.
      WhenShown<EditIngredientForm>(e =>
      {
        var g = F<DataGridView>(e, "nutrientsGrid");
        // Rows 1 and 6 of the nutrient grid get 98 and 55. They are read back below as total
        // solids 0.98 and total fat 0.55, with water following as 0.02.
        Type(g, 1, 1, "98");
        Type(g, 6, 1, "55");
        // A price of 9.25 for 0.5 kg is stored as 18.5 per kg.
        WhenShown<CostForm>(c => { F<TextBox>(c, "price").Text = "9.25"; F<TextBox>(c, "weight").Text = "0.5"; c.AcceptButton.PerformClick(); });
        Click(e, "costButton");
        WhenShown<IngredientInfoForm>(i =>
        {
          var a = F<DataGridView>(i, "allergyGrid");
          a.Rows.Add("Nuts", true, false, false);
          i.AcceptButton.PerformClick();
        });
        Click(e, "ingredientInfoButton");
        Click(e, "okButton");
      });
      Click(f, "newButton");
      Assert.Equal(new[] { "Hazelnut paste" }, F<ListBox>(f, "list").SelectedItems.Cast<Ingredient>().Select(i => i.Name));
      f.AcceptButton.PerformClick();
    });
    // Apply(true) returns the chosen ingredients. Reloading the store shows the new values reached
    // the database.
    Assert.Equal("Hazelnut paste", IngredientDatabaseForm.Apply(true).Single().Name);
    A.DataStore.Load();
    var h = A.DataStore.IngredientsById.Values.Single(i => i.Name == "Hazelnut paste");
    Assert.Equal(new[] { 0.98, 0.02, 0.55, 18.5 }, new[] { h.TotalSolids.Val, h.Water.Val, h.TotalFat.Val, h.CostPerKg }.Select(v => Math.Round(v, 6)));
    Assert.Equal("Nuts", h.Allergens.Single(a => a.Contains).Name);
  }

  [Fact]
  public void IngredientAddedToTheRecipeIsReplacedKeepingItsWeight()
  {
    Window((null, 600));
    Pick("cream");
    // The picked cream is added after the milk, and typing 250 gives 600 + 250 = 850.00.
    Call(main, "AddIngredientClick2", null, EventArgs.Empty);
    Assert.Equal(new[] { "Whole milk", "Cream" }, Current.Ingredients.Select(i => i.Name));
    Assert.True(Type(Grid, 1, 1, "250"));
    Assert.Equal("850.00", Total);
    Grid.ClearSelection();
    // With a cell of row 0 selected, EditClick replaces the milk. The cream that takes its place
    // keeps 600 g, and the mix fat becomes 0.35 because both lines are now cream.
    Grid.Rows[0].Cells[1].Selected = true;
    Pick("cream");
    Call(main, "EditClick", null, EventArgs.Empty);
    Assert.Equal(new[] { "Cream 600", "Cream 250" }, Current.Ingredients.Select(i => i.Name + " " + i.Weight));
    Assert.Equal(0.35, Current.IMix.TotalFat.Val, 6);
  }

  // an ingredient edited in the ingredient editor (the grid's Edit) still names itself in the nutrients window's INGREDIENTS line
  [Fact]
  public void IngredientEditedInTheEditorStaysInTheIngredientsLine()
  {
    Window((null, 600));
    // The editor is closed with OK and no changes.
    WhenShown<EditIngredientForm>(e => Click(e, "okButton"));
    Call(main, "EditSelectedIngredient");
    using (var f = new NutrientsForm(Current, true))
    {
      f.Show();
      Assert.StartsWith("INGREDIENTS: Whole milk", F<TextBox>(f, "_textNutrientMain").Text);
    }
  }

  [Fact]
  public void WeightChangedInTheGridAndThroughItsDialogMovesTheTotal()
  {
    Window((null, 600), (cream, 250));
    // Milk goes to 650 g, so the total is 650 + 250 = 900.
    Assert.True(Type(Grid, 0, 1, "650"));
    Assert.Equal(650, Current.Ingredients[0].Weight);
    Assert.Equal("900.00", Total);
    WhenShown<ModifyIngredientWeightForm>(f => { F<TextBox>(f, "m_Weight").Text = "150"; Click(f, "m_AdjustOthers"); });
    // A double-click on row 1 opens the weight dialog. Entering 150 with "adjust others" keeps the
    // 900 g total, so the milk takes up the rest, 750 g.
    Call(main, "IngredientGrid_CellMouseDoubleClick", Grid, new DataGridViewCellMouseEventArgs(1, 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)));
    Assert.Equal(new[] { 750.0, 150.0 }, Current.Ingredients.Select(i => Math.Round(i.Weight, 6)));
    Assert.Equal("900.00", Total);
  }

  [Fact]
  public void RecipeRescaledToANewTotalAndToMoulds()
  {
    Window((null, 600), (cream, 250));
    WhenShown<RescaleForm>(f => { F<TextBox>(f, "textWeight").Text = "1700"; Call(f, "AllChecked", f, EventArgs.Empty); Click(f, "okButton"); });
    // The click handler runs on column 1 of the grid's last row. A new total of 1700 over the
    // current 850 doubles each line, giving 1200 and 500.
    Call(main, "Grid_CellClick", Grid, new DataGridViewCellEventArgs(1, Grid.Rows.Count - 1));
    Assert.Equal(new[] { 1200.0, 500.0 }, Current.Ingredients.Select(i => Math.Round(i.Weight, 6)));
    Assert.Equal("1700.00", Total);
    WhenShown<MouldScaleForm>(f =>
    {
      F<TextBox>(f, "_TextBoxMoulds").Text = "10"; Call(f, "_TextBoxMoulds_Validated", f, EventArgs.Empty);
      F<TextBox>(f, "_TextBoxCavitites").Text = "12"; Call(f, "_TextBoxCavitites_Validated", f, EventArgs.Empty);
      F<TextBox>(f, "_TextBoxLoss").Text = "6000"; Call(f, "_TextBoxLoss_Validating", f, EventArgs.Empty);
      Click(f, "_ButtonOK");
    });
    Grid.CurrentCell = Grid.Rows[1].Cells["Scale"];
    Call(main, "IngredientGrid_CellMouseDoubleClick", Grid, new DataGridViewCellMouseEventArgs(Grid.Columns["Scale"].Index, 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)));
    // 10 moulds of 12 cavities with a loss of 6000 give the cream a scale of 1.1, so its 500 g
    // shows a scaled weight of 550.00.
    Assert.Equal((10.0, 12.0, 1.1), (Current.Moulds, Current.Cavities, Current.Ingredients[1].Scale));
    Assert.Equal("550.00", Grid.Rows[1].Cells["ScaledWeight"].Value);
  }

  [Fact]
  public void WeightTypedAsTextIsRefused()
  {
    Window((null, 600), (cream, 250));
    // "a lot" is refused and the cell stays in edit mode. CancelEdit and EndEdit then leave the
    // weight at 600 and the total at 850.
    Assert.False(Type(Grid, 0, 1, "a lot"));
    Assert.True(Grid.IsCurrentCellInEditMode);
    Grid.CancelEdit();
    Grid.EndEdit();
    Assert.Equal(600, Current.Ingredients[0].Weight);
    Assert.Equal("850.00", Total);
  }

  [Fact]
  public void TwoCupsOfMilkConvertedToGrams()
  {
    Window((null, 600), (cream, 250));
    Grid.CurrentCell = Grid.Rows[0].Cells[0];
    WhenShown<ConvertForm>(f =>
    {
      F<TabControl>(f, "tabs").SelectedIndex = 0;
      F<ComboBox>(f, "cbUnits").SelectedIndex = (int)VolumeConverter.VUnit.CUP;
      F<ComboBox>(f, "cbFractions").SelectedIndex = 0;
      F<TextBox>(f, "txtAmount").Text = "2";
      Call(f, "txtAmount_Validated", f, EventArgs.Empty);
      Click(f, "btnOK");
    });
    Call(main, "ConvertIngredient_Click", null, EventArgs.Empty);
    // Two cups of 236.5882365 ml, times the factor 1.03 the test expects, give about 487.37 g.
    Assert.Equal(2 * 236.5882365 * 1.03, Current.Ingredients[0].Weight, 6);
  }

  [Fact]
  public void UsdaFoodBecomesAnIngredientPer100g()
  {
    string json = "{\"foods\":[{\"fdcId\":171265,\"description\":\"Milk, whole, 3.25% milkfat\",\"foodNutrients\":[" +
      "{\"nutrientNumber\":\"204\",\"unitName\":\"G\",\"value\":3.25},{\"nutrientNumber\":\"255\",\"unitName\":\"G\",\"value\":88.1}," +
      "{\"nutrientNumber\":\"307\",\"unitName\":\"MG\",\"value\":43},{\"nutrientNumber\":\"208\",\"unitName\":\"KCAL\",\"value\":61}]}]}";
    Ingredient i = USDAForm.ToIngredient(USDAForm.Parse(json).Single());
    // Grams per 100 g become shares: 3.25 g fat gives 0.0325, and 88.1 g water gives 0.881, with
    // solids 0.119 as the rest. 43 mg gives 0.00043, and 61 kcal gives 0.61.
    Assert.Equal(new[] { 0.0325, 0.881, 0.119, 0.00043, 0.61 },
      new[] { i.TotalFat.Val, i.Water.Val, i.TotalSolids.Val, i.Sodium.Val, i.Energy.Val }.Select(v => Math.Round(v, 8)));
  }
}
