/*
 * Stores older recipes as packed rows of the Recipes2 table and reads them back through
 * ICEAPI.Unpack. Load and LoadRevisions read every row and filter in memory. The revision helpers
 * change only the Revision or RevisionSQLITEID fields before writing each recipe through Update.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace IceCreamCalculator
{
  // the older recipes (Recipe2) in the database table Recipes2 (ICEAPI): a revision names its main recipe by RevisionSQLITEID
  public static class RecipeDBTable
  {
    public static void Initialize() => ICEAPI.OpenLegacy(ICEAPI.Recipes2Table).Dispose();

    /// <summary>
    /// The ID from SaveIceCreamRecipe is stored on the recipe and also returned.
    /// </summary>
    public static int Insert(Recipe2 r) => r.SQLITEID = ICEAPI.SaveIceCreamRecipe(r);

    public static bool Update(Recipe2 r, bool updateDate)
    {
      if (updateDate) r.ChangedDate = System.DateTime.Now;
      // The result is that of ICEAPI.RecipeExists(r, true).
      return ICEAPI.RecipeExists(r, true);
    }

    public static void Delete(Recipe2 r)
    {
      using (SQLiteConnection con = ICEAPI.OpenLegacy(ICEAPI.Recipes2Table))
      using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM Recipes2 WHERE ID=@ID", con))
      {
        cmd.Parameters.AddWithValue("@ID", r.SQLITEID);
        cmd.ExecuteNonQuery();
      }
    }

    public static Recipe2 Load(int id) => All().FirstOrDefault(r => r.SQLITEID == id);

    public static List<Recipe2> LoadRevisions(int revisionSQLITEID) => All().Where(r => r.RevisionSQLITEID == revisionSQLITEID).ToList();

    public static void ReplaceRevisionSQLITEID(int oldID, int newID)
    {
      foreach (Recipe2 r in LoadRevisions(oldID))
      {
        r.RevisionSQLITEID = newID;
        Update(r, false);
      }
    }

    // the main recipe of a revision set carries its highest revision number (as NewRevision and RenumberRevisions keep it)
    public static void ChangeMainRevision(int oldID, int newID)
    {
      List<Recipe2> set = LoadRevisions(newID);
      // The main recipe is in the set only if its RevisionSQLITEID is its own ID. E.g. main at
      // revision 1 with revisions 2 and 3: main takes 3 and the former revision 3 takes 1.
      Recipe2 main = set.FirstOrDefault(r => r.SQLITEID == newID), last = set.OrderBy(r => r.Revision).LastOrDefault();
      // Nothing changes when the main recipe is not found or already holds the highest revision.
      if (main == null || last == main) return;
      int rev = main.Revision;
      main.Revision = last.Revision;
      last.Revision = rev;
      Update(main, false);
      Update(last, false);
    }

    internal static List<Recipe2> All()
    {
      List<Recipe2> list = new List<Recipe2>();
      using (SQLiteConnection con = ICEAPI.OpenLegacy(ICEAPI.Recipes2Table))
      using (SQLiteCommand cmd = new SQLiteCommand("SELECT ID, Data FROM Recipes2 ORDER BY ID", con))
      using (SQLiteDataReader d = cmd.ExecuteReader())
        while (d.Read())
        {
          Recipe2 r = ICEAPI.Unpack((byte[])d[1]);
          // The row's ID column overrides whatever SQLITEID the packed data held.
          r.SQLITEID = d.GetInt32(0);
          list.Add(r);
        }
      return list;
    }
  }
}
