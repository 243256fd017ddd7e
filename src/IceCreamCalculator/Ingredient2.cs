/*
 * Holds one ingredient's or mixed recipe's composition as a fixed set of IngredientItem2 values,
 * plus sub-ingredient and allergen lists. The Base array fixes one order of those items, and
 * CopyNutrientsFrom and AddIngredient pair the items of two ingredients by their position in it.
 * The Weight, FinalWeight and FinalWater setters push their value into every Base item. Derived
 * values such as Starch are built fresh on each read, with the weights current at that moment.
 * AddIngredient merges ingredients into a mix one at a time, and ScaleWithFinal then restates the
 * mix per final weight.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IceCreamCalculator
{
  // the older ingredient (Recipe2, RecipeInfo2, *.ice files); a recipe mix built by AddIngredient holds PAC, POD and HF x10
  public class Ingredient2 : IComparable<Ingredient2>
  {
    public string guid = "";
    public int DBID = -1;
    public bool Balance = true;
    public string UserName = "";
    public string Name = "";
    public string NameUntranslated = "";
    public string Category = "";
    public string CategoryUntranslated = "";
    public string Comment = "";
    public string Calc = "";
    public bool Infusion;
    public bool _evaluated;
    public double GramPermL;
    public List<IngredientData> Ingredients = new List<IngredientData>();
    public List<AllergyInfo> Allergy = new List<AllergyInfo>();

    /// <summary>
    /// Each stored value is created once per object through N, which defaults the unit to g, the
    /// unit factor to 1 and the format to F2; only a few items pass another unit and factor.
    /// </summary>
    public IngredientItem2 Water = N(baa.bgt.hP());
    public IngredientItem2 TotalSolids = N(baa.bgt.ho());
    public IngredientItem2 OtherSolids = N(baa.bgt.hm());
    public IngredientItem2 CacaoSolids = N(baa.bgt.hN());
    public IngredientItem2 MSNF = N(baa.bgt.hM());
    public IngredientItem2 Protein = N(baa.bgt.hk());
    public IngredientItem2 TotalFat = N(baa.bgt.hK());
    public IngredientItem2 MilkFat = N(baa.bgt.hJ());
    public IngredientItem2 CacaoFat = N(baa.bgt.hj());
    public IngredientItem2 SaturatedFat = N(baa.bgt.hs());
    public IngredientItem2 TransFat = N(baa.bgt.hT());
    public IngredientItem2 Carbohydrates = N(baa.bgt.hV());
    public IngredientItem2 Fiber = N(baa.bgt.hv());
    public IngredientItem2 TotalSugars = N(baa.bgt.hL());
    public IngredientItem2 AddedSugars = N(baa.bgt.hW());
    public IngredientItem2 Lactose = N(baa.bgt.hl());
    public IngredientItem2 Sugar2 = N(baa.bgt.afU());
    public IngredientItem2 Polyols = N(baa.bgt.hw());
    public IngredientItem2 Salt = N(baa.bgt.hp());
    public IngredientItem2 Alcohol = N(baa.bgt.hQ());
    public IngredientItem2 Stabilizers = N(baa.bgt.hn());
    public IngredientItem2 Emulsifiers = N(baa.bgt.hO());
    public IngredientItem2 POD = N(baa.bgt.Hk());
    public IngredientItem2 PAC = N(baa.bgt.HK());
    public IngredientItem2 HF = N(baa.bgt.hq());
    public IngredientItem2 Energy = N(baa.bgt.hS(), "kcal");
    public IngredientItem2 Cholesterol = N(baa.bgt.hU(), "mg", 1000, "F4");
    public IngredientItem2 Sodium = N(baa.bgt.hu(), "mg", 1000, "F4");
    public IngredientItem2 VitaminD = N(baa.bgt.hY(), "mcg", 1000000, "F6");
    public IngredientItem2 Calcium = N(baa.bgt.hy(), "mg", 1000, "F4");
    public IngredientItem2 Iron = N(baa.bgt.hZ(), "mg", 1000, "F4");
    public IngredientItem2 Potassium = N(baa.bgt.hz(), "mg", 1000, "F4");
    public IngredientItem2 User1 = N("User1");
    public IngredientItem2 User2 = N("User2");
    public IngredientItem2 User3 = N("User3");
    public IngredientItem2 User4 = N("User4");
    public IngredientItem2 User5 = N("User5");
    public IngredientItem2 User6 = N("User6");
    public IngredientItem2 AmountMin = N("AmountMin");
    public IngredientItem2 AmountMax = N("AmountMax");
    // cost per g, so that WVal is the cost
    public IngredientItem2 CostPerKg = N("CostPerKg");

    /// <summary>
    /// Derived items are computed on every read and never stored, so changing one has no effect on
    /// the ingredient; EnergyKJ, for instance, turns 100 kcal into 418.4.
    /// </summary>
    public IngredientItem2 CarbohydratesEU => Der(baa.bgt.afR(), Carbohydrates.Val - Fiber.Val);
    public IngredientItem2 OtherFat => Der(baa.bgt.ht(), TotalFat.Val - MilkFat.Val - CacaoFat.Val);
    public IngredientItem2 UnsaturatedFat => Der(baa.bgt.afr(), TotalFat.Val - SaturatedFat.Val);
    public IngredientItem2 EnergyKJ => Der(baa.bgt.aNr(), Energy.Val * 4.184);
    public IngredientItem2 MilkSolids => Der("MilkSolids", MilkFat.Val + MSNF.Val);
    public IngredientItem2 TSNF => Der(baa.bgt.IA(), TotalSolids.Val - TotalFat.Val);
    public IngredientItem2 TSNFS => Der(baa.bgt.afs(), TotalSolids.Val - TotalFat.Val - TotalSugars.Val);
    public IngredientItem2 Sugar => Der(baa.bgt.Hj(), TotalSugars.Val + Polyols.Val);
    public IngredientItem2 TotSugars2 => Der(baa.bgt.afT(), TotalSugars.Val + Sugar2.Val);
    public IngredientItem2 TotSugarLabel => Der(baa.bgt.agx(), TotalSugars.Val);
    /// <summary>
    /// Starch is clamped at zero: carbohydrates 20, sugars 15 and fiber 8 would give -3, so it
    /// yields 0.
    /// </summary>
    public IngredientItem2 Starch => Der("Starch", Math.Max(0, Carbohydrates.Val - TotalSugars.Val - Fiber.Val));

    static IngredientItem2 N(string name, string unit = "g", double gtou = 1, string fmt = "F2")
    {
      return new IngredientItem2(name, unit, gtou, fmt);
    }
    /// <summary>
    /// Der hands the derived item the ingredient's current weights, the same ones the weight
    /// setters push into the Base items.
    /// </summary>
    IngredientItem2 Der(string name, double v)
    {
      var d = new IngredientItem2(name, "g", 1, "F2", v);
      d.SetWeights(Weight, FinalWeight, FinalWater);
      return d;
    }
    /// <summary>
    /// CopyNutrientsFrom and AddIngredient use each item's position here to match the items of two
    /// ingredients, so an item must be listed in this array to be copied or mixed.
    /// </summary>
    internal IngredientItem2[] Base => new[] { Water, TotalSolids, OtherSolids, CacaoSolids, MSNF, Protein, TotalFat, MilkFat, CacaoFat,
      SaturatedFat, TransFat, Carbohydrates, Fiber, TotalSugars, AddedSugars, Lactose, Sugar2, Polyols, Salt, Alcohol, Stabilizers, Emulsifiers,
      POD, PAC, HF, Energy, Cholesterol, Sodium, VitaminD, Calcium, Iron, Potassium, User1, User2, User3, User4, User5, User6, AmountMin, AmountMax, CostPerKg };
    /// <summary>
    /// Looks up a stored item by its Name and returns null when none matches; derived items are
    /// never found.
    /// </summary>
    internal IngredientItem2 Item(string name)
    {
      return Base.FirstOrDefault(n => n.Name == name);
    }

    double _weight, _finalWeight, _finalWater;
    /// <summary>
    /// Setting a weight also sets it on every Base item, so the items always see the same weights
    /// as the ingredient.
    /// </summary>
    public double Weight
    {
      get { return _weight; }
      set { _weight = value; foreach (var n in Base) n.Weight = value; }
    }
    public double FinalWeight
    {
      get { return _finalWeight; }
      set { _finalWeight = value; foreach (var n in Base) n.FinalWeight = value; }
    }
    public double FinalWater
    {
      get { return _finalWater; }
      set { _finalWater = value; foreach (var n in Base) n.FinalWater = value; }
    }

    public Ingredient2() { }
    public Ingredient2(Ingredient2 i)
    {
      CopyFrom(i);
    }
    /// <summary>
    /// Nutrient values are copied before the weights, and the weights go through the setters so
    /// every item of this ingredient gets them; _evaluated is not copied.
    /// </summary>
    public void CopyFrom(Ingredient2 i)
    {
      guid = i.guid; DBID = i.DBID; Balance = i.Balance; UserName = i.UserName;
      Name = i.Name; NameUntranslated = i.NameUntranslated; Category = i.Category; CategoryUntranslated = i.CategoryUntranslated;
      Comment = i.Comment; Calc = i.Calc; Infusion = i.Infusion;
      Ingredients = i.Ingredients.Select(d => new IngredientData(d) { NameUntranslated = d.NameUntranslated }).ToList();
      Allergy = i.Allergy.Select(a => new AllergyInfo(a)).ToList();
      CopyNutrientsFrom(i);
      Weight = i.Weight;
      FinalWeight = i.FinalWeight;
      FinalWater = i.FinalWater;
    }
    public override string ToString()
    {
      return Name;
    }
    public int CompareTo(Ingredient2 other)
    {
      return string.Compare(Name, other.Name, StringComparison.CurrentCulture);
    }

    public void CopyNutrientsFrom(Ingredient2 i)
    {
      // Copies each value by its position in Base, together with GramPermL; the weights are left
      // unchanged.
      var b = i.Base;
      int k = 0;
      foreach (var n in Base) n.Val = b[k++].Val;
      GramPermL = i.GramPermL;
    }

    public string WeightStr => Weight.ToString("F2", CultureInfo.InvariantCulture);
    public string FinalWeightStr => FinalWeight.ToString("F2", CultureInfo.InvariantCulture);
    public string FinalWaterStr => FinalWater.ToString("F2", CultureInfo.InvariantCulture);
    public string PFinalWaterStr => (100 * FinalWater / FinalWeight).ToString("F2", CultureInfo.InvariantCulture);
    public double EstimatedDensity
    {
      get
      {
        // Sums the volume of one gram, treating each value as a fraction of the weight
        // (ScaleWithFinal stores Water that way), with 1, 0.93, 1.58 and 0.789 g/mL for water,
        // fat, nonfat solids and alcohol. Example: water 0.6, fat 0.1 and solids 0.4 give 0.6 +
        // 0.1075 + 0.1899 = 0.8974 mL, so about 1.114 g/mL; a sum of zero or less yields 1.
        double v = Water.Val + TotalFat.Val / 0.93 + (TotalSolids.Val - TotalFat.Val) / 1.58 + Alcohol.Val / 0.789;
        return v > 0 ? 1 / v : 1;
      }
    }
    /// <summary>
    /// A stored GramPermL wins over the estimate; IVolume divides the weight by this density and
    /// scales by 0.001, so 1000 at 1.114 gives about 0.898 litres.
    /// </summary>
    double Density => GramPermL > 0 ? GramPermL : EstimatedDensity;
    // litres
    public double IVolume => Weight / Density * 0.001;

    // the recipe mix: adds an ingredient by weight
    public void AddIngredient(Ingredient2 i)
    {
      // w1 is the weight of the mix so far and w2 the weight of the added ingredient.
      double w1 = Weight, w2 = i.Weight, w = w1 + w2;
      var b = i.Base;
      int k = 0;
      foreach (var n in Base)
      {
        var m = b[k++];
        // The added ingredient's PAC, POD and HF items are recognised by reference and multiplied
        // by 10 before Merge combines each pair of values using both weights.
        double f = m == i.PAC || m == i.POD || m == i.HF ? 10 : 1;
        n.Val = IngredientItem2.Merge(w1, w2, n.Val, m.Val * f);
      }
      // With a total weight of zero or less, the density and the sub-ingredient shares stay as
      // they are, which avoids dividing by zero.
      if (w > 0)
      {
        // The mix density comes from adding volumes: 500 at 1.0 plus 500 at 1.25 gives 1000 / (500
        // + 400) = 1.111. An empty mix simply takes the added ingredient's density.
        GramPermL = w1 <= 0 ? i.Density : w / (w1 / Density + w2 / i.Density);
        // Sub-ingredient amounts are shares of the whole mix: existing ones shrink by w1/w, and
        // the added ones, matched by Name and Category, grow by their amount times w2/w. So 300 g
        // with 100 % sugar plus 100 g with 100 % sugar keeps 75 + 25 = 100 %.
        foreach (var d in Ingredients) d.Amount *= w1 / w;
        foreach (var d in i.Ingredients)
        {
          var m = Ingredients.FirstOrDefault(x => x.Name == d.Name && x.Category == d.Category);
          if (m == null) Ingredients.Add(m = new IngredientData(d) { Amount = 0, NameUntranslated = d.NameUntranslated });
          m.Amount += d.Amount * w2 / w;
        }
      }
      // Allergens are matched by Name; a name already present keeps every flag that either side
      // has set.
      foreach (var a in i.Allergy)
      {
        var m = Allergy.FirstOrDefault(x => x.Name == a.Name);
        if (m == null) Allergy.Add(new AllergyInfo(a));
        else { m.Contains |= a.Contains; m.Trace |= a.Trace; m.Other |= a.Other; }
      }
      // The new total is set last, through the setter, so every Base item receives it too.
      Weight = w;
    }
    // a recipe mix as an ingredient: values per final (evaporated) weight
    public void ScaleWithFinal()
    {
      // Without a positive final weight the ingredient is left unchanged.
      if (FinalWeight <= 0) return;
      // Example: 1000 g cooked down to 800 g gives f = 1.25, so every value rises by a quarter.
      // Water is then replaced by FinalWater / FinalWeight, such as 300 / 800 = 0.375.
      double f = Weight / FinalWeight;
      foreach (var n in Base) n.Val *= f;
      Water.Val = FinalWater / FinalWeight;
      Weight = FinalWeight;
    }
    // the value of a plain formula in Calc
    public bool FormulaVal(out double val)
    {
      val = 0;
      if (Calc == "") return false;
      try
      {
        string s = Calc;
        // Solve consumes what it parses from s, so the formula counts as plain only if nothing but
        // blanks is left; an empty Calc or any exception gives false with val 0.
        val = ExpressionSolver.Solve(ref s);
        return s.Trim() == "";
      }
      catch (Exception)
      {
        return false;
      }
    }
    // writes the new values of this standard ingredient to the database ingredients made from it
    public void UpdateDB()
    {
      // The matches are gathered into a list first, so the store is not enumerated while Save
      // runs. Each one is rebuilt from its stored entry, renamed, given this ingredient's nutrient
      // values and saved.
      foreach (var x in A.DataStore.IngredientsById.Values.Where(x => x.OldID == DBID).ToList())
      {
        var i = new Ingredient(x);
        i.Name = Name;
        i.CopyNutrientsFrom(new Ingredient(this));
        i.Save();
      }
    }
    // cream (30% fat) and skim milk powder (97% MSNF) per 100 g of a milk with the given fat %
    public static void MilkPowderCalc(double fat, out double cream, out double powder)
    {
      // Example for 3.5 % fat: cream = 11.67 g and powder = (96.5 × 0.09 − 11.67 × 0.7 × 0.09) /
      // 0.97 = (8.685 − 0.735) / 0.97 ≈ 8.2 g; a result below zero, as for 40 % fat, becomes 0.
      cream = fat / 0.3;
      powder = Math.Max(0, ((100 - fat) * 0.09 - cream * 0.7 * 0.09) / 0.97);
    }
  }
}
