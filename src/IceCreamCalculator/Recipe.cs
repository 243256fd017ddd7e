/*
 * Holds an ice-cream recipe: weighted main ingredients plus add-ins, the nutrition, freezing and
 * cost figures derived from them, and its storage in SQLite and in the shared ICCForm caches. Calc
 * folds the ingredients into one mix ingredient (IMix) and derives the PAC values, freezing and
 * hardness curves and temperatures from it. The IMix, TotalWeight and TotalCost getters run Calc
 * whenever the cached mix is null, and the single-index BalanceWeight clears the mix so that it is
 * rebuilt. GetData turns the calculated mix into named RecipeData rows, evaluates the user
 * formulas over them and can pass the list through a script. Save inserts or updates the database
 * row, then replaces this recipe's ICCForm.Recipes entry with a copy and rebuilds its
 * ICCForm.RecipeItems. Ingredients whose RecipeID is found in ICCForm.Recipes are sub-recipes,
 * which Flatten, AllIngredients, GetBaseIngredients and StockChanges expand recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Globalization;

using A;
using System.IO;
using System.IO.Compression;

namespace IceCreamCalculator
{
  public partial class Recipe
  {
    /// <summary>
    /// Returns only Name, so two revisions of one recipe print alike; NameWithRevision adds the
    /// revision number.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }
    /// <summary>
    /// Appends the revision number only for stored recipes (ID &gt;= 0): always when this row is a
    /// revision of another one (RevisionID differs from ID), otherwise only from revision 2 on. A
    /// negative RevisionID counts as the own ID. Example: ID 7, RevisionID 3, Revision 2 gives Name
    /// + pz() + "2"; ID 7, RevisionID 7, Revision 1 gives Name alone. A Name equal to baa.bgt.E()
    /// is shown as LTF.Noname.
    /// </summary>
    public string NameWithRevision
    {
      get
      {
        string s = baa.bgt.E();
        if (Name == baa.bgt.E()) s = LTF.Noname;
        else s = Name;
        var id = RevisionID;
        if (id < 0) id = ID;
        if (ID >= 0 && ID != id)
        {
          s += baa.bgt.pz() + Revision.ToString();
        }
        if (ID >= 0 && ID == id && Revision > 1)
        {
          s += baa.bgt.pz() + Revision.ToString();
        }
        return s;
      }
    }
    /// <summary>
    /// Looks up a value in three steps: the first item with this exact, case-sensitive name in this
    /// recipe's UserDataItems, then the Default of the ICCForm.LUT entry with that name, then 0.
    /// </summary>
    public double GetUserDataVal(string name)
    {
      foreach (var ud in UserDataItems)
      {
        if (ud.Name == name) return ud.Val;
      }
      if (ICCForm.LUT.ContainsKey(name))
      {
        return ICCForm.LUT[name].Default;
      }
      return 0;
    }
    /// <summary>
    /// Every assignment, false included, also pushes Name to the main form's recipe label; writing
    /// the needsave field directly skips that label update.
    /// </summary>
    public bool NeedSave
    {
      get
      {
        return needsave;
      }
      set
      {
        needsave = value;
        ICCForm.MainForm.RecipeLabel = Name;
      }
    }
    /// <summary>
    /// Scales the calculated total weight by qty before formatting with the invariant culture:
    /// TotalWeight 1200 and qty 2.5 give 3000. Reading TotalWeight runs Calc first if the mix is
    /// stale.
    /// </summary>
    public string WeightStr(double qty)
    {
      return (TotalWeight * qty).ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Same scaling for the total cost, which includes every add-in, infusions too.
    /// </summary>
    public string CostStr(double qty)
    {
      return (TotalCost * qty).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// TotalWeight is in grams, so multiplying by 0.001 gives kilograms: cost 3.00 over 1500 g is
    /// 3.00 / 1.5 = 2.00 per kg.
    /// </summary>
    public string CostKgStr()
    {
      return (TotalCost / (TotalWeight * 0.001)).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
    }
    public string CostLStr()
    {
      // The volume is the ice-cream volume in litres plus the add-in volume scaled by 0.001, the
      // same conversion VolumeIceCreamWithAddIns uses.
      double vol = VolumeIceCream + AddInsVolume() * 0.001;
      return (TotalCost / vol).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Replaces as much of this recipe as possible with a base recipe, which then appears as a
    /// single mixed ingredient at the top of the list. err gets a message when the base is this
    /// recipe itself or when a base ingredient is not present here; a base that contains a
    /// sub-recipe returns false without a message. The base is copied first, so baserecipe itself
    /// is not rescaled.
    /// </summary>
    public bool ApplyBase(Recipe baserecipe, out string err)
    {
      err = baa.bgt.E();
      if (baserecipe.ID == ID)
      {
        err = baa.bgt.aTn();
        return false;
      }
      Recipe b = new Recipe(baserecipe);
      // every base ingredient must be a plain ingredient present in this recipe
      foreach (var bing in b.Ingredients)
      {
        if (bing.RecipeID >= 0) return false;
        if (!Ingredients.Any(ing => ing.ID == bing.ID))
        {
          err = bing.Name + baa.bgt.aTO();
          return false;
        }
      }
      // largest amount of the base that fits into this recipe
      double fac = 1e10;
      // The factor is the smallest ratio of this recipe's weight to the base's weight over all
      // shared ingredients, so no ingredient can go below zero. Example: this recipe has milk 600
      // and sugar 150, the base milk 500 and sugar 100; the ratios 1.2 and 1.5 give fac 1.2.
      foreach (var bing in b.Ingredients)
      {
        foreach (var ing in Ingredients)
        {
          if (ing.ID != bing.ID) continue;
          double f = ing.Weight / bing.Weight;
          if (f < fac) fac = f;
        }
      }
      // fac is 0 or less when a shared ingredient weighs 0 or less here; the recipe is then left
      // as it was.
      if (fac <= 0) return false;
      // Continuing the example, the base becomes milk 600 and sugar 120, and subtracting it leaves
      // milk 0 and sugar 30 in this recipe.
      foreach (var bing in b.Ingredients)
      {
        bing.Weight *= fac;
      }
      foreach (var bing in b.Ingredients)
      {
        var match = Ingredients.FirstOrDefault(ing => ing.ID == bing.ID);
        if (match != null) match.Weight -= bing.Weight;
      }
      // Ingredients used up by the base, within a 0.005 tolerance for rounding, are removed; in
      // the example milk goes and sugar 30 stays.
      Ingredients.RemoveAll(ing => ing.Weight <= 0.005);
      // Calc builds the base's mix from its scaled weights; that mix, 720 in the example, is
      // inserted at index 0 ahead of the remaining ingredients.
      b.Calc();
      Ingredients.Insert(0, b.IMix);
      return true;
    }



    /// <summary>
    /// Backing field of NeedSave; UpdateSQL clears it directly, without the label update the
    /// property performs.
    /// </summary>
    public bool needsave = false;

    /// <summary>
    /// A negative ID marks a recipe without a database row: Save then inserts instead of updating,
    /// and UpdateSQL, UpdateSQLSpecial and UpdateSQLNote return false.
    /// </summary>
    public int ID = -1;
    public int OldDBID = -1;

    public string Name = LTF.Noname;
    public string DBGroup = baa.bgt.E();
    public List<Ingredient> Ingredients = new List<Ingredient>();
    public List<Ingredient> AddIns = new List<Ingredient>();
    public List<Tag> Tags = new List<Tag>();
    public List<UserDataItem> UserDataItems = new List<UserDataItem>();

    public string Info = baa.bgt.E();
    public string Rtf = baa.bgt.E();
    /// <summary>
    /// ID of the row this recipe is a revision of; InsertSQL sets it to the new ID, and
    /// NameWithRevision reads a negative value as the own ID.
    /// </summary>
    public int RevisionID = -1;
    public int Revision = 1;
    /// <summary>
    /// Fraction of mix weight lost in processing: Calc sets FinalWeight to Weight × (1 -
    /// Evaporation), so 0.05 turns 1000 g into 950 g.
    /// </summary>
    public double Evaporation = 0;
    public DateTime CreatedDate = DateTime.Now;
    public DateTime ChangedDate = DateTime.Now;
    public bool Locked = false;
    public bool Flagged = false;
    public bool RCPX = false;
    public double BestBefore = 0;
    public string UserID = baa.bgt.E();
    public string Barcode = baa.bgt.E();
    public string QR = baa.bgt.E();
    public bool Active = true;

    public double Moulds = 1;
    public double Cavities = 1;

    public int RateOverall = 0;
    public int RateTexture = 0;
    public int RateBody = 0;
    public int RateTaste = 0;
    public int RateColor = 0;



    // -1 = use global settings
    public double _Overrun = -1;
    /// <summary>
    /// _Density follows the same rule as _Overrun: UseDensity and Density treat any value of 0 or
    /// less as unset, not only -1.
    /// </summary>
    public double _Density = -1;

    /// <summary>
    /// Totals written by Calc; read them through TotalWeight and TotalCost, which recalculate first
    /// when the mix is stale.
    /// </summary>
    public double _totalweight;
    public double _totalcost;
    public int AutoSizeTable = -1;

    public int ChartID = -1;
    public int PanelLayoutID = -1;

    /// <summary>
    /// Undo and Redo pass this same object on to the recipe they return, so the history carries
    /// over from one returned recipe to the next.
    /// </summary>
    public UndoRedo U = new UndoRedo();

    /// <summary>
    /// Calculated mix of all main ingredients; null means stale, and the IMix, TotalWeight and
    /// TotalCost getters then run Calc.
    /// </summary>
    Ingredient _imix;


    /// <summary>
    /// A new recipe starts with ICCForm.DefaultNote as its rich-text note.
    /// </summary>
    public Recipe()
    {
      Rtf = ICCForm.DefaultNote;
    }
    /// <summary>
    /// Copies only descriptive fields from a Recipe2; ID stays -1 and all lists stay empty, so Save
    /// on the result inserts a new row.
    /// </summary>
    public Recipe(Recipe2 r)
    {
      Name = r.Name;
      Info = r.Info;
      Rtf = r.Rtf;
      Revision = r.Revision;
      Evaporation = r.Evaportation;
      CreatedDate = r.Date;
      ChangedDate = r.ChangedDate;
      Barcode = r.Barcode;
      QR = r.QR;
      Locked = r.Locked;
      Flagged = r.Flagged;
      Active = r.Active;
      RateOverall = r.RateOverall;
      RateTexture = r.RateTexture;
      RateBody = r.RateBody;
      RateTaste = r.RateTaste;
      RateColor = r.RateColor;
      AutoSizeTable = r.AutoSizeTable;
    }
    /// <summary>
    /// Copy constructor used for cache entries and scratch calculations: scalar fields are copied
    /// and every ingredient, add-in, tag and user-data item is rebuilt with its own copy
    /// constructor, so the copy has lists of its own. U and the calculated mix, totals and curves
    /// are not copied; the copy gets a fresh history and recalculates on first access.
    /// </summary>
    public Recipe(Recipe r)
    {
      ID = r.ID;
      OldDBID = r.OldDBID;
      Name = r.Name;
      DBGroup = r.DBGroup;
      Info = r.Info;
      Rtf = r.Rtf;
      Evaporation = r.Evaporation;
      RevisionID = r.RevisionID;
      Revision = r.Revision;
      CreatedDate = r.CreatedDate;
      ChangedDate = r.ChangedDate;
      Barcode = r.Barcode;
      UserID = r.UserID;
      QR = r.QR;
      Locked = r.Locked;
      Flagged = r.Flagged;
      Active = r.Active;
      RCPX = r.RCPX;
      Moulds = r.Moulds;
      BestBefore = r.BestBefore;
      Cavities = r.Cavities;
      _Overrun = r._Overrun;
      _Density = r._Density;
      needsave = r.needsave;

      RateOverall = r.RateOverall;
      RateTexture = r.RateTexture;
      RateBody = r.RateBody;
      RateTaste = r.RateTaste;
      RateColor = r.RateColor;

      ChartID = r.ChartID;
      PanelLayoutID = r.PanelLayoutID;
      AutoSizeTable = r.AutoSizeTable;

      foreach (var ing in r.Ingredients)
      {
        Ingredients.Add(new Ingredient(ing));
      }
      foreach (var ing in r.AddIns)
      {
        AddIns.Add(new Ingredient(ing));
      }
      foreach (var t in r.Tags)
      {
        Tags.Add(new Tag(t));
      }
      foreach (var u in r.UserDataItems)
      {
        UserDataItems.Add(new UserDataItem(u));
      }
    }
    /// <summary>
    /// Sum of the main ingredients only; add-ins are left out and evaporation is not applied.
    /// </summary>
    public double Weight()
    {
      double t = 0;
      foreach (var ing in Ingredients)
      {
        t += ing.Weight;
      }
      return t;
    }
    /// <summary>
    /// Same sum without the ingredient at index exclude; an index outside the list leaves nothing
    /// out.
    /// </summary>
    public double Weight(int exclude)
    {
      double t = 0;
      for (int i = 0; i < Ingredients.Count; i++)
      {
        if (i != exclude) t += Ingredients[i].Weight;
      }
      return t;
    }
    /// <summary>
    /// Merges entries that share an ingredient ID: the first occurrence keeps its position and
    /// receives the later weights, so [A 100, B 50, A 30] becomes [A 130, B 50]. The first entry's
    /// object is updated in place and the later ones are dropped; add-ins are not merged.
    /// </summary>
    internal void Combine()
    {
      List<Ingredient> r = new List<Ingredient>();
      foreach (var ing in Ingredients)
      {
        bool f = false;
        foreach (Ingredient ing2 in r)
        {
          if (ing.ID == ing2.ID)
          {
            ing2.Weight += ing.Weight;
            f = true;
            break;
          }
        }
        if (!f)
        {
          r.Add(ing);
        }
      }
      Ingredients = r;
      NeedSave = true;
    }
    /// <summary>
    /// Infusion add-ins are left out unless include_infusions is true; Calc uses the default, so
    /// infusions add to TotalCost but not to TotalWeight.
    /// </summary>
    public double AddInsWeight(bool include_infusions = false)
    {
      double t = 0;
      foreach (var ing in AddIns)
      {
        if (include_infusions) t += ing.Weight;
        else if (!ing.Infusion) t += ing.Weight;
      }
      return t;
    }
    /// <summary>
    /// Counts every add-in, infusions included.
    /// </summary>
    public double AddInsCost()
    {
      double t = 0;
      foreach (var ing in AddIns)
      {
        t += ing.Cost;
      }
      return t;
    }
    /// <summary>
    /// Each add-in contributes weight divided by its Density; the callers multiply the sum by 0.001
    /// before adding it to litre volumes. A zero density gives an infinite or NaN sum, which
    /// VolumeIceCreamWithAddIns and GetData replace by 0.
    /// </summary>
    public double AddInsVolume(bool include_infusions = false)
    {
      double t = 0;
      foreach (var ing in AddIns)
      {
        if (include_infusions) t += ing.Weight / ing.Density;
        else if (!ing.Infusion) t += ing.Weight / ing.Density;
      }
      return t;
    }
    /// <summary>
    /// Weight-averaged density: total weight divided by the summed weight / density terms, with
    /// GramPermL used when positive and EstimatedDensity otherwise. Example: 100 g at 1.0 and 100 g
    /// at 0.5 give 200 / (100 + 200) ≈ 0.667. When no add-in is counted both sums are 0 and the
    /// result is NaN.
    /// </summary>
    public double AddInsDensity(bool include_infusions = false)
    {
      double t = 0;
      double w = 0;
      foreach (var ing in AddIns)
      {
        double density = ing.GramPermL;
        if (density <= 0) density = ing.EstimatedDensity;
        if (include_infusions)
        {
          w += ing.Weight;
          t += ing.Weight / density;
        }
        else if (!ing.Infusion)
        {
          w += ing.Weight;
          t += ing.Weight / density;
        }
      }
      return w / t;
    }
    /// <summary>
    /// True when any main ingredient has a Calc value other than baa.bgt.E(); the balancing methods
    /// then take the iterative path, which re-reads the total after ICEAPI.UpdateFormulas instead
    /// of assuming the scaled value.
    /// </summary>
    public bool HasCalc
    {
      get
      {
        foreach (var ing in Ingredients)
        {
          if (ing.Calc != baa.bgt.E()) return true;
        }
        return false;
      }
    }
    /// <summary>
    /// Multiplies every ingredient and add-in by fac, keeping the proportions; the cached mix is
    /// not cleared.
    /// </summary>
    public void ScaleWeight(double fac)
    {
      foreach (var ing in AddIns)
      {
        ing.Weight *= fac;
      }
      foreach (var ing in Ingredients)
      {
        ing.Weight *= fac;
      }
    }
    /// <summary>
    /// Scales the add-ins by the ratio the main ingredients are about to be scaled by, neww /
    /// Weight(), so it has to run before the ingredients change. Example: ingredients 1000 g,
    /// add-ins 100 g, target 500 g: factor 0.5, add-ins 50 g. With no ingredient weight the add-ins
    /// stay as they are.
    /// </summary>
    public void ScaleAddins(double neww)
    {
      var oldw = Weight();
      if (oldw <= 0) return;
      var fac = neww / oldw;

      foreach (var ing in AddIns)
      {
        ing.Weight *= fac;
      }
    }
    /// <summary>
    /// Reaches total weight w by bisection, for recipes whose formula ingredients are recalculated
    /// after each scaling. A target mid between 0.1 w and 3 w is chosen, the free ingredients are
    /// rescaled towards it, ICEAPI.UpdateFormulas runs and the real total is compared with w: below
    /// w raises the lower bound, above it lowers the upper one. The loop stops within 0.001 g or
    /// after 10000 rounds; a w under 0.000001 is raised to that value.
    /// </summary>
    public void BalanceWeightAdvanced(double w, int idx = -1)
    {      
      if (w < 0.000001)
      {
        w = 0.000001;
      }
      ScaleAddins(w);
      // This method will scale all ingredients so that the total weight is equal to the supplied argument.
      // idx = index of ingredient that should stay the same
      double fixed_w = 0;
      if (idx >= 0)
      {
        fixed_w = Ingredients[idx].Weight;
      }
      double lo = w * 0.1;
      double hi = w * 3;
      int cn = 0;
      double currentw = Weight();
      while (cn < 10000)
      {
        cn++;
        double mid = (lo + hi) / 2;
        // fac is relative to the current total, so applied to the weights now in place it brings
        // the free part to mid - fixed_w. Example: fixed 200, current 1000, mid 600 gives fac =
        // 400 / 800 = 0.5.
        double fac = (mid - fixed_w) / (currentw - fixed_w);
        for (int i = 0; i < Ingredients.Count; i++)
        {
          if (i != idx)
          {
            Ingredients[i].Weight *= fac;
          }
        }
        ICEAPI.UpdateFormulas(this);
        currentw = Weight();

        double error = currentw - w;
        if (Math.Abs(error) < 0.001)
        {
          break;
        }
        if (error < 0)
        {
          lo = mid;
        }
        else
        {
          hi = mid;
        }
      }
    }
    /// <summary>
    /// Same bisection as BalanceWeightAdvanced, but every index in excluded is held fixed and their
    /// weights together form fixed_w. ScaleAddins runs once before the loop, against the total
    /// before any rescaling.
    /// </summary>
    public void BalanceWeightAdvanced2(double w, List<int> excluded)
    {
      if (w < 0.000001)
      {
        w = 0.000001;
      }
      ScaleAddins(w);
      // This method will scale all ingredients so that the total weight is equal to the supplied argument.
      double fixed_w = 0;
      for (int i = 0; i < Ingredients.Count; i++)
      {
        if (excluded.Contains(i))
        {
          fixed_w += Ingredients[i].Weight;
        }
      }
      double lo = w * 0.1;
      double hi = w * 3;
      int cn = 0;
      double currentw = Weight();
      while (cn < 10000)
      {
        cn++;
        double mid = (lo + hi) / 2;
        double fac = (mid - fixed_w) / (currentw - fixed_w);
        for (int i = 0; i < Ingredients.Count; i++)
        {
          if (!excluded.Contains(i))
          {
            Ingredients[i].Weight *= fac;
          }
        }
        ICEAPI.UpdateFormulas(this);
        currentw = Weight();

        double error = currentw - w;
        if (Math.Abs(error) < 0.001)
        {
          break;
        }
        if (error < 0)
        {
          lo = mid;
        }
        else
        {
          hi = mid;
        }
      }
    }
    /// <summary>
    /// Scales the recipe to total ingredient weight w. Clearing IMix first makes the next read of
    /// IMix, TotalWeight or TotalCost recalculate. Recipes with formula ingredients go to
    /// BalanceWeightAdvanced; the others are scaled directly, with the add-ins following through
    /// ScaleAddins.
    /// </summary>
    public void BalanceWeight(double w, int idx = -1)
    {
      if (w < 0.000001)
      {
        w = 0.000001;
      }
      IMix = null;
      if (HasCalc)
      {
        BalanceWeightAdvanced(w, idx);
        return;
      }
      ScaleAddins(w);
      // This method will scale all ingredients so that the total weight is equal to the supplied argument.
      if (idx >= 0)
      {
        // in this case, all ingredients but the idx-th one will be balanced automatically
        // this is used in the data grid view if a cell gets edited, then the weight will be overwritten
        var ing = Ingredients[idx];
        double w0 = Weight(idx);
        // Example: weights 600, 400, 100 after the cell at idx 1 was set to 400, target 1000: the
        // others weigh 700, fac = (1000 - 400) / 700 ≈ 0.857, giving 514.3, 400, 85.7.
        double fac = (w - ing.Weight) / w0;
        for (int i = 0; i < Ingredients.Count; i++)
        {
          if (i != idx) Ingredients[i].Weight *= fac;
        }
        return;
      }
      double totalw = Weight();
      // When all weights are 0 no ratio exists, so w is shared out evenly: 1000 over 4 ingredients
      // gives 250 each.
      if (totalw <= 0)
      {
        double x = w / Ingredients.Count;
        foreach (var ing in Ingredients) ing.Weight = x;
      }
      else
      {
        // Otherwise one ratio keeps the proportions: 800 g scaled to 1000 g multiplies every
        // weight by 1.25.
        double factr = w / totalw;
        foreach (var ing in Ingredients) ing.Weight *= factr;
      }
    }
    /// <summary>
    /// Holds the indices in exclude fixed and scales the others so that the total becomes w.
    /// </summary>
    public void BalanceWeight(double w, List<int> exclude)
    {
      if (w < 0.000001)
      {
        w = 0.000001;
      }
      // This method will scale all ingredients so that the total weight is equal to the supplied argument.
      if (HasCalc)
      {
        BalanceWeightAdvanced2(w, exclude);
        return;
      }
      ScaleAddins(w);
      double w2 = w;
      double totalw = 0;
      for (int i = 0; i < Ingredients.Count; i++)
      {
        Ingredient ing = Ingredients[i];
        if (!(exclude.Contains(i)))
        {
          totalw += ing.Weight;
        }
        else
        {
          w2 -= ing.Weight;
        }
      }
      // Example: target 1000, excluded weights 200, others 400: w2 = 800 and fac = 2. When nothing
      // is left to scale the infinite quotient is replaced by 0.
      double fac = w2 / totalw;
      if (totalw <= 0) fac = 0;
      for (int i = 0; i < Ingredients.Count; i++)
      {
        if (!(exclude.Contains(i)))
        {
          Ingredients[i].Weight *= fac;
        }        
      }
    }

    /// <summary>
    /// NeedSave is cleared before writing, which also refreshes the main form label; a recipe
    /// without an ID is inserted, every other one updated.
    /// </summary>
    public void Save()
    {
      NeedSave = false;
      if (ID < 0) InsertSQL();
      else UpdateSQL();
    }
    /// <summary>
    /// Creates the row in two steps: the insert stores only the name, the new row id becomes ID and
    /// RevisionID with Revision 1, and UpdateSQL(false, false) then writes all other columns
    /// without the locked prompt and without setting ChangedDate again. With updatedate false the
    /// created and changed dates are kept. The recipe is registered in ICCForm.Recipes under its
    /// new ID before UpdateSQL replaces that entry with a copy.
    /// </summary>
    public void InsertSQL(bool updatedate = true)
    {
      string cs = ICEAPI.ConnectionString();
      SQLiteConnection sqlite_connection = new SQLiteConnection(baa.bgt.HM() + cs);
      try
      {
        sqlite_connection.Open();
        SQLiteCommand command = sqlite_connection.CreateCommand();
        command.CommandText = baa.bgt.aTo();
        command.Parameters.Add(new SQLiteParameter(baa.bgt.HN(), Name));
        command.ExecuteNonQuery();
        ID = (int)(sqlite_connection.LastInsertRowId);
        RevisionID = ID;
        Revision = 1;
        if (updatedate)
        {
          CreatedDate = DateTime.Now;
          ChangedDate = CreatedDate;
        }
        ICCForm.Recipes[ID] = this;
        UpdateSQL(false, false);
      }
      finally
      {
        sqlite_connection.Close();
      }
    }
    /// <summary>
    /// GZip-compresses a byte array in memory. The GZipStream has to be disposed, which the inner
    /// using does, before ToArray so that its final block and trailer are in the MemoryStream;
    /// ToArray still works after the stream is closed.
    /// </summary>
    public static byte[] Compress(byte[] bytes)
    {
      using (var stream = new MemoryStream())
      {
        using (var zip = new GZipStream(stream, CompressionLevel.Optimal))
          zip.Write(bytes, 0, bytes.Length);

        return stream.ToArray();
      }
    }
    /// <summary>
    /// Writes every field of the recipe row, then the tag and user-data rows, then refreshes the
    /// caches. Returns false without writing when there is no ID, when the user declines either of
    /// the two dialogs shown for a locked recipe (only with checkiflocked and
    /// ICCForm.ShowLockedWarning), or when the row update does not change exactly one row. The
    /// connection is closed in finally on every path, exceptions included.
    /// </summary>
    public bool UpdateSQL(bool checkiflocked = true, bool updatedate = true)
    {
      if (ID < 0) return false;
      if (checkiflocked)
      {
        if (Locked && ICCForm.ShowLockedWarning)
        {
          if (MessageBox.Show(baa.bgt.aTP() + Name + baa.bgt.aTp(), LTF.Save, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
          {
            return false;
          }
          if (MessageBox.Show(LTF.AreYouSureQ, LTF.Save, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
          {
            return false;
          }
        }
      }
      string cs = ICEAPI.ConnectionString();
      SQLiteConnection sqlite_connection = new SQLiteConnection(baa.bgt.HM() + cs);
      try
      {
        // ChangedDate is set before it is bound, so the stored value and the object agree.
        if (updatedate) ChangedDate = DateTime.Now;
        sqlite_connection.Open();
        SQLiteCommand command = sqlite_connection.CreateCommand();
        var sql = baa.bgt.aTQ();
        command.CommandText = sql;
        command.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTq(), OldDBID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.HN(), Name));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTR(), DBGroup));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.HX(), Info));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTr(), Rtf));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.afX(), CreatedDate));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.afx(), ChangedDate));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTS(), Revision));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTs(), RevisionID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTT(), Evaporation));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTt(), _Density));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTU(), _Overrun));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTu(), Barcode));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTV(), UserID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTv(), QR));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTW(), Locked));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTw(), Flagged));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTX(), Active));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTx(), RCPX));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTY(), BestBefore));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTy(), Moulds));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTZ(), Cavities));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTz(), RateOverall));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.atA(), RateBody));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.ata(), RateTexture));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.atB(), RateTaste));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.atb(), RateColor));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.atC(), AutoSizeTable));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.Lr(), ChartID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.LR(), PanelLayoutID));
        // Any count other than one stops here: the tag, user-data and cache steps below are
        // skipped.
        if (command.ExecuteNonQuery() != 1)
        {         
          return false;
        }
        // The parameters are cleared and a single ID parameter is added; the three commands that
        // follow all run with it, since the list is not cleared between them.
        command.Parameters.Clear();
        command.CommandText = baa.bgt.atc();
        command.Parameters.Add(new SQLiteParameter(baa.bgt.atD(), ID));
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.atd();
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.atE();
        command.ExecuteNonQuery();




        // One command per tag, pairing the tag's ID with this recipe's ID; a tag listed twice runs
        // twice.
        foreach (var tag in Tags)
        {
          command.Parameters.Clear();
          command.CommandText = baa.bgt.ate();
          command.Parameters.Add(new SQLiteParameter(baa.bgt.HZ(), tag.ID));
          command.Parameters.Add(new SQLiteParameter(baa.bgt.abF(), ID));
          command.ExecuteNonQuery();
        }


        // Only user-data items whose name is defined in ICCForm.LUT are stored; the others are
        // skipped.
        foreach (var ud in UserDataItems)
        {
          if (ICCForm.LUT.ContainsKey(ud.Name))
          {
            command.Parameters.Clear();
            command.CommandText = baa.bgt.atF();
            command.Parameters.Add(new SQLiteParameter(baa.bgt.HN(), ud.Name));
            command.Parameters.Add(new SQLiteParameter(baa.bgt.abF(), ID));
            command.Parameters.Add(new SQLiteParameter(baa.bgt.aCU(), ud.Val));
            command.ExecuteNonQuery();
          }
        }


        // The predicate selects items owned by this recipe's ID; ToList takes a snapshot so that
        // removing from ICCForm.RecipeItems does not disturb the enumeration.
        var filtered_ri = ICCForm.RecipeItems.Where(IsOwnRecipeItem).ToList();
        foreach (RecipeItem ri in filtered_ri)
        {
          ICCForm.RecipeItems.Remove(ri); // these will be rebuilt next
        }

        // Ingredients and add-ins are re-added with the flag that tells them apart, false for
        // ingredients and true for add-ins.
        foreach (Ingredient ing in Ingredients) ing.RecipeItem(ID, false).Add();
        foreach (Ingredient ing in AddIns) ing.RecipeItem(ID, true).Add();

        // The cache receives a copy rather than this object, so later unsaved edits to this recipe
        // do not show in ICCForm.Recipes.
        ICCForm.Recipes[ID] = new Recipe(this);
        needsave = false;
      }
      finally
      {
        sqlite_connection.Close();
      }
      return true;
    }
    /// <summary>
    /// Writes only the created and changed dates and the two revision fields of an existing row;
    /// unlike UpdateSQL it shows no locked prompt and leaves ICCForm.Recipes and RecipeItems as
    /// they are.
    /// </summary>
    public bool UpdateSQLSpecial()
    {
      if (ID < 0) return false;
      string cs = ICEAPI.ConnectionString();
      SQLiteConnection sqlite_connection = new SQLiteConnection(baa.bgt.HM() + cs);
      try
      {
        sqlite_connection.Open();
        SQLiteCommand command = sqlite_connection.CreateCommand();
        var sql = baa.bgt.atf();

        command.CommandText = sql;
        command.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.afX(), CreatedDate));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.afx(), ChangedDate));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTS(), Revision));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTs(), RevisionID));
        if (command.ExecuteNonQuery() != 1)
        {
          return false;
        }
      }
      finally
      {
        sqlite_connection.Close();
      }
      return true;
    }
    /// <summary>
    /// Saves only the rich-text note of an existing row and, when exactly one row changed,
    /// refreshes the cached copy in ICCForm.Recipes from the whole current object.
    /// </summary>
    public bool UpdateSQLNote()
    {
      if (ID < 0) return false;
      string cs = ICEAPI.ConnectionString();
      SQLiteConnection sqlite_connection = new SQLiteConnection(baa.bgt.HM() + cs);
      try
      {
        sqlite_connection.Open();
        SQLiteCommand command = sqlite_connection.CreateCommand();
        var sql = baa.bgt.atG();

        command.CommandText = sql;
        command.Parameters.Add(new SQLiteParameter(baa.bgt.ha(), ID));
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aTr(), Rtf));
        if (command.ExecuteNonQuery() != 1)
        {
          return false;
        }
        ICCForm.Recipes[ID] = new Recipe(this);
      }
      finally
      {
        sqlite_connection.Close();
      }
      return true;
    }
    /// <summary>
    /// Runs six commands that all use the one ID parameter added first, then drops every
    /// ICCForm.Recipes entry holding a recipe with this ID and every RecipeItem this recipe owns.
    /// </summary>
    public void DeleteSQL()
    {
      string cs = ICEAPI.ConnectionString();
      SQLiteConnection sqlite_connection = new SQLiteConnection(baa.bgt.HM() + cs);
      try
      {
        sqlite_connection.Open();
        SQLiteCommand command = sqlite_connection.CreateCommand();
        command.CommandText = baa.bgt.atg();
        command.Parameters.Add(new SQLiteParameter(baa.bgt.aRM(), ID));
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.atH();
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.ath();
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.atI();
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.ati();
        command.ExecuteNonQuery();
        command.CommandText = baa.bgt.atJ();
        command.ExecuteNonQuery();

        // Keys are collected into a list first because a Dictionary cannot be changed while it is
        // enumerated; the match is on the stored recipe's ID, not on the key.
        foreach (int id in ICCForm.Recipes.Where(IsThisRecipe).Select(c => c.Key).ToList())
        {
          ICCForm.Recipes.Remove(id);
        }

        var filtered_ri = ICCForm.RecipeItems.Where(IsOwnRecipeItemToDelete).ToList();
        foreach (RecipeItem ri in filtered_ri)
        {
          ICCForm.RecipeItems.Remove(ri);
        }
      }
      finally
      {
        sqlite_connection.Close();
      }
    }
    /// <summary>
    /// Clears U and records this recipe as its first entry.
    /// </summary>
    public void ResetUndo()
    {
      U.Clear();
      U.Add(this);
    }
    public void AddUndo()
    {
      U.Add(this);
    }
    /// <summary>
    /// The recipe returned by U.Undo is given this same U, so undo and redo calls on the returned
    /// object continue the same history.
    /// </summary>
    public Recipe Undo()
    {
      Recipe r2 = U.Undo();
      r2.U = U;
      return r2;
    }
    /// <summary>
    /// Same handover of U as in Undo.
    /// </summary>
    public Recipe Redo()
    {
      Recipe r2 = U.Redo();
      r2.U = U;
      return r2;
    }
    /// <summary>
    /// True only for a positive own overrun; 0 and -1 both make Overrun return
    /// ICCForm.GlobalOverrun.
    /// </summary>
    public bool UseOverrun
    {
      get
      {
        return _Overrun > 0;
      }
    }
    /// <summary>
    /// Overrun in percent; setting 0 or less makes the getter return the global value again.
    /// </summary>
    public double Overrun
    {
      get
      {
        if (_Overrun > 0) return _Overrun;
        else return ICCForm.GlobalOverrun;
      }
      set
      {
        _Overrun = value;
      }
    }
    public bool UseDensity
    {
      get
      {
        return _Density > 0;
      }
    }
    /// <summary>
    /// Without a positive own density the mix's estimate is used, which runs Calc if the mix is
    /// stale; Calc copies Density into the mix only when UseDensity is true, so the two never call
    /// each other in a loop.
    /// </summary>
    public double Density
    {
      get
      {
        if (_Density > 0) return _Density;
        else return IMix.EstimatedDensity;
      }
      set
      {
        _Density = value;
      }
    }
    /// <summary>
    /// Final mix weight in grams times 0.001, divided by Density: 1000 g at density 1.1 gives about
    /// 0.909.
    /// </summary>
    public double VolumeMix
    {
      get
      {
        // in liters
        return IMix.FinalWeight * 0.001 / Density;
      }
    }
    /// <summary>
    /// Overrun is a percentage of added volume: 0.909 L of mix at 30 % overrun gives 0.909 × 1.3 ≈
    /// 1.18 L.
    /// </summary>
    public double VolumeIceCream
    {
      get
      {
        return VolumeMix * (1 + Overrun * 0.01);
      }
    }
    /// <summary>
    /// The add-in volume is scaled by 0.001 to litres; an infinite or NaN sum, from an add-in with
    /// zero density, counts as 0.
    /// </summary>
    public double VolumeIceCreamWithAddIns
    {
      get
      {
        double t = AddInsVolume();
        if (double.IsInfinity(t) || double.IsNaN(t))
          t = 0;
        return VolumeIceCream + t * 0.001;
      }
    }
    public Ingredient AsIngredient()
    {
      // returns iorecipe as a single ingredient
      // this is the recipe if this recipe is a subrecipe of another recipe, doesn't mean that this recipe has an ID as an ingredient.
      Recipe r = new Recipe(this);
      // Calc runs on a copy so this recipe's cached mix is left alone; the copy's mix is then
      // wrapped in a new Ingredient carrying this recipe's Density.
      r.Calc();
      Ingredient i = new Ingredient(r.IMix);
      i.ID = -1; // this is important, so that both these recipes don't get updated together
      i.GramPermL = Density;
      i.ScaleWithFinal();
      return i;
    }
    /// <summary>
    /// Lets callers test for a stale mix without the IMix getter running Calc.
    /// </summary>
    public bool IMixNull
    {
      get
      {
        return _imix == null;
      }
    }
    /// <summary>
    /// Final mix weight plus non-infusion add-ins as stored by Calc; the getter recalculates first
    /// when the mix is null, the setter only stores the value.
    /// </summary>
    public double TotalWeight
    {
      get
      {
        if (_imix == null) Calc();
        return _totalweight;
      }
      set
      {
        _totalweight = value;
      }
    }
    public double TotalCost
    {
      get
      {
        if (_imix == null) Calc();
        return _totalcost;
      }
      set
      {
        _totalcost = value;
      }
    }
    /// <summary>
    /// The getter runs Calc when the mix is null; assigning a mix directly stores it without
    /// computing the curves and temperatures that Calc sets.
    /// </summary>
    public Ingredient IMix
    {
      get
      {
        if (_imix == null) Calc();
        return _imix;
      }
      set
      {
        _imix = value;
      }
    }
    /// <summary>
    /// Recomputes the mix and every figure derived from it: final weight and water, totals, the
    /// PAC-based freezing and hardness values, the four curves, the serving and extraction
    /// temperatures and the FWat and DP figures. Each ingredient enters IMix as a new Ingredient
    /// built from it. Calc also writes the mix's FinalWeight and FinalWater into every ingredient
    /// and add-in of this recipe.
    /// </summary>
    public void Calc()
    {
      IMix = new Ingredient();
      IMix.Name = Name;
      IMix.RecipeID = ID;
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0)
        {
          // if this ingredient is a subrecipe, then recompute cost/kg
          if (ICCForm.Recipes.ContainsKey(ing.RecipeID))
          {
            Recipe subrecipe = ICCForm.Recipes[ing.RecipeID];
            // Sub-recipe ingredients take their cost per kg from the cached sub-recipe's current
            // totals: cost 4.50 over 1500 g gives 1000 × 4.50 / 1500 = 3.00 per kg. A sub-recipe
            // missing from the cache keeps its stored cost.
            double cpk = 1000 * subrecipe.TotalCost / subrecipe.TotalWeight;
            Ingredient ing2 = new Ingredient(ing);
            ing2.CostPerKg = cpk;
            IMix.Add(ing2);
          }
          else
          {
            IMix.Add(new Ingredient(ing));
          }
        }
        else
        {
          IMix.Add(new Ingredient(ing));
        }
      }
      // A positive own density overrides the estimate of the mix before anything reads it.
      if (UseDensity) IMix.GramPermL = Density;
      // Example: 1000 g of mix with Evaporation 0.05 gives FinalWeight 950 g; FinalWater is that
      // minus the total solids and alcohol weights, clamped at 0 when negative.
      IMix.FinalWeight = IMix.Weight * (1 - Evaporation);
      IMix.FinalWater = IMix.FinalWeight - IMix.TotalSolids.WVal - IMix.Alcohol.WVal;
      if (IMix.FinalWater < 0) IMix.FinalWater = 0;
      // Ingredients and add-ins are given the mix's final weight and water as well, so their own
      // figures use the same base as the mix.
      foreach (Ingredient ing in Ingredients)
      {
        ing.FinalWeight = IMix.FinalWeight;
        ing.FinalWater = IMix.FinalWater;
      }
      foreach (Ingredient ing in AddIns)
      {
        ing.FinalWeight = IMix.FinalWeight;
        ing.FinalWater = IMix.FinalWater;
      }
      // Non-infusion add-ins count toward weight, but every add-in counts toward cost, matching
      // AddInsWeight() and AddInsCost().
      TotalWeight = IMix.FinalWeight + AddInsWeight();
      TotalCost = IMix.Cost + AddInsCost();


      // PAC value of the ice-cream mix

      double PAC = IMix.PAC.Val;
      double HF = IMix.HF.Val;
      // Salt enters after multiplying by 5.85; FPt is the combined value including HF, HPs the
      // same value without HF.
      double salt = IMix.Salt.Val * 5.85;
      double FPt = (PAC + salt);
      double HPs = PAC - HF + salt;
      double FP25 = 0;
      double HP25 = 0;
      double korr = 0;
      PACn = 0;
      // The water-based values need FinalWater > 0; otherwise FP25, HP25, korr and PACn stay 0.
      // FP25 and HP25 rescale by Weight / FinalWater × 100: FPt 0.25 with 1000 g of mix and 600 g
      // of water gives 0.25 × 1000 / 600 × 100 ≈ 41.7. korr subtracts 2.37 times the MSNF weight
      // per gram of water.
      if (IMix.FinalWater > 0)
      {
        FP25 = FPt * IMix.Weight / IMix.FinalWater * 100;
        HP25 = HPs * IMix.Weight / IMix.FinalWater * 100;
        korr = -(IMix.MSNF.WVal * 2.37) / IMix.FinalWater;
        PACn = PAC * IMix.Weight / IMix.FinalWater * 1000;
      }
      PACtot = FPt * 1000;
      PACtotn = FP25 * 10;

      // FP uses the value including HF and HP the value without it; both subtract PACv of that
      // value from the MSNF correction korr.
      FP = -PACv(FP25) + korr;
      HP = -PACv(HP25) + korr;

      DoubleMap freezing3 = new DoubleMap();
      // ComputeCurves gets the combined values multiplied by IMix.Weight, the same scaling as
      // above, together with the final water, MSNF weight and final weight.
      DoubleMap freezing = ComputeCurves(
        out var hardness,
        FPt * IMix.Weight,
        HPs * IMix.Weight,
        IMix.FinalWater,
        IMix.MSNF.WVal,
        IMix.FinalWeight,
        out var freezing2, out freezing3);
      FreezingCurve = freezing;
      FreezingCurve2 = freezing2;
      FreezingCurve3 = freezing3;
      HardnessCurve = hardness;

      // The curves map temperature to a frozen percentage, and inverting them allows lookups by
      // percentage. The ServingTempIceCream, ServingTempGelato and ExtractFW settings are
      // therefore looked up as curve values; each serving temperature is the mean of the
      // temperatures read from the hardness curve and from the freezing curve.
      var hardinv = hardness.Invert();
      var freezinginv = freezing.Invert();
      ServingTemp = hardinv.Get(ICCForm.ServingTempIceCream);
      var a = freezinginv.Get(ICCForm.ServingTempIceCream);
      ServingTemp = (ServingTemp + a) * 0.5;

      ServingTempGelato = hardinv.Get(ICCForm.ServingTempGelato);
      a = freezinginv.Get(ICCForm.ServingTempGelato);
      ServingTempGelato = (ServingTempGelato + a) * 0.5;

      ExtractionTemp = freezinginv.Get(ICCForm.ExtractFW);

      // FWat13 and FWat16 average the two curves at -13 and -16 and feed DP13 and DP16, in which
      // only FWat and ICCForm.GlobalOverrun vary; T and the other terms are constants.
      FWat13 = (FreezingCurve.Get(-13) + HardnessCurve.Get(-13)) / 2;
      FWat16 = (FreezingCurve.Get(-16) + HardnessCurve.Get(-16)) / 2;
      var T = 40.0; // this variable is called 'T' because that is the name used
      // in "Calculation of Freezer Storage Times for Ice Cream and Related Frozen Desserts from their Composition"
      DP13 = 66.016 -
            0.42 * FWat13 -
            13.5365 -
            4.1475 -
            0.045 * T +
            0.035 * ICCForm.GlobalOverrun -
            0.5 * 3.3;
      DP16 = 66.016 -
            0.42 * FWat16 -
            13.5365 -
            4.1475 -
            0.045 * T +
            0.035 * ICCForm.GlobalOverrun -
            0.5 * 3.3;

      // Lower limits of -100 and -10 bound the looked-up temperatures kept in the fields.
      if (ServingTemp < -100) ServingTemp = -100;
      if (ServingTempGelato < -100) ServingTempGelato = -100;
      if (ExtractionTemp < -10) ExtractionTemp = -10;
    }
    /// <summary>
    /// Results of Calc: they keep the values from the last Calc run and are not updated when
    /// ingredients change until Calc runs again.
    /// </summary>
    public double PACn;
    public double PACtot;
    public double PACtotn;
    public double FP;
    public double HP;

    public double ServingTemp;
    public double ServingTempGelato;
    public double ExtractionTemp;

    public DoubleMap FreezingCurve;
    public DoubleMap HardnessCurve;
    public DoubleMap FreezingCurve2;
    public DoubleMap FreezingCurve3;


    public double FWat13;
    public double FWat16;
    public double DP13;
    public double DP16;

    /// <summary>
    /// Samples 46 points, i = 0, 2, …, 90 percent of the water. For each point, i2 is i percent of
    /// the water and water - i2 is the remaining water the solutes are divided by to get the
    /// temperature. freezingcurve maps that temperature to i, hardnesscurve does the same from
    /// wpac2, and curves 2 and 3 map it to i2 and to water - i2 as percent of the total weight.
    /// </summary>
    DoubleMap ComputeCurves(
        out DoubleMap hardnesscurve,
        double wpac,
        double wpac2,
        double water,
        double MSNF,
        double weight,
        out DoubleMap freezingcurve2,
        out DoubleMap freezingcurve3)
    {
      DoubleMap freezingcurve = new DoubleMap();
      hardnesscurve = new DoubleMap();
      freezingcurve2 = new DoubleMap();
      freezingcurve3 = new DoubleMap();
      for (int i = 0; i <= 90; i += 2)
      {

        double i2 = water * i * 0.01;
        // With AdjustWithOverrun, i is shifted by 15 % of its gap to i3 = 100 i / (GlobalOverrun +
        // 75). Example: overrun 45 and i = 60 give i3 = 50 and delta 1.5, so 61.5 % of the water
        // is taken. At overrun 25 the shift is 0.
        if (ICCForm.AdjustWithOverrun)
        {
          double i3 = (100 * i) / (100 + ICCForm.GlobalOverrun - 25);
          double delta = (i - i3) * 0.15;
          i2 = water * (i + delta) * 0.01;
        }
        double ice = water - i2;
        // The MSNF correction divides by the remaining water, so its magnitude grows as i rises.
        double korr = -(MSNF * 2.37) / ice;

        double t = -PACv(wpac / ice * 100) + korr;
        double t2 = -PACv(wpac2 / ice * 100) + korr;

        freezingcurve2.Add(t, 100 * i2 / weight);
        freezingcurve3.Add(t, 100 * ice / weight);
        freezingcurve.Add(t, i);
        hardnesscurve.Add(t2, i);
      }
      return freezingcurve;
    }
    // PAC to Texture
    // double PAC = x in graph
    double PACv(double x)
    {
      // Fourth-degree polynomial in x: PACv(0) = 0.1565 and PACv(100) ≈ 0.18 - 1.549 + 4.066 +
      // 4.296 + 0.156 ≈ 7.15. Callers negate the result.
      double x1 = x;
      double x2 = x * x;
      double x3 = x * x * x;
      double x4 = x * x * x * x;
      return (1.8E-09 * x4 - 1.5486E-06 * x3 + 4.066439E-04 * x2 + 4.29570733E-02 * x1 + 0.1564927407);
    }


    /// <summary>
    /// One row per main ingredient with its share of IMix.Weight in percent: 250 g in a 1000 g mix
    /// gives 25. Reading IMix runs Calc if needed.
    /// </summary>
    public List<RecipeData> GetIngredients()
    {
      List<RecipeData> l = new List<RecipeData>();
      foreach (Ingredient ing in Ingredients)
      {
        var s = ing.Name;
        l.Add(new RecipeData(s, ing.WeightStr, 
          baa.bgt.E(), 
          (100 * ing.Weight / IMix.Weight).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), ing.CostStr));
      }
      return l;
    }
    /// <summary>
    /// Compares the upper-invariant name with NameUntranslated of ICCForm.Ingredients, so case is
    /// ignored; with several matches the first in enumeration order is used. Returns false when
    /// none matches.
    /// </summary>
    internal bool AddIngredient(string name, double d)
    {
      string up = name;
      up = up.ToUpperInvariant();
      List<Ingredient> q = ICCForm.Ingredients.Values.Where(c => c.NameUntranslated.ToUpperInvariant() == up).ToList();
      if (q.Count > 0)
      {
        AddIngredient(q[0], d);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Appends a copy with weight d; the passed ingredient's Weight is set to d as well.
    /// </summary>
    internal void AddIngredient(Ingredient ing, double d)
    {
      ing.Weight = d;
      Ingredient ing2 = new Ingredient(ing);
      ing2.Weight = d;
      Ingredients.Add(ing2);
    }
    /// <summary>
    /// Rounds each ingredient to a step that grows with its size: up to 2 to 0.05, up to 5 to 0.5,
    /// below 10 to 1, below 100 to 5, below 1000 to 10, above that to 100. Examples: 1.23 → 1.25,
    /// 3.47 → 3.5, 23 → 25, 347 → 350, 1234 → 1200. Math.Round rounds halves to even, so 12.5 gives
    /// 2.5 steps of 5, rounded to 2, i.e. 10. With large set only weights above 10 are rounded, to
    /// whole numbers. Add-ins are not rounded.
    /// </summary>
    internal void RoundWeights(bool large = false)
    {
      if (large)
      {
        foreach (var ing in Ingredients)
        {
          if (ing.Weight > 10)
          {
            ing.Weight = Math.Round(ing.Weight);
          }
        }
        return;
      }
      foreach (var ing in Ingredients)
      {
        double num = ing.Weight;

        if (num <= 2)
        {
          num *= 100;
          ing.Weight = Math.Round(num / 5) * 5;
          ing.Weight /= 100;
        }
        else if (num <= 5)
        {
          num *= 10;
          ing.Weight = Math.Round(num / 5) * 5;
          ing.Weight /= 10;
        }
        else if (num < 10)
        {
          ing.Weight = Math.Round(num);
        }
        else if (num >= 10 && num < 100)
        {
          ing.Weight = Math.Round(num / 5) * 5;
        }
        else if (num >= 100 && num < 1000)
        {
          ing.Weight = Math.Round(num * 0.1) / 0.1;
        }
        else if (num >= 1000)
        {
          ing.Weight = Math.Round(num * 0.01) / 0.01;
        }
      }
    }
    /// <summary>
    /// Maps row name to numeric value over GetData with scripts; a later row with the same name
    /// overwrites an earlier one.
    /// </summary>
    public Dictionary<string, double> ChartData()
    {
      Dictionary<string, double> h = new Dictionary<string, double>();

      foreach (var kv in GetData())
      {
        h[kv.Name] = kv.V;
      }
      return h;
    }
    /// <summary>
    /// Same keying but keeps the whole row; runscript false skips the script pass.
    /// </summary>
    public Dictionary<string, RecipeData> GetDataDict(bool runscript = true)
    {
      Dictionary<string, RecipeData> h = new Dictionary<string, RecipeData>();
      foreach (var kv in GetData(runscript))
      {
        h[kv.Name] = kv;
      }
      return h;
    }
    /// <summary>
    /// Sums over the main ingredients their PAC plus salt × 5.95, protein × 1.3 and starch × 0.8,
    /// each weighted by ingredient weight and divided by the mix's final water, then applies a
    /// quadratic: a sum of 2 gives 1.04 - 0.2 + 0.018 = 0.858. The local PACtot hides the field of
    /// that name, which is not changed.
    /// </summary>
    public double WaterActivity()
    {
      double PACtot = 0;
      foreach (var ing in Ingredients)
      {
        PACtot += (ing.Weight * ing.PAC.Val) / IMix.FinalWater;
        PACtot += (ing.Weight * ing.Salt.Val * 5.95) / IMix.FinalWater;
        PACtot += (ing.Weight * ing.Protein.Val * 1.3) / IMix.FinalWater;
        PACtot += (ing.Weight * ing.Starch.Val * 0.8) / IMix.FinalWater;
      }
      double r = 1.04 - 0.1 * PACtot + 0.0045 * (PACtot * PACtot);
      return r;
    }
    /// <summary>
    /// Builds every named figure of the recipe as RecipeData rows (text, numeric value,
    /// description), evaluates the user formulas over those values, sorts by name and can run the
    /// configured script over the list. WaterActivity reads IMix first, so Calc has run before the
    /// rows are built if the mix was stale.
    /// </summary>
    public List<RecipeData> GetData(bool runscript = true)
    {
      List<RecipeData> r = new List<RecipeData>();
      double wa = WaterActivity();
      r.Add(new RecipeData(baa.bgt.atj(), wa.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture), wa, baa.bgt.atK()));
      r.Add(new RecipeData(baa.bgt.rA(), IMix.MilkFat.PWStr + baa.bgt.HV(), IMix.MilkFat.PW, baa.bgt.E()));
      r.Add(new RecipeData(baa.bgt.Hk(), IMix.POD.PW10Str, IMix.POD.PW * 10, baa.bgt.E()));
      r.Add(new RecipeData(baa.bgt.Jc(), ICEAPI.CtoFS(FP), FP, baa.bgt.E(), true));
      // Machine rows appear only when a machine is selected; volumes are converted by the factor
      // of the selected volume unit, and the last row places the mix volume between the machine's
      // minimum and maximum through ICEAPI.Map.
      if (ICCForm.CurrentMachine != null)
      {
        r.Add(new RecipeData(baa.bgt.atk(), ICCForm.CurrentMachine.Name, baa.bgt.E(), baa.bgt.E(), baa.bgt.E()));
        var vstr = baa.bgt.ad() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key;
        var ev = ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value;
        r.Add(new RecipeData(baa.bgt.atL(), ICCForm.CurrentMachine.OptimalStr + vstr, ICCForm.CurrentMachine.Optimal * ev, baa.bgt.atl()));
        r.Add(new RecipeData(baa.bgt.atM(), ICCForm.CurrentMachine.MinStr + vstr, ICCForm.CurrentMachine.MinVol * ev, baa.bgt.atm()));
        r.Add(new RecipeData(baa.bgt.atN(), ICCForm.CurrentMachine.MaxStr + vstr, ICCForm.CurrentMachine.MaxVol * ev, baa.bgt.atn()));
        var x = ICEAPI.Map(VolumeMix * ev, ICCForm.CurrentMachine.MinVol * ev, ICCForm.CurrentMachine.MaxVol * ev, 0, 1);
        r.Add(new RecipeData(baa.bgt.atO(), x.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), x, baa.bgt.ato()));
      }
      // The curves stay null until Calc has run once, for instance when the mix was assigned
      // through IMix; these rows are then left out. Each row averages the freezing and hardness
      // curves at one temperature from -8 to -16.
      if (FreezingCurve != null && HardnessCurve != null)
      {
        var ql = (FreezingCurve.Get(-8) + HardnessCurve.Get(-8)) / 2;
        var w = (FreezingCurve.Get(-9) + HardnessCurve.Get(-9)) / 2;
        var e = (FreezingCurve.Get(-10) + HardnessCurve.Get(-10)) / 2;
        var t = (FreezingCurve.Get(-11) + HardnessCurve.Get(-11)) / 2;
        var z = (FreezingCurve.Get(-12) + HardnessCurve.Get(-12)) / 2;
        var u = (FreezingCurve.Get(-13) + HardnessCurve.Get(-13)) / 2;
        var i = (FreezingCurve.Get(-14) + HardnessCurve.Get(-14)) / 2;
        var o = (FreezingCurve.Get(-15) + HardnessCurve.Get(-15)) / 2;
        var p = (FreezingCurve.Get(-16) + HardnessCurve.Get(-16)) / 2;

        r.Add(new RecipeData(baa.bgt.atP(), ql.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), ql, baa.bgt.atp()));
        r.Add(new RecipeData(baa.bgt.atQ(), w.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), w, baa.bgt.atq()));
        r.Add(new RecipeData(baa.bgt.atR(), e.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), e, baa.bgt.atr()));
        r.Add(new RecipeData(baa.bgt.atS(), t.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), t, baa.bgt.ats()));
        r.Add(new RecipeData(baa.bgt.atT(), z.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), z, baa.bgt.att()));
        r.Add(new RecipeData(baa.bgt.atU(), u.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), u, baa.bgt.atu()));
        r.Add(new RecipeData(baa.bgt.atV(), i.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), i, baa.bgt.atv()));
        r.Add(new RecipeData(baa.bgt.atW(), o.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), o, baa.bgt.atw()));
        r.Add(new RecipeData(baa.bgt.atX(), p.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), p, baa.bgt.atx()));
      }
      r.Add(new RecipeData(baa.bgt.HJ(), IMix.WeightStr + baa.bgt.Hu(), IMix.Weight, baa.bgt.atY()));
      r.Add(new RecipeData(baa.bgt.tu(), IMix.FinalWeightStr + baa.bgt.Hu(), IMix.FinalWeight, baa.bgt.aty()));
      r.Add(new RecipeData(baa.bgt.aLy(), IMix.FinalWaterStr + baa.bgt.Hu(), IMix.FinalWater, baa.bgt.atZ()));
      r.Add(new RecipeData(baa.bgt.Ns(), BestBefore.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture), BestBefore, baa.bgt.aIR()));
      r.Add(new RecipeData(baa.bgt.Nn(), Moulds.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture), Moulds));
      r.Add(new RecipeData(baa.bgt.NN(), Cavities.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture), Cavities));

      r.Add(new RecipeData(baa.bgt.acy(), ICEAPI.CtoFS(ExtractionTemp), ICEAPI.CtoF(ExtractionTemp), baa.bgt.atz(), true));
      r.Add(new RecipeData(baa.bgt.JB(), ICEAPI.CtoFS(ServingTemp), ICEAPI.CtoF(ServingTemp), baa.bgt.aUA(), true));
      r.Add(new RecipeData(baa.bgt.JC(), ICEAPI.CtoFS(ServingTempGelato), ICEAPI.CtoF(ServingTempGelato), baa.bgt.aUa(), true));


      // w1 is ten times the PAC percentage minus ten times the HF percentage. Outside 240 < w1 ≤
      // 450 the row shows the baa.bgt.ME() text instead of a temperature, but its numeric value is
      // still PACToTemp converted by ICEAPI.CtoF.
      var w1 = IMix.PAC.PW * 10 - IMix.HF.PW * 10;
      var w2 = ICEAPI.CtoF(PACToTemp(w1));
      if (w1 <= 240)
      {
        r.Add(new RecipeData(baa.bgt.Jb(), baa.bgt.ME(), w2, baa.bgt.E(), true));
      }
      else if (w1 > 450)
      {
        r.Add(new RecipeData(baa.bgt.Jb(), baa.bgt.ME(), w2, baa.bgt.E(), true));
      }
      else
      {
        r.Add(new RecipeData(baa.bgt.Jb(), ICEAPI.CtoFS(PACToTemp(w1)), w2, baa.bgt.E(), true));
      }
      r.Add(new RecipeData(baa.bgt.aUB(), IMix.Energy.Amount(IMix.Energy.Val, ICCForm.NutrientsPer, 2) + baa.bgt.Hu(), IMix.Energy.Amount(IMix.Energy.Val, ICCForm.NutrientsPer), baa.bgt.aUb()));
      r.Add(new RecipeData(baa.bgt.aLX(), IMix.Energy.PWStr + baa.bgt.Mg(), IMix.Energy.PW, baa.bgt.aUC()));
      r.Add(new RecipeData(baa.bgt.aUc(), IMix.EnergyKJ.PWStr + baa.bgt.aUD(), IMix.EnergyKJ.PW, baa.bgt.aNr()));
      r.Add(new RecipeData(baa.bgt.aLw(), (Math.Round(IMix.Protein.PW * 4, 2)).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Mg(), IMix.Protein.PW * 4));
      // Saturated fat as a percentage of unsaturated fat: values 6 and 3 give 200.
      r.Add(new RecipeData(baa.bgt.ale(), (100 * IMix.SaturatedFat.Val / IMix.UnsaturatedFat.Val).ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture) + baa.bgt.HV(), 100 * IMix.SaturatedFat.Val / IMix.UnsaturatedFat.Val));
      r.Add(new RecipeData(baa.bgt.ps(), IMix.CostPerKgStr, IMix.CostPerKg, baa.bgt.aUd()));
      // Cost per kg of final mix is 1000 × cost / final grams; cost per litre of ice cream and of
      // mix follow.
      r.Add(new RecipeData(baa.bgt.aUE(), (1000 * IMix.Cost / IMix.FinalWeight).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), 1000 * IMix.Cost / IMix.FinalWeight, baa.bgt.aUe()));
      r.Add(new RecipeData(baa.bgt.aUF(), (IMix.Cost / VolumeIceCream).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), IMix.Cost / VolumeIceCream, baa.bgt.aUf()));
      r.Add(new RecipeData(baa.bgt.aUG(), (IMix.Cost / VolumeMix).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), IMix.Cost / VolumeMix, baa.bgt.aUg()));
      r.Add(new RecipeData(baa.bgt.aKS(), IMix.CostStr, IMix.Cost, baa.bgt.aUH()));
      r.Add(new RecipeData(baa.bgt.tF(), (IMix.Weight - IMix.FinalWeight).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Hu(), IMix.Weight - IMix.FinalWeight, baa.bgt.aUh()));
      r.Add(new RecipeData(baa.bgt.aLx(), (Evaporation * 100).ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture) + baa.bgt.HV(), Evaporation * 100, baa.bgt.E()));
      r.Add(new RecipeData(baa.bgt.pb(), (VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.ad() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, VolumeMix * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, baa.bgt.aUI()));
      r.Add(new RecipeData(baa.bgt.oY(), (VolumeIceCream * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.ad() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, VolumeIceCream * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, baa.bgt.aUi()));
      // Final grams divided by 1000 × litres: 950 g in 1.18 L of ice cream gives about 0.805.
      r.Add(new RecipeData(baa.bgt.aUJ(), (IMix.FinalWeight / (1000 * VolumeIceCream)).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.aRs(), IMix.FinalWeight / (1000 * VolumeIceCream), baa.bgt.aUj()));
      r.Add(new RecipeData(baa.bgt.hP(), (IMix.FinalWater / IMix.FinalWeight * 100).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), IMix.FinalWater / IMix.FinalWeight * 100, baa.bgt.aUK()));
      r.Add(new RecipeData(baa.bgt.hq(), IMix.HF.PW10Str, IMix.HF.PW * 10, baa.bgt.agy()));
      r.Add(new RecipeData(baa.bgt.aUk(), IMix.PAC.PW10Str, IMix.PAC.PW * 10, baa.bgt.HK()));
      r.Add(new RecipeData(baa.bgt.alB(), PACn.ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture), PACn, baa.bgt.aUL()));
      r.Add(new RecipeData(baa.bgt.alb(), PACtot.ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture), PACtot, baa.bgt.aUl()));
      r.Add(new RecipeData(baa.bgt.alC(), PACtotn.ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture), PACtotn));

      r.Add(new RecipeData(baa.bgt.aLT(), ICCForm.ServingTempIceCream.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture) + baa.bgt.HV(), ICCForm.ServingTempIceCream, baa.bgt.aUM()));
      r.Add(new RecipeData(baa.bgt.aUm(), ICCForm.ServingTempGelato.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture) + baa.bgt.HV(), ICCForm.ServingTempGelato, baa.bgt.aUN()));
      r.Add(new RecipeData(baa.bgt.aUn(), ICCForm.ExtractFW.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture) + baa.bgt.HV(), ICCForm.ExtractFW, baa.bgt.aUO()));

      r.Add(new RecipeData(baa.bgt.NL(), Overrun.ToString(baa.bgt.Dx(), CultureInfo.InvariantCulture) + baa.bgt.HV(), Overrun));
      r.Add(new RecipeData(baa.bgt.hx(), Density.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Id(), Density, baa.bgt.aUo()));
      r.Add(new RecipeData(baa.bgt.pd(), (IMix.Emulsifiers.WVal * 100 / IMix.TotalFat.WVal).ToString(baa.bgt.DX(), CultureInfo.InvariantCulture) + baa.bgt.HV(), IMix.Emulsifiers.WVal * 100 / IMix.TotalFat.WVal));
      r.Add(new RecipeData(baa.bgt.pc(), IMix.Lactose.ConcentrationStr + baa.bgt.HV(), IMix.Lactose.Concentration));
      r.Add(new RecipeData(baa.bgt.aUP(), (IMix.TotalFat.Val / IMix.Protein.Val).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), IMix.TotalFat.Val / IMix.Protein.Val, baa.bgt.aUp()));

      // Each ItemRows call adds four rows for one mix component, with shares of solids taken
      // relative to IMix.TotalSolids; TotSugars2 is measured against itself, so its share is 100
      // whenever it is non-zero.
      r.AddRange(ItemRows(IMix.TotalFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.MilkFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.CacaoFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.OtherFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.SaturatedFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.UnsaturatedFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.TransFat, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.TotalSolids, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.OtherSolids, IMix.TotalSolids, baa.bgt.aUQ()));
      r.AddRange(ItemRows(IMix.CocoaSolids, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.MSNF, IMix.TotalSolids, baa.bgt.aUq()));
      r.AddRange(ItemRows(IMix.MilkSolids, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.TSNF, IMix.TotalSolids, baa.bgt.aUR()));
      r.AddRange(ItemRows(IMix.Protein, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Carbohydrates, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.CarbohydratesEU, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Cholesterol, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Fiber, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Starch, IMix.TotalSolids, baa.bgt.aUr()));
      r.AddRange(ItemRows(IMix.TSNFS, IMix.TotalSolids, baa.bgt.aUS()));
      r.AddRange(ItemRows(IMix.TotalSugars, IMix.TotalSolids, baa.bgt.aNU()));
      r.AddRange(ItemRows(IMix.TotSugars2, IMix.TotSugars2, baa.bgt.aUs()));
      r.AddRange(ItemRows(IMix.AddedSugars, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Sugar, IMix.TotalSolids, baa.bgt.aNT()));
      r.AddRange(ItemRows(IMix.Lactose, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Polyols, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Stabilizers, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Emulsifiers, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Salt, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Sodium, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.VitaminD, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Iron, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Potassium, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Calcium, IMix.TotalSolids));
      r.AddRange(ItemRows(IMix.Alcohol, IMix.TotalSolids));
      r.AddRange(UserItemRows(IMix.User1, IMix.TotalSolids, ICCForm.User1));
      r.AddRange(UserItemRows(IMix.User2, IMix.TotalSolids, ICCForm.User2));
      r.AddRange(UserItemRows(IMix.User3, IMix.TotalSolids, ICCForm.User3));
      r.AddRange(UserItemRows(IMix.User4, IMix.TotalSolids, ICCForm.User4));
      r.AddRange(UserItemRows(IMix.User5, IMix.TotalSolids, ICCForm.User5));
      r.AddRange(UserItemRows(IMix.User6, IMix.TotalSolids, ICCForm.User6));

      // Alcohol by volume in percent: grams divided by 0.789 g/mL give millilitres, and litres ×
      // 10 turns mL per litre into percent. Example: 20 g in 2 L of ice cream gives 25.3 mL / 20 ≈
      // 1.27. Without mix volume the row shows 0.
      double j = 0;
      if (VolumeMix > 0)
      {
        j = IMix.Alcohol.WVal / 0.789 / (VolumeIceCream * 10);
      }
      r.Add(new RecipeData(baa.bgt.aUT(), j.ToString(baa.bgt.IQ(), CultureInfo.InvariantCulture), j, baa.bgt.E()));
      r.Add(new RecipeData(baa.bgt.aUt(), ICCForm.NutrientsPer + baa.bgt.Hu(), ICCForm.NutrientsPer, baa.bgt.aUU()));
      // ServingWeight converts a serving volume in mL into grams; the same call is made once for
      // the text and once for the value.
      r.Add(new RecipeData(baa.bgt.aUu(), (ServingWeight(157.725491)).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Hu(), ServingWeight(157.725491), baa.bgt.aUV()));
      r.Add(DailyValueRow(IMix.TotalFat, ICCForm.DVTotalFat, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.SaturatedFat, ICCForm.DVSaturatedFat, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMg(IMix.Cholesterol, ICCForm.DVCholesterol, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMg(IMix.Sodium, ICCForm.DVSodium, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.Salt, ICCForm.DVSalt, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.Carbohydrates, ICCForm.DVCarbs, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.Fiber, ICCForm.DVFiber, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.AddedSugars, ICCForm.DVAddedSugars, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.TotalSugars, ICCForm.DVTotalSugars, ICCForm.NutrientsPer));
      r.Add(DailyValueRow(IMix.Protein, ICCForm.DVProtein, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMcg(IMix.VitaminD, ICCForm.DVVitaminD, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMg(IMix.Calcium, ICCForm.DVCalcium, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMg(IMix.Iron, ICCForm.DVIron, ICCForm.NutrientsPer));
      r.Add(DailyValueRowMg(IMix.Potassium, ICCForm.DVPotassium, ICCForm.NutrientsPer));


      // Two rows per ingredient and per add-in, its weight and its PWeight percentage, with
      // different name prefixes so the two groups stay apart after sorting.
      foreach (Ingredient c in Ingredients)
      {
        r.Add(new RecipeData(baa.bgt.aOz() + c.Name, c.WeightStr + baa.bgt.Hu(), c.Weight, baa.bgt.aKc()));

        r.Add(new RecipeData(baa.bgt.aOz() + c.Name + baa.bgt.aUv(), c.PWeightStr + baa.bgt.HV(), c.PWeight, baa.bgt.aUW()));
      }
      foreach (Ingredient c in AddIns)
      {
        r.Add(new RecipeData(baa.bgt.aUw() + c.Name, c.WeightStr + baa.bgt.Hu(), c.Weight, baa.bgt.aUX()));
        r.Add(new RecipeData(baa.bgt.aUw() + c.Name + baa.bgt.aUv(), c.PWeightStr + baa.bgt.HV(), c.PWeight, baa.bgt.aUx()));
      }
      // Sub-ingredient rows come from a copy in which non-infusion add-ins have become ingredients
      // and ingredients without a known composition are listed under their own name.
      var recwaddins = GetRecipeWithAddins();
      foreach (SubIngredientItem c in recwaddins.IMix.SubIngredients)
      {
        r.Add(new RecipeData(baa.bgt.aUY() + c.Name, c.Amount.ToString(baa.bgt.ax()) + baa.bgt.Hh(), c.Amount, baa.bgt.aUy()));
      }

      // rz holds every add-in and supplies the add-in cost; rz2 holds only non-infusion add-ins
      // and supplies their weight and density. The combined cost per kg uses final mix weight plus
      // rz2 weight, the cost per litre uses ice-cream volume plus add-in volume in litres.
      // Example: cost 6.00 over 950 g + 150 g gives 6.00 / 1.1 ≈ 5.45 per kg.
      Recipe rz = new Recipe();
      Recipe rz2 = new Recipe();
      foreach (Ingredient c in AddIns)
      {
        rz.Ingredients.Add(new Ingredient(c));
        if (!c.Infusion)
        {
          rz2.Ingredients.Add(new Ingredient(c));
        }
      }
      rz.Calc();
      rz2.Calc();        
      double totalcost = IMix.Cost + rz.IMix.Cost;
      double addinsvol = AddInsVolume();
      if (double.IsInfinity(addinsvol) || double.IsNaN(addinsvol))
        addinsvol = 0;
      double mx = IMix.FinalWeight + rz2.IMix.Weight;
      double vz = VolumeIceCream + addinsvol * 0.001;
      double cpkg2 = totalcost / (mx * 0.001);

      double v = vz;
      double cpl = totalcost / v;
      r.Add(new RecipeData(baa.bgt.aUZ(), rz.IMix.CostStr, rz.IMix.Cost, baa.bgt.aUz()));
      r.Add(new RecipeData(baa.bgt.auA(), totalcost.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), totalcost, baa.bgt.aua()));
      r.Add(new RecipeData(baa.bgt.auB(), rz2.IMix.WeightStr + baa.bgt.Hu(), rz2.IMix.Weight, baa.bgt.aub()));
      r.Add(new RecipeData(baa.bgt.auC(), rz2.IMix.GramPermL.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Id(), rz2.IMix.GramPermL, baa.bgt.auc()));
      r.Add(new RecipeData(baa.bgt.auD(), cpkg2.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), cpkg2, baa.bgt.aud()));
      r.Add(new RecipeData(baa.bgt.aQk(), addinsvol.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.auE(), addinsvol, baa.bgt.aue()));
      r.Add(new RecipeData(baa.bgt.auF(), (vz * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.ad() + ICCForm.VolumeUnits[ICCForm.VolumeIdx].Key, vz * ICCForm.VolumeUnits[ICCForm.VolumeIdx].Value, baa.bgt.auf()));
      r.Add(new RecipeData(baa.bgt.auG(), (mx / (1000 * vz)).ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.aRs(), mx / (1000 * vz), baa.bgt.aug()));
      r.Add(new RecipeData(baa.bgt.auH(), cpl.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture), cpl, baa.bgt.auh()));

      // Weights are summed per ingredient category ID; categories not found in
      // ICCForm.IngredientCategories get no row.
      Dictionary<int, double> h = new Dictionary<int, double>();
      foreach (Ingredient c in Ingredients)
      {
        if (!(h.ContainsKey(c.CategoryID)))
        {
          h[c.CategoryID] = 0;
        }
        h[c.CategoryID] += c.Weight;
      }
      foreach (var c in h)
      {
        if (ICCForm.IngredientCategories.ContainsKey(c.Key))
        {
          r.Add(new RecipeData(baa.bgt.auI() + ICCForm.IngredientCategories[c.Key].Name, c.Value.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.Hu(), c.Value, baa.bgt.aui()));
        }
      }
      // check the LUT here
      foreach (var c in ICCForm.LUT.Values)
      {
        // Every LUT entry yields a row, using this recipe's value or the entry's default through
        // GetUserDataVal.
        var v2 = GetUserDataVal(c.Name);
        r.Add(new RecipeData(baa.bgt.auJ() + c.Name, v2.ToString(baa.bgt.DX(), CultureInfo.InvariantCulture), v2, baa.bgt.auj()));
      }

      // Formulas see the values of all rows built so far; their own results are not added to
      // chart, so one formula cannot read another formula's result in this pass.
      Dictionary<string, double> chart = new Dictionary<string, double>();
      foreach (var c in r)
      {
        chart[c.Name] = c.V;
      }
      foreach (var ff in ICCForm.Formulas)
      {
        ff.Eval(chart, out var e1, out var e2);
        // get preset description
        var info = ff.info;
        // Without a description of its own, the formula text ff.f is shown instead.
        if (info.Trim() == baa.bgt.E())
        {
          info = ff.f;
        }
        r.Add(new RecipeData(ff.name, ff.ToString(), ff.val, info, false, ff));
      }
      // Sorted with string.CompareTo on the name, which is culture-sensitive; when scripts run,
      // their result replaces the sorted list.
      r.Sort(delegate (RecipeData c, RecipeData x)
      {
        return c.Name.CompareTo(x.Name);
      });
      if (ICCForm.EnableScripts & runscript)
        r = new RunScripts(r).EvalLUA(ICCForm.LUAScript);
      return r;
    }
    /// <summary>
    /// Grams per litre of finished product times the volume in litres: 1200 g in 1.5 L with a 100
    /// mL serving gives 800 × 0.1 = 80 g.
    /// </summary>
    public double ServingWeight(double ml)
    {
      return TotalWeight / VolumeIceCreamWithAddIns * (ml * 0.001);
    }

    /// <summary>
    /// The three DailyValueRow variants differ only in the IngredientItem method they call (Amount,
    /// AmountMg, AmountMcg); each asks once for the number and once for the formatted text, passing
    /// d and e through unchanged.
    /// </summary>
    private RecipeData DailyValueRow(IngredientItem ii, double d, double e)
    {
      double val = ii.Amount(ii.Val, d, e);
      string str = ii.Amount(ii.Val, d, e, 0, true);
      return new RecipeData(baa.bgt.auK() + ii.Name, str, val, LTF.DailyValue);
    }
    private RecipeData DailyValueRowMg(IngredientItem ii, double d, double e)
    {
      double val = ii.AmountMg(ii.Val, d, e);
      string str = ii.AmountMg(ii.Val, d, e, 0, true);
      return new RecipeData(baa.bgt.auK() + ii.Name, str, val, LTF.DailyValue);
    }
    private RecipeData DailyValueRowMcg(IngredientItem ii, double d, double e)
    {
      double val = ii.AmountMcg(ii.Val, d, e);
      string str = ii.AmountMcg(ii.Val, d, e, 0, true);
      return new RecipeData(baa.bgt.auK() + ii.Name, str, val, LTF.DailyValue);
    }
    /// <summary>
    /// Works on a copy. Non-infusion add-ins are appended as ingredients, every ingredient without
    /// sub-ingredients gets one entry with its own name at 100, and then all add-ins, infusions
    /// included, are cleared. With include_addins false only the sub-ingredient step runs and the
    /// add-ins stay.
    /// </summary>
    public Recipe GetRecipeWithAddins(bool include_addins = true)
    {
      Recipe r = new Recipe(this);
      if (include_addins)
      {
        foreach (Ingredient ing in r.AddIns)
        {
          if (!ing.Infusion)
          {
            r.Ingredients.Add(new Ingredient(ing));
          }
        }
      }
      foreach (Ingredient ing in r.Ingredients)
      {
        if (ing.SubIngredients.Count <= 0)
        {
          // if we don't know the ingredients, we should at least add the original ingredients
          SubIngredientItem si = new SubIngredientItem(ing.Name, 100, false, baa.bgt.jG());
          ing.SubIngredients.Add(si);
        }
      }
      if (include_addins)
      {
        r.AddIns.Clear();
      }
      return r;
    }
    /// <summary>
    /// Four rows for one component: its percentage, its PFWater value, its share of the reference
    /// item's weight and its amount per ICCForm.NutrientsPer. Share example: fat 80 against total
    /// solids 360 gives 22.2. pref is replaced by baa.bgt.auk() when it equals baa.bgt.E().
    /// </summary>
    private List<RecipeData> ItemRows(IngredientItem ii, IngredientItem iit, string pref = "")
    {
      List<RecipeData> r = new List<RecipeData>();
      string n = ii.Name;
      if (pref == baa.bgt.E()) pref = baa.bgt.auk();
      r.Add(new RecipeData(n, ii.PWStr + baa.bgt.HV(), ii.PW, pref));
      r.Add(new RecipeData(n + baa.bgt.auL(), ii.PFWaterStr + baa.bgt.HV(), ii.PFWater, baa.bgt.aul()));

      var tv = iit.WVal;
      var v = ii.WVal;
      var nv = 100 * v / tv;
      r.Add(new RecipeData(n + baa.bgt.auM(), nv.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), nv, baa.bgt.aum()));
      r.Add(new RecipeData(n + baa.bgt.auN(), ii.Amount(ii.Val, ICCForm.NutrientsPer, 2) + baa.bgt.Hu(), ii.Amount(ii.Val, ICCForm.NutrientsPer), baa.bgt.aun()));
      return r;
    }
    /// <summary>
    /// Same four rows, but a non-null pref that differs from baa.bgt.E() replaces the row name, and
    /// the first row's description is always baa.bgt.auk().
    /// </summary>
    private List<RecipeData> UserItemRows(IngredientItem ii, IngredientItem iit, string pref)
    {
      List<RecipeData> r = new List<RecipeData>();
      string n = ii.Name;
      if (pref != null && pref != baa.bgt.E())
      {
        n = pref;
      }
      r.Add(new RecipeData(n, ii.PWStr + baa.bgt.HV(), ii.PW, baa.bgt.auk()));
      r.Add(new RecipeData(n + baa.bgt.auL(), ii.PFWaterStr + baa.bgt.HV(), ii.PFWater, baa.bgt.aul()));

      var tv = iit.WVal;
      var v = ii.WVal;
      var nv = 100 * v / tv;
      r.Add(new RecipeData(n + baa.bgt.auM(), nv.ToString(baa.bgt.ax(), CultureInfo.InvariantCulture) + baa.bgt.HV(), nv, baa.bgt.aum()));
      r.Add(new RecipeData(n + baa.bgt.auN(), ii.Amount(ii.Val, ICCForm.NutrientsPer, 2) + baa.bgt.Hu(), ii.Amount(ii.Val, ICCForm.NutrientsPer), baa.bgt.aun()));

      return r;
    }
    /// <summary>
    /// Builds a two-point DoubleMap, 241 → -10 and 421 → -19, and reads c from it; GetData only
    /// shows the result as text for 240 &lt; c ≤ 450.
    /// </summary>
    double PACToTemp(double c)
    {
      DoubleMap rm = new DoubleMap();
      rm.Add(241, -10);
      rm.Add(421, -19);

      return rm.Get(c);
    }

    /// <summary>
    /// Rebuilds every ingredient and add-in from the current shared data: first from
    /// ICCForm.Ingredients by ID, otherwise from the cached sub-recipe through AsIngredient, whose
    /// result has ID -1. CopyRecipeItemsFrom carries values over from the old entry to the fresh
    /// one. Entries found in neither place are dropped; for main ingredients that also sets
    /// NeedSave.
    /// </summary>
    internal void RefreshIngredients()
    {
      List<Ingredient> x = new List<Ingredient>();
      List<Ingredient> x2 = new List<Ingredient>();
      foreach (Ingredient ing in Ingredients)
      {
        Ingredient last = null;
        if (ICCForm.Ingredients.ContainsKey(ing.ID))
        {
          last = new Ingredient(ICCForm.Ingredients[ing.ID]);
        }
        else if (ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          last = ICCForm.Recipes[ing.RecipeID].AsIngredient();
        }
        if (last != null)
        {
          last.CopyRecipeItemsFrom(ing);
          x.Add(last);
        }
        else
        {
          NeedSave = true;
        }
      }
      Ingredients = x;

      foreach (Ingredient ing in AddIns)
      {
        Ingredient last = null;
        if (ICCForm.Ingredients.ContainsKey(ing.ID))
        {
          last = new Ingredient(ICCForm.Ingredients[ing.ID]);
        }
        else if (ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          last = ICCForm.Recipes[ing.RecipeID].AsIngredient();
        }
        if (last != null)
        {
          last.CopyRecipeItemsFrom(ing);
          x2.Add(last);
        }
      }

      AddIns = x2;
    }
    /// <summary>
    /// Density times vol, e.g. 1.1 × 2 = 2.2; vol has to be in units matching Density.
    /// </summary>
    public double WeightFromVolume(double vol)
    {
      return Density * vol;
    }
    /// <summary>
    /// Main ingredient names, one per line; add-ins and sub-recipes are not expanded.
    /// </summary>
    public string AllIngredientsString
    {
      get
      {
        StringBuilder sb = new StringBuilder();
        foreach (var ing in Ingredients)
        {
          sb.AppendLine(ing.Name);
        }
        return sb.ToString();
      }
    }
    /// <summary>
    /// Expands sub-recipes recursively into their leaf ingredients. A cached sub-recipe is copied,
    /// balanced to the weight it has here and expanded; each leaf's Scale is multiplied by the
    /// parent entry's Scale, so factors multiply along the nesting path (2 outside and 0.5 inside
    /// give 1). Sub-recipe add-ins come along whenever addins is true, and a RecipeID missing from
    /// the cache is kept as a plain ingredient.
    /// </summary>
    public List<Ingredient> AllIngredients(bool addins)
    {
      List<Ingredient> r = new List<Ingredient>();
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          double scale = ing.Scale;
          double w = ing.Weight;
          Recipe rx = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          rx.BalanceWeight(w, -1);
          foreach (Ingredient ing2 in rx.AllIngredients(addins))
          {
            ing2.Scale *= scale;
            r.Add(new Ingredient(ing2));
          }
        }
        else
        {
          r.Add(new Ingredient(ing));
        }
      }
      // When addins is false an empty list is iterated, so only main ingredients are returned.
      foreach (Ingredient ing in addins ? AddIns : new List<Ingredient>())
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          double scale = ing.Scale;
          double w = ing.Weight;
          Recipe rx = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          rx.BalanceWeight(w, -1);
          foreach (Ingredient ing2 in rx.AllIngredients(addins))
          {
            ing2.Scale *= scale;
            r.Add(new Ingredient(ing2));
          }
        }
        else
        {
          r.Add(new Ingredient(ing));
        }
      }
      return r;
    }

    /// <summary>
    /// Like AllIngredients with add-ins, but a sub-recipe that has a Product in ICCForm.Products is
    /// kept as one entry instead of being expanded.
    /// </summary>
    public List<Ingredient> GetBaseIngredients()
    {
      List<Ingredient> r = new List<Ingredient>();
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          double scale = ing.Scale;
          double w = ing.Weight;
          Recipe rx = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          rx.BalanceWeight(w, -1);
          var p = ICCForm.Products.Values.Where(c => c.RecipeId == rx.ID).ToList();
          if (p.Count > 0)
          {
            r.Add(new Ingredient(ing));
          }              
          else
          {
            foreach (Ingredient ing2 in rx.GetBaseIngredients())
            {
              ing2.Scale *= scale;
              r.Add(new Ingredient(ing2));
            }
          }
        }
        else
        {
          r.Add(new Ingredient(ing));
        }
      }
      foreach (Ingredient ing in AddIns)
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          double scale = ing.Scale;
          double w = ing.Weight;
          Recipe rx = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          rx.BalanceWeight(w, -1);
          var p = ICCForm.Products.Values.Where(c => c.RecipeId == rx.ID).ToList();
          if (p.Count > 0)
          {
            r.Add(new Ingredient(ing));
          }           
          else
          {         
            foreach (Ingredient ing2 in rx.GetBaseIngredients())
            {
              ing2.Scale *= scale;
              r.Add(new Ingredient(ing2));
            }
          }
        }
        else
        {
          r.Add(new Ingredient(ing));
        }
      }
      return r;
    }
    /// <summary>
    /// Checks main ingredients only; a sub-recipe used as an add-in does not count.
    /// </summary>
    public bool HasSubRecipes()
    {
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0) return true;
      }
      return false;
    }
    /// <summary>
    /// Matches by ingredient ID in both the ingredients and the add-ins.
    /// </summary>
    internal bool ContainsIngredient(Ingredient x)
    {
      foreach (var ing in Ingredients)
      {
        if (ing.ID == x.ID) return true;
      }
      foreach (var ing in AddIns)
      {
        if (ing.ID == x.ID) return true;
      }
      return false;
    }
    // the names the obfuscated and the readable callers use for the methods beside
    internal void RoundIngredientWeights() => RoundWeights();
    internal void AddIngredientWithWeight(Ingredient ing, double d) => AddIngredient(ing, d);
    internal bool HasIngredient(Ingredient x) => ContainsIngredient(x);
    internal void CheckChange() => RefreshIngredients();
    /// <summary>
    /// Flatten runs first so that ingredients taken out of sub-recipes can merge with matching ones
    /// in Combine, which also sets NeedSave.
    /// </summary>
    internal void Normalize() { Flatten(); Combine(); }
    internal List<Recipe> GetAllNestedRecipes(bool recursive) => GetSubRecipes(recursive);
    /// <summary>
    /// Returns the ReportGroupItems whose RecipeID equals id.
    /// </summary>
    internal static List<ReportGroupItem> GetFiltersByReport(int id) => global::A.DataStore.ReportGroupItems.Where(g => g.RecipeID == id).ToList();
    /// <summary>
    /// Returns copies of the cached sub-recipes of the main ingredients, depth-first when
    /// recursive; a sub-recipe used twice appears twice.
    /// </summary>
    internal List<Recipe> GetSubRecipes(bool recursive)
    {
      List<Recipe> r = new List<Recipe>();
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          Recipe rx = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          r.Add(rx);
          if (recursive)
          {
            r.AddRange(rx.GetSubRecipes(true));
          }
        }
      }
      return r;
    }
    /// <summary>
    /// Replaces each cached sub-recipe ingredient with that recipe's own ingredients, scaled to the
    /// weight used here and flattened recursively first. The sub-recipe's add-ins are appended
    /// straight to this recipe's AddIns. Plain ingredients, and sub-recipes missing from the cache,
    /// stay as the same objects; duplicates are not merged, Normalize calls Combine for that.
    /// </summary>
    internal void Flatten()
    {
      List<Ingredient> l = new List<Ingredient>();
      foreach (Ingredient ing in Ingredients)
      {
        if (ing.RecipeID >= 0 && ICCForm.Recipes.ContainsKey(ing.RecipeID))
        {
          Recipe z = new Recipe(ICCForm.Recipes[ing.RecipeID]);
          z.BalanceWeight(ing.Weight, -1);
          z.Flatten();
          foreach (Ingredient ing2 in z.Ingredients)
          {
            l.Add(new Ingredient(ing2));
          }
          foreach (Ingredient ing2 in z.AddIns)
          {
            AddIns.Add(new Ingredient(ing2));
          }
        }
        else
        {
          l.Add(ing);
        }
      }
      Ingredients = l;
    }

    /// <summary>
    /// Lists stock movements for producing this recipe: a positive amount for the first product
    /// made from this recipe (ingredient weight after evaporation), then negative amounts drawn
    /// from the products linked to each base ingredient.
    /// </summary>
    internal List<KeyValuePair<Product, double>> StockChanges()
    {
      List<KeyValuePair<Product, double>> r = new List<KeyValuePair<Product, double>>();
      List<Product> p = ICCForm.Products.Values.Where(IsThisRecipeProduct).ToList();
      if (p.Count > 0)
      {
        var p2 = p[0];
        var q = Weight() * (1 - Evaporation);
        r.Add(new KeyValuePair<Product, double>(p2, q));
      }
      foreach (Ingredient ing in this.GetBaseIngredients())
      {
        var ing2 = ing;
        var p3 = ICCForm.Products.Values.Where(c => c.IngredientId == ing2.ID).ToList();
        // Products are drawn from in SortKey order; sorting is only needed when there is more than
        // one.
        if (p3.Count > 1) p3.Sort(delegate (Product a, Product b) { return a.SortKey().CompareTo(b.SortKey()); });
        if (p3.Count > 0)
        {
          // The required amount, weight × Scale, is taken from each product up to its content,
          // Weight × Quantity × 1000, until nothing is left. Example: 1500 needed with contents
          // 1000 and 2000 gives -1000, then -500.
          var w = ing.Weight * ing.Scale;
          foreach (var product in p3)
          {
            var pw = product.Weight * product.Quantity * 1000;
            var minus = Math.Min(w, pw);
            r.Add(new KeyValuePair<Product, double>(product, -minus));
            w -= minus;
            if (w <= 0)
            {
              break;
            }
          }
        }
      }
      return r;
    }
    /// <summary>
    /// Predicates for the LINQ filters in UpdateSQL, DeleteSQL and StockChanges, all comparing
    /// against this recipe's current ID.
    /// </summary>
    bool IsOwnRecipeItem(RecipeItem c)
    {
      return c.OwnerID == ID;
    }
    bool IsThisRecipe(KeyValuePair<int, Recipe> c)
    {
      return c.Value.ID == ID;
    }
    bool IsOwnRecipeItemToDelete(RecipeItem c)
    {
      return c.OwnerID == ID;
    }
    bool IsThisRecipeProduct(Product c)
    {
      return c.RecipeId == ID;
    }
  }
}
