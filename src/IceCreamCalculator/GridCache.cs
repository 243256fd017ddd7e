namespace IceCreamCalculator
{
  // a column of the recipe grid in a built-in layout (ICCForm GridPrimary/GridSecondary): shown in the preferred layout or not, width, shown at first
  public class GridCache
  {
    public string Name;
    public ICEAPI.IDS ID;
    public bool Preferred;
    public int Width;
    public bool Visible;
    public int Pos;

    public GridCache(string name, ICEAPI.IDS id, bool preferred, int width, bool visible)
    {
      Name = name;
      ID = id;
      Preferred = preferred;
      Width = width;
      Visible = visible;
      // Initial position is the numeric value of the ID, so columns start in IDS order.
      Pos = (int)id;
    }
  }
}
