using System.Collections.Generic;
using System.Windows.Forms;
using IceCreamCalculator;

namespace A
{
  // the main window's scroll panel (InitializeComponent: AutoScroll, AutoScrollMinSize); BATCHES are the store's batch numbers (TrackProdForm)
  public class ScrollPanel : Panel
  {
    /// <summary>
    /// This is the same dictionary as DataStore.BatchesById, so changes through either show in
    /// both.
    /// </summary>
    public static Dictionary<int, BatchNr> BATCHES => DataStore.BatchesById;
  }
}
