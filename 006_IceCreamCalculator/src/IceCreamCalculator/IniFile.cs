namespace IceCreamCalculator
{
  public class IniFile : IDisposable
  {
    public IniFile(string file) { }
    public void Dispose() { }
  }
}
