// Texts and helpers of OnlineDatabaseForm (BS), ListIngredientsForm (Lx) and RescaleForm (LibFuncs).
namespace IceCreamCalculator
{
  internal static class BS
  {
    public const string AD = "";
    public const string r = "https://icecream.example/software/icecream/onlinedatabase.html";
  }

  internal static class Lx
  {
    // grams and costs in the lists
    public const string Gs = "F2";
  }

  internal static class LibFuncs
  {
    public static string GetFontName() => SystemFonts.DefaultFont.FontFamily.Name;
  }
}
