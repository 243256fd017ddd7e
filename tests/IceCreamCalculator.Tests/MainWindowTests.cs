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

    [Fact]
    public void FirstStartShowsTheStandardRecipe_AWeightTypedIntoTheGridRecomputesTheTotalAndPanels()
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

                Recipe recipe = form.CurrentRecipe;
                DataGridView grid = F<DataGridView>(form, "ecp");
                Assert.Equal(LTF.Standard, recipe.Name);
                Assert.Equal(new[] { "Whole milk 3.5%", "Cream 35%", "Skim milk powder", "Sucrose", "Dextrose monohydrate", "Stabilizer (locust bean gum and guar)", "Emulsifier (mono- and diglycerides)" },
                    recipe.Ingredients.Select(i => i.NameUntranslated));
                Assert.Equal(recipe.Ingredients.Count + 2, grid.Rows.Count); // the ingredients, the total row and the rescale row
                Assert.Equal("1000.00", F<TextBox>(form, "egh").Text);
                DataPanel makes = F<Panel>(form, "eep").Controls.OfType<DataPanel>().Single(p => p.Caption == LTF.Makes);
                string before = makes.DataValue;

                grid.Focus();
                grid.CurrentCell = grid.Rows[1].Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "300";
                grid.CurrentCell = grid.Rows[2].Cells[1];
                Pump();

                Assert.Same(recipe, form.CurrentRecipe);
                Assert.Equal(300, recipe.Ingredients[1].Weight, 3);
                Assert.Equal("1100.00", F<TextBox>(form, "egh").Text);
                Assert.Equal("1100.00", grid.Rows[grid.Rows.Count - 2].Cells[1].Value);
                Assert.NotEqual(before, makes.DataValue);
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            ICEAPI.DataFolder = null;
        }
    }
}
