namespace IceCreamCalculator;

// Texts of InventoryForm (the export headers are LTF's, as its CSV export writes them) and ProductionProcessForm.
internal static class Lang
{
    public static string Empty() => "";
    /// <summary>
    /// Up to two decimals, with trailing zeros dropped: 2.50 gives "2.5", 3 gives "3", 1.234 gives
    /// "1.23".
    /// </summary>
    public static string Fmt() => "0.##";
    public static string Space() => " ";
    public static string Arrow() => " -> ";
    public static string Semi() => ";";
    public static string Comma() => ",";
    public static string Apos() => "'";
    public static string XLSX() => ".xlsx";
    public static string SheetInventory() => "Inventory";

    // Russian text when the program runs in Russian, else the English one.
    public static string _(string ru, string en) =>
        ICCForm.Language.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? ru : en;

    /// <summary>
    /// These forward to LTF, so the form headers stay identical to the export headers.
    /// </summary>
    public static string ProductName => LTF.ProductName;
    public static string Quantity => LTF.Quantity;
    public static string Value => LTF.Value;
    public static string Note => LTF.Note;
    public static string Vendor => LTF.Vendor;
    public static string Location => LTF.Location;
    public static string Tags => LTF.Tags;
    public static string UPC => LTF.UPC;
    public static string UID => LTF.UID;
    public static string MinimumLevel => LTF.MinimumLevel;
    public static string Ingredient => LTF.Ingredient;
    public static string Created => LTF.Created;
    public static string Changed => LTF.Changed;
}
