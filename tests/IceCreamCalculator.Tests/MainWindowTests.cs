using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// Issue 7: the main window starts on a new data folder with the standard recipe in its grid; a weight typed into the grid recomputes the total and the data panels.
public class MainWindowTests
{

    static void Pump()
    {
        for (int i = 0; i < 10; i++) Application.DoEvents();
    }

    // the main window started and shown on a new data folder (the first start imports the starter ingredients and opens
    // the standard recipe: 600 g milk, 200 g cream, 40 g milk powder, 140 g sucrose, 15 g dextrose, 3 g and 2 g of stabilizers)
    static void Window(Action<ICCForm, Recipe, DataGridView> job)
    {
        string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir); // a new user's settings
        File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ICCForm).Assembly.Location), "StandardIngredients.ice"), Path.Combine(dir, "StandardIngredients.ice"));
        try
        {
            using (var form = new ICCForm())
            {
                ICCForm.DataSameAsExe = false;
                ICEAPI.DataFolder = dir;
                ICCForm.DatabaseFile = Path.Combine(dir, "IceCreamCalculator.db"); // none yet: the first start imports the starter ingredients
                form.Show();
                Pump();
                job(form, form.CurrentRecipe, F<DataGridView>(form, "ecp"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            ICEAPI.DataFolder = null;
        }
    }

    // a value typed into a grid cell and the cell left, as the user does
    static void Type(DataGridView grid, int row, int col, string text)
    {
        grid.Focus();
        grid.CurrentCell = grid.Rows[row].Cells[col];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.CurrentCell = grid.Rows[row == 0 ? 1 : 0].Cells[1];
        Pump();
    }

    static double Total(DataGridView grid, string column) => double.Parse((string)grid.Rows[grid.Rows.Count - 2].Cells[column].Value, System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void FirstStartShowsTheStandardRecipe_AWeightTypedIntoTheGridRecomputesTheTotalAndPanels()
    {
        Window((form, recipe, grid) =>
        {
            Assert.Equal(LTF.Standard, recipe.Name);
            Assert.Equal(new[] { "Whole milk 3.5%", "Cream 35%", "Skim milk powder", "Sucrose", "Dextrose monohydrate", "Stabilizer (locust bean gum and guar)", "Emulsifier (mono- and diglycerides)" },
                recipe.Ingredients.Select(i => i.NameUntranslated));
            Assert.Equal(recipe.Ingredients.Count + 2, grid.Rows.Count); // the ingredients, the total row and the rescale row
            Assert.Equal("1000.00", F<TextBox>(form, "egh").Text);
            DataPanel makes = F<Panel>(form, "eep").Controls.OfType<DataPanel>().Single(p => p.Caption == LTF.Makes);
            string before = makes.DataValue;

            Type(grid, 1, 1, "300");

            Assert.Same(recipe, form.CurrentRecipe);
            Assert.Equal(300, recipe.Ingredients[1].Weight, 3);
            Assert.Equal("1100.00", F<TextBox>(form, "egh").Text);
            Assert.Equal("1100.00", grid.Rows[grid.Rows.Count - 2].Cells[1].Value);
            Assert.NotEqual(before, makes.DataValue);
        });
    }

    // Issue 27: the toolbar's Lock, Sort, Active, Add and POD/PAC buttons, the grid's percentage columns, Ctrl+Z
    [Fact]
    public void Lock_TheLockedWeightStaysWhenAnotherIngredientsPercentageIsTyped()
    {
        Window((form, recipe, grid) =>
        {
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Click(form, "eew");
            Assert.True(recipe.Ingredients[1].Locked);
            Type(grid, 0, 2, "50");
            Assert.Equal(new[] { 500.0, 200.0 }, recipe.Ingredients.Take(2).Select(i => Math.Round(i.Weight, 2)));
            Assert.Equal("1000.00", F<TextBox>(form, "egh").Text);
        });
    }

    [Fact]
    public void Sort_OrdersTheRowsByTheIngredientsSortOrder()
    {
        Window((form, recipe, grid) =>
        {
            recipe.Ingredients[3].SortOrder = 1;
            recipe.Ingredients[1].SortOrder = 2;
            Click(form, "efb");
            Assert.Equal(new[] { "Sucrose", "Cream 35%", "Whole milk 3.5%", "Skim milk powder" }, recipe.Ingredients.Take(4).Select(i => i.NameUntranslated));
            Assert.Equal("Sucrose", ((Ingredient)grid.Rows[0].Tag).NameUntranslated);
        });
    }

    [Fact]
    public void Active_MarksTheRecipeInactiveInTheDatabaseAndOnTheButton()
    {
        Window((form, recipe, grid) =>
        {
            recipe.InsertSQL(false);
            Click(form, "efg");
            Assert.Equal(Color.Red, F<Button>(form, "efg").ForeColor);
            A.y.Load();
            Assert.False(ICCForm.Recipes[recipe.ID].Active);
        });
    }

    [Fact]
    public void Add_TakesAnIngredientFromTheDatabase()
    {
        Window((form, recipe, grid) =>
        {
            WhenShown<IngredientDatabaseForm>(f => { F<TextBox>(f, "filter").Text = "Water"; f.AcceptButton.PerformClick(); });
            Click(form, "ecx");
            Assert.Equal(8, recipe.Ingredients.Count);
            Assert.Contains("Water", recipe.Ingredients.Select(i => i.NameUntranslated));
        });
    }

    [Fact]
    public void PodPlusRaisesPod_PacMinusLowersPac_TheTotalWeightStays()
    {
        Window((form, recipe, grid) =>
        {
            double pod = Total(grid, "PODLink");
            Click(form, "ehy");
            Assert.True(Total(grid, "PODLink") > pod + 1);
            double pac = Total(grid, "PACLink");
            Click(form, "ehv");
            Assert.True(Total(grid, "PACLink") < pac - 1);
            Assert.Equal(1000, recipe.Weight(), 6);
        });
    }

    [Fact]
    public void PercentageColumns_WeightOfTheMixAndOfTheFirstIngredient()
    {
        Window((form, recipe, grid) =>
        {
            Assert.Equal("20.000", grid.Rows[1].Cells["WeightP"].Value);
            Assert.Equal("Baker's %", grid.Columns[3].HeaderText);
            Assert.Equal("33.33", grid.Rows[1].Cells[3].Value); // 200 g cream of 600 g milk
        });
    }

    [Fact]
    public void CtrlZAndCtrlYWithNothingToUndoOrRedoDoNothing()
    {
        Window((form, recipe, grid) =>
        {
            var m = typeof(ICCForm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Keys k in new[] { Keys.Control | Keys.Z, Keys.Control | Keys.Y })
                m.Invoke(form, new object[] { new Message(), k });
            Assert.Same(recipe, form.CurrentRecipe);
            Assert.Equal(1000, recipe.Weight(), 6);
        });
    }
}
