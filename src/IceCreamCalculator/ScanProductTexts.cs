/*
 * Constant texts only: a help page, captions and a message, and the designer names the two forms
 * use as resource keys.
 */
namespace IceCreamCalculator;

// Texts and designer names of ScanProductForm and SelectContainerForm.
internal static class ScanProductTexts
{
    public const string WikiStocktaking = "https://icecream.example/software/icecream/stocktaking.html";
    public const string UnknownProduct = "Unknown product";
    public const string Cancel = "Cancel";
    public const string UPCTextBox = "UPCTextBox";
    /// <summary>
    /// The designer's resource key for the form itself.
    /// </summary>
    public const string ScanProductTitle = "$this";
    public const string ScanProductForm = "ScanProductForm";
    public const string SelectContainerForm = "SelectContainerForm";
    public const string SelectContainer = "Select container";
}
