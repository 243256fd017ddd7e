using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using IceCreamCalculator;

namespace a
{
  // the panel layouts (PanelLayouts) by ID, the way A.DataStore keeps the charts
  internal static class PanelLayoutStore
  {
    public static Dictionary<int, PanelLayout> LayoutsById = new Dictionary<int, PanelLayout>();

    /// <summary>
    /// This is the same dictionary under a second name, not a copy.
    /// </summary>
    public static Dictionary<int, PanelLayout> Layouts => LayoutsById;

    // after a layout changed or was deleted: the recipes whose layout is no longer in the database fall back to the standard one (-1)
    public static void UpdateCachedRecipePanel(int chartId, int panelLayoutId)
    {
      // Negative IDs mean the standard layout, so there is no row to look for.
      if (panelLayoutId < 0) return;
      using (SQLiteConnection con = new SQLiteConnection(baa.bgt.HM() + ICEAPI.ConnectionString()))
      {
        con.Open();
        SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM PanelLayouts WHERE ID=@ID", con);
        cmd.Parameters.AddWithValue(baa.bgt.ha(), panelLayoutId);
        // While the row exists, recipes keep their layout.
        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) return;
      }
      foreach (Recipe r in global::A.DataStore.RecipesById.Values.Where(r => r.PanelLayoutID == panelLayoutId)) r.PanelLayoutID = -1;
    }
  }
}
