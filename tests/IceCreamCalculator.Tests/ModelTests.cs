/*
 * Checks the recipe model without any window: totals and derived figures from three hand-built
 * ingredients, the same recipe computed through Recipe2, the interpolating map, formula evaluation
 * and a Recipe2 file round trip. A second class checks that saving an ingredient writes its row
 * and its parts to a new database. Ing and ThreeIngredients build the shared 1000 g recipe, with
 * every content given as a fraction of a gram.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IceCreamCalculator;
using Xunit;

public class ModelTests
{
  // milk 600 g, cream 250 g, sugar 150 g (values per g)
  static Ingredient Ing(string name, double w, double water, double fat, double msnf, double protein, double sugars, double pac, double cost)
  {
    var i = new Ingredient { Name = name, CostPerKg = cost };
    // Total solids is set to 1 − water, and milk fat and POD copy fat and PAC, so one argument
    // fills both values.
    i.Water.Val = water; i.TotalSolids.Val = 1 - water; i.TotalFat.Val = fat; i.MilkFat.Val = fat; i.MSNF.Val = msnf;
    i.Protein.Val = protein; i.TotalSugars.Val = sugars; i.PAC.Val = pac; i.POD.Val = pac;
    i.Weight = w;
    return i;
  }
  static Recipe ThreeIngredients()
  {
    var r = new Recipe();
    r.Ingredients.Add(Ing("Milk", 600, 0.875, 0.035, 0.09, 0.034, 0.048, 0.048, 1.0));
    r.Ingredients.Add(Ing("Cream", 250, 0.58, 0.35, 0.06, 0.02, 0.03, 0.03, 4.0));
    r.Ingredients.Add(Ing("Sugar", 150, 0, 0, 0, 0, 1, 1, 1.5));
    return r;
  }

  [Fact]
  public void RecipeTotalsFromThreeIngredients()
  {
    // VolumeUnits is static and shared, so a unit is added only when the list is still empty.
    if (ICCForm.VolumeUnits.Count == 0)
      ICCForm.VolumeUnits.Add(new KeyValuePair<string, double>("l", 1)); // as the main window sets them
    var r = ThreeIngredients();
    r.Calc();
    Assert.Equal(1000, r.TotalWeight, 6);
    // Cost: 0.6 kg × 1.0 + 0.25 kg × 4.0 + 0.15 kg × 1.5 = 0.6 + 1.0 + 0.225 = 1.825.
    Assert.Equal(1.825, r.TotalCost, 6);
    // Fat: 600 × 0.035 + 250 × 0.35 = 21 + 87.5 = 108.5 g of 1000 g is 10.85 %; MSNF: 54 + 15 = 69
    // g is 6.9 %; solids: 75 + 105 + 150 = 330 g is 33 %; water: 525 + 145 = 670 g.
    Assert.Equal(10.85, r.IMix.TotalFat.PW, 6);
    Assert.Equal(6.9, r.IMix.MSNF.PW, 6);
    Assert.Equal(33.0, r.IMix.TotalSolids.PW, 6);
    Assert.Equal(670, r.IMix.FinalWater, 6);
    // PAC: 28.8 + 7.5 + 150 = 186.3 g in 1000 g, so the percentage 18.63 times 10 gives 186.3.
    Assert.Equal(186.3, r.IMix.PAC.PW * 10, 6);
    Assert.Equal(-1.877, r.FP, 2);
    Assert.Equal(10.85, r.GetDataDict()[baa.bgt.hK()].V, 6);
  }

  // in Fahrenheit the serving temperature from the PAC shows its own value
  [Fact]
  public void ServingTemperatureFromThePacInFahrenheit()
  {
    if (ICCForm.VolumeUnits.Count == 0)
      ICCForm.VolumeUnits.Add(new KeyValuePair<string, double>("l", 1));
    var r = ThreeIngredients();
    // 28.8 + 7.5 + 250 = 286.3 g of PAC in 1100 g is 260.3 per 1000 g.
    r.Ingredients[2].Weight = 250; // PAC 260
    // Celsius is static, so the finally block restores it and later tests do not run in
    // Fahrenheit.
    ICCForm.Celsius = false;
    try
    {
      r.Calc();
      var d = r.GetDataDict(false)[baa.bgt.Jb()];
      // The shown text must be the Fahrenheit value itself, with one invariant-culture decimal and
      // the unit.
      Assert.Equal(d.V.ToString("F1", CultureInfo.InvariantCulture) + " °F", d.Value1);
    }
    finally
    {
      ICCForm.Celsius = true;
    }
  }

  [Fact]
  public void Recipe2GivesTheSameTotals()
  {
    var r2 = new Recipe2 { Name = "R2" };
    foreach (var i in ThreeIngredients().Ingredients)
    {
      var i2 = new Ingredient2 { Name = i.Name };
      i2.Water.Val = i.Water.Val; i2.TotalSolids.Val = i.TotalSolids.Val; i2.TotalFat.Val = i.TotalFat.Val; i2.MilkFat.Val = i.MilkFat.Val;
      i2.MSNF.Val = i.MSNF.Val; i2.Protein.Val = i.Protein.Val; i2.TotalSugars.Val = i.TotalSugars.Val; i2.PAC.Val = i.PAC.Val; i2.POD.Val = i.POD.Val;
      i2.CostPerKg.Val = i.CostPerKg * 0.001;
      i2.Weight = i.Weight;
      r2.ingredients.Add(i2);
    }
    var other = new Ingredient { Name = "Milk" }; // the store's own Milk, of other values, is not the recipe's
    other.TotalFat.Val = 0.035;
    // Removed in the finally block, so the store is left as before even if Calc throws.
    A.DataStore.IngredientsById[-7] = other;
    RecipeInfo2 info;
    try { info = r2.Calc(true, 4); }
    finally { A.DataStore.IngredientsById.Remove(-7); }
    var r = new Recipe(r2);
    foreach (var i2 in r2.ingredients) r.Ingredients.Add(new Ingredient(i2));
    r.Calc();
    Assert.Equal(10.85, info.I.TotalFat.PW, 6);
    Assert.Equal(r.IMix.TotalFat.PW, info.I.TotalFat.PW, 6);
    // Recipe2 reports PAC per 1000 g while Recipe reports a percentage, hence the factor 10.
    Assert.Equal(r.IMix.PAC.PW * 10, info.I.PAC.PW, 6);
    Assert.Equal(r.TotalCost, info.I.CostPerKg.WVal, 6);
    Assert.Equal(r.FP, info.FP, 6);
    Assert.Equal(-1.877, info.FP, 2);
  }

  [Fact]
  public void FreezingCurveInterpolates()
  {
    var d = new DoubleMap();
    // Get interpolates linearly between points: −3 is halfway from −1 (0) to −5 (50), giving 25,
    // and −7.5 is halfway from −5 to −10, giving 65. Beyond either end the end value holds, and
    // Invert swaps keys and values, so 25 maps back to −3.
    d.Add(-1, 0);
    d.Add(-5, 50);
    d.Add(-10, 80);
    Assert.Equal(25, d.Get(-3), 6);
    Assert.Equal(65, d.Get(-7.5), 6);
    Assert.Equal(0, d.Get(0), 6);
    Assert.Equal(80, d.Get(-20), 6);
    Assert.Equal(-3, d.Invert().Get(25), 6);
  }

  [Fact]
  public void FormulaUsesDataNames()
  {
    // 12 / (3 + 1) = 3, shown with one decimal and the suffix " x".
    var f = new Formula("Fat/Protein", "Total fat / (Protein + 1)", 1, " x", "");
    Assert.True(f.Eval(new Dictionary<string, double> { ["Total fat"] = 12, ["Protein"] = 3 }, out _, out _));
    Assert.Equal("3.0 x", f.ToString());
    // With neither name given, Eval fails and reports a non-empty error.
    Assert.False(f.Eval(new Dictionary<string, double>(), out _, out var err));
    Assert.NotEqual("", err);
  }

  [Fact]
  public void Recipe2FileRoundTrip()
  {
    var r = new Recipe2 { Name = "Vanilla", Evaportation = 0.1 };
    r.ingredients.Add(new Ingredient2 { Name = "Milk", Weight = 500 });
    r.ingredients[0].TotalFat.Val = 0.035;
    string f = Path.Combine(Path.GetTempPath(), "modeltest.V1.LZ4");
    Assert.True(r.Save(f));
    var l = Recipe2.Load(f, false);
    File.Delete(f);
    Assert.Equal("Vanilla", l.Name);
    Assert.Equal(0.1, l.Evaportation);
    Assert.Equal(500, l.ingredients[0].Weight);
    Assert.Equal(0.035, l.ingredients[0].TotalFat.Val);
  }
}

public class IngredientDbTests
{
  [Fact]
  public void SaveWritesIngredientRowAndItsParts()
  {
    // A new temporary file for each run; CreateSchema builds the tables in it before anything is
    // saved.
    ICCForm.DatabaseFile = Path.GetTempFileName();
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    var i = new Ingredient { Name = "Milk", UsedCnt = 3 };
    i.TotalFat.Val = 0.035;
    i.SubIngredients.Add(new SubIngredientItem("milk", 100, false));
    i.Allergens.Add(new AllergenItem { Name = "Milk", Contains = true });
    i.Save();
    // Saving twice must not duplicate the parts: the sub-ingredient and allergen counts below must
    // stay at 1.
    i.Save();
    using (var con = new System.Data.SQLite.SQLiteConnection("Data Source=" + ICCForm.DatabaseFile))
    {
      con.Open();
      var r = new System.Data.SQLite.SQLiteCommand("SELECT TotalFat, UsedCnt, (SELECT COUNT(*) FROM ProdCompos), (SELECT COUNT(*) FROM Allergens) FROM Ingredients", con).ExecuteReader();
      Assert.True(r.Read());
      Assert.Equal(0.035, r.GetDouble(0));
      Assert.Equal(3, r.GetInt32(1));
      Assert.Equal(1, r.GetInt32(2));
      Assert.Equal(1, r.GetInt32(3));
    }
    // Save also places the ingredient in the store under the ID it was given.
    Assert.Equal(0.035, A.DataStore.IngredientsById[i.ID].TotalFat.Val);
  }
}
