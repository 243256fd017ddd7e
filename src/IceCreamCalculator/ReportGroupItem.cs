/*
 * Represents one row of the ReportGroupItems table: a recipe ID and a quantity filed under a group
 * name (FilterName). Instances mirror rows in both SQLite and the shared list
 * YourIceCream.DataLists.reportGroupItems. Add, Delete and DeleteGroupSQL change that list only
 * after their SQL statement returns, while Update touches only the database. An ID of -1 marks an
 * item that has not been inserted yet, and Save uses it to choose between insert and update.
 */
namespace IceCreamCalculator;


public class ReportGroupItem
{
    /// <summary>
    /// -1 means not yet inserted; Add replaces it with the new row ID.
    /// </summary>
    public int ID = -1;
    public string FilterName = "";
    public int RecipeID = -1;
    public double Qty = 0;
    /// <summary>
    /// Kept in memory only; the persisting methods write RecipeID, never this object.
    /// </summary>
    public Recipe r;
    public ReportGroupItem()
    {
    }
    public ReportGroupItem(string name, int rid, double qty, Recipe r)
    {
        FilterName = name; RecipeID = rid; Qty = qty; this.r = r;
    }
    internal void Save()
    {
        // Example: a fresh item with ID -1 is inserted by Add, which sets ID to the new row
        // number, so a second Save on the same item runs Update instead.
        if (ID < 0) Add(); else Update();
    }
    internal bool Update()
    {
        // Returns false without opening a connection for an unsaved item and true after the
        // UPDATE; SQL exceptions propagate to the caller.
        if (ID < 0) return false;
        var SQL = ICEAPI.ConnectionString();
        var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + SQL);
        try
        {
            con.Open();
            var com = con.CreateCommand();
            com.CommandText = "UPDATE ReportGroupItems set RecipeID=@RecipeID,Qty=@Qty,FilterName=@FilterName where ID=@ID";
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ID", ID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@RecipeID", RecipeID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Qty", Qty));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@FilterName", FilterName));
            com.ExecuteNonQuery();
            return true;
        }
        finally
        {
            con.Close();
        }
    }
    internal void Add()
    {
        var SQL = ICEAPI.ConnectionString();
        var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + SQL);
        try
        {
            con.Open();
            var com = con.CreateCommand();
            com.CommandText = "INSERT INTO ReportGroupItems (RecipeID, Qty, FilterName) VALUES(@RecipeID,@Qty,@FilterName)";
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@RecipeID", RecipeID));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@Qty", Qty));
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@FilterName", FilterName));
            com.ExecuteNonQuery();
            // The ID is read on the same open connection that ran the INSERT, then cast from long
            // to int.
            ID = (int)con.LastInsertRowId;
            YourIceCream.DataLists.reportGroupItems.Add(this);
        }
        finally
        {
            con.Close();
        }
    }
    internal void Delete()
    {
        var SQL = ICEAPI.ConnectionString();
        var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + SQL);
        try
        {
            con.Open();
            var com = con.CreateCommand();
            com.CommandText = "DELETE FROM ReportGroupItems where ID=@ID";
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@ID", ID));
            com.ExecuteNonQuery();
            // List.Remove uses default reference equality here, so it removes only this exact
            // instance; another object with the same ID stays in the list.
            YourIceCream.DataLists.reportGroupItems.Remove(this);
        }
        finally
        {
            con.Close();
        }
    }
    
    /// <summary>
    /// Deletes every row and every in-memory item whose FilterName matches, removing a whole group
    /// in one call.
    /// </summary>
    public static void DeleteGroupSQL(string filtername)
    {
        var SQL = ICEAPI.ConnectionString();
        var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + SQL);
        try
        {
            con.Open();
            var com = con.CreateCommand();
            com.CommandText = "DELETE FROM ReportGroupItems where FilterName=@FilterName";
            com.Parameters.Add(new System.Data.SQLite.SQLiteParameter("@FilterName", filtername));
            com.ExecuteNonQuery();
            
            // Also remove from in-memory collection
            var itemsToRemove = YourIceCream.DataLists.reportGroupItems.ToList().Where(c => c.FilterName == filtername).ToList();
            YourIceCream.DataLists.reportGroupItems.RemoveAll(itemsToRemove.Contains);
        }
        finally
        {
            con.Close();
        }
    }
}
