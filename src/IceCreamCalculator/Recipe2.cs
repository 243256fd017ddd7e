/*
 * Holds a recipe of the older model as public fields that XmlSerializer writes and reads, with
 * ingredient and add-in lists of Ingredient2. Weight balancing, rounding, undo snapshots and the
 * freezing data all go through ToRecipe, which builds a newer Recipe from the same values. For
 * balancing and rounding, TakeWeights then copies only the resulting weights back by list
 * position. Save and Load handle files, and GetRevisions reads revision rows through
 * RecipeDBTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using K4os.Compression.LZ4;

namespace IceCreamCalculator
{
  // the older recipe (Form1 family, RecipeInfo2); files are its XML, LZ4-pickled when the name ends in .LZ4 (*.V1.LZ4)
  public class Recipe2
  {
    public int SQLITEID = -1;
    public int RevisionSQLITEID = -1;
    public int Revision = 1;
    public string Name = "";
    public string Info = "";
    public string Rtf = "";
    public string Barcode = "";
    public string QR = "";
    public string Author = "";
    public string ChartName = "";
    public string Filename = "";
    // the window's layout for this recipe
    public string PanelName = "";
    public string GridName = "";
    public bool ShowNutrients = true;
    public bool ShowFreezeCurve = true;
    public bool ShowAllergy;
    public DateTime Date = DateTime.Now;
    public DateTime ChangedDate = DateTime.Now;
    public bool IsPrivate;
    public bool Locked;
    public bool Flagged;
    public bool Active = true;
    public bool NeedSave;
    public int RateOverall, RateTexture, RateBody, RateTaste, RateColor;
    public int AutoSizeTable = -1;
    public double Evaportation;
    // -1 = the global setting
    public double Overrun = -1;
    public double Density = -1;
    public List<string> Tag = new List<string>();
    public List<Ingredient2> ingredients = new List<Ingredient2>();
    public List<Ingredient2> addins = new List<Ingredient2>();
    /// <summary>
    /// The undo history is kept out of the XML; its entries are Recipe snapshots from ToRecipe.
    /// </summary>
    [XmlIgnore]
    public UndoRedo U = new UndoRedo();

    public Recipe2() { }
    /// <summary>
    /// The tag list and both ingredient lists are rebuilt as new lists of new Ingredient2 objects,
    /// so adding or removing items in the copy leaves the source's lists alone. U is not copied:
    /// the copy starts with the field initializer's empty history.
    /// </summary>
    public Recipe2(Recipe2 r)
    {
      SQLITEID = r.SQLITEID; RevisionSQLITEID = r.RevisionSQLITEID; Revision = r.Revision;
      Name = r.Name; Info = r.Info; Rtf = r.Rtf; Barcode = r.Barcode; QR = r.QR; Author = r.Author; ChartName = r.ChartName; Filename = r.Filename;
      Date = r.Date; ChangedDate = r.ChangedDate; IsPrivate = r.IsPrivate; Locked = r.Locked; Flagged = r.Flagged; Active = r.Active; NeedSave = r.NeedSave;
      RateOverall = r.RateOverall; RateTexture = r.RateTexture; RateBody = r.RateBody; RateTaste = r.RateTaste; RateColor = r.RateColor;
      PanelName = r.PanelName; GridName = r.GridName; ShowNutrients = r.ShowNutrients; ShowFreezeCurve = r.ShowFreezeCurve; ShowAllergy = r.ShowAllergy;
      AutoSizeTable = r.AutoSizeTable; Evaportation = r.Evaportation; Overrun = r.Overrun; Density = r.Density;
      Tag = new List<string>(r.Tag);
      ingredients = r.ingredients.Select(i => new Ingredient2(i)).ToList();
      addins = r.addins.Select(i => new Ingredient2(i)).ToList();
    }
    // the standard base mix (1000 g), from the starter ingredients the user's database has
    public static Recipe2 Standard()
    {
      Recipe2 r = new Recipe2 { Name = LTF.Standard };
      // The in-memory database is used when it has entries; otherwise the ingredients are read
      // through ICEAPI.SQLIngredients2.
      List<Ingredient2> db = ICCForm.database.Count > 0 ? ICCForm.database : ICEAPI.SQLIngredients2();
      foreach (var (n, w) in new[] { ("Whole milk 3.5%", 600.0), ("Cream 35%", 200.0), ("Skim milk powder", 40.0), ("Sucrose", 140.0),
        ("Dextrose monohydrate", 15.0), ("Stabilizer (locust bean gum and guar)", 3.0), ("Emulsifier (mono- and diglycerides)", 2.0) })
      {
        // A name matches either the untranslated or the shown name. A name found in neither is
        // skipped, so the total falls short of 1000 g by its weight, e.g. 985 g without Dextrose
        // monohydrate.
        Ingredient2 i = db.FirstOrDefault(x => x.NameUntranslated == n || x.Name == n);
        if (i != null) r.ingredients.Add(new Ingredient2(i) { Weight = w });
      }
      return r;
    }

    public bool UseOverrun => Overrun > 0;
    /// <summary>
    /// An Overrun of zero or less, such as the -1 default, falls back to ICCForm.GlobalOverrun.
    /// </summary>
    public double GetOverrun => UseOverrun ? Overrun : ICCForm.GlobalOverrun;
    public bool UseDensity => Density > 0;
    /// <summary>
    /// Each read runs a full Calc.
    /// </summary>
    public double GetDensity => Calc(true, 4).Density;

    public double Weight()
    {
      return ingredients.Sum(i => i.Weight);
    }
    public double Weight(int exclude)
    {
      // The index counts ingredients only; weights 100, 200 and 300 with exclude 1 give 400.
      return ingredients.Where((i, k) => k != exclude).Sum(i => i.Weight);
    }

    // the same recipe in the newer model; linked: each ingredient is the database's of that name
    internal Recipe ToRecipe(bool linked = true)
    {
      Recipe r = new Recipe(this);
      r._Overrun = Overrun;
      r._Density = Density;
      // Add-ins go to AddIns in the same order, which TakeWeights relies on.
      foreach (var i in ingredients) r.Ingredients.Add(linked ? Linked(new Ingredient(i)) : new Ingredient(i));
      foreach (var i in addins) r.AddIns.Add(linked ? Linked(new Ingredient(i)) : new Ingredient(i));
      return r;
    }
    // the database's ingredient of that name (as Ingredient.FindOrAdd finds it; Recipe.RefreshIngredients keeps only those) with this one's amounts
    static Ingredient Linked(Ingredient i)
    {
      // Matching ignores case, e.g. "sucrose" finds "Sucrose"; with no match the recipe's own
      // ingredient is used unlinked.
      Ingredient f = global::A.DataStore.IngredientsById.Values.FirstOrDefault(x => x.NameUntranslated.ToUpperInvariant() == i.NameUntranslated.ToUpperInvariant());
      if (f == null) return i;
      f = new Ingredient(f);
      f.CopyRecipeItemsFrom(i);
      return f;
    }
    void TakeWeights(Recipe r)
    {
      // Both lists must line up one to one with the Recipe's lists, as ToRecipe builds them; only
      // weights come back, and any other change made to the Recipe is dropped.
      for (int k = 0; k < ingredients.Count; k++) ingredients[k].Weight = r.Ingredients[k].Weight;
      for (int k = 0; k < addins.Count; k++) addins[k].Weight = r.AddIns[k].Weight;
    }
    public void BalanceWeight(double w, int idx)
    {
      Recipe r = ToRecipe();
      r.BalanceWeight(w, idx);
      TakeWeights(r);
    }
    public void BalanceWeightAdvanced(double w, int idx)
    {
      Recipe r = ToRecipe();
      r.BalanceWeightAdvanced(w, idx);
      TakeWeights(r);
    }
    // merges ingredients that stand twice
    internal void A()
    {
      List<Ingredient2> l = new List<Ingredient2>();
      foreach (var i in ingredients)
      {
        // Two entries merge only when both guid and Name match, and the merged weight stays at the
        // first one's position. E.g. Sucrose 100 g first and Sucrose 40 g fourth become one
        // Sucrose 140 g first. Add-ins are not merged.
        var m = l.FirstOrDefault(x => x.guid == i.guid && x.Name == i.Name);
        if (m != null) m.Weight += i.Weight;
        else l.Add(i);
      }
      ingredients = l;
      // NeedSave is set even when nothing was merged.
      NeedSave = true;
    }
    // rounds the weights
    internal void A(bool large)
    {
      Recipe r = ToRecipe();
      r.RoundWeights(large);
      TakeWeights(r);
    }

    // the mix and the data the older code shows; freezing curves and PAC values come from Recipe.Calc of the same ingredients
    public RecipeInfo2 Calc(bool useBaseAndSelf, int decimals)
    {
      RecipeInfo2 info = new RecipeInfo2 { Recipe = this, Evaporation = Evaportation, ChartName = ChartName };
      foreach (var i in ingredients) info.AddIngredient(i);
      foreach (var i in addins) info.Addins.Add(new Ingredient2(i));
      // Evaportation is a fraction of the weight: 1000 g with 0.1 gives a final weight of 900 g.
      // The final water is that minus total solids and alcohol, never below 0.
      info.I.FinalWeight = info.I.Weight * (1 - Evaportation);
      info.I.FinalWater = Math.Max(0, info.I.FinalWeight - info.I.TotalSolids.WVal - info.I.Alcohol.WVal);
      // Every ingredient and add-in is given the mix's final weight and water, so each holds the
      // same totals.
      foreach (var i in info.Ingredients.Concat(info.Addins))
      {
        i.FinalWeight = info.I.FinalWeight;
        i.FinalWater = info.I.FinalWater;
      }
      // An unlinked Recipe is used, so the curves come from the recipe's own stored ingredient
      // values rather than the database's.
      Recipe r = ToRecipe(false);
      r.Calc();
      info.FreezingCurve = r.FreezingCurve;
      info.HardnessCurve = r.HardnessCurve;
      info.FreezingCurve2 = r.FreezingCurve2;
      info.FreezingCurve3 = r.FreezingCurve3;
      info.PACn = r.PACn;
      info.PACtot = r.PACtot;
      info.PACtotn = r.PACtotn;
      info.FP = r.FP;
      info.HP = r.HP;
      info.ServingTemp = r.ServingTemp;
      info.ServingTempGelato = r.ServingTempGelato;
      info.FWat13 = r.FWat13;
      info.FWat16 = r.FWat16;
      info.DP13 = r.DP13;
      info.DP16 = r.DP16;
      return info;
    }

    public void ResetUndo()
    {
      U.Clear();
      // After a reset the history holds the current state as its only entry.
      AddUndo();
    }
    public void AddUndo()
    {
      U.Add(ToRecipe());
    }

    public static List<Recipe2> GetRevisions(int revisionSQLITEID)
    {
      return RecipeDBTable.LoadRevisions(revisionSQLITEID);
    }
    public bool Save(string file)
    {
      try
      {
        var ms = new MemoryStream();
        new XmlSerializer(typeof(Recipe2)).Serialize(ms, this);
        byte[] b = ms.ToArray();
        // The extension check ignores case, so .lz4 is compressed too; on any exception false is
        // returned and NeedSave stays as it was.
        File.WriteAllBytes(file, file.ToUpperInvariant().EndsWith(".LZ4") ? LZ4Pickler.Pickle(b) : b);
        NeedSave = false;
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }
    // refresh: take the ingredients' values from the ingredient database (ICCForm.DB)
    public static Recipe2 Load(string file, bool refresh)
    {
      byte[] b = File.ReadAllBytes(file);
      // The check matches Save's, so a file loads under the same name it was saved under; read and
      // XML errors are not caught here and reach the caller.
      if (file.ToUpperInvariant().EndsWith(".LZ4")) b = LZ4Pickler.Unpickle(b);
      var r = (Recipe2)new XmlSerializer(typeof(Recipe2)).Deserialize(new MemoryStream(b));
      r.Filename = file;
      if (refresh)
      {
        foreach (var i in r.ingredients.Concat(r.addins))
        {
          // Ingredients found by guid take the database's name and nutrients; unknown guids stay
          // as saved.
          if (ICCForm.DB.TryGetValue(i.guid, out var d))
          {
            i.Name = d.Name;
            i.CopyNutrientsFrom(d);
          }
        }
      }
      return r;
    }
  }
}
