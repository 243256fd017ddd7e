/*
 * String constants gathered in one static class: grid column names, display pieces, menu titles,
 * links and a file-dialog filter. Being const, they are compiled into the code that uses them.
 */
namespace IceCreamCalculator;

// Column names and texts of ICCForm.RecipeTable. MinColumn/MaxColumn are the names of Ingredient.AmountMin/AmountMax.
internal static class Constants
{
    public const string EmptyString = "";
    public const string IngredientColumn = "Ingredient";
    public const string WeightColumn = "Weight";
    public const string WeightPrColumn = "WeightP";
    public const string FatColumn = "Baker's %"; // the weight as a percentage of the first ingredient's (IndexIngredientPercentage)
    public const string WaterColumn = "WWater";
    public const string CategoryColumn = "Category";
    public const string HfLinkColumn = "HFLink";
    public const string SortOrderColumn = "SortOrder";
    public const string PacColumn = "PACLink";
    public const string PodColumn = "PODLink";
    public const string CostColumn = "Cost";
    public const string CostPerKgColumn = "CostKg";
    public const string VolumeColumn = "Volume";
    public const string FWaterColumn = "FWater";
    public const string ScaleColumn = "Scale";
    public const string ScaledWeightColumn = "ScaledWeight";
    public const string MinColumn = "AmountMin";
    public const string MaxColumn = "AmountMax";
    /// <summary>
    /// EditableMark and Asterisk differ only by EditableMark's leading space.
    /// </summary>
    public const string EditableMark = " *";
    public const string Asterisk = "*";
    public const string XString = "XX";
    public const string Space = " ";
    public const string Slash = " / ";
    public const string NameSeparator = " #";
    /// <summary>
    /// DbIdSeparator and VB hold the same text, and NameSeparator equals DARSHAN in AddinsTexts.
    /// They are separate constants, so changing one leaves the others as they are.
    /// </summary>
    public const string DbIdSeparator = ": ";
    public const string CommandSp = "\n";
    public const string VB = ": ";
    /// <summary>
    /// CsOpen has no leading space while OpenBracket has one; CsClose and CloseBracket are the same
    /// text.
    /// </summary>
    public const string CsOpen = "(";
    public const string CsClose = ")";
    public const string OpenBracket = " (";
    public const string CloseBracket = ")";
    public const string IngredientToolTip = "Double-click to edit the ingredient";
    /// <summary>
    /// Starts with a line break, so text appended after other text begins on a new line.
    /// </summary>
    public const string MinMaxHint = "\nMin / Max: ";
    public const string MinMaxClose = " %";
    public const string LinkHint = "\nCtrl+click opens the linked recipe";
    public const string SecondTabTitle = "Graph";
    public const string AddBaseRecipeTitle = "Heat transfer";
    // the Tools menu: the titles of the forms it opens
    public const string MachinesTitle = "Machines";
    public const string MapTitle = "Map";
    public const string GPTCreateTitle = "Create a recipe with ChatGPT";
    public const string GPTOnlineTitle = "Gelato recipe from ChatGPT";
    public const string GPTPromptsTitle = "ChatGPT prompts";
    public const string ThankYouForSupport = "Thank you for supporting Ice Cream Calculator! Open the donation page?";
    public const string DonationLink = "https://icecream.example/software/icecream/donate.html";
    public const string HelpUrl = "https://icecream.example/software/icecream/help.html";
    public const string NoRecipes = "No recipes are open.";
    public const string RecipeFileFilter = "ICCRecipeFile|*.ice.json";
    public const string JsonExtension = ".JSON";
    /// <summary>
    /// PrgName ends in a space and BetaVer starts with one, so text joined to either keeps a gap.
    /// </summary>
    public const string PrgName = "Ice Cream Calculator ";
    public const string BetaVer = " BETA";
}
