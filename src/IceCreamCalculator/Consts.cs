/*
 * Text pieces and file names for building recipe text, file paths and dialogs. Most are
 * compile-time constants, but cErsr, cErv, SumText and BalanceText are properties, worked out
 * again on every read.
 */
namespace IceCreamCalculator;

// Texts and file names of ICCForm.Buttons; cErsr, SumText, BalanceText and cErv are the same values that the twin Form1 files take from baa.bgt and LTF.
internal static class Consts
{
    public const string Empty = "";
    /// <summary>
    /// A CR LF line break; GramsLineEnd and BlankLine end with the same pair.
    /// </summary>
    public const string nl = "\r\n";
    public const string Minus = " - ";
    public const string Colon = ": ";
    public const string Dot = ".";
    public const string Name = "Name";
    public const string Content = "Content";
    public const string F1 = "F1";
    public const string F2 = "F2";
    public const string Slash = "/";
    public static string cErsr => baa.bgt.pF();
    /// <summary>
    /// These names begin with "/" while TranslationStatisticsFile does not, so each must be joined
    /// to a folder in its own way.
    /// </summary>
    public const string UsedCategoriesFile = "/usedcategories.txt";
    public const string OpenRecipesFile = "/openrecipes.txt";
    public const string TranslationStatisticsFile = "TranslationStatistics.txt";
    public const string TranslationsFolder = "/translations";
    public const string TxtExtension = ".txt";
    public const string OpenBracket = " (";
    public const string CloseBracket = ")";
    public const string VersionPrefix = "v";
    public const string GramsLineEnd = " g\r\n";
    public const string EvaporationLabel = "Evaporation: ";
    public const string PercentSuffix = " %";
    public const string OpenQuote = " \"";
    public const string CloseQuote = "\" ";
    public static string cErv => baa.bgt.v();
    public const string WebsiteUrl = "https://icecream.example/software/icecream/";
    public const string BlankLine = "\r\n\r\n";
    /// <summary>
    /// GramsSeparator and GramsSeparator2 hold the same text.
    /// </summary>
    public const string GramsSeparator = " g ";
    public const string PrintingFailed = "Printing failed";
    public static string SumText => LTF.Sum;
    public static string BalanceText => LTF.Balance;
    public const string RecipeWord = "Recipe";
    public const string RecipeLabel = "Recipe: ";
    public const string EnergyLabel = "Energy: ";
    public const string KcalPer100g = " kcal/100 g";
    public const string RatingLabel = "Rating: ";
    public const string IngredientsLabel = "Ingredients:";
    public const string GramsSeparator2 = " g ";
    public const string EmptyLine = "";
    /// <summary>
    /// The three must stay in step: Lz4DotExtension is a dot followed by Lz4Extension, and the
    /// filter's pattern uses it too.
    /// </summary>
    public const string Lz4FileFilter = "ICC recipe (*.V1.LZ4)|*.V1.LZ4";
    public const string Lz4Extension = "V1.LZ4";
    public const string Lz4DotExtension = ".V1.LZ4";
    public const string DeletingText = "Deleting...";
    public const string Ellipsis = "...";
}

// Column indexes of ICCForm.Buttons's recipe grid (as ICCForm.IngredientGrid reads its twin grid: 1 = weight/formula, 2 = amount).
internal enum RecipeGridColumn
{
    /// <summary>
    /// The values are the grid's column positions, so moving a column means changing them.
    /// </summary>
    Calculation = 1,
    Amount = 2,
}
