// SQL texts and column names of the table layouts (TableLayout.cs) and tags (Tag.cs).
namespace IceCreamCalculator
{
  /// <summary>
  /// Holds SQL statements with @ placeholders and plain table and column names; the placeholder
  /// methods return exactly the names used in these statements, so both sides change together.
  /// </summary>
  public static class LayoutAndTagSql
  {
    public const string FORMAT = "";
    public static string SQL_TABLE_F_INSERT() => "INSERT INTO TableLayouts(Name, TableName, Expand) VALUES(@Name, @TableName, @Expand)";
    public static string SQL_TABLE_F_SAVE() => "UPDATE TableLayouts SET Name=@Name, Expand=@Expand, TableName=@TableName WHERE ID=@ID";
    public static string SQL_TABLE_F_DELETE() => "DELETE FROM TableLayouts WHERE ID=@ID";
    /// <summary>
    /// Removes the settings rows of one layout by TableID; the layout row itself goes with
    /// SQL_TABLE_F_DELETE.
    /// </summary>
    public static string SQL_TABLE_I_DELETE() => "DELETE FROM TableSettings WHERE TableID=@TableID";
    public static string SQL_TABLE_ID() => "@ID";
    public static string SQL_TABLE_NAME() => "@Name";
    public static string SQL_TABLE_EXPAND() => "@Expand";
    public static string SQL_TABLE_FORMAT() => "@TableName";
    public static string SQL_TABLE_ITM_TABLEID() => "@TableID";
    public static string SQL_TAG_F_INSERT() => "INSERT INTO Tags(Name) VALUES(@Name)";
    public static string SQL_TAG_F_DELETE() => "DELETE FROM Tags WHERE ID=@ID";
    public static string SQL_TAG_I_DELETE() => "DELETE FROM TagItems WHERE TagID=@ID";
    public static string SQL_TAG_ID() => "@ID";
    public static string SQL_TAG_NAME() => "@Name";
    /// <summary>
    /// From here on the methods return table and column names, not statements; several names hold
    /// spaces or a % sign.
    /// </summary>
    public static string TABLE_RECIPES() => "Recipes";
    public static string TABLE_INGREDIENTS() => "Ingredients";
    public static string SQL_REC_NAME() => "Name";
    public static string SQL_REC_FLAVOR() => "Flavor";
    public static string SQL_REC_GETMIXINVENTORY() => "Extras";
    public static string SQL_REC_INVENTORYITEM() => "Inv Item";
    public static string SQL_REC_COOKTURNOFF() => "Cook turnoff temp";
    public static string SQL_REC_COST() => "Recipe cost";
    public static string SQL_ING_NAME() => "Name";
    public static string SQL_ING_CATEGORY() => "Category";
    public static string SQL_ING_PRICEUNIT() => "Price unit";
    public static string SQL_ING_UNITSIZE() => "Unit size";
    public static string SQL_ING_COST() => "Cost";
    public static string SQL_ING_USEBY() => "Use by";
    public static string SQL_ING_IACT() => "Inactive";
    public static string SQL_ING_FAT() => "Fat";
    public static string SQL_ING_MSNF() => "MSNF";
    public static string SQL_ING_OTHERSOLIDS() => "Other solids";
    public static string SQL_ING_TOTALSOLIDS() => "Total solids";
    public static string SQL_ING_WATER() => "Water";
    public static string SQL_ING_SUGARS() => "Sugars";
    public static string SQL_ING_TOTALSOLIDS_() => "Total solids %";
    public static string SQL_ING_PRICE() => "Price";
  }
}
