namespace IceCreamCalculator
{
  public static partial class ICEAPI
  {
  }
}
