namespace IceCreamCalculator;

/// <summary>
/// Short alias, so callers write Res.Str(key).
/// </summary>
internal static class Res
{
    // MyTabButton's texts in the user's language.
    public static string Str(string s) => Translator.GetString(s);
}
