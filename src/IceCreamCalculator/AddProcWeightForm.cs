namespace IceCreamCalculator
{
  // the weight just added of an ingredient in the production process (a portion's share offered); 0 when cancelled
  public static class AddProcWeightForm
  {
    public static double Apply(ProcRow row)
    {
      // Default is the row weight capped by what remains, e.g. 250 with 180 left offers 180.
      double w = System.Math.Min(row.CWeight, row.Remains);
      return InputStringForm.GetDouble(row.i.Name + ": " + LTF.Weight + " (g)", ref w) ? w : 0;
    }
  }
}
