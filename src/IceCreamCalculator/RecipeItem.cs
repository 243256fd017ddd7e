/*
 * Holds one ingredient row of a recipe and inserts it into the RecipeItems SQLite table, then
 * appends the same instance to the shared in-memory list YourIceCream.DataLists.recipeitems.
 */
namespace IceCreamCalculator;

public class RecipeItem
{
    /// <summary>
    /// All three IDs start at -1, and Add writes them exactly as held, so callers must assign them
    /// before calling Add.
    /// </summary>
    public int OwnerID = -1;
    public int RecipeID = -1;
    public int IngredientID = -1;

    public bool Infusion;
    public bool AddIn;
    public bool Locked;
    public double Weight;
    /// <summary>
    /// MaxVal and Scale default to 1 and MinVal to 0; these defaults are what gets stored if the
    /// caller sets nothing.
    /// </summary>
    public double MaxVal = 1;
    public double MinVal;
    public double Scale = 1;
    public string Calc = "";
    public string Comment = "";

    internal void Add()
    {
        // Each call opens its own connection from ICEAPI.ConnectionString and binds every field as
        // a named parameter, so text such as Comment or Calc never becomes part of the SQL string.
        var SQL = ICEAPI.ConnectionString();
        var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + SQL);
        try
        {
            con.Open();
            var com = con.CreateCommand();
            com.CommandText = "INSERT INTO RecipeItems(OwnerID,RecipeID,IngredientID,Weight,Calc,Comment,AddIn,Infusion,Locked,Scale,MinVal,MaxVal)" + " VALUES(@OwnerID,@RecipeID,@IngredientID,@Weight,@Calc,@Comment,@AddIn,@Infusion,@Locked,@Scale,@MinVal,@MaxVal)";
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@OwnerID", OwnerID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@RecipeID", RecipeID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@IngredientID", IngredientID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Weight", Weight));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Calc", Calc));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Comment", Comment));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@AddIn", AddIn));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Infusion", Infusion));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Locked", Locked));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Scale", Scale));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@MinVal", MinVal));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@MaxVal", MaxVal));
            com.ExecuteNonQuery();
            // The list append comes after ExecuteNonQuery, so an insert that throws leaves the
            // in-memory list unchanged, while the finally block still closes the connection.
            YourIceCream.DataLists.recipeitems.Add(this);
        }
        finally
        {
            con.Close();
        }   
    }
}
