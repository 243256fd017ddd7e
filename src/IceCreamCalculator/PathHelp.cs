namespace IceCreamCalculator
{
  // Folders the note window opens (its Themes button shows the note themes folder in the data folder).
  public static class PathHelp
  {
    public static string GetThemePath()
    {
      string dir = Path.Combine(ICEAPI.DataFolder, "Themes");
      // CreateDirectory does nothing when the folder already exists, so callers always get a
      // folder that is there.
      Directory.CreateDirectory(dir);
      return dir;
    }
  }
}
