using System.Collections.Generic;
using System.Linq;
using IceCreamCalculator;

namespace a
{
  // the panel layouts (PanelLayouts) by ID, the way A.y keeps the charts
  internal static class ODD
  {
    public static Dictionary<int, PanelLayout> pY = new Dictionary<int, PanelLayout>();

    public static Dictionary<int, PanelLayout> pE => pY;

    // after a layout changed or was deleted: the recipes whose layout is gone fall back to the standard one (-1)
    public static void UpdateCachedRecipePanel(int chartId, int panelLayoutId)
    {
      global::A.y.a(chartId, -1);
      if (panelLayoutId < 0 || pY.ContainsKey(panelLayoutId)) return;
      foreach (Recipe r in global::A.y.erh.Values.Where(r => r.PanelLayoutID == panelLayoutId)) r.PanelLayoutID = -1;
    }
  }
}
