namespace IceCreamCalculator
{
  public static class AppPaths
  {
  }
}
