// Connection prefix and parameter names of TableItem, SubIngredientItem and StockTaking.
namespace IceCreamCalculator
{
  /// <summary>
  /// Each DB_COL_ value is a named placeholder that a command parameter binds to;
  /// DB_CONST_PRE_CONNECTION is the connection-string keyword put in front of the database path.
  /// </summary>
  public static class SaleConsts
  {
    public const string DB_CONST_PRE_CONNECTION = "Data Source=";
    public const string DB_COL_ID = "@ID";
    public const string DB_COL_NAME = "@Name";
    public const string DB_COL_TYPE = "@Type";
    public const string DB_COL_CREATED = "@Created";
    public const string DB_COL_CHANGED = "@Changed";
    public const string DB_COL_PRODUCTID = "@ProductID";
    public const string DB_COL_AMOUNT = "@Amount";
    public const string DB_COL_TABLEID = "@TableID";
    public const string DB_COL_COLUMN = "@Column";
    public const string DB_COL_WIDTH = "@Width";
    public const string DB_COL_POS = "@Pos";
    public const string DB_COL_VISIBLE = "@Visible";
    public const string DB_COL_PARENTID = "@ParentProductID";
    public const string DB_COL_DIRECTION = "@Direction";
    public const string DB_COL_HIGHLIGHT = "@Highlight";
    public const string DB_COL_SCALE_VALUE = "@Amount";
  }
}
