// Texts and helpers of OnlineDatabaseForm (OnlineDatabaseTexts), ListIngredientsForm (ListIngredientsTexts) and RescaleForm (LibFuncs).
namespace IceCreamCalculator
{
  internal static class OnlineDatabaseTexts
  {
    public const string Empty = "";
    public const string HelpUrl = "https://icecream.example/software/icecream/onlinedatabase.html";
  }

  /// <summary>
  /// GramsFormat shows fixed two decimals, for example 3.456 as "3.46".
  /// </summary>
  internal static class ListIngredientsTexts
  {
    // grams and costs in the lists
    public const string GramsFormat = "F2";
  }

  internal static class LibFuncs
  {
    public static string GetFontName() => SystemFonts.DefaultFont.FontFamily.Name;
  }
}
