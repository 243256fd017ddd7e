namespace IceCreamCalculator
{
  // kitchen volumes and counts to grams (ConvertForm, CalcGrampermlForm); the enums follow the order of their combo boxes
  public static class VolumeConverter
  {
    public enum VSubstance { WATER, SUGAR, FLOUR, BUTTER, MILK, CREAM, HONEY, ICING_SUGAR, EGG, COCOA, CUSTOM }

    // EGG counts eggs; CalcGrampermlForm's list leaves it out
    public enum VUnit { CUP, TBSP, FLOZ, PINT, TSP, QUART, GALLON, EGG, ML, DL, L, METRIC_CUP, METRIC_TBSP, METRIC_TSP, IMP_FLOZ, IMP_PINT }

    // grams of one egg without shell
    public static double EggWeight = 50;

    // g/ml of each VSubstance but CUSTOM
    static readonly double[] density = { 1.0, 0.85, 0.53, 0.96, 1.03, 1.0, 1.42, 0.51, 1.03, 0.42 };

    /// <summary>
    /// Millilitres per unit, indexed by VUnit in enum order. EGG's 0 is never used, since eggs are
    /// handled by weight.
    /// </summary>
    static readonly double[] ml = { 236.5882365, 14.78676478, 29.57352956, 473.176473, 4.92892159, 946.352946, 3785.411784, 0,
      1, 100, 1000, 250, 15, 5, 28.4130625, 568.26125 };

    public static double ToMl(VUnit unit, double amount)
    {
      // An egg has a weight rather than a volume: 2 eggs = 100 g / 1.03 ≈ 97.1 ml.
      if (unit == VUnit.EGG) return amount * EggWeight / density[(int)VSubstance.EGG];
      return amount * ml[(int)unit];
    }

    // grams of amount units of the substance; CUSTOM weighs gpml g/ml
    public static double Convert(VSubstance s, VUnit unit, double amount, double gpml)
    {
      // Eggs are counted by weight whatever the substance, so s and gpml play no part.
      if (unit == VUnit.EGG) return amount * EggWeight;
      // density has no entry for CUSTOM, so CUSTOM must take gpml. Example: 2 CUP of SUGAR =
      // 473.18 ml × 0.85 ≈ 402.2 g.
      return ToMl(unit, amount) * (s == VSubstance.CUSTOM ? gpml : density[(int)s]);
    }
  }
}
