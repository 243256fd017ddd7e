/*
 * Collects the calculated properties of an ice cream mix and turns them into a flat list of named
 * RecipeData rows for charts, recipe comparison, user formulas and scripts. AddIngredient feeds
 * each ingredient into the running aggregate I, and every derived value (density, volumes, bound
 * water, ice fraction, costs) is read back from I. GetData builds the rows in a fixed sequence,
 * evaluates the global formulas against the rows built so far, sorts them by name and can then
 * pass them through a script. Fields such as FP, PACn and the freezing curves are only read in
 * this class, so they have to be set before GetData is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Veldevik.Syntax;
using System.IO.Compression;
using static IceCreamCalculator.ICCForm;
using System.Security.Policy;
using System.Data.SqlTypes;
using System.Diagnostics.Metrics;
using System.Net.Http.Headers;
using System.Globalization;
using System.Linq.Expressions;
using System.Web;
using IceCreamCalculator;

namespace IceCreamCalculator
{
 public class RecipeInfo2
 {
  /// <summary>
  /// Recipe may be null. In that case Density, VolumeIceCream and the overrun row fall back to
  /// estimated or global values, and PrepareRecipe returns an empty recipe.
  /// </summary>
  public Recipe2 Recipe;
  /// <summary>
  /// GetData averages FreezingCurve and HardnessCurve at whole degrees from -8 to -16. It does this
  /// only when both curves are non-null; otherwise those rows are left out entirely.
  /// </summary>
  public DoubleMap FreezingCurve;
  public DoubleMap HardnessCurve;
  public DoubleMap FreezingCurve2;
  public DoubleMap FreezingCurve3;

  /// <summary>
  /// This is the aggregate of every ingredient passed to AddIngredient, and all totals, percentages
  /// and costs in GetData come from it.
  /// </summary>
  public Ingredient2 I = new Ingredient2();
  /// <summary>
  /// This list holds new Ingredient2 objects built from each argument, not the arguments
  /// themselves. GetData uses it for per-ingredient rows and category totals.
  /// </summary>
  public List<Ingredient2> Ingredients = new List<Ingredient2>();
  /// <summary>
  /// AddIngredient does not fill this list. GetData lists add-ins separately and prices them all.
  /// Only those without the Infusion flag add weight and volume to the combined mix.
  /// </summary>
  public List<Ingredient2> Addins = new List<Ingredient2>();

  /// <summary>
  /// When this equals the string for key 296, the first GetData row shows the form-wide chart name
  /// instead.
  /// </summary>
  public string ChartName = "";

  /// <summary>
  /// Rate of evaporation (how much % of weight is water that was evaporated)
  /// </summary>
  public double Evaporation;

  public double PACn;

  public double PACtot;

  public double PACtotn;

  /// <summary>
  /// %
  /// </summary>
  public double CrystalH = 40;

  /// <summary>
  /// %
  /// </summary>
  public double CrystalB = 30;

  /// <summary>
  /// Index of Freezing Proints (-10..-22 degrees)
  /// </summary>
  public double FP;

  /// <summary>
  /// Index of Hardness Points
  /// </summary>
  public double HP;

  /// <summary>
  /// Serving Temperature of Ice Cream, C
  /// </summary>
  public double ServingTemp;

  public double ServingTempGelato;

  /// <summary>
  /// Mass fraction of frozen water to mass at -1.3C
  /// </summary>
  public double FWat13;

  /// <summary>
  /// Mass fraction of frozen water to mass at -1.6C
  /// </summary>
  public double FWat16;


  /// <summary>
  /// DoubleParams on -1.3C
  /// </summary>
  public double DP13;

  /// <summary>
  /// DoubleParams on -1.6C
  /// </summary>
  public double DP16;

  /// <summary>
  /// Returns a frozen-water fraction built from b, the water share of the final weight, and the
  /// distance between FP and T. Example: b = 0.6, FP = -3 and T = -12 give ln(10) = 2.3026, so
  /// 0.663 / (1 + 0.3807) ≈ 0.48. At T equal to FP the logarithm is zero, the quotient becomes
  /// infinite and the result is 0. Above FP + 1 the log argument is negative and the result is NaN.
  /// </summary>
  public double XIce(double T)
  {
   double b = I.FinalWater / I.FinalWeight;

   double val = 1.105 * b / (1 + 0.8765 / (Math.Log(FP - T + 1)));
   return val;
  }

  /// <summary>
  /// Bound water estimated from solids.
  /// Using following coefficients: 1 for protein, 5 for fiber, 1 for other solids, 1 for total sugars.
  /// </summary>
  public double BoundWater
  {
   get
   {
    // Each component's PFWater is scaled by 0.01 and weighted 1, except fiber, which is weighted
    // 5. Example: protein 3, fiber 0.5, other solids 1 and sugars 20 give 0.03 + 0.025 + 0.01 +
    // 0.2 = 0.265.
    return 1 * I.Protein.PFWater * 0.01 + 5 * I.Fiber.PFWater * 0.01
     + 1 * I.OtherSolids.PFWater * 0.01 + 1 * I.TotalSugars.PFWater * 0.01;
   }
  }

  public string BoundWaterStr
  {
   get
   {
    // This shows BoundWater times 100 with two decimals in invariant culture, so 0.265 becomes
    // "26.50".
    return (this.BoundWater * 100).ToString("f2", CultureInfo.InvariantCulture);
   }
  }


  public void AddIngredient(Ingredient2 i)
  {
   Ingredients.Add(new Ingredient2(i));
   I.AddIngredient(i);
  }

  /// <summary>
  /// Runs the full GetData, including formulas and the script step. When two rows share a name, the
  /// later row's value wins.
  /// </summary>
  public Dictionary<string, double> ChartData()
  {
   Dictionary<string, double> d = new Dictionary<string, double>();
   foreach (RecipeData rec in this.GetData())
   {
    d[rec.Name] = rec.V;
   }
   return d;
  }

  /// <summary>
  /// Get mass (weight) from volume using mix density.
  /// </summary>
  /// <param name="vol">Volume</param>
  public double WeightFromVolume(double vol)
  {    
   // The result is in whatever mass unit corresponds to the density unit times the volume unit; no
   // conversion is applied.
   return Density * vol;
  }

  /// <summary>
  /// Mix (base) Density
  /// </summary>
  public double Density
  {
   get
   {
    // An explicit recipe density is used only when a recipe is attached and its UseDensity flag is
    // set.
    if (this.Recipe != null && Recipe.UseDensity)
    {
     return Recipe.Density;
    }
    return I.EstimatedDensity;
   }
  }

  /// <summary>
  /// Volume of Mix (base), L
  /// </summary>
  public double VolumeMix
  {
   get
   {
    // Per the summary the result is in litres, and the 0.001 factor scales FinalWeight for that.
    // Example: 1200 with density 1.1 gives 1.2 / 1.1 ≈ 1.09.
    return I.FinalWeight * 0.001 / Density;
   }
  }

  /// <summary>
  /// Volume of Ice Cream (includes overrun), L
  /// </summary>
  public double VolumeIceCream
  {
   get
   {
    // Overrun is a percentage, so 50 turns a 1.09 L mix into 1.09 × 1.5 ≈ 1.64 L.
    if (Recipe == null)
     return VolumeMix * (1 + ICCForm.GlobalOverrun/100.0);
    return VolumeMix * (1 + Recipe.GetOverrun/100.0);
   }
  }


  /// <summary>
  /// Builds one row per ingredient in the given list. The share column always divides by the
  /// aggregate weight I.Weight, even when the list passed is Addins.
  /// </summary>
  public List<RecipeData> GetIngredients(List<Ingredient2> ingredients)
  {
   List<RecipeData> rec = new List<RecipeData>();

   List<Ingredient2> ings = ingredients;

   foreach (Ingredient2 i in ings)
   {
    string name = i.Name;
    // Example: a 300 g ingredient in a 1200 g aggregate shows "25.00". A zero aggregate weight
    // yields NaN or Infinity text.
    rec.Add(new RecipeData(name, i.WeightStr, ICEAPI.GetString(296), (100.0 * i.Weight / I.Weight).ToString("f2", CultureInfo.InvariantCulture), i.CostPerKg.Str ));
   }
   return rec;
  }

  /// <summary>
  /// Row order before sorting matters because formulas can only see rows added earlier. Passing
  /// runscript as false skips the script step; the script also needs ICCForm.EnableScripts to be
  /// set.
  /// </summary>
  public List<RecipeData> GetData(bool runscript = true)
  {
   List<RecipeData> d = new List<RecipeData>();


   if (ChartName == ICEAPI.GetString(296))
    d.Add(new RecipeData(ICEAPI.GetString(1504), ICCForm.ChartName, 0, ICEAPI.GetString(296)));
   else
    d.Add(new RecipeData(ICEAPI.GetString(1504), ChartName, 0, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(256), I.MilkFat.PWStr + ICEAPI.GetString(32), I.MilkFat.PW, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(2075), I.POD.PWStr, I.POD.PW, ICEAPI.GetString(296)));


   d.Add(new RecipeData(ICEAPI.GetString(1607), ICEAPI.CtoFS(FP), FP, ICEAPI.GetString(296), useInEval: true));


   if (FreezingCurve != null && HardnessCurve != null)
   {
    double d81, d82, d83, d84, d85, d86, d87, d88, d89;

    // Each value is the mean of the two curves at one whole degree, from -8 (d81) down to -16
    // (d89).
    d81 = (FreezingCurve.Get(-8) + HardnessCurve.Get(-8))/2;
    d82 = (FreezingCurve.Get(-9) + HardnessCurve.Get(-9))/2;
    d83 = (FreezingCurve.Get(-10) + HardnessCurve.Get(-10))/2;
    d84 = (FreezingCurve.Get(-11) + HardnessCurve.Get(-11))/2;
    d85 = (FreezingCurve.Get(-12) + HardnessCurve.Get(-12))/2;
    d86 = (FreezingCurve.Get(-13) + HardnessCurve.Get(-13))/2;
    d87 = (FreezingCurve.Get(-14) + HardnessCurve.Get(-14))/2;
    d88 = (FreezingCurve.Get(-15) + HardnessCurve.Get(-15))/2;
    d89 = (FreezingCurve.Get(-16) + HardnessCurve.Get(-16))/2;

    d.Add(new RecipeData(ICEAPI.GetString(1605), d81.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d81, ICEAPI.GetString(2077)));
    d.Add(new RecipeData(ICEAPI.GetString(1650), d82.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d82, ICEAPI.GetString(2081)));
    d.Add(new RecipeData(ICEAPI.GetString(1651), d83.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d83, ICEAPI.GetString(2085)));
    d.Add(new RecipeData(ICEAPI.GetString(1652), d84.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d84, ICEAPI.GetString(2089)));
    d.Add(new RecipeData(ICEAPI.GetString(1653), d85.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d85, ICEAPI.GetString(2093)));
    d.Add(new RecipeData(ICEAPI.GetString(1654), d86.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d86, ICEAPI.GetString(2097)));
    d.Add(new RecipeData(ICEAPI.GetString(1655), d87.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d87, ICEAPI.GetString(2101)));
    d.Add(new RecipeData(ICEAPI.GetString(1656), d88.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d88, ICEAPI.GetString(2105)));
    d.Add(new RecipeData(ICEAPI.GetString(1657), d89.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), d89, ICEAPI.GetString(2109)));
   }

   // The raw weight and the final weight can differ. Their difference is shown further down as a
   // separate row.
   d.Add(new RecipeData(ICEAPI.GetString(1115), I.WeightStr + ICEAPI.GetString(1436), I.Weight, ICEAPI.GetString(1439)));

   d.Add(new RecipeData(ICEAPI.GetString(1438), I.FinalWeightStr + ICEAPI.GetString(1436), I.FinalWeight, ICEAPI.GetString(1437)));
   d.Add(new RecipeData(ICEAPI.GetString(1327), I.FinalWaterStr + ICEAPI.GetString(1436), I.FinalWater, ICEAPI.GetString(1581)));
   d.Add(new RecipeData(ICEAPI.GetString(33), BoundWaterStr + ICEAPI.GetString(32), 100 * BoundWater, ICEAPI.GetString(1)));

   // Both serving temperatures are stored in Celsius. The display text and the numeric value both
   // go through the Celsius-to-Fahrenheit helpers.
   d.Add(new RecipeData(ICEAPI.GetString(2103), ICEAPI.CtoFS(ServingTemp), ICEAPI.CtoF(ServingTemp), ICEAPI.GetString(2111), useInEval: true));
   d.Add(new RecipeData(ICEAPI.GetString(2102), ICEAPI.CtoFS(ServingTempGelato), ICEAPI.CtoF(ServingTempGelato), ICEAPI.GetString(2107), useInEval: true));

   // The numeric value is always the mapped serving temperature. Only when PAC is above 240 and at
   // most 420 does the text show that temperature; outside that range it shows the fixed string
   // for key 409.
   double PAC2_f = ICEAPI.CtoF(this.ServingTempFromPac(I.PAC.PW));
   if (I.PAC.PW <= 240)
    d.Add(new RecipeData(ICEAPI.GetString(1606), ICEAPI.GetString(409), PAC2_f, ICEAPI.GetString(296), useInEval: true));
   else if (I.PAC.PW > 420)
    d.Add(new RecipeData(ICEAPI.GetString(1606), ICEAPI.GetString(409), PAC2_f, ICEAPI.GetString(296), useInEval: true));
   else
    d.Add(new RecipeData(ICEAPI.GetString(1606), ICEAPI.CtoFS(this.ServingTempFromPac(I.PAC.PW)), PAC2_f, ICEAPI.GetString(296), useInEval: true));

   d.Add(new RecipeData(ICEAPI.GetString(1373), I.Energy.PWStr + ICEAPI.GetString(1355), I.Energy.PW, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(2106), I.EnergyKJ.PWStr + ICEAPI.GetString(2110), I.EnergyKJ.PW, ICEAPI.GetString(296)));

   // Multiplies protein by 4, the usual energy factor per gram of protein, so 3.5 becomes "14.00".
   d.Add(new RecipeData(ICEAPI.GetString(1369), Math.Round(I.Protein.PW * 4, 2).ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(1355), I.Protein.PW * 4, ICEAPI.GetString(296)));
   // This is the saturated-to-unsaturated fat ratio as a percentage. Zero unsaturated fat gives
   // Infinity or NaN.
   d.Add(new RecipeData(ICEAPI.GetString(852), (100.0 * I.SaturatedFat.Val / I.UnsaturatedFat.Val).ToString("f3", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), 100.0 * I.SaturatedFat.Val / I.UnsaturatedFat.Val, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(1081), (I.CostPerKg.PW*10).ToString("f2", CultureInfo.InvariantCulture), I.CostPerKg.PW*10, ICEAPI.GetString(1080)));
   // These three rows divide the total cost by the ice cream volume, divide it by the mix volume,
   // and show it undivided. All three use the same WVal, so they differ only in the divisor.
   d.Add(new RecipeData(ICEAPI.GetString(2099), (I.CostPerKg.WVal/VolumeIceCream).ToString("f2", CultureInfo.InvariantCulture), (I.CostPerKg.WVal/VolumeIceCream), ICEAPI.GetString(2100)));
   d.Add(new RecipeData(ICEAPI.GetString(2108), (I.CostPerKg.WVal/VolumeMix).ToString("f2", CultureInfo.InvariantCulture), (I.CostPerKg.WVal/VolumeMix), ICEAPI.GetString(2098)));
   d.Add(new RecipeData(ICEAPI.GetString(1075), (I.CostPerKg.WVal).ToString("f2", CultureInfo.InvariantCulture), I.CostPerKg.WVal, ICEAPI.GetString(2112)));
   // Example: 1250 raw and 1200 final give a loss of 50.00.
   d.Add(new RecipeData(ICEAPI.GetString(1658), (I.Weight - I.FinalWeight).ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(1436), (I.Weight - I.FinalWeight), ICEAPI.GetString(2104)));
   d.Add(new RecipeData(ICEAPI.GetString(853), (Evaporation * 100).ToString("f3", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), Evaporation * 100, ICEAPI.GetString(296)));
   // The volume in litres is multiplied by the factor of the unit selected on the form. The unit
   // label is appended after a space.
   d.Add(new RecipeData(ICEAPI.GetString(1236), (VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " " + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, ICEAPI.GetString(2113)));
   d.Add(new RecipeData(ICEAPI.GetString(1623), (VolumeIceCream * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " " + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, VolumeIceCream * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, ICEAPI.GetString(2095)));
   // Final weight per litre of ice cream, scaled by 1000. For example, 1200 over 1.64 L gives
   // 0.73.
   d.Add(new RecipeData(ICEAPI.GetString(2086), (I.FinalWeight/(1000*VolumeIceCream)).ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(1323), I.FinalWeight / (1000 * VolumeIceCream), ICEAPI.GetString(2094)));
   d.Add(new RecipeData(ICEAPI.GetString(2087), (I.FinalWater/I.FinalWeight*100).ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), I.FinalWater / I.FinalWeight * 100, ICEAPI.GetString(296)));

   d.Add(new RecipeData(ICEAPI.GetString(1336), I.HF.PWStr, I.HF.PW, ICEAPI.GetString(1602)));
   d.Add(new RecipeData(ICEAPI.GetString(1456), I.PAC.PWStr, I.PAC.PW, ICEAPI.GetString(1660)));
   d.Add(new RecipeData(ICEAPI.GetString(1387), this.PACn.ToString("f3", System.Globalization.CultureInfo.InvariantCulture), PACn, ICEAPI.GetString(2115)));
   d.Add(new RecipeData(ICEAPI.GetString(1696), this.PACtot.ToString("f3", System.Globalization.CultureInfo.InvariantCulture), PACtot, ICEAPI.GetString(2203)));
   d.Add(new RecipeData(ICEAPI.GetString(1697), this.PACtotn.ToString("f3", System.Globalization.CultureInfo.InvariantCulture), PACtotn, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(2114), ICCForm.ServingTempIceCream.ToString("f0", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), ICCForm.ServingTempIceCream, ICEAPI.GetString(2116)));
   d.Add(new RecipeData(ICEAPI.GetString(2204), ICCForm.ServingTempGelato.ToString("f0", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), ICCForm.ServingTempGelato, ICEAPI.GetString(2117)));
   // The overrun shown comes from the same source VolumeIceCream uses, so the two rows stay
   // consistent.
   if (Recipe != null)
    d.Add(new RecipeData(ICEAPI.GetString(2088), Recipe.GetOverrun.ToString("f0", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), Recipe.GetOverrun, ICEAPI.GetString(296)));
   else
    d.Add(new RecipeData(ICEAPI.GetString(2088), GlobalOverrun.ToString("f0", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), GlobalOverrun, ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(779), Density.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(746), Density, ICEAPI.GetString(2202)));

   // Fat, sugar and alcohol fractions plus the water fraction are summed, scaled to percent and
   // subtracted from 100. For example, 0.08 + 0.18 + 0 + 0.62 leaves 12.00.
   d.Add(new RecipeData(ICEAPI.GetString(2090), (100.0-(I.TotalFat.Val + I.TotalSugars.Val + I.Alcohol.Val + I.FinalWater / I.FinalWeight) * 100.0).ToString("f2", CultureInfo.InvariantCulture)+ ICEAPI.GetString(32), 100.0-(I.TotalFat.Val + I.TotalSugars.Val + I.Alcohol.Val + I.FinalWater / I.FinalWeight) * 100.0, ICEAPI.GetString(296)));
   // Emulsifier weight as a percentage of fat weight, so 2 g against 100 g of fat shows "2".
   d.Add(new RecipeData(ICEAPI.GetString(2118), ((I.Emulsifiers.WVal * 100) / I.TotalFat.WVal).ToString("f0", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), (I.Emulsifiers.WVal * 100) / I.TotalFat.WVal, ICEAPI.GetString(296)));

   // Each call adds three rows. Because the reference is TotalSolids, the TotalSolids share row
   // shows 100, as does TotSugars2, which is measured against itself.
   d.AddRange(ItemData(I.TotalFat,      I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.MilkFat,       I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.CacaoFat,      I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.OtherFat,      I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.SaturatedFat,  I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.UnsaturatedFat,I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.TransFat,      I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.TotalSolids,   I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.OtherSolids,   I.TotalSolids,   ICEAPI.GetString(2123))); 
   d.AddRange(ItemData(I.CacaoSolids,   I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.MSNF,          I.TotalSolids,   ICEAPI.GetString(2119))); 
   d.AddRange(ItemData(I.MilkSolids,    I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.TSNF,          I.TotalSolids,   ICEAPI.GetString(2124))); 
   d.AddRange(ItemData(I.Protein,       I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.Carbohydrates, I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.CarbohydratesEU,I.TotalSolids,  ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.Cholesterol,    I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.Fiber,          I.TotalSolids,   ICEAPI.GetString(296))); 
   d.AddRange(ItemData(I.Starch,         I.TotalSolids,   ICEAPI.GetString(2120))); 
   d.AddRange(ItemData(I.TSNFS,          I.TotalSolids,   ICEAPI.GetString(2125))); 
   d.AddRange(ItemData(I.TotalSugars,    I.TotalSolids,   ICEAPI.GetString(1659))); 
   d.AddRange(ItemData(I.TotSugars2,    I.TotSugars2,     ICEAPI.GetString(2121))); 
   d.AddRange(ItemData(I.AddedSugars,   I.TotalSolids,    ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Sugar,         I.TotalSolids,    ICEAPI.GetString(1661)));
   d.AddRange(ItemData(I.Lactose,       I.TotalSolids,    ICEAPI.GetString(296)));
   d.Add(new RecipeData(ICEAPI.GetString(2179),  I.Lactose.ConcentrationStr + ICEAPI.GetString(32), I.Lactose.Concentration, ICEAPI.GetString(296)));

   d.AddRange(ItemData(I.Polyols,       I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Stabilizers,   I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Emulsifiers,   I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Salt,          I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Sodium,        I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.VitaminD,      I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Iron,          I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Potassium,     I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Calcium,       I.TotalSolids,   ICEAPI.GetString(296)));
   d.AddRange(ItemData(I.Alcohol,       I.TotalSolids,   ICEAPI.GetString(296)));
   // The user-defined items take their row names from the form's user labels through
   // NamedItemData.
   d.AddRange(NamedItemData(I.User1,         I.TotalSolids,   ICCForm.User1));
   d.AddRange(NamedItemData(I.User2,         I.TotalSolids,   ICCForm.User2));
   d.AddRange(NamedItemData(I.User3,         I.TotalSolids,   ICCForm.User3));
   d.AddRange(NamedItemData(I.User4,         I.TotalSolids,   ICCForm.User4));
   d.AddRange(NamedItemData(I.User5,         I.TotalSolids,   ICCForm.User5));
   d.AddRange(NamedItemData(I.User6,         I.TotalSolids,   ICCForm.User6));

   // The value stays 0 unless the mix volume is positive.
   double voltipless = 0;
   if (VolumeMix > 0)
   {
    //https://journals.oslomet.no/index.php/foodandnutritionresearch/article/view/3867#:~:text=Tipsiness%20threshold%20for%20ice%20cream%20with%20a%20single%20alcohol,40%20%25%20%28%2028.1%20%C2%B1%202.1g%2010%20cl2%29%20at%20-14.7%20%C2%A0C
    voltipless = (I.Alcohol.WVal / 0.789) / (VolumeIceCream * 10);
   }
   d.Add(new RecipeData(ICEAPI.GetString(2178), (voltipless).ToString("f3", CultureInfo.InvariantCulture), voltipless, ICEAPI.GetString(296)));

   // Every ingredient and add-in gets its own row, named with a fixed prefix plus its name, so two
   // items with the same name produce rows with the same name.
   foreach ( Ingredient2 i in Ingredients )
   {
    d.Add(new RecipeData(ICEAPI.GetString(1047) + i.Name, i.WeightStr + ICEAPI.GetString(1436), i.Weight, ICEAPI.GetString(1104)));
   }

   foreach (Ingredient2 i in Addins)
   {
    d.Add(new RecipeData(ICEAPI.GetString(2180) + i.Name, i.WeightStr + ICEAPI.GetString(1436), i.Weight, ICEAPI.GetString(2181)));
   }

   // A fresh calculation of the prepared recipe supplies the sub-ingredient list. The text uses
   // "f2" in the current culture, while the value is a fraction, so 12.5 becomes 0.125.
   Ingredient2 ingredientData = this.PrepareRecipe(Recipe).Calc(true, 4).I;

   foreach (IngredientData ingredient in ingredientData.Ingredients)
   {
    d.Add(new RecipeData(ICEAPI.GetString(2182) + ingredient.Name, ingredient.Amount.ToString("f2") + "%", ingredient.Amount * 0.01, ICEAPI.GetString(2176)));
   }

   // all receives every add-in. INFUS receives only the add-ins whose Infusion flag is false, and
   // those are the ones counted as added weight and volume.
   Recipe2 all = new Recipe2(); Recipe2 INFUS = new Recipe2();
   foreach (Ingredient2 i in Addins)
   {
    all.ingredients.Add(new Ingredient2(i));
    if (!i.Infusion)
     INFUS.ingredients.Add(new Ingredient2(i));
   }

   RecipeInfo2 allc = all.Calc(true, 4);
   RecipeInfo2 infusc = INFUS.Calc(true, 4);

   double cost = I.CostPerKg.WVal + allc.I.CostPerKg.WVal;
   // Dividing weight by GramPermL gives millilitres. With no counted add-ins this is 0/0, so the
   // NaN or Infinity result is reset to 0.
   double volAdded = infusc.I.Weight / infusc.I.GramPermL; if ( double.IsInfinity(volAdded) | double.IsNaN(volAdded) ) volAdded = 0;
   double wMix = I.FinalWeight + infusc.I.Weight;
   // volAdded is in millilitres, so 0.001 puts it in the same units as VolumeIceCream before
   // adding.
   double volMix = VolumeIceCream + volAdded * 0.001;

   // Example: a cost of 6.00 over 1500 g gives 6 / 1.5 = 4.00 per kg, and the same cost over 2.0 L
   // gives 3.00 per litre.
   double costmix = cost / (wMix * 0.001);
   double costMixLitres = cost / volMix;


   d.Add(new RecipeData(ICEAPI.GetString(2183), (allc.I.CostPerKg.WVal).ToString("f2", CultureInfo.InvariantCulture), allc.I.CostPerKg.WVal, ICEAPI.GetString(2173)));
   d.Add(new RecipeData(ICEAPI.GetString(2174), (cost).ToString("f2", CultureInfo.InvariantCulture), cost, ICEAPI.GetString(2175)));
   d.Add(new RecipeData(ICEAPI.GetString(2177), infusc.I.WeightStr + ICEAPI.GetString(1436), infusc.I.Weight, ICEAPI.GetString(2185)));
   d.Add(new RecipeData(ICEAPI.GetString(2184), infusc.I.GramPermL.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(746), infusc.I.GramPermL, ICEAPI.GetString(2186)));
   d.Add(new RecipeData(ICEAPI.GetString(2205), costmix.ToString("f2", CultureInfo.InvariantCulture), costmix, ICEAPI.GetString(2201)));
   d.Add(new RecipeData(ICEAPI.GetString(2069), volAdded.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(2189), volAdded, ICEAPI.GetString(2187)));
   d.Add(new RecipeData(ICEAPI.GetString(2190), (volMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString("f2", System.Globalization.CultureInfo.InvariantCulture) + " " + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, volMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, ICEAPI.GetString(2188)));
   d.Add(new RecipeData(ICEAPI.GetString(2191), (wMix / (1000 * volMix)).ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(1323), wMix / (1000 * volMix), ICEAPI.GetString(2196)));
   d.Add(new RecipeData(ICEAPI.GetString(2192), costMixLitres.ToString("f2", CultureInfo.InvariantCulture), costMixLitres, ICEAPI.GetString(2193)));

   // Every database category starts at 0, so each one appears even when unused. Categories found
   // only in Ingredients are added as they appear.
   Dictionary<string, double> ingdb = this.EmptyCategoryTotals();
   foreach (Ingredient2 i in Ingredients)
   {
    if (!ingdb.ContainsKey(i.Category))
     ingdb[i.Category] = 0;
    ingdb[i.Category] += i.Weight;
   }

   foreach (KeyValuePair<string, double> dd in ingdb)
   {
    d.Add(new RecipeData(ICEAPI.GetString(2197) + dd.Key, dd.Value.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(1436), dd.Value, ICEAPI.GetString(2198)));
   }

   // This snapshot holds only rows built so far, keyed by name with the last duplicate winning.
   // Formulas therefore cannot read each other's results.
   Dictionary<string, double> Var = new Dictionary<string, double>();
   foreach (RecipeData dd in d)
   {
    Var[dd.Name] = dd.V;
   }

   // The info and error outputs of Eval are discarded. When the formula's info text trims to the
   // string for key 296, the hint falls back to the formula text.
   foreach (Formula f in ICCForm.Formulas)
   {
    f.Eval(Var, out string info, out string err);
    string hint = f.info;
    if (hint.Trim() == ICEAPI.GetString(296))
     hint = f.f;
    d.Add(new RecipeData(f.name, f.ToString(), f.val, hint, formula: f));
   }

   // String.CompareTo compares using the current culture. Sorting happens after the formula rows
   // are added and before the script, so the script receives the sorted list and its returned list
   // replaces it.
   d.Sort(delegate (RecipeData a, RecipeData b)
   {
    return a.Name.CompareTo(b.Name);
   });

   if ( ICCForm.EnableScripts & runscript )
    {
    RunScripts rs = new RunScripts(d);
    d = rs.EvalLUA(ICCForm.LUAScript);
   }

   return d;
  }


  /// <summary>
  /// A null recipe yields an empty Recipe2. Otherwise the copy gets its non-infusion add-ins
  /// appended to its ingredients. Any ingredient without sub-ingredients gets a single entry for
  /// itself at 100, so every item contributes to the ingredient list.
  /// </summary>
  Recipe2 PrepareRecipe(Recipe2 r)
  {
   if (r == null) return new Recipe2();

   Recipe2 nr = new Recipe2(r);
   foreach (Ingredient2 i in nr.addins)
   {
    if (i.Infusion == false)
     nr.ingredients.Add(i);
   }
   foreach (Ingredient2 i in nr.ingredients)
   {
    if (i.Ingredients.Count <= 0)
    {
     IngredientData d = new IngredientData(i.Name, 100, false, ICEAPI.GetString(1514));

     i.Ingredients.Add(d);
     d.NameUntranslated = i.NameUntranslated;
    }
   }
   return nr;
  }


  /// <summary>
  /// Starting from the database means the category order and set follow ICCForm.database, and
  /// duplicate categories collapse into one key.
  /// </summary>
  Dictionary<string, double> EmptyCategoryTotals()
  {
   Dictionary<string, double> ret = new Dictionary<string, double>();
   foreach (Ingredient2 i in ICCForm.database)
   {
    ret[i.Category] = 0;
   }
   return ret;
  }



  /// <summary>
  /// Keys rows by name, and a later duplicate replaces an earlier one. runscript is passed through
  /// to GetData.
  /// </summary>
  public Dictionary<string, RecipeData> GetDataDict(bool runscript=true)
  {
   Dictionary<string, RecipeData> ret = new Dictionary<string, RecipeData>();

   foreach (RecipeData d in this.GetData(runscript))
   {
    ret[d.Name] = d;
   }
   return ret;
  }


 
  /// <summary>
  /// Adds the second item's Val to a new copy of subItem, then reports that sum's PW and PFWater
  /// under the given name.
  /// </summary>
  IEnumerable<RecipeData> SummedItemData(string name, IngredientItem2 subItem, IngredientItem2 FS_PW_PSW)
  {
   List<RecipeData> d = new List<RecipeData>();
   IngredientItem2 sum = new IngredientItem2(subItem);
   sum.Val += FS_PW_PSW.Val;
   d.Add(new RecipeData(name, sum.PWStr + ICEAPI.GetString(32), sum.PW, ICEAPI.GetString(296)));
   d.Add(new RecipeData(name + ICEAPI.GetString(2194), sum.PFWaterStr + ICEAPI.GetString(32), sum.PFWater, ICEAPI.GetString(296)));

   return d;
  }

  double ServingTempFromPac(double d)
  {
   // This is a two-point map from PAC 241 to -10 °C and from 421 to -19 °C. GetData shows its
   // result as text only for PAC values above 240 and up to 420.
   DoubleMap Tg = new DoubleMap();
   Tg.Add(241, -10);
   Tg.Add(421, -19);
   return Tg.Get(d);
  }

  /// <summary>
  /// Used for comparison of one Recipe with another recipe. Returns dictionary of items lie "Energy" etc (see the source code).
  /// </summary>
  /// <returns></returns>
  public Dictionary<string, double> GetBalanceData()
  {
   // Each item gives two keys: its name for PW, and its name plus the key-2194 suffix for PFWater.
   // GetData uses the same suffix for its PFWater rows. User items and the cost and volume figures
   // are not included.
   Dictionary<string, double> d = new Dictionary<string, double>();

   AddBalanceItem(I.Energy, d);
   AddBalanceItem(I.TotalFat, d);
   AddBalanceItem(I.MilkFat, d);
   AddBalanceItem(I.CacaoFat, d);
   AddBalanceItem(I.OtherFat, d);
   AddBalanceItem(I.SaturatedFat, d);
   AddBalanceItem(I.UnsaturatedFat, d);
   AddBalanceItem(I.TransFat, d);
   AddBalanceItem(I.TotalSolids, d);
   AddBalanceItem(I.OtherSolids, d);
   AddBalanceItem(I.CacaoSolids, d);
   AddBalanceItem(I.MSNF, d);
   AddBalanceItem(I.TSNF, d);
   AddBalanceItem(I.Protein, d);
   AddBalanceItem(I.Carbohydrates, d);
   AddBalanceItem(I.Fiber, d);
   AddBalanceItem(I.TotalSugars, d);
   AddBalanceItem(I.AddedSugars, d);
   AddBalanceItem(I.Sugar, d);
   AddBalanceItem(I.TotSugarLabel, d);
   AddBalanceItem(I.Lactose, d);
   AddBalanceItem(I.Polyols, d);
   AddBalanceItem(I.Stabilizers, d);
   AddBalanceItem(I.Emulsifiers, d);
   AddBalanceItem(I.Salt, d);
   AddBalanceItem(I.Alcohol, d);
   return d;
  }

  void AddBalanceItem(IngredientItem2 it, Dictionary<string, double> d)
  {
   // An item whose name repeats overwrites the earlier entries.
   d[it.Name] = it.PW;
   d[it.Name + ICEAPI.GetString(2194)] = it.PFWater;
  }


  /// <summary>
  /// Adds three rows: PW with catName as its hint, PFWater, and the item's WVal as a percentage of
  /// the reference WVal. Example: 180 against 400 shows "45.00". A zero reference gives NaN or
  /// Infinity.
  /// </summary>
  List<RecipeData> ItemData(IngredientItem2 subItem, IngredientItem2 FS_PW_PSW, string catName="")
  {
   List<RecipeData> d = new List<RecipeData>();


   string category = subItem.Name;
   d.Add(new RecipeData(category, subItem.PWStr + ICEAPI.GetString(32), subItem.PW, catName));
   d.Add(new RecipeData(category + ICEAPI.GetString(2194), subItem.PFWaterStr + ICEAPI.GetString(32), subItem.PFWater, ICEAPI.GetString(296)));
   double fixedvalue = FS_PW_PSW.WVal;
   double temp1 = subItem.WVal;
   double total = 100.0 * temp1 / fixedvalue;
   d.Add(new RecipeData(category + ICEAPI.GetString(2195), total.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), (total), ICEAPI.GetString(296)));

   return d;
  }

  /// <summary>
  /// Works like ItemData, except that the row name is replaced by overrideCatName when that is
  /// neither null nor the key-296 string. The hint is always the key-296 string.
  /// </summary>
  List<RecipeData> NamedItemData(IngredientItem2 subItem, IngredientItem2 FS_PW_PSW, string overrideCatName)
  {
   List<RecipeData> d = new List<RecipeData>();


   string category = subItem.Name;

   if (overrideCatName != null)
   {
    if (overrideCatName != ICEAPI.GetString(296))
    {
     category = overrideCatName;
    }
   }

   d.Add(new RecipeData(category, subItem.PWStr + ICEAPI.GetString(32), subItem.PW, ICEAPI.GetString(296)));
   d.Add(new RecipeData(category + ICEAPI.GetString(2194), subItem.PFWaterStr + ICEAPI.GetString(32), subItem.PFWater, ICEAPI.GetString(296)));
   double fixedvalue = FS_PW_PSW.WVal;
   double temp1 = subItem.WVal;
   double total = 100.0 * temp1 / fixedvalue;
   d.Add(new RecipeData(category + ICEAPI.GetString(2195), total.ToString("f2", CultureInfo.InvariantCulture) + ICEAPI.GetString(32), (total), ICEAPI.GetString(296)));

   return d;
  }



 }
}
