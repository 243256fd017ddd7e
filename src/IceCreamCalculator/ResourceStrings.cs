namespace IceCreamCalculator;

// Formats and texts of MouldScaleForm and Optimization/OptimizationControl; ad and DX are baa.bgt's.
internal static class ResourceStrings
{
    /// <summary>
    /// Up to three decimals with trailing zeros dropped: 1.23456 gives "1.235" and 2.5 gives "2.5".
    /// </summary>
    public const string N3 = "0.###";
    public const string ICECalculator = "";
    /// <summary>
    /// With comma2 and br, this builds ranges such as " (3 .. 8)".
    /// </summary>
    public const string space = " (";
    public const string comma2 = " .. ";
    public const string br = ")";
    public const string UrlWikiMass = "https://icecream.example/software/icecream/mouldscale.html";
    public static string ad => baa.bgt.ad();
    public static string DX => baa.bgt.DX();
}
