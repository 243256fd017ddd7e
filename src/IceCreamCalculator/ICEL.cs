namespace IceCreamCalculator;

// Texts of ImportBatchForm; noneUserImportId is the UserID of a recipe that has none.
internal static class ICEL
{
    public const string noneUserImportId = "";
    public const string recipeName = "Recipe";
    public const string incorrectFlavorCount = "The rows of the imported table do not have the same number of columns.";
    /// <summary>
    /// The ID follows this text, which is why it ends with a space.
    /// </summary>
    public const string RecipeWithId = "The recipe already has the flavor ID ";
    public const string flavorId = "Flavor ID";
    public const string couldNotConvertWeightImport = "Could not read the weight of an imported row.";
}
