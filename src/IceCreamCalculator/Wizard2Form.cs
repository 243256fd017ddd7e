/*
 * Runs a modal dialog that builds a frozen-dessert recipe from a base type, a flavor and
 * ingredient choices, then tunes the ingredient weights with an Optimizer against a table of
 * target ranges. When the form is shown it indexes ingredients by old ID, reads the tagged
 * ingredient lists and the old-to-new ID equivalents from the chart database, fills the combo
 * boxes and restores the last selections held on ICCForm. The create button checks that
 * ingredients are mapped, builds a starting recipe and its optimizer variables in matching order,
 * picks a target set and minimizes ScoreRecipe, which writes candidate weights into
 * OptimizerRecipe and measures how far it lies from the targets. Closing the form writes the
 * selections back to ICCForm and saves tags and equivalents to the database, and callers get the
 * recipe and chart name through the static Apply.
 */
namespace IceCreamCalculator
{
    using a;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the wizard's state between the Shown handler, the button handlers and FormClosing; the
    /// lists and dictionaries below are filled in Wizard2Form_Shown and read by CreateButton_Click
    /// and the save methods.
    /// </summary>
    public class Wizard2Form : Form
    {
        /// <summary>
        /// Flavor presets rebuilt by BuildFlavors and added to flavorComboBox; because that box is
        /// sorted, combo indices follow display order rather than the order of this list.
        /// </summary>
        private List<WizRecipe> flavors = new List<WizRecipe>();
        /// <summary>
        /// Candidate lists behind the ingredient combo boxes, filled by LoadIngredientLists from
        /// TAG rows with values 0 to 6 (the same numbers SaveTags writes), then from default old
        /// IDs, then by the user through EditIngredientList. fatList and fillerList each back two
        /// combo boxes.
        /// </summary>
        private List<Ingredient> milkList = new List<Ingredient>();
        private List<Ingredient> creamList = new List<Ingredient>();
        private List<Ingredient> sugarList = new List<Ingredient>();
        private List<Ingredient> veganSugarList = new List<Ingredient>();
        private List<Ingredient> liquidList = new List<Ingredient>();
        private List<Ingredient> fatList = new List<Ingredient>();
        private List<Ingredient> fillerList = new List<Ingredient>();
        /// <summary>
        /// Single standard ingredients stored in TAG with values 7 to 11. SetupOptimizer reads them
        /// without null checks, so CreateButton_Click refuses to go on while any of the five is
        /// null.
        /// </summary>
        private Ingredient sucrose;
        private Ingredient skimMilkPowder;
        private Ingredient eggYolk;
        private Ingredient stabilizer;
        private Ingredient emulsifier;
        /// <summary>
        /// Copies of every DataStore ingredient with a non-negative OldID, keyed by that OldID;
        /// filled in Wizard2Form_Shown before LoadIngredientLists so the default old-ID fallbacks
        /// and ResolveIngredient can find them.
        /// </summary>
        private Dictionary<int, Ingredient> ingredientsByOldId = new Dictionary<int, Ingredient>();
        /// <summary>
        /// Old ID to new ingredient ID pairs read from the Equivalent table and added by
        /// MapFlavorButton_Click. ResolveIngredient consults these before ingredientsByOldId, and
        /// SaveEquivalents writes every pair back when the form closes.
        /// </summary>
        private Dictionary<int, int> equivalents = new Dictionary<int, int>();
        /// <summary>
        /// Target ranges keyed by the exact names used in the recipe's data dictionary; chosen in
        /// SetupOptimizer and read by ScoreRecipe on every evaluation.
        /// </summary>
        private Dictionary<string, WizardTarget> targets = new Dictionary<string, WizardTarget>();
        /// <summary>
        /// Set only when creation succeeds; Apply returns it after the dialog closes with OK.
        /// </summary>
        public Recipe result;
        /// <summary>
        /// The recipe the optimizer works on. ScoreRecipe overwrites its ingredient weights on
        /// every evaluation, so after minimizing it holds whatever weights the last ScoreRecipe
        /// call wrote.
        /// </summary>
        public Recipe OptimizerRecipe;
        private IContainer components;
        private Label flavorLabel;
        private ComboBox flavorComboBox;
        private RadioButton veganRadioButton;
        private RadioButton custardRadioButton;
        private RadioButton iceCreamRadioButton;
        private RadioButton standardRadioButton;
        private Label milkLabel;
        private ComboBox milkComboBox;
        private Label creamLabel;
        private ComboBox creamComboBox;
        private Button editMilkButton;
        private Label fatLabel;
        private ComboBox fatComboBox;
        private Label fat2Label;
        private ComboBox fat2ComboBox;
        private Label filler2Label;
        private ComboBox filler2ComboBox;
        private Label fillerLabel;
        private ComboBox fillerComboBox;
        private Label veganSugarLabel;
        private ComboBox veganSugarComboBox;
        private Label sugarLabel;
        private ComboBox sugarComboBox;
        private Button editCreamButton;
        private Button editSugarButton;
        private Button mapFlavorButton;
        private Button editLiquidButton;
        private Panel focusPanel;
        private CheckBox instructionsCheckBox;
        private Button infoButton;
        private Button cancelButton;
        private Button createButton;
        private Label liquidLabel;
        private ComboBox liquidComboBox;
        private Button editVeganSugarButton;
        private Button editFatButton;
        private Button editFillerButton;
        private Panel dairyPanel;
        private Panel veganPanel;
        private Button mapStandardButton;
        private ToolTip toolTip;
        private CheckBox loadChartsCheckBox;
        /// <summary>
        /// Set as a side effect of whichever target method SetupOptimizer calls, cleared when the
        /// load-charts box is unchecked, and handed to the caller through Apply.
        /// </summary>
        public string TargetChartName = "";
        private Panel veganTargetPanel;
        private RadioButton sorbetRadioButton;
        private RadioButton frozenYogurtRadioButton;
        /// <summary>
        /// Disposes the components container, which owns the tooltip, only when called through
        /// Dispose rather than from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and passes the form to Translator.TranslateControl; the ingredient
        /// lists and selections stay unloaded until the Shown event.
        /// </summary>
        public Wizard2Form()
        {
            this.InitializeComponent();
            Translator.TranslateControl(this);
        }

        /// <summary>
        /// Shows the wizard modally and returns its recipe and chart name only when it closes with
        /// OK; any other result returns null with ChartName left empty. Both values are read inside
        /// the using block, before the form is disposed.
        /// </summary>
        public static Recipe Apply(out string ChartName)
        {
            bool accepted;
            ChartName = "";
            using (Wizard2Form wizard = new Wizard2Form())
            {
                accepted = wizard.ShowDialog() == DialogResult.OK;
                if (accepted)
                {
                    ChartName = wizard.TargetChartName;
                    return wizard.result;
                }
            }
            return null;
        }

        /// <summary>
        /// Restores the two check boxes from the values held on ICCForm; their CheckedChanged
        /// handlers write any later change straight back.
        /// </summary>
        private void Wizard2Form_Load(object sender, EventArgs e)
        {
            this.instructionsCheckBox.Checked = ICCForm.WizardInstructions;
            this.loadChartsCheckBox.Checked = ICCForm.WizardLoadCharts;
        }

        /// <summary>
        /// Reads the TAG and Equivalent tables, resolves the five standard ingredients, then fills
        /// each ingredient list through three fallbacks: ingredients tagged with that list's
        /// number, then fixed old IDs looked up in ingredientsByOldId, then the user editing the
        /// empty list. ingredientsByOldId must be filled before this runs. Example: with no TAG row
        /// of value 2, creamList takes whichever of the cream default old IDs exist; if none exist,
        /// the cream editor opens.
        /// </summary>
        private void LoadIngredientLists()
        {
            // Collects the TAG rows not taken as a standard ingredient, as ingredient ID and tag
            // value, for the list-building loops below.
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            string connString = ICEAPI.ConnectionString();
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + connString);
            try
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM TAG";
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    int key = Convert.ToInt32(reader["IngredientID"]);
                    int tagValue = Convert.ToInt32(reader["Value"]);
                    // Values 7 to 11 mark the single standard ingredients. A row with such a value
                    // whose ID is not in DataStore falls through to the pending list, but no loop
                    // below takes values above 6, so that row is dropped.
                    if ((tagValue == 7) && global::A.DataStore.IngredientsById.ContainsKey(key))
                    {
                        this.sucrose = new Ingredient(global::A.DataStore.IngredientsById[key]);
                        continue;
                    }
                    if ((tagValue == 8) && global::A.DataStore.IngredientsById.ContainsKey(key))
                    {
                        this.skimMilkPowder = new Ingredient(global::A.DataStore.IngredientsById[key]);
                        continue;
                    }
                    if ((tagValue == 9) && global::A.DataStore.IngredientsById.ContainsKey(key))
                    {
                        this.eggYolk = new Ingredient(global::A.DataStore.IngredientsById[key]);
                        continue;
                    }
                    if ((tagValue == 10) && global::A.DataStore.IngredientsById.ContainsKey(key))
                    {
                        this.stabilizer = new Ingredient(global::A.DataStore.IngredientsById[key]);
                        continue;
                    }
                    if ((tagValue == 11) && global::A.DataStore.IngredientsById.ContainsKey(key))
                    {
                        this.emulsifier = new Ingredient(global::A.DataStore.IngredientsById[key]);
                        continue;
                    }
                    list.Add(new KeyValuePair<int, int>(key, tagValue));
                }
                reader.Close();
                command.CommandText = "SELECT * FROM Equivalent";
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    int oldId = Convert.ToInt32(reader["OldID"]);
                    int newId = Convert.ToInt32(reader["NewID"]);
                    // A repeated OldID keeps the pair from the last row read.
                    this.equivalents[oldId] = newId;
                }
            }
            finally
            {
                // The connection is closed even when a query throws; the exception still
                // propagates to the Shown handler.
                connection.Close();
            }
            // Runs after both tables are read because ResolveIngredient needs equivalents. An
            // equivalent found in DataStore replaces a tagged ingredient; otherwise the tagged one
            // stays, and if there was none the copy from ingredientsByOldId is used. If all of
            // these fail the field stays null and CreateButton_Click later offers standard
            // mapping.
            this.ResolveIngredient("Sucrose", ref this.sucrose, 200);
            this.ResolveIngredient("Skim milk powder", ref this.skimMilkPowder, 0xc4);
            this.ResolveIngredient("Egg yolk, pasteurised liquid", ref this.eggYolk, 0x8d);
            this.ResolveIngredient("Stabilizer", ref this.stabilizer, 0xc6);
            this.ResolveIngredient("Emulsifier", ref this.emulsifier, 0xa2);
            // Milk list takes tag value 0. The list is cleared first because this method rebuilds
            // every list from scratch.
            this.milkList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 0) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.milkList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            // Fallback old IDs are tried only when no tagged milk was found; any of them absent
            // from ingredientsByOldId is skipped without notice.
            if (this.milkList.Count <= 0)
            {
                this.AddIngredientByOldId(this.milkList, 0xd5);
                this.AddIngredientByOldId(this.milkList, 0xd4);
                this.AddIngredientByOldId(this.milkList, 0xe9);
                this.AddIngredientByOldId(this.milkList, 0xb0);
                this.AddIngredientByOldId(this.milkList, 180);
            }
            // Still empty, so the user is asked to enter milk ingredients. If none are added, the
            // list and its combo box stay empty and the null check in SetupOptimizer stops a dairy
            // recipe later.
            if (this.milkList.Count <= 0)
            {
                this.EditIngredientList(this.milkList, LTF.Milk);
            }
            // Liquid list takes tag value 1 and follows the same three fallbacks as milk.
            this.liquidList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 1) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.liquidList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.liquidList.Count <= 0)
            {
                this.AddIngredientByOldId(this.liquidList, 0x167);
                this.AddIngredientByOldId(this.liquidList, 0x163);
                this.AddIngredientByOldId(this.liquidList, 0x138);
                this.AddIngredientByOldId(this.liquidList, 0x137);
                this.AddIngredientByOldId(this.liquidList, 370);
                this.AddIngredientByOldId(this.liquidList, 0x175);
            }
            if (this.liquidList.Count <= 0)
            {
                this.EditIngredientList(this.liquidList, LTF.Liquid);
            }
            // Cream list takes tag value 2.
            this.creamList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 2) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.creamList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.creamList.Count <= 0)
            {
                this.AddIngredientByOldId(this.creamList, 0x85);
                this.AddIngredientByOldId(this.creamList, 0x99);
                this.AddIngredientByOldId(this.creamList, 0x8a);
            }
            if (this.creamList.Count <= 0)
            {
                this.EditIngredientList(this.creamList, LTF.Cream);
            }
            // Fat list takes tag value 3; it later fills both fat combo boxes.
            this.fatList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 3) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.fatList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.fatList.Count <= 0)
            {
                this.AddIngredientByOldId(this.fatList, 0x154);
                this.AddIngredientByOldId(this.fatList, 0xde);
                this.AddIngredientByOldId(this.fatList, 0x16a);
                this.AddIngredientByOldId(this.fatList, 0x155);
                this.AddIngredientByOldId(this.fatList, 0x169);
                this.AddIngredientByOldId(this.fatList, 0x16d);
                this.AddIngredientByOldId(this.fatList, 0x16e);
                this.AddIngredientByOldId(this.fatList, 0x16b);
                this.AddIngredientByOldId(this.fatList, 0x16c);
                this.AddIngredientByOldId(this.fatList, 0x81);
                this.AddIngredientByOldId(this.fatList, 0x173);
            }
            if (this.fatList.Count <= 0)
            {
                this.EditIngredientList(this.fatList, LTF.Fat);
            }
            // Sugar list takes tag value 4.
            this.sugarList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 4) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.sugarList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.sugarList.Count <= 0)
            {
                this.AddIngredientByOldId(this.sugarList, 0xd9);
                this.AddIngredientByOldId(this.sugarList, 0x102);
                this.AddIngredientByOldId(this.sugarList, 0x9a);
            }
            if (this.sugarList.Count <= 0)
            {
                this.EditIngredientList(this.sugarList, LTF.Sugar);
            }
            // Vegan sugar list takes tag value 5; its default old IDs are also in the sugar
            // defaults, so the same ingredient can sit in both lists.
            this.veganSugarList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 5) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.veganSugarList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.veganSugarList.Count <= 0)
            {
                this.AddIngredientByOldId(this.veganSugarList, 0xd9);
                this.AddIngredientByOldId(this.veganSugarList, 0x102);
            }
            if (this.veganSugarList.Count <= 0)
            {
                this.EditIngredientList(this.veganSugarList, LTF.VeganSugar);
            }
            // Filler list takes tag value 6; one of its default old IDs also appears in the sugar
            // and vegan sugar defaults.
            this.fillerList.Clear();
            foreach (KeyValuePair<int, int> pair in list)
            {
                if ((pair.Value == 6) && global::A.DataStore.IngredientsById.ContainsKey(pair.Key))
                {
                    this.fillerList.Add(new Ingredient(global::A.DataStore.IngredientsById[pair.Key]));
                }
            }
            if (this.fillerList.Count <= 0)
            {
                this.AddIngredientByOldId(this.fillerList, 0x9b);
                this.AddIngredientByOldId(this.fillerList, 0xac);
                this.AddIngredientByOldId(this.fillerList, 0x168);
                this.AddIngredientByOldId(this.fillerList, 0x153);
                this.AddIngredientByOldId(this.fillerList, 0x102);
            }
            if (this.fillerList.Count <= 0)
            {
                this.EditIngredientList(this.fillerList, LTF.Filler);
            }
            // Each combo box is refilled from its list; the second fat and filler boxes get a
            // "(none)" Ingredient at index 0, which SetupOptimizer reads as no second ingredient.
            this.FillComboBox(this.milkComboBox, this.milkList, null);
            this.FillComboBox(this.creamComboBox, this.creamList, null);
            this.FillComboBox(this.sugarComboBox, this.sugarList, null);
            this.FillComboBox(this.liquidComboBox, this.liquidList, null);
            this.FillComboBox(this.veganSugarComboBox, this.veganSugarList, null);
            this.FillComboBox(this.fatComboBox, this.fatList, null);
            this.FillComboBox(this.fat2ComboBox, this.fatList, new Ingredient { Name = "(none)" });
            this.FillComboBox(this.fillerComboBox, this.fillerList, null);
            this.FillComboBox(this.filler2ComboBox, this.fillerList, new Ingredient { Name = "(none)" });
        }

        /// <summary>
        /// Resolves an ingredient by old ID in two steps. An equivalent whose new ID exists in
        /// DataStore always overwrites the passed-in value; the old-ID table is used only when the
        /// value is still null. Callers pass null to test whether any mapping exists. Example: an
        /// old ID mapped to new ID 5 that DataStore holds gives a copy of ingredient 5; with no
        /// equivalent and no old-ID entry, a null input stays null.
        /// </summary>
        private void ResolveIngredient(string name, ref Ingredient ingredient, int oldId)
        {
            if (this.equivalents.ContainsKey(oldId) && global::A.DataStore.IngredientsById.ContainsKey(this.equivalents[oldId]))
            {
                ingredient = new Ingredient(new Ingredient(global::A.DataStore.IngredientsById[this.equivalents[oldId]]));
            }
            if ((ingredient == null) && this.ingredientsByOldId.ContainsKey(oldId))
            {
                ingredient = new Ingredient(this.ingredientsByOldId[oldId]);
            }
        }

        /// <summary>
        /// Replaces the items with the optional first entry followed by the list in order, so with
        /// a first entry every list item moves down one index. The items are the Ingredient objects
        /// themselves, drawn by IngredientComboBox_DrawItem.
        /// </summary>
        private void FillComboBox(ComboBox comboBox, List<Ingredient> ingredients, Ingredient first = null)
        {
            comboBox.Items.Clear();
            if (first != null)
            {
                comboBox.Items.Add(first);
            }
            foreach (Ingredient ingredient in ingredients)
            {
                comboBox.Items.Add(ingredient);
            }
        }

        /// <summary>
        /// Puts each ingredient into a temporary Recipe at weight 100, opens SimpleRecipeForm on
        /// it, and when that returns true replaces the list contents with the recipe's ingredients;
        /// a false return leaves the list unchanged. Returns whether the list ends non-empty. The
        /// list object is changed in place, so callers must refill any combo box built from it.
        /// </summary>
        private bool EditIngredientList(List<Ingredient> ingredients, string name)
        {
            if (ingredients.Count <= 0)
            {
                MessageBox.Show(name + " is missing. Please enter at least one ingredient for ", name);
            }
            Recipe recipe = new Recipe();
            foreach (Ingredient ingredient in ingredients)
            {
                recipe.AddIngredientWithWeight(ingredient, 100.0);
            }
            if (SimpleRecipeForm.Apply(recipe, name))
            {
                ingredients.Clear();
                foreach (Ingredient edited in recipe.Ingredients)
                {
                    ingredients.Add(edited);
                }
            }
            return (ingredients.Count > 0);
        }

        /// <summary>
        /// Appends a copy of the ingredient with that old ID, or does nothing when the ID is
        /// unknown, so the default lists hold only ingredients present in the loaded data.
        /// </summary>
        private void AddIngredientByOldId(List<Ingredient> ingredients, int oldId)
        {
            if (this.ingredientsByOldId.ContainsKey(oldId))
            {
                ingredients.Add(new Ingredient(this.ingredientsByOldId[oldId]));
            }
        }

        /// <summary>
        /// Rebuilds the fixed flavor table. Each WizRecipe gets an LTF display name, two flags and
        /// its ingredients; the first flag is set for the nut and chocolate flavors and the second
        /// for the berry, cherry, mango and orange ones. Five-argument WizIngredient entries carry
        /// an old ID and a minimum and maximum share; six-argument entries pass -1 as old ID and a
        /// boolean, a number and a text in place of the bounds.
        /// </summary>
        private void BuildFlavors()
        {
            this.flavors = new List<WizRecipe>();
            // The no-flavor entry has no ingredients, so SetupOptimizer adds no flavor share or
            // variables for it.
            this.flavors.Add(new WizRecipe(LTF.NoFlavor, "", false, false, new WizIngredient[0]));
            // Bounds are fractions: Almond runs from 0.08 to 0.12, and SetupOptimizer starts it at
            // the midpoint 0.10 of the running total weight.
            this.flavors.Add(new WizRecipe(LTF.Almond, "", true, false, new WizIngredient[] { new WizIngredient("Almond", -1, 0x6d, 0.08, 0.12) }));
            this.flavors.Add(new WizRecipe(LTF.Banana, "", false, false, new WizIngredient[] { new WizIngredient("Banana", -1, 0x70, true, 450.0, "Banana") }));
            this.flavors.Add(new WizRecipe(LTF.Blueberry, "", false, true, new WizIngredient[] { new WizIngredient("Blueberry", -1, 0x72, 0.29, 0.31) }));
            this.flavors.Add(new WizRecipe(LTF.Cherry, "", false, true, new WizIngredient[] { new WizIngredient("Cherry", -1, 0x7a, 0.29, 0.31) }));
            this.flavors.Add(new WizRecipe(LTF.Coffee, "", false, false, new WizIngredient[] { new WizIngredient("Coffee", -1, -1, true, 70.0, "Milk powder enriched with coffee"), new WizIngredient("Vanilla extract", -1, 0xc2, 0.001, 0.001) }));
            this.flavors.Add(new WizRecipe(LTF.DarkChocolate, "", true, false, new WizIngredient[] { new WizIngredient("Dark chocolate label 58%", -1, 0x7f, 0.09, 0.11), new WizIngredient("Cocoa extract paste", -1, 0x76, 0.03, 0.04) }));
            this.flavors.Add(new WizRecipe(LTF.Gianduja, "", true, false, new WizIngredient[] { new WizIngredient("Hazelnut paste", -1, 0x98, 0.085, 0.095), new WizIngredient("Cocoa extract paste", -1, 0x76, 0.017, 0.019), new WizIngredient("Vanilla pod paste", -1, 0xcc, 0.005, 0.005) }));
            this.flavors.Add(new WizRecipe(LTF.Hazelnut, "", true, false, new WizIngredient[] { new WizIngredient("Hazelnut paste", -1, 0x98, 0.08, 0.12) }));
            this.flavors.Add(new WizRecipe(LTF.Lemon, "", false, false, new WizIngredient[] { new WizIngredient("Lemon juice", -1, 0xa4, 0.15, 0.15), new WizIngredient("Mint leaves", -1, -1, true, 4.0, "Lemon zest") }));
            this.flavors.Add(new WizRecipe(LTF.Licorice, "", false, false, new WizIngredient[] { new WizIngredient("Liquorice extract", -1, 0x158, 0.01, 0.01) }));
            this.flavors.Add(new WizRecipe(LTF.Mango, "", false, true, new WizIngredient[] { new WizIngredient("Mango", -1, 0xaf, 0.29, 0.31) }));
            this.flavors.Add(new WizRecipe(LTF.MediumChocolate, "", true, false, new WizIngredient[] { new WizIngredient("Medium chocolate label 33%", -1, 0x7d, 0.075, 0.085), new WizIngredient("Cocoa extract paste", -1, 0x76, 0.014, 0.016) }));
            this.flavors.Add(new WizRecipe(LTF.MilkChocolate, "", true, false, new WizIngredient[] { new WizIngredient("Powdered milk chocolate, 27%", -1, 0xb2, 0.2, 0.2) }));
            this.flavors.Add(new WizRecipe(LTF.Orange, "", false, true, new WizIngredient[] { new WizIngredient("Orange fruit fibers", -1, 0xe7, 0.25, 0.25), new WizIngredient("Lemon juice", -1, 0xa4, 0.005, 0.005), new WizIngredient("Orange peel zest", -1, -1, true, 6.0, "Orange zest") }));
            this.flavors.Add(new WizRecipe(LTF.Pistachio, "", true, false, new WizIngredient[] { new WizIngredient("Pistachio paste", -1, 0xbf, 0.07, 0.09) }));
            this.flavors.Add(new WizRecipe(LTF.Raspberry, "", false, true, new WizIngredient[] { new WizIngredient("Raspberry", -1, 0xc0, 0.29, 0.31) }));
            this.flavors.Add(new WizRecipe(LTF.Strawberry, "", false, true, new WizIngredient[] { new WizIngredient("Strawberry", -1, 0xc7, 0.29, 0.31) }));
            this.flavors.Add(new WizRecipe(LTF.Vanilla, "", false, false, new WizIngredient[] { new WizIngredient("Synthetic vanilla extract", -1, 0xcd, 0.001, 0.001), new WizIngredient("Vanilla pod paste", -1, 0xcc, 0.005, 0.005) }));
            this.flavors.Add(new WizRecipe(LTF.SaltedCaramel, "", false, false, new WizIngredient[] { new WizIngredient("Liquid glucose", -1, 0x159, 0.07, 0.07), new WizIngredient("Vanilla pod paste", -1, 0xcc, 0.005, 0.005), new WizIngredient("Vanilla extract", -1, 0xc2, 0.0015, 0.0015) }));
        }

        /// <summary>
        /// Shown fires after the form is first displayed, so any editor dialog that
        /// LoadIngredientLists opens appears over it. Order matters: ingredientsByOldId first, then
        /// the lists, then the flavors, then the selections restored from ICCForm.
        /// </summary>
        private void Wizard2Form_Shown(object sender, EventArgs e)
        {
            foreach (KeyValuePair<int, Ingredient> pair in global::A.DataStore.IngredientsById)
            {
                // Ingredients with a negative OldID are left out; a later ingredient with the same
                // OldID replaces an earlier one.
                if (pair.Value.OldID >= 0)
                {
                    this.ingredientsByOldId[pair.Value.OldID] = new Ingredient(pair.Value);
                }
            }
            this.LoadIngredientLists();
            this.BuildFlavors();
            // The flavor box is sorted, so entries land in alphabetical order and the stored
            // WizardFlavor index is a position in that order.
            foreach (WizRecipe flavor in this.flavors)
            {
                this.flavorComboBox.Items.Add(flavor);
            }
            // Exactly one of the four type buttons is checked when WizardRadio is 0 to 3; each
            // change raises RecipeTypeChanged, which enables the matching ingredient panel.
            this.standardRadioButton.Checked = ICCForm.WizardRadio == 0;
            this.iceCreamRadioButton.Checked = ICCForm.WizardRadio == 1;
            this.custardRadioButton.Checked = ICCForm.WizardRadio == 2;
            this.veganRadioButton.Checked = ICCForm.WizardRadio == 3;
            this.veganTargetPanel.Visible = this.veganRadioButton.Checked;
            // Saved indices may point past the end if a list shrank; SelectIndex then falls back
            // to the first item.
            this.SelectIndex(this.flavorComboBox, ICCForm.WizardFlavor);
            this.SelectIndex(this.milkComboBox, ICCForm.WizardMilk);
            this.SelectIndex(this.creamComboBox, ICCForm.WizardCream);
            this.SelectIndex(this.sugarComboBox, ICCForm.WizardSugar);
            this.SelectIndex(this.liquidComboBox, ICCForm.WizardLiquid);
            this.SelectIndex(this.veganSugarComboBox, ICCForm.WizardVeganSugar);
            this.SelectIndex(this.fatComboBox, ICCForm.WizardFat1);
            this.SelectIndex(this.fat2ComboBox, ICCForm.WizardFat2);
            this.SelectIndex(this.fillerComboBox, ICCForm.WizardFiller1);
            this.SelectIndex(this.filler2ComboBox, ICCForm.WizardFiller2);
        }

        /// <summary>
        /// Builds the instruction text: a header line, a blank line, then steps chosen by exact
        /// flavor name, with one sequence for the vegan type and another shared by the three dairy
        /// types, where custard swaps in a different line at one step. A name matching none of the
        /// listed strings gets the generic vegan or dairy steps at the end. Several flavors share
        /// identical sequences.
        /// </summary>
        private string GetInstructions(string flavor)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Instruction 1");
            builder.AppendLine("");
            // Comparisons are exact and case-sensitive, so the name passed in must spell these
            // strings exactly to get the flavor-specific steps.
            if (flavor == "Strawberry")
            {
                // The vegan check comes first; standard, ice cream and custard all take the dairy
                // branch.
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 2");
                    builder.AppendLine("Instruction 3");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 5");
                    builder.AppendLine("Instruction 6");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 2");
                    builder.AppendLine("Instruction 8");
                    builder.AppendLine("Instruction 9");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 10");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 11");
                    }
                    builder.AppendLine("Instruction 12");
                    builder.AppendLine("Instruction 13");
                    builder.AppendLine("Instruction 14");
                    builder.AppendLine("Instruction 15");
                    builder.AppendLine("Instruction 16");
                    builder.AppendLine("Instruction 17");
                }
            }
            else if (flavor == "Salted Caramel")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 24");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 25");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 27");
                    builder.AppendLine("Instruction 28");
                    builder.AppendLine("Instruction 29");
                    builder.AppendLine("Instruction 30");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Blueberry")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 32");
                    builder.AppendLine("Instruction 33");
                    builder.AppendLine("Instruction 9");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 10");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 11");
                    }
                    builder.AppendLine("Instruction 12");
                    builder.AppendLine("Instruction 13");
                    builder.AppendLine("Instruction 14");
                    builder.AppendLine("Instruction 34");
                    builder.AppendLine("Instruction 16");
                    builder.AppendLine("Instruction 17");
                }
            }
            else if (flavor == "Cherry")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 35");
                    builder.AppendLine("Instruction 36");
                    builder.AppendLine("Instruction 37");
                    builder.AppendLine("");
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 35");
                    builder.AppendLine("Instruction 36");
                    builder.AppendLine("Instruction 37");
                    builder.AppendLine("");
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 27");
                    builder.AppendLine("Instruction 28");
                    builder.AppendLine("Instruction 40");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Raspberry")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 42");
                    builder.AppendLine("Instruction 43");
                    builder.AppendLine("Instruction 9");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 10");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 11");
                    }
                    builder.AppendLine("Instruction 12");
                    builder.AppendLine("Instruction 13");
                    builder.AppendLine("Instruction 14");
                    builder.AppendLine("Instruction 44");
                    builder.AppendLine("Instruction 16");
                    builder.AppendLine("Instruction 17");
                }
            }
            else if (flavor == "Mango")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 45");
                    builder.AppendLine("Instruction 46");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 47");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 48");
                    }
                    builder.AppendLine("Instruction 49");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 52");
                    builder.AppendLine("Instruction 53");
                }
            }
            else if (flavor == "Vanilla")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 54");
                    builder.AppendLine("Instruction 55");
                    builder.AppendLine("Instruction 56");
                    builder.AppendLine("Instruction 57");
                    builder.AppendLine("Instruction 28");
                    builder.AppendLine("Instruction 29");
                    builder.AppendLine("Instruction 58");
                    builder.AppendLine("Instruction 31");
                }
                else
                {
                    builder.AppendLine("Instruction 54");
                    builder.AppendLine("Instruction 46");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 47");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 48");
                    }
                    builder.AppendLine("Instruction 59");
                    builder.AppendLine("Instruction 12");
                    builder.AppendLine("Instruction 13");
                    builder.AppendLine("Instruction 14");
                    builder.AppendLine("Instruction 60");
                    builder.AppendLine("Instruction 61");
                    builder.AppendLine("Instruction 62");
                    builder.AppendLine("Instruction 63");
                }
            }
            else if (flavor == "Dark chocolate")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 64");
                    builder.AppendLine("Instruction 65");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 5");
                    builder.AppendLine("Instruction 6");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 66");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Medium chocolate")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 64");
                    builder.AppendLine("Instruction 65");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 5");
                    builder.AppendLine("Instruction 6");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 66");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Milk chocolate")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 64");
                    builder.AppendLine("Instruction 65");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 5");
                    builder.AppendLine("Instruction 6");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 66");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Pistachio")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 67");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Hazelnut")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 68");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Almond")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 69");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 31");
                }
            }
            else if (flavor == "Licorice")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 27");
                    builder.AppendLine("Instruction 28");
                    builder.AppendLine("Instruction 29");
                    builder.AppendLine("Instruction 70");
                }
            }
            else if (flavor == "Lemon")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 71");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 72");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 73");
                    builder.AppendLine("Instruction 49");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 74");
                    builder.AppendLine("Instruction 53");
                }
            }
            else if (flavor == "Orange")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 75");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 76");
                    builder.AppendLine("Instruction 7");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 77");
                    builder.AppendLine("Instruction 49");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 78");
                    builder.AppendLine("Instruction 53");
                }
            }
            else if (flavor == "Coffee")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 79");
                    builder.AppendLine("Instruction 80");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 5");
                    builder.AppendLine("Instruction 6");
                    builder.AppendLine("Instruction 81");
                    builder.AppendLine("Instruction 70");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 82");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 83");
                    builder.AppendLine("Instruction 84");
                    builder.AppendLine("Instruction 85");
                    builder.AppendLine("Instruction 16");
                    builder.AppendLine("Instruction 17");
                    builder.AppendLine("");
                    builder.AppendLine("Instruction 86");
                    builder.AppendLine("Instruction 87");
                }
            }
            else if (flavor == "Banana")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 88");
                    builder.AppendLine("Instruction 89");
                    builder.AppendLine("Instruction 4");
                    builder.AppendLine("Instruction 90");
                    builder.AppendLine("Instruction 28");
                    builder.AppendLine("Instruction 29");
                    builder.AppendLine("Instruction 91");
                    builder.AppendLine("Instruction 31");
                }
                else
                {
                    builder.AppendLine("Instruction 88");
                    builder.AppendLine("Instruction 92");
                    builder.AppendLine("Instruction 93");
                    builder.AppendLine("Instruction 94");
                    builder.AppendLine("Instruction 95");
                    builder.AppendLine("Instruction 96");
                    builder.AppendLine("Instruction 97");
                    // For banana the custard-specific step comes after six shared steps rather
                    // than near the start.
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 98");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 99");
                    }
                    builder.AppendLine("Instruction 100");
                    builder.AppendLine("Instruction 101");
                    builder.AppendLine("Instruction 102");
                    builder.AppendLine("Instruction 103");
                    builder.AppendLine("Instruction 104");
                }
            }
            else if (flavor == "Gianduja")
            {
                if (this.veganRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 18");
                    builder.AppendLine("Instruction 19");
                    builder.AppendLine("Instruction 20");
                    builder.AppendLine("Instruction 21");
                    builder.AppendLine("Instruction 22");
                }
                else
                {
                    builder.AppendLine("Instruction 23");
                    if (this.custardRadioButton.Checked)
                    {
                        builder.AppendLine("Instruction 38");
                    }
                    else
                    {
                        builder.AppendLine("Instruction 39");
                    }
                    builder.AppendLine("Instruction 26");
                    builder.AppendLine("Instruction 68");
                    builder.AppendLine("Instruction 50");
                    builder.AppendLine("Instruction 51");
                    builder.AppendLine("Instruction 41");
                    builder.AppendLine("Instruction 105");
                    builder.AppendLine("Instruction 53");
                }
            }
            else if (this.veganRadioButton.Checked)
            {
                builder.AppendLine("Instruction 18");
                builder.AppendLine("Instruction 19");
                builder.AppendLine("Instruction 20");
                builder.AppendLine("Instruction 21");
                builder.AppendLine("Instruction 22");
            }
            else
            {
                builder.AppendLine("Instruction 23");
                if (this.custardRadioButton.Checked)
                {
                    builder.AppendLine("Instruction 38");
                }
                else
                {
                    builder.AppendLine("Instruction 39");
                }
                builder.AppendLine("Instruction 26");
                builder.AppendLine("Instruction 27");
                builder.AppendLine("Instruction 28");
                builder.AppendLine("Instruction 29");
                builder.AppendLine("Instruction 70");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Selects a saved index, using 0 when it is negative or past the end; an empty box is left
        /// alone. Example: index 4 with three items selects 0, and -1, which FormClosing saves when
        /// nothing was selected, also selects 0.
        /// </summary>
        private void SelectIndex(ComboBox comboBox, int index)
        {
            if (comboBox.Items.Count <= 0)
            {
                return;
            }
            if (index < 0)
            {
                index = 0;
            }
            if (index >= comboBox.Items.Count)
            {
                index = 0;
            }
            comboBox.SelectedIndex = index;
        }

        /// <summary>
        /// Owner-draws ingredient entries with their translated names, light gray for the selected
        /// row and black otherwise. Index -1, used for the empty edit area, gets only the
        /// background. Items must be Ingredient objects, which FillComboBox provides once Shown has
        /// run.
        /// </summary>
        private void IngredientComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                Ingredient ingredient = (sender as ComboBox).Items[e.Index] as Ingredient;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.DrawString(Translator.GetString(ingredient.Name), e.Font, Brushes.LightGray, e.Bounds, StringFormat.GenericDefault);
                }
                else
                {
                    e.Graphics.DrawString(Translator.GetString(ingredient.Name), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to focusPanel once a drop-down closes, taking it off the combo box.
        /// </summary>
        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            this.focusPanel.Focus();
        }

        /// <summary>
        /// Validates, runs the optimizer and, on success, stores the recipe and closes with OK.
        /// Nothing happens when no flavor is selected.
        /// </summary>
        private void CreateButton_Click(object sender, EventArgs e)
        {
            if (this.flavorComboBox.SelectedIndex >= 0)
            {
                // All five standard ingredients must be resolved whatever type is chosen,
                // including ones the chosen base does not use, such as egg yolk outside custard.
                // Missing ones trigger the standard mapping dialog once, then are checked again.
                if ((((this.sucrose == null) || (this.skimMilkPowder == null)) || ((this.eggYolk == null) || (this.stabilizer == null))) || (this.emulsifier == null))
                {
                    this.MapStandardButton_Click(null, null);
                    if ((((this.sucrose == null) || (this.skimMilkPowder == null)) || ((this.eggYolk == null) || (this.stabilizer == null))) || (this.emulsifier == null))
                    {
                        MessageBox.Show("You must open or activate a chart database before using the Recipe Wizard.");
                        return;
                    }
                }
                // Every flavorComboBox item comes from BuildFlavors, so the cast yields a
                // WizRecipe.
                WizRecipe selectedItem = this.flavorComboBox.SelectedItem as WizRecipe;
                // The flavor mapping dialog opens only when selectedItem.Count is positive; the
                // recheck below still stops creation if any non-add-in ingredient remains
                // unresolved.
                if (!this.AreIngredientsMapped(selectedItem.Ingredients) && (selectedItem.Count > 0))
                {
                    this.MapFlavorButton_Click(null, null);
                }
                if (!this.AreIngredientsMapped(selectedItem.Ingredients))
                {
                    MessageBox.Show("You must map all the standard ingredients in order to continue.");
                    return;
                }
                // The wait message is disposed on both result paths below.
                Form infoForm = ICEAPI.ShowInfoMessage(LTF.Working + ". Please wait.", false);
                // The serving temperatures on ICCForm are set to fixed values for the setup and
                // minimization and restored on both paths afterwards, so any calculation reading
                // them during scoring sees 75 and 69.
                double servingTempIceCream = ICCForm.ServingTempIceCream;
                double servingTempGelato = ICCForm.ServingTempGelato;
                ICCForm.ServingTempIceCream = 75.0;
                ICCForm.ServingTempGelato = 69.0;
                Optimizer optimizer = new Optimizer();
                double setupResult = this.SetupOptimizer(optimizer);
                // -1 means SetupOptimizer has already shown a message; DialogResult None keeps the
                // dialog open so the user can change the selection.
                if (setupResult == -1.0)
                {
                    ICCForm.ServingTempIceCream = servingTempIceCream;
                    ICCForm.ServingTempGelato = servingTempGelato;
                    infoForm.Dispose();
                    base.DialogResult = DialogResult.None;
                }
                else
                {
                    ICCForm.ServingTempIceCream = servingTempIceCream;
                    ICCForm.ServingTempGelato = servingTempGelato;
                    infoForm.Dispose();
                    // SetupOptimizer returns only -1 or 0, so this branch runs whenever setup
                    // succeeded.
                    if (setupResult <= 0.0)
                    {
                        // The final optimizer recipe has its weights rounded and then
                        // BalanceWeight is called with 1000.
                        this.OptimizerRecipe.RoundIngredientWeights();
                        this.OptimizerRecipe.BalanceWeight(1000.0, -1);
                        // Add-ins are not optimized; they are listed as text ahead of the
                        // instructions. Each line is the name, "=", the weight with four decimals
                        // in invariant culture, "%" and the info text, so a weight of 6 prints as
                        // "6.0000%".
                        List<WizIngredient> addIns = selectedItem.GetAddIns;
                        string addInText = "";
                        if (addIns.Count > 0)
                        {
                            addInText = addInText + "----- CUSTOM ADD-INS -----\r\n\r\n";
                            foreach (WizIngredient addIn in addIns)
                            {
                                addInText = addInText + addIn.Name + "=" + addIn.Weight.ToString("0.0000", CultureInfo.InvariantCulture) + "%" + addIn.Info + "\r\n";
                            }
                            addInText = addInText + "\r\n";
                        }
                        // The add-in list and instructions are attached as RTF at size 12 only
                        // when this box is checked; otherwise the add-in text is discarded.
                        if (this.instructionsCheckBox.Checked)
                        {
                            this.OptimizerRecipe.Rtf = ICCForm.TextToRtf(addInText + this.GetInstructions(selectedItem.Name), 12f);
                        }
                        this.result = this.OptimizerRecipe;
                        // Unchecking load-charts leaves Apply's caller with an empty chart name.
                        if (!this.loadChartsCheckBox.Checked)
                        {
                            this.TargetChartName = "";
                        }
                        // Setting DialogResult closes the modal dialog with OK, after which Apply
                        // reads result and TargetChartName.
                        base.DialogResult = DialogResult.OK;
                    }
                }
            }
        }

        /// <summary>
        /// True when every non-add-in ingredient resolves through equivalents or the old-ID table;
        /// an empty list counts as mapped. It uses only oldid, while SetupOptimizer first tries the
        /// id field directly against DataStore.
        /// </summary>
        private bool AreIngredientsMapped(List<WizIngredient> ingredients)
        {
            foreach (WizIngredient wizIngredient in ingredients)
            {
                if (!wizIngredient.AddIn)
                {
                    Ingredient ingredient = null;
                    this.ResolveIngredient(wizIngredient.Name, ref ingredient, wizIngredient.oldid);
                    if (ingredient == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the starting recipe and optimizer variables, picks the targets and runs the
        /// minimization. Returns -1 after showing a message when a required selection or flavor
        /// ingredient is missing, otherwise 0. Every AddIngredientWithWeight has a matching
        /// AddVariable in the same order, which ScoreRecipe relies on when it writes each variable
        /// back by Index into OptimizerRecipe.Ingredients; keep the two in step when adding an
        /// ingredient.
        /// </summary>
        private double SetupOptimizer(Optimizer optimizer)
        {
            Ingredient milk = this.milkComboBox.SelectedItem as Ingredient;
            Ingredient cream = this.creamComboBox.SelectedItem as Ingredient;
            Ingredient sugar = this.sugarComboBox.SelectedItem as Ingredient;
            Ingredient liquid = this.liquidComboBox.SelectedItem as Ingredient;
            Ingredient fat = this.fatComboBox.SelectedItem as Ingredient;
            Ingredient fat2 = this.fat2ComboBox.SelectedItem as Ingredient;
            Ingredient filler = this.fillerComboBox.SelectedItem as Ingredient;
            Ingredient filler2 = this.filler2ComboBox.SelectedItem as Ingredient;
            Ingredient veganSugar = this.veganSugarComboBox.SelectedItem as Ingredient;
            // Index 0 in these two boxes is the "(none)" placeholder, so it means no second fat or
            // filler.
            if (this.fat2ComboBox.SelectedIndex == 0)
            {
                fat2 = null;
            }
            if (this.filler2ComboBox.SelectedIndex == 0)
            {
                filler2 = null;
            }
            // Vegan recipes need liquid, fat, filler and vegan sugar; the dairy types need milk,
            // cream and sugar. Selections in the other panel are not checked.
            if (this.veganRadioButton.Checked ? ((liquid == null) || (fat == null) || (filler == null) || (veganSugar == null)) : ((milk == null) || (cream == null) || (sugar == null)))
            {
                MessageBox.Show("Please select an ingredient in every list.");
                return -1.0;
            }
            Recipe recipe = new Recipe();
            // Starting weights for the standard base are 400, 400, 50, 150, 50, 4 and 3, together
            // 1057 before the flavor is added. Variable bounds are shares from 0 to 1, with
            // emulsifier and stabilizer capped at 0.01.
            if (this.standardRadioButton.Checked)
            {
                recipe.AddIngredientWithWeight(milk, 400.0);
                recipe.AddIngredientWithWeight(cream, 400.0);
                recipe.AddIngredientWithWeight(this.skimMilkPowder, 50.0);
                recipe.AddIngredientWithWeight(this.sucrose, 150.0);
                recipe.AddIngredientWithWeight(sugar, 50.0);
                recipe.AddIngredientWithWeight(this.emulsifier, 4.0);
                recipe.AddIngredientWithWeight(this.stabilizer, 3.0);
                optimizer.AddVariable(milk.Name, milk.Weight, 0.0, 1.0);
                optimizer.AddVariable(cream.Name, cream.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.skimMilkPowder.Name, this.skimMilkPowder.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.sucrose.Name, this.sucrose.Weight, 0.0, 1.0);
                optimizer.AddVariable(sugar.Name, sugar.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.emulsifier.Name, this.emulsifier.Weight, 0.0, 0.01);
                optimizer.AddVariable(this.stabilizer.Name, this.stabilizer.Weight, 0.0, 0.01);
            }
            else if (this.iceCreamRadioButton.Checked)
            {
                recipe.AddIngredientWithWeight(milk, 400.0);
                recipe.AddIngredientWithWeight(cream, 400.0);
                recipe.AddIngredientWithWeight(this.skimMilkPowder, 50.0);
                recipe.AddIngredientWithWeight(this.sucrose, 150.0);
                recipe.AddIngredientWithWeight(sugar, 50.0);
                recipe.AddIngredientWithWeight(this.emulsifier, 4.0);
                recipe.AddIngredientWithWeight(this.stabilizer, 3.0);
                optimizer.AddVariable(milk.Name, milk.Weight, 0.0, 1.0);
                optimizer.AddVariable(cream.Name, cream.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.skimMilkPowder.Name, this.skimMilkPowder.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.sucrose.Name, this.sucrose.Weight, 0.0, 1.0);
                optimizer.AddVariable(sugar.Name, sugar.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.emulsifier.Name, this.emulsifier.Weight, 0.0, 0.01);
                optimizer.AddVariable(this.stabilizer.Name, this.stabilizer.Weight, 0.0, 0.01);
            }
            else if (this.custardRadioButton.Checked)
            {
                recipe.AddIngredientWithWeight(milk, 400.0);
                recipe.AddIngredientWithWeight(cream, 400.0);
                recipe.AddIngredientWithWeight(this.skimMilkPowder, 50.0);
                recipe.AddIngredientWithWeight(this.sucrose, 150.0);
                recipe.AddIngredientWithWeight(sugar, 50.0);
                recipe.AddIngredientWithWeight(this.eggYolk, 60.0);
                recipe.AddIngredientWithWeight(this.stabilizer, 3.0);
                optimizer.AddVariable(milk.Name, milk.Weight, 0.0, 1.0);
                optimizer.AddVariable(cream.Name, cream.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.skimMilkPowder.Name, this.skimMilkPowder.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.sucrose.Name, this.sucrose.Weight, 0.0, 1.0);
                optimizer.AddVariable(sugar.Name, sugar.Weight, 0.0, 1.0);
                optimizer.AddVariable(this.eggYolk.Name, this.eggYolk.Weight, 0.04, 0.06);
                optimizer.AddVariable(this.stabilizer.Name, this.stabilizer.Weight, 0.0, 0.01);
            }
            else if (this.veganRadioButton.Checked)
            {
                recipe.AddIngredientWithWeight(liquid, 400.0);
                recipe.AddIngredientWithWeight(fat, 200.0);
                if (fat2 != null)
                {
                    recipe.AddIngredientWithWeight(fat2, 200.0);
                }
                recipe.AddIngredientWithWeight(this.sucrose, 150.0);
                recipe.AddIngredientWithWeight(veganSugar, 50.0);
                recipe.AddIngredientWithWeight(filler, 60.0);
                if (filler2 != null)
                {
                    recipe.AddIngredientWithWeight(filler2, 60.0);
                }
                recipe.AddIngredientWithWeight(this.emulsifier, 4.0);
                recipe.AddIngredientWithWeight(this.stabilizer, 3.0);
                optimizer.AddVariable(liquid.Name, liquid.Weight, 0.0, 1.0);
                optimizer.AddVariable(fat.Name, fat.Weight, 0.0, 1.0);
                if (fat2 != null)
                {
                    optimizer.AddVariable(fat2.Name, fat2.Weight, 0.0, 1.0);
                }
                optimizer.AddVariable(this.sucrose.Name, this.sucrose.Weight, 0.0, 1.0);
                optimizer.AddVariable(veganSugar.Name, veganSugar.Weight, 0.0, 1.0);
                // A filler whose untranslated name is "(custom)" is limited to a 0.05 share; any
                // other filler may reach 1.
                if (filler.NameUntranslated == "(custom)")
                {
                    optimizer.AddVariable(filler.Name, filler.Weight, 0.0, 0.05);
                }
                else
                {
                    optimizer.AddVariable(filler.Name, filler.Weight, 0.0, 1.0);
                }
                if (filler2 != null)
                {
                    if (filler2.NameUntranslated == "(custom)")
                    {
                        optimizer.AddVariable(filler2.Name, filler2.Weight, 0.0, 0.05);
                    }
                    else
                    {
                        optimizer.AddVariable(filler2.Name, filler2.Weight, 0.0, 1.0);
                    }
                }
                optimizer.AddVariable(this.emulsifier.Name, this.emulsifier.Weight, 0.0, 0.01);
                optimizer.AddVariable(this.stabilizer.Name, this.stabilizer.Weight, 0.0, 0.01);
            }
            // Flavor ingredients come last. totalWeight adds the sum of their midpoint shares to
            // the base weight, and each one starts at totalWeight times its own midpoint. Example:
            // the standard base at 1057 with Almond (0.08 to 0.12) gives 1057 + 0.10 = 1057.1 and
            // a starting almond weight of 105.71.
            WizRecipe selectedItem = this.flavorComboBox.SelectedItem as WizRecipe;
            recipe.Name = this.flavorComboBox.Text;
            double totalWeight = recipe.Weight();
            double flavorShare = 0.0;
            foreach (WizIngredient wizIngredient in selectedItem.Ingredients)
            {
                if (!wizIngredient.AddIn)
                {
                    flavorShare += (wizIngredient.min + wizIngredient.max) / 2.0;
                }
            }
            totalWeight += flavorShare;
            foreach (WizIngredient wizIngredient in selectedItem.Ingredients)
            {
                if (!wizIngredient.AddIn)
                {
                    Ingredient ingredient = null;
                    // An id already present in DataStore is used directly; otherwise the old-ID
                    // route through ResolveIngredient is tried.
                    if (global::A.DataStore.IngredientsById.ContainsKey(wizIngredient.id))
                    {
                        ingredient = new Ingredient(global::A.DataStore.IngredientsById[wizIngredient.id]);
                    }
                    else
                    {
                        this.ResolveIngredient(wizIngredient.Name, ref ingredient, wizIngredient.oldid);
                    }
                    if (ingredient == null)
                    {
                        MessageBox.Show(wizIngredient.Name + " is missing and is required for the wizard.");
                        return -1.0;
                    }
                    // The starting weight uses the midpoint, while the optimizer bounds for this
                    // ingredient are its own min and max.
                    double share = (wizIngredient.min + wizIngredient.max) / 2.0;
                    recipe.AddIngredientWithWeight(ingredient, totalWeight * share);
                    optimizer.AddVariable(ingredient.Name, ingredient.Weight, wizIngredient.min, wizIngredient.max);
                }
            }
            // StartAsShare is called for every variable only after all of them have been added.
            for (int i = 0; i < optimizer.Variables.Count; i++)
            {
                optimizer.StartAsShare(i);
            }
            recipe.Calc();
            recipe.GetDataDict(false);
            this.targets.Clear();
            // Vegan uses frozen yogurt or sorbet from the sub-panel; standard picks a swirl set or
            // the plain set by the flavor's flags; ice cream and custard pick gelato, fruit ice
            // cream or ice cream. NutOrChocolate is tested before Fruit in both dairy chains. Each
            // target method also sets TargetChartName.
            if (this.veganRadioButton.Checked)
            {
                if (this.frozenYogurtRadioButton.Checked)
                {
                    this.targets = this.FrozenYogurtTargets();
                }
                else
                {
                    this.targets = this.SorbetTargets();
                }
            }
            else if (this.standardRadioButton.Checked)
            {
                if (selectedItem.NutOrChocolate)
                {
                    this.targets = this.GelatoFruitSwirlTargets();
                }
                else if (selectedItem.Fruit)
                {
                    this.targets = this.IceCreamFruitSwirlTargets();
                }
                else
                {
                    this.targets = this.StandardPlainTargets();
                }
            }
            else if (selectedItem.NutOrChocolate)
            {
                this.targets = this.GelatoTargets();
            }
            else if (selectedItem.Fruit)
            {
                this.targets = this.FruitIceCreamTargets();
            }
            else
            {
                this.targets = this.IceCreamTargets();
            }
            // Dairy types get stabilizer and emulsifier ranges after the set is chosen,
            // overwriting any existing entry; custard gets no emulsifier range because its base
            // holds no emulsifier.
            if (!this.veganRadioButton.Checked)
            {
                this.targets["Stabilizer"] = new WizardTarget(0.2, 0.35, false);
                if (!this.custardRadioButton.Checked)
                {
                    this.targets["Emulsifier"] = new WizardTarget(0.3, 0.5, false);
                }
            }
            // OptimizerRecipe must be set before Minimize, since ScoreRecipe writes into it. Two
            // Minimize passes then run back to back with different numeric arguments.
            this.OptimizerRecipe = new Recipe(recipe);
            optimizer.Minimize(new Optimizer.ScoreFunction(this.ScoreRecipe), 0xdac, true);
            optimizer.Minimize(new Optimizer.ScoreFunction(this.ScoreRecipe), 0x3e8, true);
            return 0.0;
        }

        /// <summary>
        /// Scores a candidate; lower is better. Each variable outside its own bounds adds 2. The
        /// values are written into OptimizerRecipe, formulas updated and recomputed, and every
        /// target present in the data dictionary adds a penalty for distance from its range. With
        /// mapped false the penalty is zero inside the range and the squared relative distance to
        /// the nearer edge outside it.
        /// </summary>
        private double ScoreRecipe(List<OptimizerVariable> values, bool mapped)
        {
            double score = 0.0;
            foreach (OptimizerVariable item in values)
            {
                // An out-of-bounds value is still written and scored; the flat 2 only makes it
                // costly.
                if ((item.Value < item.Min) || (item.Value > item.Max))
                {
                    score += 2.0;
                }
            }
            foreach (OptimizerVariable item in values)
            {
                this.OptimizerRecipe.Ingredients[item.Index].Weight = item.Value;
            }
            // Formulas are updated before Calc on every evaluation, and GetDataDict supplies the
            // values looked up by target name below.
            ICEAPI.UpdateFormulas(this.OptimizerRecipe);
            this.OptimizerRecipe.Calc();
            Dictionary<string, RecipeData> data = this.OptimizerRecipe.GetDataDict(false);
            foreach (KeyValuePair<string, WizardTarget> pair in this.targets)
            {
                if (!data.ContainsKey(pair.Key)) continue; // a target named by a chart formula the user has not got
                double value = data[pair.Key].V;
                double min = pair.Value.Min;
                double max = pair.Value.Max;
                double middle = (min + max) * 0.5;
                // A value exactly at the middle of a range adds nothing in either mode.
                if (value != middle)
                {
                    // Mapped mode passes the distance from the middle to ICEAPI.Map with output
                    // bounds 0 to 0.02 while inside the half-range and 0.2 to 0.3 beyond it, so
                    // the output bounds jump at the range edge. The result is capped at 1 and
                    // multiplied by 5 for targets marked important.
                    if (mapped)
                    {
                        double halfRange = 0.5 * (max - min);
                        double distance = Math.Abs(middle - value);
                        double penalty = 0.0;
                        if (distance <= halfRange)
                        {
                            penalty = ICEAPI.Map(distance, 0.0, halfRange, 0.0, 0.02);
                        }
                        else if (distance > halfRange)
                        {
                            penalty = ICEAPI.Map(distance, halfRange, 2.0 * halfRange, 0.2, 0.3);
                        }
                        if (penalty > 1.0)
                        {
                            penalty = 1.0;
                        }
                        if (pair.Value.Important)
                        {
                            penalty *= 5.0;
                        }
                        score += penalty;
                    }
                    else
                    {
                        // Unmapped mode measures from the nearer edge. Example: PAC range 39 to 45
                        // with value 47 has middle 42, so the edge is 45, distance 2, relative
                        // 2/45 ≈ 0.044, and the score rises by about 0.002. A value of 43 lies
                        // inside, so its distance becomes 0.
                        if (value < middle)
                        {
                            middle = min;
                        }
                        else
                        {
                            middle = max;
                        }
                        double distance = Math.Abs(middle - value);
                        if ((value >= min) && (value <= max))
                        {
                            distance = 0.0;
                        }
                        // Distances under 0.001 count as zero.
                        if (distance < 0.001)
                        {
                            distance = 0.0;
                        }
                        // When the edge is 0, as at the lower end of a 0-to-10 range, the distance
                        // is divided by the value instead. Example: Totsols 0 to 10 with value -1
                        // gives edge 0, distance 1, relative 1/-1 = -1, squared 1.
                        double relative = (middle == 0.0) ? (distance / value) : (distance / middle);
                        score += relative * relative;
                    }
                }
            }
            return score;
        }

        /// <summary>
        /// Sorbet ranges. Keys must match the data dictionary names exactly, including the trailing
        /// space in "Tot Dry ". FPD bounds are given in Celsius and converted with ICEAPI.CtoF.
        /// This set carries its own stabilizer and emulsifier ranges, since the additions in
        /// SetupOptimizer apply only to dairy types.
        /// </summary>
        private Dictionary<string, WizardTarget> SorbetTargets()
        {
            this.TargetChartName = "Sorbet";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["Tot Dry "] = new WizardTarget(15.0, 20.0, false);
            dictionary["Tot Water"] = new WizardTarget(140.0, 350.0, false);
            dictionary["Tot Sucs"] = new WizardTarget(2.0, 6.0, false);
            dictionary["Polyol"] = new WizardTarget(9.0, 12.0, false);
            dictionary["PAC"] = new WizardTarget(40.0, 48.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-17.0), ICEAPI.CtoF(-14.0), false);
            dictionary["Ice"] = new WizardTarget(140.0, 180.0, false);
            dictionary["Stabilizer"] = new WizardTarget(0.2, 0.35, false);
            dictionary["Emulsifier"] = new WizardTarget(0.3, 0.5, false);
            return dictionary;
        }

        /// <summary>
        /// Same keys as the sorbet set, with a lower Tot Dry and PAC band and an FPD range of -13
        /// to -10 Celsius.
        /// </summary>
        private Dictionary<string, WizardTarget> FrozenYogurtTargets()
        {
            this.TargetChartName = "Frozen Yogurt";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["Tot Dry "] = new WizardTarget(8.0, 12.0, false);
            dictionary["Tot Water"] = new WizardTarget(140.0, 350.0, false);
            dictionary["Tot Sucs"] = new WizardTarget(2.0, 6.0, false);
            dictionary["Polyol"] = new WizardTarget(9.0, 12.0, false);
            dictionary["PAC"] = new WizardTarget(37.0, 40.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-13.0), ICEAPI.CtoF(-10.0), false);
            dictionary["Ice"] = new WizardTarget(140.0, 180.0, false);
            dictionary["Stabilizer"] = new WizardTarget(0.2, 0.35, false);
            dictionary["Emulsifier"] = new WizardTarget(0.3, 0.5, false);
            return dictionary;
        }

        /// <summary>
        /// Soft-serve ranges, with no Tot Sucs, stabilizer or emulsifier entries.
        /// </summary>
        private Dictionary<string, WizardTarget> SoftServeTargets()
        {
            this.TargetChartName = "Soft Serve";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["Tot Dry "] = new WizardTarget(5.0, 10.0, false);
            dictionary["Tot Water"] = new WizardTarget(150.0, 300.0, false);
            dictionary["Polyol"] = new WizardTarget(10.0, 14.0, false);
            dictionary["PAC"] = new WizardTarget(35.0, 46.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-14.0), ICEAPI.CtoF(-10.0), false);
            dictionary["Ice"] = new WizardTarget(0xa5, 185.0, false);
            return dictionary;
        }

        /// <summary>
        /// Like the soft-serve set but with wider Tot Dry and Polyol ranges and a higher Ice
        /// ceiling.
        /// </summary>
        private Dictionary<string, WizardTarget> FrozenYogurtSoftServeTargets()
        {
            this.TargetChartName = "Frozen Yogurt Soft Serve";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["Tot Dry "] = new WizardTarget(5.0, 14.0, false);
            dictionary["Tot Water"] = new WizardTarget(150.0, 300.0, false);
            dictionary["Polyol"] = new WizardTarget(10.0, 16.0, false);
            dictionary["PAC"] = new WizardTarget(35.0, 46.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-14.0), ICEAPI.CtoF(-10.0), false);
            dictionary["Ice"] = new WizardTarget(0xa5, 190.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used for ice cream and custard when the flavor has neither flag; includes a Tot Fat
        /// range of 16 to 22.
        /// </summary>
        private Dictionary<string, WizardTarget> IceCreamTargets()
        {
            this.TargetChartName = "Ice Cream";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(10.0, 15.0, false);
            dictionary["Tot Dry "] = new WizardTarget(10.0, 20.0, false);
            dictionary["Tot Fat"] = new WizardTarget(16.0, 22.0, false);
            dictionary["PAC"] = new WizardTarget(39.0, 45.0, false);
            dictionary["Ice"] = new WizardTarget(0xa5, 185.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-17.0), ICEAPI.CtoF(-14.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used for ice cream and custard when the flavor has the Fruit flag; it has no Tot Fat
        /// entry.
        /// </summary>
        private Dictionary<string, WizardTarget> FruitIceCreamTargets()
        {
            this.TargetChartName = "Fruit Ice Cream";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(10.0, 15.0, false);
            dictionary["Tot Dry "] = new WizardTarget(10.0, 16.0, false);
            dictionary["PAC"] = new WizardTarget(37.0, 43.0, false);
            dictionary["Ice"] = new WizardTarget(0xa5, 185.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-17.0), ICEAPI.CtoF(-14.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used for ice cream and custard when NutOrChocolate is set, which wins over Fruit.
        /// </summary>
        private Dictionary<string, WizardTarget> GelatoTargets()
        {
            this.TargetChartName = "Gelato";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(7.0, 12.0, false);
            dictionary["Tot Dry "] = new WizardTarget(7.0, 20.0, false);
            dictionary["PAC"] = new WizardTarget(40.0, 47.0, false);
            dictionary["Ice"] = new WizardTarget(170.0, 190.0, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-17.0), ICEAPI.CtoF(-14.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used by the standard type for flavors with the Fruit flag and without NutOrChocolate.
        /// </summary>
        private Dictionary<string, WizardTarget> IceCreamFruitSwirlTargets()
        {
            this.TargetChartName = "Ice Cream W/ Fruit Swirl";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(5.0, 8.0, false);
            dictionary["Tot Dry "] = new WizardTarget(5.0, 10.0, false);
            dictionary["PAC"] = new WizardTarget(35.0, 40.0, false);
            dictionary["Ice"] = new WizardTarget(0xa5, 0xb9, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-13.0), ICEAPI.CtoF(-11.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used by the standard type for flavors with NutOrChocolate set.
        /// </summary>
        private Dictionary<string, WizardTarget> GelatoFruitSwirlTargets()
        {
            this.TargetChartName = "Gelato W/ Fruit Swirl";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(2.0, 9.0, false);
            dictionary["Tot Dry "] = new WizardTarget(5.0, 12.0, false);
            dictionary["PAC"] = new WizardTarget(35.0, 44.0, false);
            dictionary["Ice"] = new WizardTarget(0xa5, 0xb9, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-13.0), ICEAPI.CtoF(-11.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Used by the standard type for flavors with neither flag; like the gelato swirl set but
        /// with a Tot Fat range and narrower MSNF and PAC bands. It sets the same TargetChartName
        /// as GelatoFruitSwirlTargets.
        /// </summary>
        private Dictionary<string, WizardTarget> StandardPlainTargets()
        {
            this.TargetChartName = "Gelato W/ Fruit Swirl";
            Dictionary<string, WizardTarget> dictionary = new Dictionary<string, WizardTarget>();
            dictionary["MSNF"] = new WizardTarget(5.0, 9.0, false);
            dictionary["Tot Dry "] = new WizardTarget(5.0, 12.0, false);
            dictionary["Tot Fat"] = new WizardTarget(16.0, 22.0, false);
            dictionary["PAC"] = new WizardTarget(35.0, 40.0, false);
            dictionary["Ice"] = new WizardTarget(0xa5, 0xb9, false);
            dictionary["FPD"] = new WizardTarget(ICEAPI.CtoF(-13.0), ICEAPI.CtoF(-11.0), false);
            dictionary["Totsols"] = new WizardTarget(0.0, 10.0, false);
            return dictionary;
        }

        /// <summary>
        /// Wired to all four type buttons; enables only the panel whose selections SetupOptimizer
        /// reads for the chosen type and shows the sorbet or frozen yogurt choice only for vegan.
        /// Disabled panels keep their selections.
        /// </summary>
        private void RecipeTypeChanged(object sender, EventArgs e)
        {
            this.veganPanel.Enabled = this.veganRadioButton.Checked;
            this.dairyPanel.Enabled = !this.veganRadioButton.Checked;
            this.veganTargetPanel.Visible = this.veganRadioButton.Checked;
        }

        /// <summary>
        /// Each edit handler lets the user change one list, refills its combo box and reselects the
        /// index held on ICCForm, which FormClosing last updated, rather than the selection made in
        /// this session.
        /// </summary>
        private void EditMilkButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.milkList, LTF.Milk);
            this.FillComboBox(this.milkComboBox, this.milkList, null);
            this.SelectIndex(this.milkComboBox, ICCForm.WizardMilk);
        }

        private void EditCreamButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.creamList, LTF.Cream);
            this.FillComboBox(this.creamComboBox, this.creamList, null);
            this.SelectIndex(this.creamComboBox, ICCForm.WizardCream);
        }

        private void EditSugarButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.sugarList, LTF.Sugar);
            this.FillComboBox(this.sugarComboBox, this.sugarList, null);
            this.SelectIndex(this.sugarComboBox, ICCForm.WizardSugar);
        }

        private void EditLiquidButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.liquidList, LTF.Liquid);
            this.FillComboBox(this.liquidComboBox, this.liquidList, null);
            this.SelectIndex(this.liquidComboBox, ICCForm.WizardLiquid);
        }

        private void EditVeganSugarButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.veganSugarList, LTF.VeganSugar);
            this.FillComboBox(this.veganSugarComboBox, this.veganSugarList, null);
            this.SelectIndex(this.veganSugarComboBox, ICCForm.WizardVeganSugar);
        }

        /// <summary>
        /// The fat list backs two boxes, so both are refilled; the second keeps its "(none)" entry
        /// at index 0.
        /// </summary>
        private void EditFatButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.fatList, LTF.Fat);
            this.FillComboBox(this.fatComboBox, this.fatList, null);
            this.FillComboBox(this.fat2ComboBox, this.fatList, new Ingredient { Name = "(none)" });
            this.SelectIndex(this.fatComboBox, ICCForm.WizardFat1);
            this.SelectIndex(this.fat2ComboBox, ICCForm.WizardFat2);
        }

        private void EditFillerButton_Click(object sender, EventArgs e)
        {
            this.EditIngredientList(this.fillerList, LTF.Filler);
            this.FillComboBox(this.fillerComboBox, this.fillerList, null);
            // As with fat, both filler boxes are refilled from the one list.
            this.FillComboBox(this.filler2ComboBox, this.fillerList, new Ingredient { Name = "(none)" });
            this.SelectIndex(this.fillerComboBox, ICCForm.WizardFiller1);
            this.SelectIndex(this.filler2ComboBox, ICCForm.WizardFiller2);
        }

        /// <summary>
        /// Pre-fills each non-add-in ingredient's id from its current resolution, opens
        /// MapIngredients on the flavor, then records each resulting id as the equivalent of that
        /// ingredient's old ID, so ResolveIngredient and the saved Equivalent table use the new
        /// mapping. An id left at -1 is still recorded; ResolveIngredient then finds no DataStore
        /// entry for it and falls back to the old-ID table.
        /// </summary>
        private void MapFlavorButton_Click(object sender, EventArgs e)
        {
            if (this.flavorComboBox.SelectedIndex >= 0)
            {
                WizRecipe selectedItem = this.flavorComboBox.SelectedItem as WizRecipe;
                if (selectedItem.Count > 0)
                {
                    foreach (WizIngredient wizIngredient in selectedItem.Ingredients)
                    {
                        if (!wizIngredient.AddIn)
                        {
                            Ingredient ingredient = null;
                            this.ResolveIngredient(wizIngredient.Name, ref ingredient, wizIngredient.oldid);
                            if (ingredient != null)
                            {
                                wizIngredient.id = ingredient.ID;
                            }
                        }
                    }
                    MapIngredients.Apply(selectedItem);
                    foreach (WizIngredient wizIngredient in selectedItem.Ingredients)
                    {
                        if (!wizIngredient.AddIn)
                        {
                            this.equivalents[wizIngredient.oldid] = wizIngredient.id;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a throwaway WizRecipe holding the five standard ingredients in a fixed order with
        /// their current IDs or -1, lets the user map them, then reads the IDs back by position 0
        /// to 4. A field is replaced only when the returned ID exists in DataStore, so an unmapped
        /// entry keeps its previous value. Nothing goes into equivalents here; the choices reach
        /// the database through TAG rows on close.
        /// </summary>
        private void MapStandardButton_Click(object sender, EventArgs e)
        {
            WizRecipe recipe = new WizRecipe("", "", false, false, new WizIngredient[0]);
            if (this.sucrose == null)
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Sucrose, -1, 200, 0.0, 0.0));
            }
            else
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Sucrose, this.sucrose.ID, 200, 0.0, 0.0));
            }
            if (this.skimMilkPowder == null)
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.SkimMilkPowder, -1, 0xc4, 0.0, 0.0));
            }
            else
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.SkimMilkPowder, this.skimMilkPowder.ID, 0xc4, 0.0, 0.0));
            }
            if (this.eggYolk == null)
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.EggYolk, -1, 0x8d, 0.0, 0.0));
            }
            else
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.EggYolk, this.eggYolk.ID, 0x8d, 0.0, 0.0));
            }
            if (this.stabilizer == null)
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Stabilizer, -1, 0xc6, 0.0, 0.0));
            }
            else
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Stabilizer, this.stabilizer.ID, 0xc6, 0.0, 0.0));
            }
            if (this.emulsifier == null)
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Emulsifier, -1, 0xa2, 0.0, 0.0));
            }
            else
            {
                recipe.Ingredients.Add(new WizIngredient(LTF.Emulsifier, this.emulsifier.ID, 0xa2, 0.0, 0.0));
            }
            MapIngredients.Apply(recipe);
            if (global::A.DataStore.IngredientsById.ContainsKey(recipe.Ingredients[0].id))
            {
                this.sucrose = new Ingredient(global::A.DataStore.IngredientsById[recipe.Ingredients[0].id]);
            }
            if (global::A.DataStore.IngredientsById.ContainsKey(recipe.Ingredients[1].id))
            {
                this.skimMilkPowder = new Ingredient(global::A.DataStore.IngredientsById[recipe.Ingredients[1].id]);
            }
            if (global::A.DataStore.IngredientsById.ContainsKey(recipe.Ingredients[2].id))
            {
                this.eggYolk = new Ingredient(global::A.DataStore.IngredientsById[recipe.Ingredients[2].id]);
            }
            if (global::A.DataStore.IngredientsById.ContainsKey(recipe.Ingredients[3].id))
            {
                this.stabilizer = new Ingredient(global::A.DataStore.IngredientsById[recipe.Ingredients[3].id]);
            }
            if (global::A.DataStore.IngredientsById.ContainsKey(recipe.Ingredients[4].id))
            {
                this.emulsifier = new Ingredient(global::A.DataStore.IngredientsById[recipe.Ingredients[4].id]);
            }
        }

        /// <summary>
        /// Runs on every close, cancel included, so selections, tags and equivalents are saved even
        /// when no recipe is created. Any type other than the first three is stored as 3, and an
        /// empty box stores -1, which SelectIndex turns into 0 next time.
        /// </summary>
        private void Wizard2Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.standardRadioButton.Checked)
            {
                ICCForm.WizardRadio = 0;
            }
            else if (this.iceCreamRadioButton.Checked)
            {
                ICCForm.WizardRadio = 1;
            }
            else if (this.custardRadioButton.Checked)
            {
                ICCForm.WizardRadio = 2;
            }
            else
            {
                ICCForm.WizardRadio = 3;
            }
            ICCForm.WizardFlavor = this.flavorComboBox.SelectedIndex;
            ICCForm.WizardMilk = this.milkComboBox.SelectedIndex;
            ICCForm.WizardCream = this.creamComboBox.SelectedIndex;
            ICCForm.WizardSugar = this.sugarComboBox.SelectedIndex;
            ICCForm.WizardLiquid = this.liquidComboBox.SelectedIndex;
            ICCForm.WizardVeganSugar = this.veganSugarComboBox.SelectedIndex;
            ICCForm.WizardFat1 = this.fatComboBox.SelectedIndex;
            ICCForm.WizardFat2 = this.fat2ComboBox.SelectedIndex;
            ICCForm.WizardFiller1 = this.fillerComboBox.SelectedIndex;
            ICCForm.WizardFiller2 = this.filler2ComboBox.SelectedIndex;
            // Tags are written before equivalents, and each save opens its own connection.
            this.SaveTags();
            this.SaveEquivalents();
        }

        /// <summary>
        /// Creates the table when absent and writes every pair with INSERT OR REPLACE; OldID is the
        /// primary key, so each old ID keeps one new ID. Rows for old IDs not in the dictionary are
        /// left in place.
        /// </summary>
        private void SaveEquivalents()
        {
            string connString = ICEAPI.ConnectionString();
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + connString);
            try
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE IF NOT EXISTS Equivalent(OldID INTEGER PRIMARY KEY, NewID INTEGER)";
                command.ExecuteNonQuery();
                foreach (KeyValuePair<int, int> pair in this.equivalents)
                {
                    command.CommandText = "INSERT OR REPLACE INTO Equivalent (OldID, NewID) VALUES(@OldID, @NewID)";
                    command.Parameters.Add(new SQLiteParameter("OldID", pair.Key));
                    command.Parameters.Add(new SQLiteParameter("NewID", pair.Value));
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Rewrites the whole TAG table: creates it if needed, deletes every row, then writes the
        /// lists with values 0 to 6 and the standard ingredients with 7 to 11, the numbers
        /// LoadIngredientLists reads. IngredientID is the primary key, so an ingredient in several
        /// lists keeps the last value written. Example: one in both sugarList and fillerList is
        /// saved as 6 and next time loads only into fillerList; if it is also sucrose it is saved
        /// as 7 and loads into no list.
        /// </summary>
        private void SaveTags()
        {
            string connString = ICEAPI.ConnectionString();
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + connString);
            try
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE IF NOT EXISTS TAG(IngredientID INTEGER PRIMARY KEY, Value INTEGER)";
                command.ExecuteNonQuery();
                command.CommandText = "DELETE FROM TAG";
                command.ExecuteNonQuery();
                this.SaveTag(command, this.milkList, 0);
                this.SaveTag(command, this.liquidList, 1);
                this.SaveTag(command, this.creamList, 2);
                this.SaveTag(command, this.fatList, 3);
                this.SaveTag(command, this.sugarList, 4);
                this.SaveTag(command, this.veganSugarList, 5);
                this.SaveTag(command, this.fillerList, 6);
                this.SaveTag(command, this.sucrose, 7);
                this.SaveTag(command, this.skimMilkPowder, 8);
                this.SaveTag(command, this.eggYolk, 9);
                this.SaveTag(command, this.stabilizer, 10);
                this.SaveTag(command, this.emulsifier, 11);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes one row per ingredient in the list, all with the same tag value.
        /// </summary>
        private void SaveTag(SQLiteCommand command, List<Ingredient> ingredients, int tagValue)
        {
            foreach (Ingredient ingredient in ingredients)
            {
                command.CommandText = "INSERT OR REPLACE INTO TAG (IngredientID, Value) VALUES(@ID, @Value)";
                command.Parameters.Add(new SQLiteParameter("ID", ingredient.ID));
                command.Parameters.Add(new SQLiteParameter("Value", tagValue));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A null standard ingredient is skipped, so an unresolved one leaves no TAG row and is
        /// resolved again from equivalents or old IDs on the next load.
        /// </summary>
        private void SaveTag(SQLiteCommand command, Ingredient ingredient, int tagValue)
        {
            if (ingredient != null)
            {
                command.CommandText = "INSERT OR REPLACE INTO TAG (IngredientID, Value) VALUES(@ID, @Value)";
                command.Parameters.Add(new SQLiteParameter("ID", ingredient.ID));
                command.Parameters.Add(new SQLiteParameter("Value", tagValue));
                command.ExecuteNonQuery();
            }
        }

        private void InfoButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the choice on ICCForm at once, so it persists even when the dialog is cancelled.
        /// </summary>
        private void InstructionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ICCForm.WizardInstructions = this.instructionsCheckBox.Checked;
        }

        /// <summary>
        /// Translates the tooltip of the control about to show it. The handler detaches itself
        /// around SetToolTip so it is not re-entered should that call raise Popup again.
        /// </summary>
        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            this.toolTip.Popup -= new PopupEventHandler(this.ToolTip_Popup);
            this.toolTip.SetToolTip(e.AssociatedControl, Translator.GetString(this.toolTip.GetToolTip(e.AssociatedControl)));
            this.toolTip.Popup += new PopupEventHandler(this.ToolTip_Popup);
        }

        /// <summary>
        /// Cancels the default help-cursor behaviour and opens the wizard's help page through
        /// ICEAPI.ProcessStart.
        /// </summary>
        private void Wizard2Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ICEAPI.ProcessStart("https://help.example/recipe-wizard", "");
        }

        /// <summary>
        /// Like the instructions box, writes through to ICCForm immediately.
        /// </summary>
        private void LoadChartsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ICCForm.WizardLoadCharts = this.loadChartsCheckBox.Checked;
        }

        /// <summary>
        /// Creates and lays out the controls from resources and wires the events: DrawItem and
        /// DropDownClosed on every ingredient combo box, CheckedChanged of the four type buttons to
        /// RecipeTypeChanged, the button clicks, and the form's Load, Shown, FormClosing and
        /// HelpButtonClicked. Standard and frozen yogurt start checked, the flavor box is sorted,
        /// and cancelButton closes with Cancel. Items added here from resources are cleared when
        /// Shown calls FillComboBox.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Wizard2Form));
            this.flavorLabel = new Label();
            this.flavorComboBox = new ComboBox();
            this.veganRadioButton = new RadioButton();
            this.custardRadioButton = new RadioButton();
            this.iceCreamRadioButton = new RadioButton();
            this.standardRadioButton = new RadioButton();
            this.milkLabel = new Label();
            this.milkComboBox = new ComboBox();
            this.creamLabel = new Label();
            this.creamComboBox = new ComboBox();
            this.editMilkButton = new Button();
            this.fatLabel = new Label();
            this.fatComboBox = new ComboBox();
            this.fat2Label = new Label();
            this.fat2ComboBox = new ComboBox();
            this.filler2Label = new Label();
            this.filler2ComboBox = new ComboBox();
            this.fillerLabel = new Label();
            this.fillerComboBox = new ComboBox();
            this.veganSugarLabel = new Label();
            this.veganSugarComboBox = new ComboBox();
            this.sugarLabel = new Label();
            this.sugarComboBox = new ComboBox();
            this.editCreamButton = new Button();
            this.editSugarButton = new Button();
            this.mapFlavorButton = new Button();
            this.editLiquidButton = new Button();
            this.focusPanel = new Panel();
            this.instructionsCheckBox = new CheckBox();
            this.infoButton = new Button();
            this.cancelButton = new Button();
            this.createButton = new Button();
            this.liquidLabel = new Label();
            this.liquidComboBox = new ComboBox();
            this.editVeganSugarButton = new Button();
            this.editFatButton = new Button();
            this.editFillerButton = new Button();
            this.dairyPanel = new Panel();
            this.veganPanel = new Panel();
            this.mapStandardButton = new Button();
            this.toolTip = new ToolTip(this.components);
            this.loadChartsCheckBox = new CheckBox();
            this.veganTargetPanel = new Panel();
            this.sorbetRadioButton = new RadioButton();
            this.frozenYogurtRadioButton = new RadioButton();
            this.dairyPanel.SuspendLayout();
            this.veganPanel.SuspendLayout();
            this.veganTargetPanel.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.flavorLabel, "ibo");
            this.flavorLabel.Name = "ibo";
            this.flavorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.flavorComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.flavorComboBox, "ibp");
            this.flavorComboBox.Name = "ibp";
            this.flavorComboBox.Sorted = true;
            this.toolTip.SetToolTip(this.flavorComboBox, resources.GetString("ibp.ToolTip"));
            resources.ApplyResources(this.veganRadioButton, "ibq");
            this.veganRadioButton.FlatAppearance.BorderColor = Color.Gray;
            this.veganRadioButton.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.veganRadioButton.Name = "ibq";
            this.toolTip.SetToolTip(this.veganRadioButton, resources.GetString("ibq.ToolTip"));
            this.veganRadioButton.UseVisualStyleBackColor = true;
            this.veganRadioButton.CheckedChanged += new EventHandler(this.RecipeTypeChanged);
            resources.ApplyResources(this.custardRadioButton, "ibr");
            this.custardRadioButton.FlatAppearance.BorderColor = Color.Gray;
            this.custardRadioButton.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.custardRadioButton.Name = "ibr";
            this.toolTip.SetToolTip(this.custardRadioButton, resources.GetString("ibr.ToolTip"));
            this.custardRadioButton.UseVisualStyleBackColor = true;
            this.custardRadioButton.CheckedChanged += new EventHandler(this.RecipeTypeChanged);
            resources.ApplyResources(this.iceCreamRadioButton, "ibs");
            this.iceCreamRadioButton.FlatAppearance.BorderColor = Color.Gray;
            this.iceCreamRadioButton.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.iceCreamRadioButton.Name = "ibs";
            this.toolTip.SetToolTip(this.iceCreamRadioButton, resources.GetString("ibs.ToolTip"));
            this.iceCreamRadioButton.UseVisualStyleBackColor = true;
            this.iceCreamRadioButton.CheckedChanged += new EventHandler(this.RecipeTypeChanged);
            resources.ApplyResources(this.standardRadioButton, "ibt");
            this.standardRadioButton.Checked = true;
            this.standardRadioButton.FlatAppearance.BorderColor = Color.Gray;
            this.standardRadioButton.FlatAppearance.CheckedBackColor = SystemColors.GradientInactiveCaption;
            this.standardRadioButton.Name = "ibt";
            this.standardRadioButton.TabStop = true;
            this.toolTip.SetToolTip(this.standardRadioButton, resources.GetString("ibt.ToolTip"));
            this.standardRadioButton.UseVisualStyleBackColor = true;
            this.standardRadioButton.CheckedChanged += new EventHandler(this.RecipeTypeChanged);
            resources.ApplyResources(this.milkLabel, "ibu");
            this.milkLabel.Name = "ibu";
            this.milkComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.milkComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.milkComboBox.FormattingEnabled = true;
            this.milkComboBox.Items.AddRange(new object[] { resources.GetString("ibv.Items"), resources.GetString("ibv.Items1"), resources.GetString("ibv.Items2"), resources.GetString("ibv.Items3"), resources.GetString("ibv.Items4") });
            resources.ApplyResources(this.milkComboBox, "ibv");
            this.milkComboBox.Name = "ibv";
            this.milkComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.milkComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.creamLabel, "ibw");
            this.creamLabel.Name = "ibw";
            this.creamComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.creamComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.creamComboBox.FormattingEnabled = true;
            this.creamComboBox.Items.AddRange(new object[] { resources.GetString("ibx.Items"), resources.GetString("ibx.Items1"), resources.GetString("ibx.Items2"), resources.GetString("ibx.Items3"), resources.GetString("ibx.Items4") });
            resources.ApplyResources(this.creamComboBox, "ibx");
            this.creamComboBox.Name = "ibx";
            this.creamComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.creamComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            this.editMilkButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editMilkButton, "iby");
            this.editMilkButton.Name = "iby";
            this.toolTip.SetToolTip(this.editMilkButton, resources.GetString("iby.ToolTip"));
            this.editMilkButton.UseVisualStyleBackColor = true;
            this.editMilkButton.Click += new EventHandler(this.EditMilkButton_Click);
            resources.ApplyResources(this.fatLabel, "ibz");
            this.fatLabel.Name = "ibz";
            this.fatComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.fatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fatComboBox.FormattingEnabled = true;
            this.fatComboBox.Items.AddRange(new object[] { resources.GetString("ica.Items"), resources.GetString("ica.Items1"), resources.GetString("ica.Items2"), resources.GetString("ica.Items3"), resources.GetString("ica.Items4") });
            resources.ApplyResources(this.fatComboBox, "ica");
            this.fatComboBox.Name = "ica";
            this.fatComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.fatComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.fat2Label, "icb");
            this.fat2Label.Name = "icb";
            this.fat2ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.fat2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fat2ComboBox.FormattingEnabled = true;
            this.fat2ComboBox.Items.AddRange(new object[] { resources.GetString("icc.Items"), resources.GetString("icc.Items1"), resources.GetString("icc.Items2"), resources.GetString("icc.Items3"), resources.GetString("icc.Items4") });
            resources.ApplyResources(this.fat2ComboBox, "icc");
            this.fat2ComboBox.Name = "icc";
            this.fat2ComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.fat2ComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.filler2Label, "icd");
            this.filler2Label.Name = "icd";
            this.filler2ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.filler2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.filler2ComboBox.FormattingEnabled = true;
            this.filler2ComboBox.Items.AddRange(new object[] { resources.GetString("ice.Items"), resources.GetString("ice.Items1"), resources.GetString("ice.Items2"), resources.GetString("ice.Items3"), resources.GetString("ice.Items4") });
            resources.ApplyResources(this.filler2ComboBox, "ice");
            this.filler2ComboBox.Name = "ice";
            this.filler2ComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.filler2ComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.fillerLabel, "icf");
            this.fillerLabel.Name = "icf";
            this.fillerComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.fillerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fillerComboBox.FormattingEnabled = true;
            this.fillerComboBox.Items.AddRange(new object[] { resources.GetString("icg.Items"), resources.GetString("icg.Items1"), resources.GetString("icg.Items2"), resources.GetString("icg.Items3"), resources.GetString("icg.Items4") });
            resources.ApplyResources(this.fillerComboBox, "icg");
            this.fillerComboBox.Name = "icg";
            this.fillerComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.fillerComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.veganSugarLabel, "ich");
            this.veganSugarLabel.Name = "ich";
            this.veganSugarComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.veganSugarComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.veganSugarComboBox.FormattingEnabled = true;
            this.veganSugarComboBox.Items.AddRange(new object[] { resources.GetString("ici.Items"), resources.GetString("ici.Items1"), resources.GetString("ici.Items2"), resources.GetString("ici.Items3"), resources.GetString("ici.Items4") });
            resources.ApplyResources(this.veganSugarComboBox, "ici");
            this.veganSugarComboBox.Name = "ici";
            this.veganSugarComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.veganSugarComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            resources.ApplyResources(this.sugarLabel, "icj");
            this.sugarLabel.Name = "icj";
            this.sugarComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.sugarComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.sugarComboBox.FormattingEnabled = true;
            this.sugarComboBox.Items.AddRange(new object[] { resources.GetString("ick.Items"), resources.GetString("ick.Items1"), resources.GetString("ick.Items2"), resources.GetString("ick.Items3"), resources.GetString("ick.Items4") });
            resources.ApplyResources(this.sugarComboBox, "ick");
            this.sugarComboBox.Name = "ick";
            this.sugarComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.sugarComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            this.editCreamButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editCreamButton, "icl");
            this.editCreamButton.Name = "icl";
            this.toolTip.SetToolTip(this.editCreamButton, resources.GetString("icl.ToolTip"));
            this.editCreamButton.UseVisualStyleBackColor = true;
            this.editCreamButton.Click += new EventHandler(this.EditCreamButton_Click);
            this.editSugarButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editSugarButton, "icm");
            this.editSugarButton.Name = "icm";
            this.toolTip.SetToolTip(this.editSugarButton, resources.GetString("icm.ToolTip"));
            this.editSugarButton.UseVisualStyleBackColor = true;
            this.editSugarButton.Click += new EventHandler(this.EditSugarButton_Click);
            this.mapFlavorButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.mapFlavorButton, "icn");
            this.mapFlavorButton.Name = "icn";
            this.toolTip.SetToolTip(this.mapFlavorButton, resources.GetString("icn.ToolTip"));
            this.mapFlavorButton.UseVisualStyleBackColor = true;
            this.mapFlavorButton.Click += new EventHandler(this.MapFlavorButton_Click);
            this.editLiquidButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editLiquidButton, "ico");
            this.editLiquidButton.Name = "ico";
            this.toolTip.SetToolTip(this.editLiquidButton, resources.GetString("ico.ToolTip"));
            this.editLiquidButton.UseVisualStyleBackColor = true;
            this.editLiquidButton.Click += new EventHandler(this.EditLiquidButton_Click);
            resources.ApplyResources(this.focusPanel, "icp");
            this.focusPanel.Name = "icp";
            resources.ApplyResources(this.instructionsCheckBox, "icq");
            this.instructionsCheckBox.Name = "icq";
            this.toolTip.SetToolTip(this.instructionsCheckBox, resources.GetString("icq.ToolTip"));
            this.instructionsCheckBox.UseVisualStyleBackColor = true;
            this.instructionsCheckBox.CheckedChanged += new EventHandler(this.InstructionsCheckBox_CheckedChanged);
            this.infoButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.infoButton, "icr");
            this.infoButton.Name = "icr";
            this.toolTip.SetToolTip(this.infoButton, resources.GetString("icr.ToolTip"));
            this.infoButton.UseVisualStyleBackColor = true;
            this.infoButton.Click += new EventHandler(this.InfoButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "ics");
            this.cancelButton.Name = "ics";
            this.cancelButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.createButton, "ict");
            this.createButton.Name = "ict";
            this.toolTip.SetToolTip(this.createButton, resources.GetString("ict.ToolTip"));
            this.createButton.UseVisualStyleBackColor = true;
            this.createButton.Click += new EventHandler(this.CreateButton_Click);
            resources.ApplyResources(this.liquidLabel, "icu");
            this.liquidLabel.Name = "icu";
            this.liquidComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.liquidComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.liquidComboBox.FormattingEnabled = true;
            this.liquidComboBox.Items.AddRange(new object[] { resources.GetString("icv.Items"), resources.GetString("icv.Items1"), resources.GetString("icv.Items2"), resources.GetString("icv.Items3"), resources.GetString("icv.Items4") });
            resources.ApplyResources(this.liquidComboBox, "icv");
            this.liquidComboBox.Name = "icv";
            this.liquidComboBox.DrawItem += new DrawItemEventHandler(this.IngredientComboBox_DrawItem);
            this.liquidComboBox.DropDownClosed += new EventHandler(this.ComboBox_DropDownClosed);
            this.editVeganSugarButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editVeganSugarButton, "icw");
            this.editVeganSugarButton.Name = "icw";
            this.toolTip.SetToolTip(this.editVeganSugarButton, resources.GetString("icw.ToolTip"));
            this.editVeganSugarButton.UseVisualStyleBackColor = true;
            this.editVeganSugarButton.Click += new EventHandler(this.EditVeganSugarButton_Click);
            this.editFatButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editFatButton, "icx");
            this.editFatButton.Name = "icx";
            this.toolTip.SetToolTip(this.editFatButton, resources.GetString("icx.ToolTip"));
            this.editFatButton.UseVisualStyleBackColor = true;
            this.editFatButton.Click += new EventHandler(this.EditFatButton_Click);
            this.editFillerButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.editFillerButton, "icy");
            this.editFillerButton.Name = "icy";
            this.toolTip.SetToolTip(this.editFillerButton, resources.GetString("icy.ToolTip"));
            this.editFillerButton.UseVisualStyleBackColor = true;
            this.editFillerButton.Click += new EventHandler(this.EditFillerButton_Click);
            this.dairyPanel.Controls.Add(this.milkComboBox);
            this.dairyPanel.Controls.Add(this.milkLabel);
            this.dairyPanel.Controls.Add(this.creamComboBox);
            this.dairyPanel.Controls.Add(this.creamLabel);
            this.dairyPanel.Controls.Add(this.editMilkButton);
            this.dairyPanel.Controls.Add(this.sugarComboBox);
            this.dairyPanel.Controls.Add(this.sugarLabel);
            this.dairyPanel.Controls.Add(this.editCreamButton);
            this.dairyPanel.Controls.Add(this.editSugarButton);
            resources.ApplyResources(this.dairyPanel, "icz");
            this.dairyPanel.Name = "icz";
            this.veganPanel.Controls.Add(this.liquidLabel);
            this.veganPanel.Controls.Add(this.fatComboBox);
            this.veganPanel.Controls.Add(this.editFillerButton);
            this.veganPanel.Controls.Add(this.fatLabel);
            this.veganPanel.Controls.Add(this.editFatButton);
            this.veganPanel.Controls.Add(this.fat2ComboBox);
            this.veganPanel.Controls.Add(this.editVeganSugarButton);
            this.veganPanel.Controls.Add(this.fat2Label);
            this.veganPanel.Controls.Add(this.fillerComboBox);
            this.veganPanel.Controls.Add(this.liquidComboBox);
            this.veganPanel.Controls.Add(this.fillerLabel);
            this.veganPanel.Controls.Add(this.filler2ComboBox);
            this.veganPanel.Controls.Add(this.filler2Label);
            this.veganPanel.Controls.Add(this.veganSugarComboBox);
            this.veganPanel.Controls.Add(this.veganSugarLabel);
            this.veganPanel.Controls.Add(this.editLiquidButton);
            resources.ApplyResources(this.veganPanel, "ida");
            this.veganPanel.Name = "ida";
            this.mapStandardButton.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.mapStandardButton, "idb");
            this.mapStandardButton.Name = "idb";
            this.toolTip.SetToolTip(this.mapStandardButton, resources.GetString("idb.ToolTip"));
            this.mapStandardButton.UseVisualStyleBackColor = true;
            this.mapStandardButton.Click += new EventHandler(this.MapStandardButton_Click);
            this.toolTip.Popup += new PopupEventHandler(this.ToolTip_Popup);
            resources.ApplyResources(this.loadChartsCheckBox, "idd");
            this.loadChartsCheckBox.Checked = true;
            this.loadChartsCheckBox.CheckState = CheckState.Checked;
            this.loadChartsCheckBox.Name = "idd";
            this.toolTip.SetToolTip(this.loadChartsCheckBox, resources.GetString("idd.ToolTip"));
            this.loadChartsCheckBox.UseVisualStyleBackColor = true;
            this.loadChartsCheckBox.CheckedChanged += new EventHandler(this.LoadChartsCheckBox_CheckedChanged);
            this.veganTargetPanel.BackColor = SystemColors.ControlLight;
            this.veganTargetPanel.Controls.Add(this.sorbetRadioButton);
            this.veganTargetPanel.Controls.Add(this.frozenYogurtRadioButton);
            resources.ApplyResources(this.veganTargetPanel, "ide");
            this.veganTargetPanel.Name = "ide";
            resources.ApplyResources(this.sorbetRadioButton, "idf");
            this.sorbetRadioButton.Name = "idf";
            this.sorbetRadioButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.frozenYogurtRadioButton, "idg");
            this.frozenYogurtRadioButton.Checked = true;
            this.frozenYogurtRadioButton.Name = "idg";
            this.frozenYogurtRadioButton.TabStop = true;
            this.frozenYogurtRadioButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.veganTargetPanel);
            base.Controls.Add(this.loadChartsCheckBox);
            base.Controls.Add(this.mapStandardButton);
            base.Controls.Add(this.veganPanel);
            base.Controls.Add(this.dairyPanel);
            base.Controls.Add(this.focusPanel);
            base.Controls.Add(this.instructionsCheckBox);
            base.Controls.Add(this.infoButton);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.createButton);
            base.Controls.Add(this.mapFlavorButton);
            base.Controls.Add(this.veganRadioButton);
            base.Controls.Add(this.custardRadioButton);
            base.Controls.Add(this.iceCreamRadioButton);
            base.Controls.Add(this.standardRadioButton);
            base.Controls.Add(this.flavorLabel);
            base.Controls.Add(this.flavorComboBox);
            base.HelpButton = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Wizard2Form";
            base.HelpButtonClicked += new CancelEventHandler(this.Wizard2Form_HelpButtonClicked);
            base.FormClosing += new FormClosingEventHandler(this.Wizard2Form_FormClosing);
            base.Load += new EventHandler(this.Wizard2Form_Load);
            base.Shown += new EventHandler(this.Wizard2Form_Shown);
            this.dairyPanel.ResumeLayout(false);
            this.dairyPanel.PerformLayout();
            this.veganPanel.ResumeLayout(false);
            this.veganPanel.PerformLayout();
            this.veganTargetPanel.ResumeLayout(false);
            this.veganTargetPanel.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
