namespace IceCreamCalculator
{
  public static class AppPaths
  {
    // the program's folder under the user's application data (or a subfolder of it), created when missing
    public static string GetAppDataDir(string subFolder = null)
    {
      string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IceCreamCalculator");
      // A null or empty subFolder yields the program folder itself.
      if (!string.IsNullOrEmpty(subFolder))
        dir = Path.Combine(dir, subFolder);
      // CreateDirectory also makes missing parent folders and leaves existing ones as they are.
      Directory.CreateDirectory(dir);
      return dir;
    }
  }
}
