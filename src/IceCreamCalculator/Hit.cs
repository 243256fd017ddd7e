namespace IceCreamCalculator;

// Where a searched text ends inside a run of Word texts: text index and character index (OpenXmlHelper).
internal class Hit
{
    /// <summary>
    /// Both fields stay zero until the search assigns them.
    /// </summary>
    public int Index1;
    public int Index2;
}
