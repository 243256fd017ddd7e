using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IceCreamCalculator;

namespace A
{
  // the program's data store: filled from the database (ICEAPI.ConnectionString()) by Load, kept current by the classes that save
  public static partial class y
  {
    public static Dictionary<int, Ingredient> erc = new Dictionary<int, Ingredient>();
    public static Dictionary<int, Category> erf = new Dictionary<int, Category>();
    public static Dictionary<int, Tag> erg = new Dictionary<int, Tag>();
    public static Dictionary<int, Recipe> erh = new Dictionary<int, Recipe>();
    public static Dictionary<int, Chart> eri = new Dictionary<int, Chart>();
    public static Dictionary<int, TableLayout> erl = new Dictionary<int, TableLayout>();
    public static Dictionary<int, Product> ern = new Dictionary<int, Product>();
    // batch numbers by DBID
    public static Dictionary<int, BatchNr> ero = new Dictionary<int, BatchNr>();
    public static Dictionary<int, Machine> esc = new Dictionary<int, Machine>();
    // recipe groups
    public static List<string> esd = new List<string>();
    // GPT prompts
    public static List<string> esf = new List<string>();
    public static Dictionary<int, Production> Productions = new Dictionary<int, Production>();
    public static Dictionary<int, Track> Tracks = new Dictionary<int, Track>();
    public static List<RecipeItem> RecipeItems = new List<RecipeItem>();
    public static List<ReportGroupItem> ReportGroupItems = new List<ReportGroupItem>();
    // user data definitions (RecipeUserData names) with their defaults
    public static Dictionary<string, UserData> LUT = new Dictionary<string, UserData>();
    public static Machine CurrentMachine;
    // the older ingredient list (Ingredient2: *.ice / *.json files) and its index by guid
    public static List<Ingredient2> database = new List<Ingredient2>();
    public static Dictionary<string, Ingredient2> DB = new Dictionary<string, Ingredient2>();

    public static Dictionary<int, Ingredient> CustomIngredients => erc;
    public static Dictionary<int, Tag> Tags => erg;
    public static Dictionary<int, TableLayout> TableLayouts => erl;

    public class UserData
    {
      public string Name = "";
      public double Default;
    }

    // the window's start: on first start (no database file) the data folder's *.ice ingredient files are imported, then all is read
    public static void Load()
    {
      string cs = ICEAPI.ConnectionString();
      if (!File.Exists(cs)) ImportDataForm.Apply();
      CreateSchema(cs);
      Clear();
      using (SQLiteConnection con = Open())
      {
        Rows(con, "SELECT * FROM Categories", d => erf[I(d, "ID")] = new Category { ID = I(d, "ID"), Name = S(d, "Name") });
        Rows(con, "SELECT * FROM Tags", d => erg[I(d, "ID")] = new Tag(S(d, "Name")) { ID = I(d, "ID") });
        Rows(con, "SELECT * FROM Ingredients", d => erc[I(d, "ID")] = ReadIngredient(d));
        Rows(con, "SELECT * FROM Allergens", d =>
        {
          if (erc.TryGetValue(I(d, "IngredientID"), out Ingredient i))
            i.Allergens.Add(new AllergenItem { Name = S(d, "Name"), Contains = B(d, "Contains"), Trace = B(d, "Trace"), Other = B(d, "Other") });
        });
        Rows(con, "SELECT * FROM ProdCompos ORDER BY ID", d =>
        {
          if (erc.TryGetValue(I(d, "ParentProductID"), out Ingredient i))
            i.SubIngredients.Add(new SubIngredientItem(S(d, "Name"), D(d, "Amount"), B(d, "Highlight"), S(d, "Direction")) { ID = I(d, "ID"), IngredientID = i.ID });
        });
        Rows(con, "SELECT * FROM Charts", d => eri[I(d, "ID")] = new Chart { ID = I(d, "ID"), Name = S(d, "Name"), Info = S(d, "Info"), BalanceOrder = B(d, "BalanceOrder") });
        Rows(con, "SELECT * FROM DataItems WHERE ChartID >= 0 ORDER BY Pos, ID", d =>
        {
          if (eri.TryGetValue(I(d, "ChartID"), out Chart c))
            c.Items.Add(new DataItem(S(d, "DataName"), S(d, "Caption"), D(d, "Min"), D(d, "Max"), B(d, "UseMin"), B(d, "UseMax"), D(d, "Scale"),
              B(d, "IsTemperature"), B(d, "Feedback"), B(d, "LimitErr"))
            { ChartID = c.ID, Pos = I(d, "Pos"), Left = I(d, "Left"), Top = I(d, "Top"), Priority = B(d, "Priority"), UseInBalancing = B(d, "UseInBalancing") });
        });
        Rows(con, "SELECT * FROM TableLayouts", d => erl[I(d, "ID")] = new TableLayout { ID = I(d, "ID"), Name = S(d, "Name"), TableName = S(d, "TableName"), Expand = B(d, "Expand") });
        Rows(con, "SELECT * FROM TableSettings ORDER BY Pos", d =>
        {
          if (erl.TryGetValue(I(d, "TableID"), out TableLayout t))
            t.Items.Add(new TableItem(S(d, "ColumnName"), I(d, "Width"), I(d, "Pos"), B(d, "Visible")) { TableID = t.ID });
        });
        Rows(con, "SELECT * FROM InputRecipes", d => erh[I(d, "ID")] = ReadRecipe(d));
        Rows(con, "SELECT * FROM TagItems WHERE RecipeID >= 0", d =>
        {
          if (erh.TryGetValue(I(d, "RecipeID"), out Recipe r) && erg.TryGetValue(I(d, "TagID"), out Tag t)) r.Tags.Add(new Tag(t));
        });
        Rows(con, "SELECT * FROM RecipeUserData", d =>
        {
          if (erh.TryGetValue(I(d, "RecipeID"), out Recipe r)) r.UserDataItems.Add(new UserDataItem { Name = S(d, "Name"), Val = D(d, "Val") });
        });
        Rows(con, "SELECT * FROM RecipeItems ORDER BY ID", d => RecipeItems.Add(new RecipeItem
        {
          OwnerID = I(d, "OwnerID"), RecipeID = I(d, "RecipeID"), IngredientID = I(d, "IngredientID"), Weight = D(d, "Weight"), Calc = S(d, "Calc"),
          Comment = S(d, "Comment"), AddIn = B(d, "AddIn"), Infusion = B(d, "Infusion"), Locked = B(d, "Locked"), Scale = D(d, "Scale"),
          MinVal = D(d, "MinVal"), MaxVal = D(d, "MaxVal")
        }));
        ILookup<int, RecipeItem> items = RecipeItems.ToLookup(ri => ri.OwnerID);
        HashSet<int> done = new HashSet<int>();
        foreach (Recipe r in erh.Values.ToList()) Fill(r, items, done);
        Rows(con, "SELECT * FROM Products", d => ern[I(d, "id")] = new Product
        {
          ID = I(d, "id"), Name = S(d, "name"), Vendor = S(d, "vendor"), Location = S(d, "location"), Note = S(d, "note"), UPC = S(d, "upc"),
          Quantity = D(d, "quantity"), Weight = D(d, "weight"), MinLevel = D(d, "minlevel"), IngredientId = I(d, "ingredientid"),
          RecipeId = I(d, "recipeId"), Created = T(d, "created"), Changed = T(d, "changed"),
          Image = S(d, "image") == "" ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(S(d, "image"))))
        });
        Rows(con, "SELECT * FROM ProductTags", d =>
        {
          if (ern.TryGetValue(I(d, "productId"), out Product p) && erg.TryGetValue(I(d, "tagId"), out Tag t)) p.Tags.Add(t);
        });
        Rows(con, "SELECT * FROM BuyDB ORDER BY PurchaseDate, ID", d =>
        {
          if (ern.TryGetValue(I(d, "ProductId"), out Product p))
            p.Items.Add(new ProductItem(I(d, "ID"), p.ID, D(d, "Quantity"), D(d, "Price"), T(d, "PurchaseDate"), T(d, "BestBefore"), S(d, "Info")));
        });
        Rows(con, "SELECT rowid, * FROM stored_batches", d => ero[I(d, "rowid")] = new BatchNr { DBID = I(d, "rowid"), Data = S(d, "data"), Note = S(d, "note"), Date = T(d, "date") });
        Rows(con, "SELECT * FROM batch_tags", d =>
        {
          if (ero.TryGetValue(I(d, "batch_id"), out BatchNr b) && erg.TryGetValue(I(d, "tag_id"), out Tag t)) b.Tags.Add(t);
        });
        Rows(con, "SELECT * FROM Production ORDER BY position", d => Productions[I(d, "id")] =
          new Production(I(d, "id"), I(d, "recipeId"), T(d, "date"), S(d, "note"), D(d, "weight"), I(d, "produced"), I(d, "position")));
        Rows(con, "SELECT * FROM Machines", d => esc[I(d, "ID")] = new Machine(I(d, "ID"), S(d, "Name"), S(d, "Info"), D(d, "Optimal"), D(d, "MinVol"), D(d, "MaxVol")));
        Rows(con, "SELECT * FROM Tracks", d => Tracks[I(d, "ID")] = new Track { ID = I(d, "ID"), ProductionId = I(d, "ProductionId"), ProductItem = I(d, "ProductItem") });
        Rows(con, "SELECT * FROM Stocktakings", d => ICEAPI.erp[I(d, "ID")] = new StockTaking { ID = I(d, "ID"), Name = S(d, "Name"), Type = I(d, "Type"), Created = T(d, "Created"), Changed = T(d, "Changed") });
        Rows(con, "SELECT * FROM StocktakingLines ORDER BY ID", d => { if (ICEAPI.erp.TryGetValue(I(d, "StocktakingId"), out StockTaking s)) s.Items.Add(new StockTakingItem(I(d, "ProductID"), s.ID, S(d, "Name"), D(d, "Qty"), D(d, "Price"))); });
        Rows(con, "SELECT * FROM GPTPrompts ORDER BY ID", d => esf.Add(S(d, "Prompt")));
        Rows(con, "SELECT * FROM ReportGroupItems ORDER BY ID", d =>
          ReportGroupItems.Add(new ReportGroupItem(S(d, "FilterName"), I(d, "RecipeID"), D(d, "Qty"), erh.TryGetValue(I(d, "RecipeID"), out Recipe r) ? r : null) { ID = I(d, "ID") }));
      }
      RCPX.Load();
      esd.AddRange(erh.Values.Select(r => r.DBGroup).Where(g => g != "").Distinct().OrderBy(g => g));
      if (eri.Count == 0) Chart.CreateDefault().Save();
    }

    // the older ingredient list (from *.ice files) into the new database: each becomes a standard ingredient (Ingredients2, its DBID)
    // and an ingredient of the database made from it (OldID = DBID), under its category
    public static void CreateDatabase(List<Ingredient2> list, Label label)
    {
      Clear();
      foreach (string c in list.Select(i => i.CategoryUntranslated != "" ? i.CategoryUntranslated : i.Category).Where(c => c != "").Distinct())
        Category.Insert(c);
      for (int k = 0; k < list.Count; k++)
      {
        ICEAPI.AddObjectToTable(list[k]);
        new Ingredient(list[k]).Save();
        label.Text = (k + 1) + " / " + list.Count;
        label.Refresh();
      }
    }

    // after a chart changed or was deleted: the recipes whose chart is gone fall back to the standard chart (-1);
    // panel layouts keep their own cache (a.ODD.UpdateCachedRecipePanel)
    public static void a(int chartId, int panelLayoutId)
    {
      if (chartId < 0 || eri.ContainsKey(chartId)) return;
      foreach (Recipe r in erh.Values.Where(r => r.ChartID == chartId)) r.ChartID = -1;
    }

    // the GPT prompts (esf) to the database
    public static void c()
    {
      using (SQLiteConnection con = Open())
      using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM GPTPrompts", con))
      {
        cmd.ExecuteNonQuery();
        cmd.CommandText = "INSERT INTO GPTPrompts(Prompt) VALUES(@Prompt)";
        foreach (string p in esf)
        {
          cmd.Parameters.Clear();
          cmd.Parameters.AddWithValue("@Prompt", p);
          cmd.ExecuteNonQuery();
        }
      }
    }

    static void Clear()
    {
      erc.Clear(); erf.Clear(); erg.Clear(); erh.Clear(); eri.Clear(); erl.Clear(); ern.Clear(); ero.Clear(); esc.Clear(); esd.Clear(); esf.Clear();
      Productions.Clear(); RecipeItems.Clear(); ReportGroupItems.Clear(); Tracks.Clear(); ICEAPI.erp.Clear();
    }

    static Ingredient ReadIngredient(SQLiteDataReader d)
    {
      Ingredient i = new Ingredient
      {
        ID = I(d, "ID"), OldID = I(d, "OldID"), CategoryID = I(d, "CategoryID"), Name = S(d, "Name"), NameUntranslated = S(d, "NameUntranslated"),
        Info = S(d, "Info"), CostPerKg = D(d, "CostPerKg"), GramPermL = D(d, "GramPermL"), PortionSize = D(d, "PortionSize"),
        SortOrder = I(d, "SortOrder"), UsedCnt = I(d, "UsedCnt"), NutrientsVerified = B(d, "NutrientsVerified"), ChangedDate = T(d, "ChangedDate"),
        Files = S(d, "Files").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList()
      };
      for (int k = 0; k < Ingredient.Columns.Length; k++) i.Base[k].Val = D(d, Ingredient.Columns[k]);
      return i;
    }

    static Recipe ReadRecipe(SQLiteDataReader d)
    {
      return new Recipe
      {
        ID = I(d, "ID"), OldDBID = I(d, "OldDBID"), Name = S(d, "Name"), DBGroup = S(d, "DBGroup"), Info = S(d, "Info"), Rtf = S(d, "Rtf"),
        CreatedDate = T(d, "CreatedDate"), ChangedDate = T(d, "ChangedDate"), Revision = I(d, "Revision"), RevisionID = I(d, "RevisionID"),
        Evaporation = D(d, "Evaporation"), _Density = D(d, "Density"), _Overrun = D(d, "Overrun"), Barcode = S(d, "Barcode"), UserID = S(d, "UserID"),
        QR = S(d, "QR"), Locked = B(d, "Locked"), Flagged = B(d, "Flagged"), Active = B(d, "Active"), RCPX = B(d, "RCPX"),
        BestBefore = D(d, "BestBefore"), Moulds = D(d, "Moulds"), Cavities = D(d, "Cavities"), RateOverall = I(d, "RateOverall"),
        RateBody = I(d, "RateBody"), RateTexture = I(d, "RateTexture"), RateTaste = I(d, "RateTaste"), RateColor = I(d, "RateColor"),
        AutoSizeTable = I(d, "AutoSizeTable"), ChartID = I(d, "ChartID"), PanelLayoutID = I(d, "PanelLayoutID")
      };
    }

    // a recipe's ingredients and add-ins from its RecipeItems; a sub-recipe item becomes that recipe as one ingredient
    static void Fill(Recipe r, ILookup<int, RecipeItem> items, HashSet<int> done)
    {
      if (!done.Add(r.ID)) return;
      foreach (RecipeItem ri in items[r.ID])
      {
        Ingredient i = null;
        if (ri.RecipeID >= 0 && erh.TryGetValue(ri.RecipeID, out Recipe sub))
        {
          Fill(sub, items, done);
          i = sub.AsIngredient();
        }
        else if (erc.TryGetValue(ri.IngredientID, out Ingredient ing)) i = new Ingredient(ing);
        if (i == null) continue;
        i.Weight = ri.Weight; i.Calc = ri.Calc; i.Comment = ri.Comment; i.Infusion = ri.Infusion; i.Locked = ri.Locked;
        i.Scale = ri.Scale; i.MinVal = ri.MinVal; i.MaxVal = ri.MaxVal;
        (ri.AddIn ? r.AddIns : r.Ingredients).Add(i);
      }
    }

    static SQLiteConnection Open()
    {
      SQLiteConnection con = new SQLiteConnection(baa.bgt.HM() + ICEAPI.ConnectionString());
      con.Open();
      return con;
    }

    static void Rows(SQLiteConnection con, string sql, Action<SQLiteDataReader> row)
    {
      using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
      using (SQLiteDataReader d = cmd.ExecuteReader())
        while (d.Read()) row(d);
    }

    static int I(SQLiteDataReader d, string c) => d[c] is DBNull ? -1 : Convert.ToInt32(d[c], CultureInfo.InvariantCulture);
    static double D(SQLiteDataReader d, string c) => d[c] is DBNull ? 0 : Convert.ToDouble(d[c], CultureInfo.InvariantCulture);
    static bool B(SQLiteDataReader d, string c) => !(d[c] is DBNull) && Convert.ToBoolean(d[c], CultureInfo.InvariantCulture);
    static string S(SQLiteDataReader d, string c) => d[c] is DBNull ? "" : Convert.ToString(d[c], CultureInfo.InvariantCulture);
    static DateTime T(SQLiteDataReader d, string c) => d[c] is DBNull ? DateTime.Now : Convert.ToDateTime(d[c], CultureInfo.InvariantCulture);
  }
}
