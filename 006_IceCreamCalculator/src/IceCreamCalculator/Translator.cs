namespace IceCreamCalculator
{
  public static class Translator
  {
  }
}
