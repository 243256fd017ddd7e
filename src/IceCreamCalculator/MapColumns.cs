/*
 * Asks, for one pasted import column, which ingredient field it maps to and what factor its
 * numbers get. Apply returns the new pair through out parameters, or the old pair unchanged when
 * the dialog is cancelled.
 */
namespace IceCreamCalculator
{
  // BulkImport: which ingredient value a pasted column holds (index as in BulkImport.GetIngredients; 0 = none) and the factor its numbers are multiplied by
  public class MapColumns : SimpleDialog
  {
    public static readonly string[] Mappings =
    {
      "", LTF.Name, LTF.Category, LTF.Energy, LTF.PAC, LTF.POD, LTF.Water, LTF.TotalSolids, LTF.OtherSolids, LTF.CocoaSolids, LTF.MSNF,
      LTF.TotalFat, LTF.SaturatedFat, LTF.TransFat, LTF.ButterFat, LTF.CacaoFat, LTF.Carbohydrates, LTF.Fiber, LTF.TotalSugars, LTF.Lactose,
      LTF.SugarAlcohol, LTF.Protein, LTF.Salt, LTF.Alcohol, LTF.Stabilizers, LTF.CostKg, LTF.Cholesterol, LTF.Sodium, LTF.VitaminD,
      LTF.Calcium, LTF.Iron, LTF.Potassium, LTF.Emulsifiers
    };

    readonly ComboBox map = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
    readonly TextBox unit;

    MapColumns(int mapping, double factor) : base(LTF.Import)
    {
      map.Items.AddRange(Mappings);
      // The mapping number is used directly as the list index, so it must lie between 0 and
      // Mappings.Length - 1; 0 selects the empty first entry.
      map.SelectedIndex = mapping;
      Row(LTF.Value, map);
      unit = Number("Factor", factor);
    }

    public static bool Apply(int mapping, double factor, out int newMapping, out double newFactor)
    {
      using (var f = new MapColumns(mapping, factor))
      {
        bool ok = f.ShowDialog() == DialogResult.OK;
        newMapping = ok ? f.map.SelectedIndex : mapping;
        newFactor = ok ? Val(f.unit) : factor;
        return ok;
      }
    }
  }
}
