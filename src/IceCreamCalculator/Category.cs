/*
 * Categories are added through a name prompt that refuses blank names and names already cached in
 * any case. A new category is inserted into the Categories table, and the cache is keyed by its
 * new row ID.
 */
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // an ingredient category (store A.DataStore.CategoriesById)
  public class Category
  {
    public int ID = -1;
    public string Name = "";

    public override string ToString()
    {
      return Name;
    }

    public static Category Add()
    {
      string name = "";
      // Cancelling or an all-blank name returns null before any database work.
      if (!InputStringForm.Apply(LTF.Category, ref name, false) || name.Trim() == "") return null;
      if (A.DataStore.CategoriesById.Values.Any(c => c.Name.ToUpperInvariant() == name.Trim().ToUpperInvariant()))
      {
        MessageBox.Show(LTF.CategoryAlreadyExists);
        return null;
      }
      return Insert(name.Trim());
    }
    internal static Category Insert(string name)
    {
      Category c = new Category { Name = name };
      var con = new SQLiteConnection("Data Source=" + ICEAPI.ConnectionString());
      try
      {
        con.Open();
        var com = con.CreateCommand();
        com.CommandText = "INSERT INTO Categories(Name) VALUES(@Name)";
        com.Parameters.Add(new SQLiteParameter("@Name", name));
        com.ExecuteNonQuery();
        // The ID is the connection's last inserted row, so it is read on the same open connection
        // right after the insert.
        c.ID = (int)con.LastInsertRowId;
        A.DataStore.CategoriesById[c.ID] = c;
      }
      finally
      {
        con.Close();
      }
      return c;
    }
  }
}
