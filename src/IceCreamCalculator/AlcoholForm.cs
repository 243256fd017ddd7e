using System.Globalization;

namespace IceCreamCalculator
{
  // a spirit or liqueur from its label: alcohol by volume and sugar per 100 ml give alcohol and sugar by weight, PAC and POD
  public class AlcoholForm : SimpleDialog
  {
    readonly TextBox abv, sugar;
    readonly Label result = new Label { AutoSize = true };
    double pac, pod, alcohol;

    AlcoholForm() : base(LTF.Alcohol)
    {
      abv = Number("Alcohol (% vol)", 40);
      sugar = Number(LTF.Sugar + " (g/100 ml)", 0);
      Row("", result);
      abv.TextChanged += (s, e) => Calc();
      sugar.TextChanged += (s, e) => Calc();
      Calc();
    }

    // 100 ml: ethanol 0.789 g/ml, sugar 1.59 g/ml, the rest water
    void Calc()
    {
      double ethanol = Val(abv) * 0.789, s = Val(sugar);
      // Water fills what remains of the 100 ml after the ethanol and sugar (1.59 g/ml) volumes,
      // floored at zero. For example, 40 % vol with no sugar gives 31.56 g ethanol and 59.88 g
      // water, which is 34.5 % alcohol by weight.
      double water = Math.Max(0, 100 - Val(abv) - s / 1.59) * 0.998;
      double total = ethanol + s + water;
      // When the total is zero, every ratio is reported as zero.
      alcohol = total > 0 ? ethanol / total : 0;
      double sugarW = total > 0 ? s / total : 0;
      pod = ICEAPI.CalcPOD(sugarW, 0, 0, 0, 0, 0, 0, alcohol);
      pac = ICEAPI.CalcPAC(sugarW, 0, 0, 0, 0, 0, 0, alcohol);
      result.Text = LTF.Alcohol + ": " + (100 * alcohol).ToString("F2", CultureInfo.InvariantCulture) + " %   " + LTF.PAC + ": " +
        (100 * pac).ToString("F1", CultureInfo.InvariantCulture) + "   " + LTF.POD + ": " + (100 * pod).ToString("F1", CultureInfo.InvariantCulture);
    }

    // sugar: a sugar content was given (as sucrose, so the sugars equal the POD)
    public static bool Apply(out double pac, out double pod, out double alcohol, out bool sugar)
    {
      using (var f = new AlcoholForm())
      {
        bool ok = f.ShowDialog() == DialogResult.OK;
        // The fields are copied even on Cancel, so callers must check the returned flag.
        pac = f.pac;
        pod = f.pod;
        alcohol = f.alcohol;
        sugar = Val(f.sugar) > 0;
        return ok;
      }
    }
  }
}
