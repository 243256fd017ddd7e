/*
 * Models one ingredient, either a database entry or a line of a recipe, as a set of nutrient
 * shares per gram together with its weight, cost, density, allergens and sub-ingredients. The
 * stored values form the Base array, which pairs by index with Columns for database rows. The
 * derived values are recomputed from Base whenever they are read. Add folds ingredients into a
 * recipe mix by weight, and ScaleWithFinal then restates that mix per final weight. Save writes
 * the row through SaveToDB and then puts a copy into A.DataStore.IngredientsById, keeping the
 * in-memory store in step with the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace IceCreamCalculator
{
  // an ingredient of the database (store A.DataStore.IngredientsById) or of a recipe; nutrient Val = part of its weight (g per g)
  public class Ingredient
  {
    /// <summary>
    /// Per-sugar factors applied to a sugar's weight share, as CalcDairyFromMilkFat does for
    /// lactose; sucrose is 1.0 on both scales.
    /// </summary>
    public const double SucrosePAC = 1.0, SucrosePOD = 1.0, GlucosePAC = 1.9, GlucosePOD = 0.7, FructosePAC = 1.9, FructosePOD = 1.7,
      LactosePAC = 1.0, LactosePOD = 0.16, MaltosePAC = 1.0, MaltosePOD = 0.32, GalactosePAC = 1.9, GalactosePOD = 0.32;

    /// <summary>
    /// -1 marks a row not yet in the database; SaveToDB inserts a new row and takes its rowid when
    /// ID is negative.
    /// </summary>
    public int ID = -1;
    /// <summary>
    /// The DBID of the standard ingredient this one came from; RestoreStandardById looks it up
    /// again.
    /// </summary>
    public int OldID = -1;
    /// <summary>
    /// When FromXml finds a recipe with this ID, that recipe is used in place of a stored
    /// ingredient.
    /// </summary>
    public int RecipeID = -1;
    /// <summary>
    /// -1 means no category; the Category getter then returns a new empty Category.
    /// </summary>
    public int CategoryID = -1;
    public string Name = "";
    public string NameUntranslated = "";
    public string Info = "";
    public string Comment = "";
    public string Calc = "";
    public double CostPerKg;
    public double GramPermL;
    public double PortionSize = 100;
    /// <summary>
    /// Stored with the recipe item and written to XML; it defaults to 1.
    /// </summary>
    public double Scale = 1;
    public int SortOrder = -1;
    public int UsedCnt;
    public bool Infusion;
    public bool Locked;
    public bool NutrientsVerified;
    public bool _evaluated;
    public DateTime ChangedDate = DateTime.Now;
    public List<string> Files = new List<string>();
    public List<SubIngredientItem> SubIngredients = new List<SubIngredientItem>();
    public List<AllergenItem> Allergens = new List<AllergenItem>();

    /// <summary>
    /// Each instance builds its own items, so copies made with CopyFrom never share nutrient
    /// objects with the source.
    /// </summary>
    public IngredientItem Water = NewItem(baa.bgt.hP());
    public IngredientItem TotalSolids = NewItem(baa.bgt.ho());
    public IngredientItem OtherSolids = NewItem(baa.bgt.hm());
    public IngredientItem CocoaSolids = NewItem(baa.bgt.hN());
    public IngredientItem MSNF = NewItem(baa.bgt.hM());
    public IngredientItem Protein = NewItem(baa.bgt.hk());
    public IngredientItem TotalFat = NewItem(baa.bgt.hK());
    public IngredientItem MilkFat = NewItem(baa.bgt.hJ());
    public IngredientItem CacaoFat = NewItem(baa.bgt.hj());
    public IngredientItem SaturatedFat = NewItem(baa.bgt.hs());
    public IngredientItem TransFat = NewItem(baa.bgt.hT());
    public IngredientItem Carbohydrates = NewItem(baa.bgt.hV());
    public IngredientItem Fiber = NewItem(baa.bgt.hv());
    public IngredientItem TotalSugars = NewItem(baa.bgt.hL());
    public IngredientItem AddedSugars = NewItem(baa.bgt.hW());
    public IngredientItem Lactose = NewItem(baa.bgt.hl());
    public IngredientItem Sugar2 = NewItem(baa.bgt.afU());
    public IngredientItem Polyols = NewItem(baa.bgt.hw());
    public IngredientItem Salt = NewItem(baa.bgt.hp());
    public IngredientItem Alcohol = NewItem(baa.bgt.hQ());
    public IngredientItem Stabilizers = NewItem(baa.bgt.hn());
    public IngredientItem Emulsifiers = NewItem(baa.bgt.hO());
    public IngredientItem POD = NewItem(baa.bgt.Hk());
    public IngredientItem PAC = NewItem(baa.bgt.HK());
    public IngredientItem HF = NewItem(baa.bgt.hq());
    /// <summary>
    /// Units other than grams pass a factor and a format; for example, Cholesterol uses "mg" with
    /// 1000 and four decimals.
    /// </summary>
    public IngredientItem Energy = NewItem(baa.bgt.hS(), "kcal");
    public IngredientItem Cholesterol = NewItem(baa.bgt.hU(), "mg", 1000, "F4");
    public IngredientItem Sodium = NewItem(baa.bgt.hu(), "mg", 1000, "F4");
    public IngredientItem VitaminD = NewItem(baa.bgt.hY(), "mcg", 1000000, "F6");
    public IngredientItem Calcium = NewItem(baa.bgt.hy(), "mg", 1000, "F4");
    public IngredientItem Iron = NewItem(baa.bgt.hZ(), "mg", 1000, "F4");
    public IngredientItem Potassium = NewItem(baa.bgt.hz(), "mg", 1000, "F4");
    /// <summary>
    /// The column headers of the user fields come from ICCForm and are not passed through the
    /// translator.
    /// </summary>
    public IngredientItem User1 = NewItem("User1", header: ICCForm.User1);
    public IngredientItem User2 = NewItem("User2", header: ICCForm.User2);
    public IngredientItem User3 = NewItem("User3", header: ICCForm.User3);
    public IngredientItem User4 = NewItem("User4", header: ICCForm.User4);
    public IngredientItem User5 = NewItem("User5", header: ICCForm.User5);
    public IngredientItem User6 = NewItem("User6", header: ICCForm.User6);
    /// <summary>
    /// These are stored like nutrients, so they travel in Base and Columns, but they back MinVal
    /// and MaxVal.
    /// </summary>
    public IngredientItem AmountMin = NewItem("AmountMin");
    public IngredientItem AmountMax = NewItem("AmountMax");

    // values that follow from the ones above
    readonly IngredientItem _carbsEU = NewItem(baa.bgt.afR()), _otherFat = NewItem(baa.bgt.ht()),
      _unsatFat = NewItem(baa.bgt.afr()), _kJ = NewItem(baa.bgt.aNr(), "kJ"), _milkSolids = NewItem("MilkSolids"),
      _tsnf = NewItem(baa.bgt.IA()), _tsnfs = NewItem(baa.bgt.afs()), _sugar = NewItem(baa.bgt.Hj()), _totSugars2 = NewItem(baa.bgt.afT()),
      _starch = NewItem("Starch");
    /// <summary>
    /// Each read recomputes the value from the current Base values and writes it into the shared
    /// item object, so the same instance is returned every time.
    /// </summary>
    public IngredientItem CarbohydratesEU => Derived(_carbsEU, Carbohydrates.Val - Fiber.Val);
    public IngredientItem OtherFat => Derived(_otherFat, TotalFat.Val - MilkFat.Val - CacaoFat.Val);
    public IngredientItem UnsaturatedFat => Derived(_unsatFat, TotalFat.Val - SaturatedFat.Val);
    public IngredientItem EnergyKJ => Derived(_kJ, Energy.Val * 4.184);
    public IngredientItem MilkSolids => Derived(_milkSolids, MilkFat.Val + MSNF.Val);
    public IngredientItem TSNF => Derived(_tsnf, TotalSolids.Val - TotalFat.Val);
    public IngredientItem TSNFS => Derived(_tsnfs, TotalSolids.Val - TotalFat.Val - TotalSugars.Val);
    public IngredientItem Sugar => Derived(_sugar, TotalSugars.Val + Polyols.Val);
    public IngredientItem TotSugars2 => Derived(_totSugars2, TotalSugars.Val + Sugar2.Val);
    public IngredientItem Starch => Derived(_starch, Math.Max(0, Carbohydrates.Val - TotalSugars.Val - Fiber.Val));

    // name = the data name (as in charts and formulas); header = its translation
    static IngredientItem NewItem(string name, string unit = "g", double gtou = 1, string fmt = "F2", string header = null)
    {
      // A null header falls back to the translated data name.
      return new IngredientItem(name, unit, gtou, fmt, 0, header ?? Translator.GetString(name));
    }
    /// <summary>
    /// Derived items are not in Base, so the Weight setters never reach them; the current weights
    /// are copied into them here on every read.
    /// </summary>
    IngredientItem Derived(IngredientItem d, double v)
    {
      d.Val = v;
      d.SetWeights(Weight, FinalWeight, FinalWater);
      return d;
    }

    /// <summary>
    /// Built lazily on first use and then reused.
    /// </summary>
    IngredientItem[] _base, _cache;
    // the stored values; Columns = their database columns
    internal static readonly string[] Columns = { "Water", "TotalSolids", "OtherSolids", "CocoaSolids", "MSNF", "Protein", "TotalFat", "MilkFat",
      "CacaoFat", "SaturatedFat", "TransFat", "Carbohydrates", "Fiber", "TotalSugars", "AddedSugars", "Lactose", "Sugar2", "Polyols", "Salt", "Alcohol",
      "Stabilizers", "Emulsifiers", "POD", "PAC", "HF", "Energy", "Cholesterol", "Sodium", "VitaminD", "Calcium", "Iron", "Potassium",
      "User1", "User2", "User3", "User4", "User5", "User6", "AmountMin", "AmountMax" };
    /// <summary>
    /// The order must match Columns exactly: SaveToDB pairs Base[k] with Columns[k] to name each
    /// database column.
    /// </summary>
    internal IngredientItem[] Base => _base ??= new[] { Water, TotalSolids, OtherSolids, CocoaSolids, MSNF, Protein, TotalFat, MilkFat, CacaoFat,
      SaturatedFat, TransFat, Carbohydrates, Fiber, TotalSugars, AddedSugars, Lactose, Sugar2, Polyols, Salt, Alcohol, Stabilizers, Emulsifiers,
      POD, PAC, HF, Energy, Cholesterol, Sodium, VitaminD, Calcium, Iron, Potassium, User1, User2, User3, User4, User5, User6, AmountMin, AmountMax };
    /// <summary>
    /// The derived items are evaluated once, when the array is built, and they hold those values
    /// until a property is read again or the cache is cleared.
    /// </summary>
    public IngredientItem[] Nutrients => _cache ??= Base.Concat(new[] { CarbohydratesEU, OtherFat, UnsaturatedFat, EnergyKJ,
      MilkSolids, TSNF, TSNFS, Sugar, TotSugars2, Starch }).ToArray();
    public void ClearIngredientItemsCache()
    {
      // The next Nutrients access re-reads every derived property, so their values reflect the
      // current Base values.
      _cache = null;
    }
    internal IngredientItem Item(string name)
    {
      // Only stored values can be found by name; a derived name such as "Starch" returns null.
      return Base.FirstOrDefault(n => n.Name == name);
    }

    double _weight, _finalWeight, _finalWater;
    public double Weight
    {
      get { return _weight; }
      // Pushes the weight into every Base item so that each one can express its share in grams.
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

    public Ingredient() { }
    /// <summary>
    /// Makes an independent copy with its own lists and nutrient items; Save relies on this to
    /// store a snapshot.
    /// </summary>
    public Ingredient(Ingredient i)
    {
      CopyFrom(i);
    }
    /// <summary>
    /// Builds an ingredient from an Ingredient2 record; Base values are matched by name, and any
    /// name the record lacks stays 0.
    /// </summary>
    public Ingredient(Ingredient2 i)
    {
      Name = i.Name;
      NameUntranslated = i.NameUntranslated;
      OldID = i.DBID;
      Comment = i.Comment;
      Calc = i.Calc;
      Infusion = i.Infusion;
      // The record's cost value is multiplied by 1000 on the way in.
      CostPerKg = i.CostPerKg.Val * 1000;
      GramPermL = i.GramPermL;
      // Matches a category by either the untranslated or the translated name; with no match
      // CategoryID stays -1.
      Category c = A.DataStore.CategoriesById.Values.FirstOrDefault(x => x.Name == i.CategoryUntranslated || x.Name == i.Category);
      if (c != null) CategoryID = c.ID;
      foreach (var n in Base)
      {
        var m = i.Item(n.Name);
        if (m != null) n.Val = m.Val;
      }
      foreach (var d in i.Ingredients) SubIngredients.Add(new SubIngredientItem(d.Name, d.Amount, d.Highlight, d.Category));
      foreach (var a in i.Allergy) Allergens.Add(new AllergenItem { Name = a.Name, Contains = a.Contains, Trace = a.Trace, Other = a.Other });
      // The weights are set after the values are filled in, and their setters push them into every
      // Base item.
      Weight = i.Weight;
      FinalWeight = i.FinalWeight;
      FinalWater = i.FinalWater;
    }
    public override string ToString()
    {
      return Name;
    }

    public void CopyFrom(Ingredient i)
    {
      ID = i.ID; OldID = i.OldID; RecipeID = i.RecipeID; CategoryID = i.CategoryID;
      Name = i.Name; NameUntranslated = i.NameUntranslated; Info = i.Info;
      CostPerKg = i.CostPerKg; GramPermL = i.GramPermL; PortionSize = i.PortionSize; SortOrder = i.SortOrder; UsedCnt = i.UsedCnt;
      NutrientsVerified = i.NutrientsVerified; ChangedDate = i.ChangedDate;
      Files = new List<string>(i.Files);
      SubIngredients = i.SubIngredients.Select(s => new SubIngredientItem(s)).ToList();
      Allergens = i.Allergens.Select(a => new AllergenItem(a)).ToList();
      // Nutrients are copied before the recipe fields; the recipe fields set MinVal and MaxVal,
      // which live in AmountMin and AmountMax within Base.
      CopyNutrientsFrom(i);
      CopyRecipeItemsFrom(i);
      FinalWeight = i.FinalWeight;
      FinalWater = i.FinalWater;
    }
    public void CopyNutrientsFrom(Ingredient i)
    {
      // Copies by index, which works because both instances build Base in the same fixed order.
      for (int k = 0; k < Base.Length; k++) Base[k].Val = i.Base[k].Val;
    }
    // a standard ingredient: with its density and cost
    public void CopyNutrientsFrom(Ingredient2 i)
    {
      // Goes through the Ingredient2 constructor so that name matching and cost scaling are the
      // same as on import.
      var x = new Ingredient(i);
      CopyNutrientsFrom(x);
      GramPermL = x.GramPermL;
      CostPerKg = x.CostPerKg;
    }
    public void CopyRecipeItemsFrom(Ingredient i)
    {
      // Setting Weight here also pushes it into every Base item.
      Weight = i.Weight; Calc = i.Calc; Comment = i.Comment; Infusion = i.Infusion; Locked = i.Locked;
      Scale = i.Scale; MinVal = i.MinVal; MaxVal = i.MaxVal;
    }

    public Category Category
    {
      // Never returns null; a missing ID gives a new empty Category.
      get { return A.DataStore.CategoriesById.TryGetValue(CategoryID, out var c) ? c : new Category(); }
      set { CategoryID = value == null ? -1 : value.ID; }
    }
    /// <summary>
    /// Weight is in grams and cost is per kg; for example, 500 g at 8.00 per kg gives 500 × 8 ×
    /// 0.001 = 4.00.
    /// </summary>
    public double Cost => CostPerKg * Weight * 0.001;
    public string CostStr => Cost.ToString("F2", CultureInfo.InvariantCulture);
    public string CostPerKgStr => CostPerKg.ToString("F2", CultureInfo.InvariantCulture);
    public string WeightStr => Weight.ToString("F2", CultureInfo.InvariantCulture);
    public string FinalWeightStr => FinalWeight.ToString("F2", CultureInfo.InvariantCulture);
    public string FinalWaterStr => FinalWater.ToString("F2", CultureInfo.InvariantCulture);
    public string PFinalWaterStr => (100 * FinalWater / FinalWeight).ToString("F2", CultureInfo.InvariantCulture);
    /// <summary>
    /// The share of the final weight as a percentage; 200 g of an 800 g final weight gives 25.
    /// </summary>
    public double PWeight => 100 * Weight / FinalWeight;
    public string PWeightStr => PWeight.ToString("F2", CultureInfo.InvariantCulture);
    // the allowed share of the recipe (a recipe item can set its own)
    public double MinVal { get { return AmountMin.Val; } set { AmountMin.Val = value; } }
    public double MaxVal { get { return AmountMax.Val; } set { AmountMax.Val = value; } }
    public string MinValStr => AmountMin.ValStr;
    public string MaxValStr => AmountMax.ValStr;
    public string NameMilkFat => MilkFat.Val > 0 ? Name + " (" + MilkFat.ValStr + "%)" : Name;
    public string IngredientAmountStr => SubIngredients.Sum(s => s.Amount).ToString("F2", CultureInfo.InvariantCulture);
    /// <summary>
    /// True when water is below a tenth of the weight.
    /// </summary>
    public bool IsDry => Water.Val < 0.1;
    // g/ml from the composition
    public double EstimatedDensity
    {
      get
      {
        // Adds up the volume of one gram from each part at its own density; for example, water
        // 0.6, fat 0.1 and total solids 0.3 give 0.6 + 0.1/0.93 + 0.2/1.58 ≈ 0.834, so the density
        // is ≈ 1.199.
        double v = Water.Val + TotalFat.Val / 0.93 + (TotalSolids.Val - TotalFat.Val) / 1.58 + Alcohol.Val / 0.789;
        // An empty composition yields 1 rather than dividing by zero.
        return v > 0 ? 1 / v : 1;
      }
    }
    /// <summary>
    /// A stored density takes precedence; otherwise it is estimated from the composition each time.
    /// </summary>
    public double Density => GramPermL > 0 ? GramPermL : EstimatedDensity;
    // litres
    public double IVolume => Weight / Density * 0.001;

    // kcal per g
    public double CalcKCAL()
    {
      // Fiber and polyols are taken out of the carbohydrates and counted at their own rates; the
      // rest is floored at 0.
      double carbs = Math.Max(0, Carbohydrates.Val - Fiber.Val - Polyols.Val);
      // For example, fat 0.1, protein 0.03 and carbohydrates 0.2 give 0.9 + 0.12 + 0.8 = 1.82 kcal
      // per g.
      return 9 * TotalFat.Val + 4 * Protein.Val + 4 * carbs + 2.4 * Polyols.Val + 2 * Fiber.Val + 7 * Alcohol.Val;
    }
    public void CalcMSNF()
    {
      // Counts lactose as part of MSNF, so only the sugars other than lactose are subtracted; the
      // result is floored at 0.
      MSNF.Val = Math.Max(0, TotalSolids.Val - TotalFat.Val - (TotalSugars.Val - Lactose.Val) - Stabilizers.Val - Emulsifiers.Val - CocoaSolids.Val);
    }
    // reset: all values 0
    internal void ClearValues()
    {
      foreach (var n in Base) n.Val = 0;
    }
    // dairy (milk, cream) from its milk fat
    internal void CalcDairyFromMilkFat()
    {
      // Every other value is derived from the milk fat share; for example, f = 0.10 gives MSNF
      // 0.081, protein ≈ 0.0292, lactose ≈ 0.0441, total solids 0.181 and water 0.819.
      double f = MilkFat.Val;
      TotalFat.Val = f;
      CacaoFat.Val = 0;
      SaturatedFat.Val = f * 0.65;
      MSNF.Val = (1 - f) * 0.09;
      Protein.Val = MSNF.Val * 0.36;
      Lactose.Val = MSNF.Val * 0.545;
      // Lactose is taken as the only sugar and the only carbohydrate.
      TotalSugars.Val = Carbohydrates.Val = Lactose.Val;
      AddedSugars.Val = 0;
      OtherSolids.Val = MSNF.Val - Protein.Val - Lactose.Val;
      TotalSolids.Val = f + MSNF.Val;
      Water.Val = 1 - TotalSolids.Val;
      POD.Val = Lactose.Val * LactosePOD;
      PAC.Val = Lactose.Val * LactosePAC;
      // Runs last, because CalcKCAL reads the fat, protein and carbohydrate values set above.
      Energy.Val = CalcKCAL();
    }
    // total solids from its parts
    internal void CalcTotalSolids()
    {
      // Uses the same six parts that CalcOtherSolids subtracts, so running one after the other
      // gives back the first total.
      TotalSolids.Val = OtherSolids.Val + TotalFat.Val + TotalSugars.Val + Stabilizers.Val + Salt.Val + Protein.Val;
    }
    public void ClearTotalSolids()
    {
      // Recomputes the total from its parts rather than setting it to zero.
      CalcTotalSolids();
    }
    // other solids = total solids less the known parts
    internal void CalcOtherSolids()
    {
      OtherSolids.Val = TotalSolids.Val - TotalFat.Val - TotalSugars.Val - Stabilizers.Val - Salt.Val - Protein.Val;
    }
    // hardening factor (chocolate)
    internal void CalcHardeningFactor()
    {
      // Reads OtherFat, which is derived at read time from total, milk and cacao fat.
      HF.Val = CacaoFat.Val * 0.9 + CocoaSolids.Val * 1.8 + OtherFat.Val * 1.4;
    }
    public void GramPerL()
    {
      // Fixes the estimate only when no density is stored; after that, Density no longer follows
      // changes to the composition.
      if (GramPermL <= 0) GramPermL = EstimatedDensity;
    }
    // restore the values of the standard ingredient (by OldID, or by name)
    internal void RestoreStandardById()
    {
      // Restores from the Ingredient2 records of the standard ingredients.
      Restore(ICEAPI.SQLIngredients2().FirstOrDefault(x => x.DBID == OldID));
    }
    internal void RestoreStandardByName()
    {
      Restore(ICEAPI.SQLIngredients2().FirstOrDefault(x => x.Name == NameUntranslated || x.Name == Name));
    }
    void Restore(Ingredient2 std)
    {
      // With no match the ingredient is left as it is and nothing is saved.
      if (std == null) return;
      CopyNutrientsFrom(new Ingredient(std));
      OldID = std.DBID;
      // Only the nutrients and OldID are replaced before Save writes to the database and the
      // store.
      Save();
    }

    // the recipe mix: adds an ingredient by weight
    public void Add(Ingredient i)
    {
      // w1 and w2 are the weights before the merge; w becomes the new weight once every value has
      // been merged.
      double w1 = Weight, w2 = i.Weight, w = w1 + w2;
      // Each Base value is merged with the same-index value of the added ingredient, using both
      // weights.
      for (int k = 0; k < Base.Length; k++) Base[k].Merge(w1, w2, i.Base[k]);
      CostPerKg = IngredientItem.Merge(w1, w2, CostPerKg, i.CostPerKg);
      if (w > 0)
      {
        // Densities are combined by adding volumes; for example, 100 g at 1.0 plus 100 g at 1.25
        // gives 200 / (100 + 80) ≈ 1.111.
        GramPermL = w1 <= 0 ? i.Density : w / (w1 / Density + w2 / i.Density);
        // Restates existing amounts as shares of the new weight; for example, with 300 g plus 100
        // g, an amount of 0.5 becomes 0.375.
        foreach (var s in SubIngredients) s.Amount *= w1 / w;
        foreach (var s in i.SubIngredients)
        {
          // Sub-ingredients are matched by name and category together; an added 1.0 at 100 of 400
          // g adds 0.25, so 0.375 becomes 0.625.
          var m = SubIngredients.FirstOrDefault(x => x.Name == s.Name && x.Category == s.Category);
          if (m == null) SubIngredients.Add(m = new SubIngredientItem(s) { Amount = 0 });
          m.Amount += s.Amount * w2 / w;
        }
      }
      foreach (var a in i.Allergens)
      {
        // A matching allergen gets its flags ORed, so a flag that is set is never cleared by a
        // merge.
        var m = Allergens.FirstOrDefault(x => x.Name == a.Name);
        if (m == null) Allergens.Add(new AllergenItem(a));
        else { m.Contains |= a.Contains; m.Trace |= a.Trace; m.Other |= a.Other; }
      }
      // Set last, because the merges above read the old Weight.
      Weight = w;
    }
    // a recipe mix as an ingredient: values per final (evaporated) weight
    public void ScaleWithFinal()
    {
      // Without a final weight there is nothing to restate, and the values stay per mixed weight.
      if (FinalWeight <= 0) return;
      // For example, 1000 g that ends as 800 g gives f = 1.25, so each share grows by a quarter.
      double f = Weight / FinalWeight;
      foreach (var n in Base) n.Val *= f;
      // Water is then taken from FinalWater instead of being scaled.
      Water.Val = FinalWater / FinalWeight;
      CostPerKg *= f;
      // From here on, the mix counts as an ingredient of the final weight.
      Weight = FinalWeight;
    }

    public string AllergyContain()
    {
      return string.Join(", ", Allergens.Where(a => a.Contains).Select(a => a.Name));
    }
    public string AllergyTrace(string exclude)
    {
      // Skips allergens already listed as contained, as well as any whose name appears as a
      // substring of exclude; a null exclude filters nothing further.
      return string.Join(", ", Allergens.Where(a => a.Trace && !a.Contains && (exclude == null || !exclude.Contains(a.Name))).Select(a => a.Name));
    }
    public string AllergyOther()
    {
      return string.Join(", ", Allergens.Where(a => a.Other).Select(a => a.Name));
    }
    // category -> its sub-ingredients, largest first
    public Dictionary<string, string> IngredientsStringsCategory()
    {
      // One entry per category, with names joined by commas in descending order of amount.
      return SubIngredients.GroupBy(s => s.Category)
        .ToDictionary(g => g.Key, g => string.Join(", ", g.OrderByDescending(s => s.Amount).Select(s => s.Name)));
    }

    public RecipeItem RecipeItem(int owner, bool addin)
    {
      // Copies the recipe fields into a new RecipeItem under the given owner.
      return new RecipeItem
      {
        OwnerID = owner, RecipeID = RecipeID, IngredientID = ID, Weight = Weight, Calc = Calc, Comment = Comment, AddIn = addin,
        Infusion = Infusion, Locked = Locked, Scale = Scale, MinVal = MinVal, MaxVal = MaxVal
      };
    }
    public void Write(XmlWriter w, int owner, bool addin)
    {
      // Writes the fields that FromXml reads back; FromXml finds the ingredient again by Name,
      // then by IngredientID.
      ixml.Write(w, "Name", Name);
      ixml.Write(w, "IngredientID", ID);
      ixml.Write(w, "RecipeID", RecipeID);
      ixml.Write(w, "Weight", Weight);
      ixml.Write(w, "Calc", Calc);
      ixml.Write(w, "Comment", Comment);
      ixml.Write(w, "Infusion", Infusion);
      ixml.Write(w, "Locked", Locked);
      ixml.Write(w, "Scale", Scale);
      ixml.Write(w, "MinVal", MinVal);
      ixml.Write(w, "MaxVal", MaxVal);
    }
    public static Ingredient FromXml(XmlNode n)
    {
      string name = ixml.ReadString(n, "Name", "");
      int id = ixml.ReadInt(n, "IngredientID", -1), rid = ixml.ReadInt(n, "RecipeID", -1);
      Ingredient i = null;
      // A known RecipeID takes precedence: that recipe, as an ingredient, is used.
      if (rid >= 0 && A.DataStore.RecipesById.ContainsKey(rid)) i = A.DataStore.RecipesById[rid].AsIngredient();
      else
      {
        // Otherwise the name is matched first, against either the translated or the untranslated
        // name, and the ID is tried only when no name matches.
        var f = A.DataStore.IngredientsById.Values.FirstOrDefault(x => x.Name == name || x.NameUntranslated == name);
        if (f == null) A.DataStore.IngredientsById.TryGetValue(id, out f);
        if (f != null) i = new Ingredient(f);
      }
      // Null when neither a recipe nor a stored ingredient is found.
      if (i == null) return null;
      i.Weight = ixml.ReadDouble(n, "Weight", 0);
      i.Calc = ixml.ReadString(n, "Calc", "");
      i.Comment = ixml.ReadString(n, "Comment", "");
      i.Infusion = ixml.ReadBool(n, "Infusion", false);
      i.Locked = ixml.ReadBool(n, "Locked", false);
      i.Scale = ixml.ReadDouble(n, "Scale", 1);
      // Missing MinVal and MaxVal keep the values of the found ingredient.
      i.MinVal = ixml.ReadDouble(n, "MinVal", i.MinVal);
      i.MaxVal = ixml.ReadDouble(n, "MaxVal", i.MaxVal);
      return i;
    }
    // the database ingredient of this name, else this one added to the database
    public static Ingredient FindOrAdd(Ingredient ing, string category)
    {
      // Compares untranslated names without regard to case, and returns a copy of the stored
      // ingredient when one matches.
      var f = A.DataStore.IngredientsById.Values.FirstOrDefault(x => x.NameUntranslated.ToUpperInvariant() == ing.NameUntranslated.ToUpperInvariant());
      if (f != null) return new Ingredient(f);
      // Uses an existing category of that name, or inserts a new one.
      ing.Category = A.DataStore.CategoriesById.Values.FirstOrDefault(x => x.Name == category) ?? Category.Insert(category);
      // Forces SaveToDB to insert a new row; the object passed in is the one saved and returned.
      ing.ID = -1;
      ing.Save();
      return ing;
    }

    public void Save()
    {
      // The timestamp is set before writing so that the row and the store carry the same date.
      ChangedDate = DateTime.Now;
      SaveToDB();
      // Stores a copy, so later edits to this object do not change the store entry until Save is
      // called again.
      A.DataStore.IngredientsById[ID] = new Ingredient(this);
    }
    // one row in Ingredients (a column per Base value), its Allergens and its sub-ingredients (ProdCompos)
    public void SaveToDB()
    {
      var con = new SQLiteConnection("Data Source=" + ICEAPI.ConnectionString());
      try
      {
        con.Open();
        var com = con.CreateCommand();
        if (ID < 0)
        {
          com.CommandText = "INSERT INTO Ingredients(Name) VALUES(@Name)";
          com.Parameters.Add(new SQLiteParameter("@Name", Name));
          com.ExecuteNonQuery();
          // The new rowid becomes ID, which the UPDATE and the child rows below use.
          ID = (int)con.LastInsertRowId;
        }
        var p = new List<SQLiteParameter>
        {
          new SQLiteParameter("@Name", Name), new SQLiteParameter("@NameUntranslated", NameUntranslated), new SQLiteParameter("@OldID", OldID),
          new SQLiteParameter("@CategoryID", CategoryID), new SQLiteParameter("@Info", Info), new SQLiteParameter("@CostPerKg", CostPerKg),
          new SQLiteParameter("@GramPermL", GramPermL), new SQLiteParameter("@PortionSize", PortionSize), new SQLiteParameter("@SortOrder", SortOrder),
          new SQLiteParameter("@UsedCnt", UsedCnt), new SQLiteParameter("@NutrientsVerified", NutrientsVerified),
          new SQLiteParameter("@ChangedDate", ChangedDate), new SQLiteParameter("@Files", string.Join("\n", Files))
        };
        // Names each stored value after its column by index, so Base and Columns must stay in the
        // same order.
        p.AddRange(Base.Select((n, k) => new SQLiteParameter("@" + Columns[k], n.Val)));
        com.Parameters.Clear();
        // Builds one SET clause from the parameter names, so each parameter name has to be a
        // column name.
        com.CommandText = "UPDATE Ingredients SET " + string.Join(",", p.Select(x => x.ParameterName.Substring(1) + "=" + x.ParameterName)) + " WHERE ID=@ID";
        com.Parameters.AddRange(p.ToArray());
        // @ID stays in the collection, so the two DELETE commands below reuse it.
        com.Parameters.Add(new SQLiteParameter("@ID", ID));
        com.ExecuteNonQuery();
        // The child rows are deleted and then rewritten in full, so the database matches the
        // current lists.
        com.CommandText = "DELETE FROM ProdCompos WHERE ParentProductID=@ID";
        com.ExecuteNonQuery();
        com.CommandText = "DELETE FROM Allergens WHERE IngredientID=@ID";
        com.ExecuteNonQuery();
        foreach (var a in Allergens)
        {
          // Each allergen row needs a fresh parameter set because the names repeat.
          com.Parameters.Clear();
          com.CommandText = "INSERT INTO Allergens(IngredientID,Name,Contains,Trace,Other) VALUES(@ID,@Name,@Contains,@Trace,@Other)";
          com.Parameters.Add(new SQLiteParameter("@ID", ID));
          com.Parameters.Add(new SQLiteParameter("@Name", a.Name));
          com.Parameters.Add(new SQLiteParameter("@Contains", a.Contains));
          com.Parameters.Add(new SQLiteParameter("@Trace", a.Trace));
          com.Parameters.Add(new SQLiteParameter("@Other", a.Other));
          com.ExecuteNonQuery();
        }
      }
      finally
      {
        con.Close();
      }
      // Sub-ingredients are written after the connection is closed, each one stamped with this ID,
      // which may have been assigned just above.
      foreach (var s in SubIngredients)
      {
        s.IngredientID = ID;
        s.InsertSQL();
      }
    }
  }
}
