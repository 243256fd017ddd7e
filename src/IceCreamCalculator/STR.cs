/*
 * Holds string constants only: two number formats, a font name, help page addresses, two clipboard
 * messages, and the designer names that StabilizerRatioForm and StandardRecipesForm use as
 * resource keys for themselves and their controls.
 */
namespace IceCreamCalculator;

// Texts, formats and designer names of StabilizerRatioForm and StandardRecipesForm.
internal static class STR
{
    public const string empty = "";
    public const string colon = ":";
    /// <summary>
    /// Always two decimals: 1.5 shows as "1.50" and 2.346 as "2.35".
    /// </summary>
    public const string formatter2 = "0.00";
    /// <summary>
    /// Up to three decimals with trailing zeros dropped: 1.23456 shows as "1.235" and 2.5 as "2.5".
    /// </summary>
    public const string pc = "0.###";
    public const string fontName = "Microsoft Sans Serif";
    public const string Emulsifier = "Emulsifier";
    public const string stabilizers = "https://icecream.example/software/icecream/stabilizers.html";
    public const string standardRecipes = "https://icecream.example/software/icecream/standardrecipes.html";
    public const string needToCopyIngredients = "Copy the ingredients of a recipe to the clipboard first.";
    public const string needToCopyIngredients2 = "The clipboard does not hold the ingredients of a recipe.";
    /// <summary>
    /// The resource key the Windows Forms designer gives the form itself, as against the control
    /// names that follow.
    /// </summary>
    public const string dollarThis = "$this";
    public const string StabilizerRatioForm = "StabilizerRatioForm";
    public const string StandardRecipesForm = "StandardRecipesForm";
    public const string btOk = "btOk";
    public const string btCancel = "btCancel";
    public const string btCopy = "btCopy";
    public const string btPaste = "btPaste";
    public const string btRemove = "btRemove";
    public const string panel1 = "panel1";
    public const string listBox = "listBox";
    public const string lblRatios = "lblRatios";
    public const string label1 = "label1";
    public const string label2 = "label2";
    public const string label3 = "label3";
    public const string label4 = "label4";
    public const string textWater = "textWater";
    public const string textFull = "textFull";
    public const string dgvStabilizers = "dgvStabilizers";
    public const string colName = "colName";
    public const string colWeight = "colWeight";
    public const string colStabilizer = "colStabilizer";
    public const string colRatio = "colRatio";
}
