namespace IceCreamCalculator;

// Chart file names of ICCForm.ResultsPanel (DataFolder + separator + name + ".chart", as LTF.CSVFileMask() finds them) and texts of ICCForm.ResultsPanel, RegisterRecipe.
internal static class ResultsPanelTexts
{
    public static string DataFolder() => baa.bgt.Ng();
    /// <summary>
    /// Only the extension, without a wildcard; it is appended after the name, as in DataFolder +
    /// separator + name + ".chart".
    /// </summary>
    public static string CSVFileMask() => ".chart";
    public static string Water => LTF.Water;
    public const string BetrugsGemeinschaftOnline = "https://icecream.example/software/icecream/registerrecipe.html";
}
