/*
 * A dialog that turns a package's price and weight, in a chosen unit, into a cost per kg and
 * recomputes it on every edit. Apply shows it and returns the new figure only when it is confirmed
 * with OK.
 */
using System.Globalization;

namespace IceCreamCalculator
{
  // cost per kg from the price of a package and its weight
  public class CostForm : SimpleDialog
  {
    /// <summary>
    /// Kilograms per unit, indexed in the same order as the unit list (g, kg, oz, lb), so
    /// SelectedIndex picks the factor.
    /// </summary>
    static readonly double[] kg = { 0.001, 1, 0.028349523125, 0.45359237 };
    readonly TextBox price, weight;
    readonly ComboBox unit = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
    readonly Label result = new Label { AutoSize = true };

    CostForm(double costPerKg) : base(LTF.CostKg)
    {
      price = Number(LTF.Cost, costPerKg);
      weight = Number(LTF.Weight, 1);
      unit.Items.AddRange(new object[] { "g", "kg", "oz", "lb" });
      unit.SelectedIndex = 1;
      Row("", unit);
      Row(LTF.CostKg, result);
      price.TextChanged += (s, e) => Recalc();
      weight.TextChanged += (s, e) => Recalc();
      unit.SelectedIndexChanged += (s, e) => Recalc();
      Recalc();
    }

    /// <summary>
    /// A weight of zero or less gives 0 instead of dividing. For example, a price of 5 for 500 g
    /// gives 5 / (500 × 0.001) = 10.
    /// </summary>
    double CostPerKg => Val(weight) > 0 ? Val(price) / (Val(weight) * kg[unit.SelectedIndex]) : 0;

    void Recalc() => result.Text = CostPerKg.ToString(ICEAPI.GetCostCountFormat(), CultureInfo.InvariantCulture);

    // the new cost per kg, or the given one when cancelled
    public static double Apply(double costPerKg)
    {
      using (var f = new CostForm(costPerKg))
        return f.ShowDialog() == DialogResult.OK ? f.CostPerKg : costPerKg;
    }
  }
}
