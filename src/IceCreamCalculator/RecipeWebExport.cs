/*
 * Turns Recipe objects into a flat, serializable shape and writes them as one JSON file, with
 * WinForms dialogs around the write. ToWebExportData maps each recipe and merges its Ingredients
 * and AddIns into a single list, resolving the chart ID to a name through the shared charts
 * dictionary. ExportRecipesToWeb wraps the mapped recipes in RecipeWebExportFile and serializes
 * them with indented camelCase JSON. The Show… methods ask for a target path with a SaveFileDialog
 * and then call the exporter. The WithOptions variant first asks whether sub-recipes should be
 * flattened, and flattening runs on new Recipe objects built by PrepareForWebExport. Failures are
 * reported in message boxes instead of being thrown to the caller.
 */
namespace IceCreamCalculator;

using System.Linq;

/// <summary>
/// Per-recipe export record; it carries the chart as a resolved name, not as the internal ChartID.
/// </summary>
public class RecipeWebExportData
{
    public string Name { get; set; } = "";
    public string Info { get; set; } = "";
    public double Evaporation { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime ChangedDate { get; set; }
    public string ChartName { get; set; } = "";
    public List<RecipeIngredientExportData> Ingredients { get; set; } = [];
}

/// <summary>
/// As filled by ToWebExportData, a base ingredient has both flags false, and an add-in has exactly
/// one of Inclusion or Infusion set to true.
/// </summary>
public class RecipeIngredientExportData
{
    public string Name { get; set; } = "";
    public double Weight { get; set; }
    public bool Inclusion { get; set; }
    public bool Infusion { get; set; }
}

/// <summary>
/// Root object of the JSON file; with the camelCase policy, FormatVersion is written as
/// "formatVersion".
/// </summary>
public class RecipeWebExportFile
{
    public string FormatVersion { get; set; } = "1.0";
    public DateTime ExportDate { get; set; } = DateTime.Now;
    public List<RecipeWebExportData> Recipes { get; set; } = [];
}

public static class RecipeWebExportExtensions
{
    /// <summary>
    /// The output list holds all base ingredients first, in recipe order, followed by all add-ins.
    /// </summary>
    public static RecipeWebExportData ToWebExportData(this Recipe recipe)
    {
        var exportData = new RecipeWebExportData
        {
            Name = recipe.Name,
            Info = recipe.Info,
            Evaporation = recipe.Evaporation,
            CreatedDate = recipe.CreatedDate,
            ChangedDate = recipe.ChangedDate,
            ChartName = GetChartName(recipe.ChartID)
        };

        foreach (var ingredient in recipe.Ingredients)
        {
            exportData.Ingredients.Add(new RecipeIngredientExportData
            {
                Name = ingredient.Name,
                Weight = ingredient.Weight,
                Inclusion = false,
                Infusion = false
            });
        }

        foreach (var addIn in recipe.AddIns)
        {
            // The two flags are complementary for add-ins: an add-in with Infusion true is written
            // as Inclusion false and Infusion true; with Infusion false, it is written as
            // Inclusion true and Infusion false.
            exportData.Ingredients.Add(new RecipeIngredientExportData
            {
                Name = addIn.Name,
                Weight = addIn.Weight,
                Inclusion = !addIn.Infusion,
                Infusion = addIn.Infusion
            });
        }

        return exportData;
    }

    /// <summary>
    /// Returns "" for a negative ID or an unknown key, so a recipe without a chart exports an empty
    /// string instead of null. The ContainsKey check avoids a KeyNotFoundException from the
    /// indexer.
    /// </summary>
    static string GetChartName(int chartID)
    {
        if (chartID < 0 || !YourIceCream.DataLists.charts.ContainsKey(chartID))
            return "";
        return YourIceCream.DataLists.charts[chartID].Name;
    }

    /// <summary>
    /// Every exception inside is caught and shown to the user, so the caller has no return value or
    /// exception that tells success from failure.
    /// </summary>
    public static void ExportRecipesToWeb(string filePath, List<Recipe> recipes)
    {
        try
        {
            // A null or empty list shows a warning and returns before any file is created.
            if (recipes == null || !recipes.Any())
            {
                MessageBox.Show("No recipes selected for export.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var exportFile = new RecipeWebExportFile
            {
                ExportDate = DateTime.Now,
                Recipes = recipes.Select(r => r.ToWebExportData()).ToList()
            };

            var jsonOptions = new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = true,
                PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase,
                DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull
            };

            var jsonString = System.Text.Json.JsonSerializer.Serialize(exportFile, jsonOptions);
            // WriteAllText replaces any existing file at filePath.
            File.WriteAllText(filePath, jsonString);

            MessageBox.Show($"Successfully exported {recipes.Count} recipe(s) to:\n{filePath}", 
                "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception ex)
        {
            MessageBox.Show($"Error exporting recipes: {ex.Message}", "Export Error", 
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Wraps the single recipe in a one-element list and goes through the same path, including its
    /// error handling.
    /// </summary>
    public static void ExportRecipesToWeb(string filePath, Recipe recipe)
    {
        ExportRecipesToWeb(filePath, new List<Recipe> { recipe });
    }

    public static void ShowRecipeWebExportDialog(this List<Recipe> recipes)
    {
        // This repeats the empty check so no save dialog appears when there is nothing to export.
        if (recipes == null || !recipes.Any())
        {
            MessageBox.Show("No recipes available for export.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        using var saveDialog = new SaveFileDialog();
        saveDialog.Filter = "Ice Cream Recipe Web Export (*.json)|*.json|All files (*.*)|*.*";
        saveDialog.Title = "Export Recipes for RALVERA Web";
        // The suggested file name carries today's date in yyyy-MM-dd form.
        saveDialog.FileName = $"recipes-export-{DateTime.Now:yyyy-MM-dd}.json";

        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
            ExportRecipesToWeb(saveDialog.FileName, recipes);
        }
    }

    public static void ShowRecipeWebExportDialog(this Recipe recipe)
    {
        ShowRecipeWebExportDialog(new List<Recipe> { recipe });
    }
    
    /// <summary>
    /// Returns new Recipe objects built with the Recipe(Recipe) constructor. Flatten runs only on
    /// those objects, and only when flattenSubRecipes is true and the recipe reports sub-recipes.
    /// </summary>
    public static List<Recipe> PrepareForWebExport(this List<Recipe> recipes, bool flattenSubRecipes = true)
    {
        var preparedRecipes = new List<Recipe>();
        
        foreach (var recipe in recipes)
        {
            var preparedRecipe = new Recipe(recipe); // Create copy
            
            if (flattenSubRecipes && preparedRecipe.HasSubRecipes())
            {
                preparedRecipe.Flatten();
            }
            
            preparedRecipes.Add(preparedRecipe);
        }
        
        return preparedRecipes;
    }
    
    public static void ExportRecipesToWebFlattened(string filePath, List<Recipe> recipes)
    {
        var preparedRecipes = recipes.PrepareForWebExport(flattenSubRecipes: true);
        ExportRecipesToWeb(filePath, preparedRecipes);
    }
    
    /// <summary>
    /// Unlike ShowRecipeWebExportDialog, this variant asks about flattening before it shows the
    /// file dialog.
    /// </summary>
    public static void ShowRecipeWebExportDialogWithOptions(this List<Recipe> recipes)
    {
        if (recipes == null || !recipes.Any())
        {
            MessageBox.Show("No recipes available for export.", "Information", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Check if any recipes have sub-recipes
        var hasSubRecipes = recipes.Any(r => r.HasSubRecipes());
        
        // Ask user if they want to flatten sub-recipes
        DialogResult flattenChoice = DialogResult.Yes;
        // When no recipe has sub-recipes, no prompt appears and flattenChoice keeps its Yes
        // default.
        if (hasSubRecipes)
        {
            flattenChoice = MessageBox.Show(
                "Some recipes contain sub-recipes. Would you like to include the sub-recipe ingredients directly in the export?\n\n" +
                "Yes = Include sub-recipe ingredients directly\n" +
                "No = Export sub-recipes as-is (may cause import issues)",
                "Sub-Recipes Detected",
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
                
            // Cancel ends the export before any file dialog opens.
            if (flattenChoice == DialogResult.Cancel)
                return;
        }

        using var saveDialog = new SaveFileDialog();
        saveDialog.Filter = "Ice Cream Recipe Web Export (*.json)|*.json|All files (*.*)|*.*";
        saveDialog.Title = "Export Recipes for RALVERA Web";
        saveDialog.FileName = $"recipes-export-{DateTime.Now:yyyy-MM-dd}.json";

        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
            // The flattened path needs both Yes and hasSubRecipes; the default Yes on recipes
            // without sub-recipes, or an explicit No, goes through the plain export.
            if (flattenChoice == DialogResult.Yes && hasSubRecipes)
            {
                ExportRecipesToWebFlattened(saveDialog.FileName, recipes);
            }
            else
            {
                ExportRecipesToWeb(saveDialog.FileName, recipes);
            }
        }
    }

}
