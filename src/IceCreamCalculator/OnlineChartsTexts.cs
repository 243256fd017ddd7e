namespace IceCreamCalculator;

// Texts of ChartsOnline; ChartTemp1..4 are the temperature data names of the recipe data (Recipe.GetData).
internal static class OnlineChartsTexts
{
    public const string EmptyString = "";
    public const string WebLinkHelpOnlineCharts = "https://icecream.example/software/icecream/onlinecharts.html";
    /// <summary>
    /// Read on every access, so it always gives the user of the current process.
    /// </summary>
    public static string User => Environment.UserName;
    public static string ChartTemp1 => baa.bgt.JB();
    public static string ChartTemp2 => baa.bgt.JC();
    public static string ChartTemp3 => baa.bgt.Jc();
    public static string ChartTemp4 => baa.bgt.Jb();
}
