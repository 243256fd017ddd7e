/*
 * Stores a production list of recipes as XML in the SQLite table RCPX and keeps every list it
 * loads or saves in a static dictionary keyed by row ID. Load rebuilds that dictionary from all
 * rows, and Save serializes one instance. Save inserts the instance when it has no row yet and
 * updates its row otherwise, then puts it in the dictionary. The lists recipes, weights and scale
 * are parallel by index; RCPXForm.Save refills all three together, row by row.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Xml.Serialization;

namespace IceCreamCalculator
{
  // an RCPX production list (RCPXForm): recipes with their weight and scale, made in moulds of cavities;
  // kept as its XML in the table RCPX, read into Lists by Load (Globals.FindConstraint finds them by SQLITEID)
  public class RCPX
  {
    /// <summary>
    /// -1 means the list has no table row yet, and Save uses any negative value to choose INSERT
    /// over UPDATE. It is left out of the XML because the row ID is kept in the table's ID column.
    /// </summary>
    [XmlIgnore] public int SQLITEID = -1;
    public string Name = "";
    public string UserId = "";
    public string Notes = "";
    public double Moulds = 1;
    public double CavitiesPerMould = 1;
    public Tags Tag = new Tags();
    public List<Recipe2> recipes = new List<Recipe2>();
    public List<double> weights = new List<double>();
    public List<double> scale = new List<double>();
    /// <summary>
    /// Left out of the XML, so after Load it is empty until RCPXForm.Save fills it again with one
    /// entry per recipe.
    /// </summary>
    [XmlIgnore] public List<RecipeInfo2> info = new List<RecipeInfo2>();

    public static Dictionary<int, RCPX> Lists = new Dictionary<int, RCPX>();
    static readonly XmlSerializer xml = new XmlSerializer(typeof(RCPX));

    static SQLiteConnection Open()
    {
      SQLiteConnection con = new SQLiteConnection(ICEAPI.SqliteConnectionPrefix + ICEAPI.ConnectionString());
      con.Open();
      return con;
    }

    public static void Load()
    {
      // Cleared first so that lists whose rows are gone from the table do not stay in the
      // dictionary.
      Lists.Clear();
      using (SQLiteConnection con = Open())
      using (SQLiteDataReader d = new SQLiteCommand("SELECT ID, Data FROM RCPX", con).ExecuteReader())
        while (d.Read())
        {
          RCPX x = (RCPX)xml.Deserialize(new StringReader(d.GetString(1)));
          // The ID is not in the XML, so it is set from the ID column after deserializing.
          x.SQLITEID = d.GetInt32(0);
          Lists[x.SQLITEID] = x;
        }
    }

    public void Save()
    {
      StringWriter w = new StringWriter();
      xml.Serialize(w, this);
      using (SQLiteConnection con = Open())
      {
        SQLiteCommand cmd = new SQLiteCommand(SQLITEID < 0 ? "INSERT INTO RCPX(Name, Data) VALUES(@Name, @Data)" : "UPDATE RCPX SET Name=@Name, Data=@Data WHERE ID=@ID", con);
        cmd.Parameters.AddWithValue("@ID", SQLITEID);
        cmd.Parameters.AddWithValue("@Name", Name);
        cmd.Parameters.AddWithValue("@Data", w.ToString());
        cmd.ExecuteNonQuery();
        // LastInsertRowId is read on the same connection, before it closes, so the new ID belongs
        // to this insert and later saves update this row.
        if (SQLITEID < 0) SQLITEID = (int)con.LastInsertRowId;
      }
      // Overwrites any cached entry with the same ID, so the dictionary holds this instance after
      // both insert and update.
      Lists[SQLITEID] = this;
    }
  }
}
