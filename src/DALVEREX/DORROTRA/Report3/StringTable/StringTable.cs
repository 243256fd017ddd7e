namespace DALVEREX.DORROTRA.Report3.StringTable;

// LabelInfo.A(): one label definition as a line of fields.
internal static class Strings
{
    public static string FieldSeparator() => ";";
    /// <summary>
    /// At most three decimals, trailing zeros dropped: 2.50 prints as "2.5".
    /// </summary>
    public static string NumberFormat() => "0.###";
}
