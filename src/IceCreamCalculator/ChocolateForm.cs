/*
 * Label values from the dialog and the chocolate ingredient list go to ChocolateOptimze. The list
 * comes from a tab-separated file, or from the built-in Defaults when the file is missing.
 * Calculate sets each ingredient's Val share, and ToIngredient folds those shares into one new
 * Ingredient. SaveChocolateIngredients writes the same file, so loading and saving must keep the
 * same 17-field order. The Ingredients button opens the list editor while the dialog is open, and
 * the file is read only after OK, so edits made there are used.
 */
using System.Globalization;

namespace IceCreamCalculator
{
  // a chocolate from its label (g per 100 g, cocoa %): ChocolateOptimze finds the blend of the chocolate ingredients
  // (ChocolateIngredients.txt in the data folder, edited in ChocolateIngredientForm) that matches it
  public class ChocolateForm : SimpleDialog
  {
    static string FileName => Path.Combine(ICEAPI.DataFolder, "ChocolateIngredients.txt");

    readonly TextBox name = new TextBox { Width = 200, Text = LTF.Chocolate };
    readonly TextBox kcal, fat, carbs, sugar, protein, cocoa, cocoaFat, milkFat, emulsifiers, additives;

    ChocolateForm() : base(LTF.ChocolateAdvanced)
    {
      Row(LTF.Name, name);
      kcal = Number(LTF.Energy + " (kcal)", 540);
      fat = Number(LTF.TotalFat, 33);
      carbs = Number(LTF.Carbohydrates, 55);
      sugar = Number(LTF.TotalSugars, 48);
      protein = Number(LTF.Protein, 7);
      cocoa = Number("Cocoa (%)", 50);
      cocoaFat = Number(LTF.CacaoFat, 30);
      milkFat = Number(LTF.ButterFat, 0);
      emulsifiers = Number(LTF.Emulsifiers + " max (%)", 1);
      additives = Number("Additives max (%)", 1);
      var edit = new Button { Text = LTF.Ingredients + "...", AutoSize = true };
      edit.Click += (s, e) => ChocolateIngredientForm.Apply();
      buttons.Controls.Add(edit);
    }

    public static Ingredient Apply()
    {
      using (var f = new ChocolateForm())
      {
        if (f.ShowDialog() != DialogResult.OK) return null;
        // The optimisation runs inside this call, before the method returns; only the wait cursor
        // shows it is busy.
        Cursor.Current = Cursors.WaitCursor;
        List<ChocolateIngredient> ings = LoadChocolateIngredients();
        new ChocolateOptimze(ings, Val(f.kcal), Val(f.fat), Val(f.carbs), Val(f.sugar), Val(f.protein), Val(f.cocoa), Val(f.cocoaFat),
          Val(f.milkFat), Val(f.emulsifiers), Val(f.additives)).Calculate();
        Cursor.Current = Cursors.Default;
        // The kcal entered is passed on; ToIngredient computes the energy only when it is 0 or
        // less.
        return ToIngredient(f.name.Text.Trim(), Val(f.kcal), ings);
      }
    }

    // the blend (Val = % of each ingredient) as an ingredient: values as fractions, its ingredients as sub-ingredients
    public static Ingredient ToIngredient(string name, double kcal, List<ChocolateIngredient> blend)
    {
      var i = new Ingredient { Name = name, NameUntranslated = name };
      double lactose = 0;
      foreach (var c in blend)
      {
        // Val is a percentage and the nutrient values are g per 100 g, so their product times
        // 0.0001 is a fraction: 50 % of an ingredient with 54 g fat adds 0.027 fat.
        double w = c.Val * 0.0001;
        i.TotalFat.Val += c.Fat * w;
        i.Carbohydrates.Val += c.Carbs * w;
        i.TotalSugars.Val += c.Sugar * w;
        i.Protein.Val += c.Protein * w;
        if (c.Cocoa)
        {
          i.CacaoFat.Val += c.Fat * w;
          // Cocoa and dairy ingredients split their share into fat and the non-fat rest: 20 %
          // cocoa mass with 54 g fat gives 0.108 cocoa fat and 0.092 cocoa solids.
          i.CocoaSolids.Val += c.Val * 0.01 - c.Fat * w;
        }
        if (c.Dairy)
        {
          i.MilkFat.Val += c.Fat * w;
          i.MSNF.Val += c.Val * 0.01 - c.Fat * w;
          // Sugar from dairy ingredients counts as lactose; every other sugar becomes added sugar
          // below.
          lactose += c.Sugar * w;
        }
        if (c.Emulsifier) i.Emulsifiers.Val += c.Val * 0.01;
        if (c.Val > 0) i.SubIngredients.Add(new SubIngredientItem(c.Name, c.Val, false));
      }
      i.Lactose.Val = lactose;
      i.AddedSugars.Val = i.TotalSugars.Val - lactose;
      // The blend counts as fully dry (total solids 1, water 0), so whatever the nutrients do not
      // account for goes to OtherSolids, floored at 0.
      i.TotalSolids.Val = 1;
      i.Water.Val = 0;
      i.CalcOtherSolids();
      if (i.OtherSolids.Val < 0) i.OtherSolids.Val = 0;
      // Added sugars go in the sucrose position and lactose in its own.
      i.POD.Val = ICEAPI.CalcPOD(i.AddedSugars.Val, lactose, 0, 0, 0, 0, 0, 0);
      i.PAC.Val = ICEAPI.CalcPAC(i.AddedSugars.Val, lactose, 0, 0, 0, 0, 0, 0);
      // 540 kcal per 100 g is stored as 5.4, a value per gram.
      i.Energy.Val = kcal > 0 ? kcal * 0.01 : i.CalcKCAL();
      i.CalcHardeningFactor();
      i.GramPerL();
      return i;
    }

    static string FormatNumber(double v) => v.ToString(CultureInfo.InvariantCulture);

    // a line an ingredient: name, fat, min, max, carbs, min, max, sugar, min, max, protein, min, max (g/100 g), cocoa, dairy, emulsifier, additive (0/1)
    public static List<ChocolateIngredient> LoadChocolateIngredients()
    {
      // A missing file falls back to Defaults without creating the file.
      string[] lines = File.Exists(FileName) ? File.ReadAllLines(FileName) : Defaults;
      var list = new List<ChocolateIngredient>();
      foreach (string line in lines)
      {
        string[] p = line.Split('\t');
        // Lines with fewer than 17 tab fields are skipped without a message; extra fields are
        // ignored.
        if (p.Length < 17) continue;
        // Fields 1 to 12 give the four nutrients, each as value, min and max. Field 0 is the name,
        // and fields 13 to 16 are flags that are true only for exactly "1".
        double[] v = p.Skip(1).Take(12).Select(s => ICEAPI.GetWeight(s)).ToArray();
        list.Add(new ChocolateIngredient
        {
          Name = p[0], TName = p[0], Fat = v[0], FatMin = v[1], FatMax = v[2], Carbs = v[3], CarbsMin = v[4], CarbsMax = v[5],
          Sugar = v[6], SugarMin = v[7], SugarMax = v[8], Protein = v[9], ProteinMin = v[10], ProteinMax = v[11],
          Cocoa = p[13] == "1", Dairy = p[14] == "1", Emulsifier = p[15] == "1", Additive = p[16] == "1"
        });
      }
      return list;
    }

    // rows left without a name are not kept
    public static void SaveChocolateIngredients(List<ChocolateIngredient> list)
    {
      // Numbers are written in the invariant culture, so the decimal point does not depend on the
      // user's locale.
      File.WriteAllLines(FileName, list.Where(c => (c.Name ?? "").Trim() != "").Select(c => string.Join("\t", c.Name, FormatNumber(c.Fat), FormatNumber(c.FatMin), FormatNumber(c.FatMax), FormatNumber(c.Carbs), FormatNumber(c.CarbsMin),
        FormatNumber(c.CarbsMax), FormatNumber(c.Sugar), FormatNumber(c.SugarMin), FormatNumber(c.SugarMax), FormatNumber(c.Protein), FormatNumber(c.ProteinMin), FormatNumber(c.ProteinMax),
        c.Cocoa ? "1" : "0", c.Dairy ? "1" : "0", c.Emulsifier ? "1" : "0", c.Additive ? "1" : "0")));
    }

    // label order (largest share first): ChocolateOptimze keeps the shares in this order
    static readonly string[] Defaults =
    {
      "Sugar\t0\t0\t0\t100\t100\t100\t100\t100\t100\t0\t0\t0\t0\t0\t0\t0",
      "Cocoa mass\t54\t50\t58\t28\t24\t32\t1\t0\t2\t12\t10\t14\t1\t0\t0\t0",
      "Cocoa butter\t100\t99\t100\t0\t0\t0\t0\t0\t0\t0\t0\t0\t1\t0\t0\t0",
      "Whole milk powder\t26\t25\t28\t38\t36\t40\t38\t36\t40\t26\t24\t27\t0\t1\t0\t0",
      "Lecithin\t90\t85\t100\t0\t0\t5\t0\t0\t0\t0\t0\t0\t0\t0\t1\t0",
      "Vanilla\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t0\t1"
    };
  }
}
