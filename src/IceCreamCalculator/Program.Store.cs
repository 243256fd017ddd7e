/*
 * Forwards Program's shortcut properties to the shared data store, the main window and ICEAPI.
 * Also holds a small text table for the chart export and the heat-transfer solver messages. Each
 * property is evaluated on every access rather than cached.
 */
using System.Collections.Generic;

namespace IceCreamCalculator
{
  // Program's names for the data store A.DataStore and the main window; the texts of the chart export and heat-transfer code
  static partial class Program
  {
    public static Dictionary<int, Ingredient> IngredientsById => global::A.DataStore.IngredientsById;
    public static Dictionary<int, Category> CategoriesById => global::A.DataStore.CategoriesById;
    public static Dictionary<int, Recipe> RecipesById => global::A.DataStore.RecipesById;
    public static Dictionary<int, Product> ProductsById => global::A.DataStore.ProductsById;
    public static ICCForm MainForm => ICCForm.MainForm;
    public static string EmptyString => ICEAPI.EmptyString;
    public static readonly Texts LocalizationManager = new Texts();

    public class Texts
    {
      /// <summary>
      /// Keys map to English source texts; the entries with {0:0.##} placeholders are composite
      /// format strings for string.Format, showing up to two decimals.
      /// </summary>
      readonly Dictionary<string, string> texts = new Dictionary<string, string>
      {
        ["cancel"] = "Cancel",
        ["comma"] = ", ",
        ["export"] = "Export",
        ["exportFeature"] = "Export charts",
        ["xlsChartData"] = "Select the charts to export.",
        ["chartExportTitle"] = "Export charts",
        ["selectionJSONFile"] = "JSON files (*.json)|*.json",
        ["jsonEXT"] = ".json",
        ["exportedChartsPrefix"] = "Charts_",
        ["fileExportedSuccess"] = "Exported ",
        ["chartsTo"] = " charts to",
        ["exportError"] = "Export failed: ",
        ["jsonConversionError"] = "The charts could not be converted to JSON: ",
        ["matrixElementNotFound"] = "Matrix element not found ",
        ["timeStepTemp"] = "Time {0:0.##} s: minimum {1:0.##} °C, maximum {2:0.##} °C",
        ["conjugateGradientConverged"] = "Conjugate gradient converged after {0} iterations",
        ["conjugateGradientConvergeFailed"] = "Conjugate gradient did not converge",
        ["discrepancyDetected"] = "Voxel {0} has neighbour {1}, but voxel {2} does not have neighbour {3}",
        ["voxelNotSymmetric"] = "Voxel {0}: neighbours before {1}, after {2}"
      };

      /// <summary>
      /// A known key gives its text passed through Translator.GetString; an unknown key comes back
      /// unchanged, e.g. GetString("missing") returns "missing".
      /// </summary>
      public string GetString(string key) => texts.TryGetValue(key, out string s) ? Translator.GetString(s) : key;
    }
  }
}
