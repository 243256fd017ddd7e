/*
 * A dialog filled from an ingredient lets the user split its sugars by kind and its alcohol. On OK
 * the results are written back into that ingredient's POD and PAC.
 */
namespace IceCreamCalculator
{
  // PAC and POD of an ingredient from its sugars and alcohol (% of the ingredient)
  public class CalcPACPOD : SimpleDialog
  {
    readonly TextBox sucrose, glucose, fructose, invert, lactose, galactose, maltose, alcohol;

    CalcPACPOD(Ingredient i) : base(LTF.PAC + " / " + LTF.POD + " - " + i.Name)
    {
      // All sugars other than lactose start as sucrose, floored at zero: total sugars 0.30 and
      // lactose 0.05 show 25 here.
      sucrose = Number("Sucrose", 100 * Math.Max(0, i.TotalSugars.Val - i.Lactose.Val));
      glucose = Number("Glucose (dextrose)", 0);
      fructose = Number("Fructose", 0);
      invert = Number("Invert sugar", 0);
      lactose = Number(LTF.Lactose, 100 * i.Lactose.Val);
      galactose = Number("Galactose", 0);
      maltose = Number("Maltose", 0);
      alcohol = Number(LTF.Alcohol, 100 * i.Alcohol.Val);
    }

    public static bool Apply(Ingredient i)
    {
      using (var f = new CalcPACPOD(i))
      {
        if (f.ShowDialog() != DialogResult.OK) return false;
        double[] v = { Val(f.sucrose), Val(f.lactose), Val(f.glucose), Val(f.fructose), Val(f.invert), Val(f.galactose), Val(f.maltose), Val(f.alcohol) };
        // The fields hold percentages but the calculators take fractions, so 25 becomes 0.25. The
        // order of v matches the parameters, with lactose second.
        for (int k = 0; k < v.Length; k++) v[k] *= 0.01;
        i.POD.Val = ICEAPI.CalcPOD(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
        i.PAC.Val = ICEAPI.CalcPAC(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
        return true;
      }
    }
  }
}
