/*
 * Holds the program's in-memory data as static dictionaries and lists. Load empties them with
 * Clear, then reads one table after another over a single SQLite connection through Rows and the
 * Read* helpers. Child rows (allergens, chart items, tags, purchases, stocktaking lines) are
 * attached to parents that are already loaded, so each parent table must be read before its
 * children. Recipe ingredient lists are built at the end from the flat RecipeItems list by Fill,
 * which resolves sub-recipes recursively. CreateDatabase, DropDeletedChart and SaveGptPrompts
 * change the store or the database after loading.
 */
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
  public static partial class DataStore
  {
    /// <summary>
    /// Keyed by the row's ID column. Load fills it from Ingredients and then attaches allergens and
    /// sub-ingredients to the entries.
    /// </summary>
    public static Dictionary<int, Ingredient> IngredientsById = new Dictionary<int, Ingredient>();
    public static Dictionary<int, Category> CategoriesById = new Dictionary<int, Category>();
    public static Dictionary<int, Tag> TagsById = new Dictionary<int, Tag>();
    /// <summary>
    /// Keyed by ID from InputRecipes. Fill adds each recipe's ingredients and add-ins only after
    /// all ingredients and recipes are in.
    /// </summary>
    public static Dictionary<int, Recipe> RecipesById = new Dictionary<int, Recipe>();
    public static Dictionary<int, Chart> ChartsById = new Dictionary<int, Chart>();
    public static Dictionary<int, TableLayout> TableLayoutsById = new Dictionary<int, TableLayout>();
    /// <summary>
    /// Keyed by the lower-case id column of Products. During Load each entry collects its tags and
    /// its purchases (BuyDB rows).
    /// </summary>
    public static Dictionary<int, Product> ProductsById = new Dictionary<int, Product>();
    // batch numbers by DBID
    public static Dictionary<int, BatchNr> BatchesById = new Dictionary<int, BatchNr>();
    public static Dictionary<int, Machine> MachinesById = new Dictionary<int, Machine>();
    // recipe groups
    public static List<string> RecipeGroups = new List<string>();
    // GPT prompts
    public static List<string> GptPrompts = new List<string>();
    public static Dictionary<int, Production> Productions = new Dictionary<int, Production>();
    public static Dictionary<int, Track> Tracks = new Dictionary<int, Track>();
    /// <summary>
    /// Holds every RecipeItems row as read, for all recipes. Load groups them by OwnerID to build
    /// the recipe ingredient lists.
    /// </summary>
    public static List<RecipeItem> RecipeItems = new List<RecipeItem>();
    public static List<ReportGroupItem> ReportGroupItems = new List<ReportGroupItem>();
    // user data definitions (RecipeUserData names) with their defaults
    public static Dictionary<string, UserData> LUT = new Dictionary<string, UserData>();
    public static Machine CurrentMachine;
    // the older ingredient list (Ingredient2: *.ice / *.json files) and its index by guid
    public static List<Ingredient2> database = new List<Ingredient2>();
    /// <summary>
    /// Not filled here. Clear leaves this, database, LUT and CurrentMachine untouched.
    /// </summary>
    public static Dictionary<string, Ingredient2> DB = new Dictionary<string, Ingredient2>();

    /// <summary>
    /// These are other names for the same dictionaries above, so a change made through either name
    /// is seen through both.
    /// </summary>
    public static Dictionary<int, Ingredient> CustomIngredients => IngredientsById;
    public static Dictionary<int, Tag> Tags => TagsById;
    public static Dictionary<int, TableLayout> TableLayouts => TableLayoutsById;

    /// <summary>
    /// One user data definition, with its name and default value. LUT holds these keyed by name.
    /// </summary>
    public class UserData
    {
      public string Name = "";
      public double Default;
    }

    // the window's start: on first start (no database file) the data folder's *.ice ingredient files are imported, then all is read
    public static void Load()
    {
      // The returned value serves here as the database file path, and in Open as the tail of the
      // connection string.
      string cs = ICEAPI.ConnectionString();
      // A missing database file means a first start, so the import runs before CreateSchema and
      // before any read.
      if (!File.Exists(cs)) ImportDataForm.Apply();
      CreateSchema(cs);
      // Emptying first stops a repeated Load from adding rows to the lists twice, and from keeping
      // entries that were deleted from the database.
      Clear();
      using (SQLiteConnection con = Open())
      {
        // Read order matters. Each child table below is matched with TryGetValue against a parent
        // dictionary that must already be filled. A child whose parent ID is unknown is skipped
        // silently; ReadInt gives -1 for a NULL ID.
        Rows(con, "SELECT * FROM Categories", d => CategoriesById[ReadInt(d, "ID")] = new Category { ID = ReadInt(d, "ID"), Name = ReadString(d, "Name") });
        Rows(con, "SELECT * FROM Tags", d => TagsById[ReadInt(d, "ID")] = new Tag(ReadString(d, "Name")) { ID = ReadInt(d, "ID") });
        Rows(con, "SELECT * FROM Ingredients", d => IngredientsById[ReadInt(d, "ID")] = ReadIngredient(d));
        Rows(con, "SELECT * FROM Allergens", d =>
        {
          if (IngredientsById.TryGetValue(ReadInt(d, "IngredientID"), out Ingredient i))
            i.Allergens.Add(new AllergenItem { Name = ReadString(d, "Name"), Contains = ReadBool(d, "Contains"), Trace = ReadBool(d, "Trace"), Other = ReadBool(d, "Other") });
        });
        // Ordering by ID keeps sub-ingredients in the order they were stored.
        Rows(con, "SELECT * FROM ProdCompos ORDER BY ID", d =>
        {
          if (IngredientsById.TryGetValue(ReadInt(d, "ParentProductID"), out Ingredient i))
            i.SubIngredients.Add(new SubIngredientItem(ReadString(d, "Name"), ReadDouble(d, "Amount"), ReadBool(d, "Highlight"), ReadString(d, "Direction")) { ID = ReadInt(d, "ID"), IngredientID = i.ID });
        });
        Rows(con, "SELECT * FROM Charts", d => ChartsById[ReadInt(d, "ID")] = new Chart { ID = ReadInt(d, "ID"), Name = ReadString(d, "Name"), Info = ReadString(d, "Info"), BalanceOrder = ReadBool(d, "BalanceOrder") });
        // Items with a negative ChartID are excluded. The rest are added to their chart in Pos
        // order, with ties broken by ID.
        Rows(con, "SELECT * FROM DataItems WHERE ChartID >= 0 ORDER BY Pos, ID", d =>
        {
          if (ChartsById.TryGetValue(ReadInt(d, "ChartID"), out Chart c))
            c.Items.Add(new DataItem(ReadString(d, "DataName"), ReadString(d, "Caption"), ReadDouble(d, "Min"), ReadDouble(d, "Max"), ReadBool(d, "UseMin"), ReadBool(d, "UseMax"), ReadDouble(d, "Scale"),
              ReadBool(d, "IsTemperature"), ReadBool(d, "Feedback"), ReadBool(d, "LimitErr"))
            { ChartID = c.ID, Pos = ReadInt(d, "Pos"), Left = ReadInt(d, "Left"), Top = ReadInt(d, "Top"), Priority = ReadBool(d, "Priority"), UseInBalancing = ReadBool(d, "UseInBalancing") });
        });
        Rows(con, "SELECT * FROM TableLayouts", d => TableLayoutsById[ReadInt(d, "ID")] = new TableLayout { ID = ReadInt(d, "ID"), Name = ReadString(d, "Name"), TableName = ReadString(d, "TableName"), Expand = ReadBool(d, "Expand") });
        Rows(con, "SELECT * FROM TableSettings ORDER BY Pos", d =>
        {
          if (TableLayoutsById.TryGetValue(ReadInt(d, "TableID"), out TableLayout t))
            t.Items.Add(new TableItem(ReadString(d, "ColumnName"), ReadInt(d, "Width"), ReadInt(d, "Pos"), ReadBool(d, "Visible")) { TableID = t.ID });
        });
        Rows(con, "SELECT * FROM InputRecipes", d => RecipesById[ReadInt(d, "ID")] = ReadRecipe(d));
        Rows(con, "SELECT * FROM TagItems WHERE RecipeID >= 0", d =>
        {
          // Both the recipe and the tag must exist. The recipe gets a new Tag built from the
          // stored one, while products and batches below hold the stored Tag object itself.
          if (RecipesById.TryGetValue(ReadInt(d, "RecipeID"), out Recipe r) && TagsById.TryGetValue(ReadInt(d, "TagID"), out Tag t)) r.Tags.Add(new Tag(t));
        });
        Rows(con, "SELECT * FROM RecipeUserData", d =>
        {
          if (RecipesById.TryGetValue(ReadInt(d, "RecipeID"), out Recipe r)) r.UserDataItems.Add(new UserDataItem { Name = ReadString(d, "Name"), Val = ReadDouble(d, "Val") });
        });
        // Rows are kept in ID order. A row belongs to the recipe in OwnerID and points either to a
        // sub-recipe (RecipeID) or to an ingredient (IngredientID).
        Rows(con, "SELECT * FROM RecipeItems ORDER BY ID", d => RecipeItems.Add(new RecipeItem
        {
          OwnerID = ReadInt(d, "OwnerID"), RecipeID = ReadInt(d, "RecipeID"), IngredientID = ReadInt(d, "IngredientID"), Weight = ReadDouble(d, "Weight"), Calc = ReadString(d, "Calc"),
          Comment = ReadString(d, "Comment"), AddIn = ReadBool(d, "AddIn"), Infusion = ReadBool(d, "Infusion"), Locked = ReadBool(d, "Locked"), Scale = ReadDouble(d, "Scale"),
          MinVal = ReadDouble(d, "MinVal"), MaxVal = ReadDouble(d, "MaxVal")
        }));
        // Groups the items by owning recipe. Looking up a recipe that has no items gives an empty
        // sequence, not an error.
        ILookup<int, RecipeItem> items = RecipeItems.ToLookup(ri => ri.OwnerID);
        // This set is shared by all Fill calls so that each recipe is filled once, whether it is
        // reached from the loop or as a sub-recipe.
        HashSet<int> done = new HashSet<int>();
        // Example: if recipe 5 uses recipe 8, filling 5 fills 8 first. When the loop later reaches
        // 8, done already holds it and Fill returns, so its items are not added twice.
        foreach (Recipe r in RecipesById.Values.ToList()) Fill(r, items, done);
        // An empty image column gives no image. Otherwise the text is Base64-decoded and loaded as
        // an image from a memory stream.
        Rows(con, "SELECT * FROM Products", d => ProductsById[ReadInt(d, "id")] = new Product
        {
          ID = ReadInt(d, "id"), Name = ReadString(d, "name"), Vendor = ReadString(d, "vendor"), Location = ReadString(d, "location"), Note = ReadString(d, "note"), UPC = ReadString(d, "upc"),
          Quantity = ReadDouble(d, "quantity"), Weight = ReadDouble(d, "weight"), MinLevel = ReadDouble(d, "minlevel"), IngredientId = ReadInt(d, "ingredientid"),
          RecipeId = ReadInt(d, "recipeId"), Created = ReadDate(d, "created"), Changed = ReadDate(d, "changed"),
          Image = ReadString(d, "image") == "" ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(ReadString(d, "image"))))
        });
        Rows(con, "SELECT * FROM ProductTags", d =>
        {
          if (ProductsById.TryGetValue(ReadInt(d, "productId"), out Product p) && TagsById.TryGetValue(ReadInt(d, "tagId"), out Tag t)) p.Tags.Add(t);
        });
        // Purchases are attached in purchase date order, then by ID.
        Rows(con, "SELECT * FROM BuyDB ORDER BY PurchaseDate, ID", d =>
        {
          if (ProductsById.TryGetValue(ReadInt(d, "ProductId"), out Product p))
            p.Items.Add(new ProductItem(ReadInt(d, "ID"), p.ID, ReadDouble(d, "Quantity"), ReadDouble(d, "Price"), ReadDate(d, "PurchaseDate"), ReadDate(d, "BestBefore"), ReadString(d, "Info")));
        });
        // Batches are keyed by SQLite's rowid, which also fills DBID. batch_tags refers to a batch
        // through batch_id.
        Rows(con, "SELECT rowid, * FROM stored_batches", d => BatchesById[ReadInt(d, "rowid")] = new BatchNr { DBID = ReadInt(d, "rowid"), Data = ReadString(d, "data"), Note = ReadString(d, "note"), Date = ReadDate(d, "date") });
        Rows(con, "SELECT * FROM batch_tags", d =>
        {
          if (BatchesById.TryGetValue(ReadInt(d, "batch_id"), out BatchNr b) && TagsById.TryGetValue(ReadInt(d, "tag_id"), out Tag t)) b.Tags.Add(t);
        });
        Rows(con, "SELECT * FROM Production ORDER BY position", d => Productions[ReadInt(d, "id")] =
          new Production(ReadInt(d, "id"), ReadInt(d, "recipeId"), ReadDate(d, "date"), ReadString(d, "note"), ReadDouble(d, "weight"), ReadInt(d, "produced"), ReadInt(d, "position")));
        Rows(con, "SELECT * FROM Machines", d => MachinesById[ReadInt(d, "ID")] = new Machine(ReadInt(d, "ID"), ReadString(d, "Name"), ReadString(d, "Info"), ReadDouble(d, "Optimal"), ReadDouble(d, "MinVol"), ReadDouble(d, "MaxVol")));
        Rows(con, "SELECT * FROM Tracks", d => Tracks[ReadInt(d, "ID")] = new Track { ID = ReadInt(d, "ID"), ProductionId = ReadInt(d, "ProductionId"), ProductItem = ReadInt(d, "ProductItem") });
        // Stocktakings go into ICEAPI's dictionary, which Clear also empties. Their lines follow
        // in ID order, attached by StocktakingId.
        Rows(con, "SELECT * FROM Stocktakings", d => ICEAPI.StocktakingsById[ReadInt(d, "ID")] = new StockTaking { ID = ReadInt(d, "ID"), Name = ReadString(d, "Name"), Type = ReadInt(d, "Type"), Created = ReadDate(d, "Created"), Changed = ReadDate(d, "Changed") });
        Rows(con, "SELECT * FROM StocktakingLines ORDER BY ID", d => { if (ICEAPI.StocktakingsById.TryGetValue(ReadInt(d, "StocktakingId"), out StockTaking s)) s.Items.Add(new StockTakingItem(ReadInt(d, "ProductID"), s.ID, ReadString(d, "Name"), ReadDouble(d, "Qty"), ReadDouble(d, "Price"))); });
        Rows(con, "SELECT * FROM GPTPrompts ORDER BY ID", d => GptPrompts.Add(ReadString(d, "Prompt")));
        // Each item keeps the loaded recipe object, or null when its RecipeID is not among the
        // loaded recipes.
        Rows(con, "SELECT * FROM ReportGroupItems ORDER BY ID", d =>
          ReportGroupItems.Add(new ReportGroupItem(ReadString(d, "FilterName"), ReadInt(d, "RecipeID"), ReadDouble(d, "Qty"), RecipesById.TryGetValue(ReadInt(d, "RecipeID"), out Recipe r) ? r : null) { ID = ReadInt(d, "ID") }));
      }
      // Called after the connection is closed and every collection above is filled.
      RCPX.Load();
      // Collects the distinct non-empty DBGroup values, sorted. For example, the groups Sorbet,
      // empty, Gelato, Sorbet give Gelato, Sorbet.
      RecipeGroups.AddRange(RecipesById.Values.Select(r => r.DBGroup).Where(g => g != "").Distinct().OrderBy(g => g));
      // When the database holds no charts, a default chart is created and saved.
      if (ChartsById.Count == 0) Chart.CreateDefault().Save();
    }

    // the older ingredient list (from *.ice files) into the new database: each becomes a standard ingredient (Ingredients2, its DBID)
    // and an ingredient of the database made from it (OldID = DBID), under its category
    public static void CreateDatabase(List<Ingredient2> list, Label label)
    {
      // Empties the in-memory collections before the import writes to the database.
      Clear();
      // The untranslated category is used when it is set. Empty names are dropped and each name is
      // inserted once.
      foreach (string c in list.Select(i => i.CategoryUntranslated != "" ? i.CategoryUntranslated : i.Category).Where(c => c != "").Distinct())
        Category.Insert(c);
      for (int k = 0; k < list.Count; k++)
      {
        // For each ingredient, the old object is first added to its table, then a new Ingredient
        // built from it is saved.
        ICEAPI.AddObjectToTable(list[k]);
        new Ingredient(list[k]).Save();
        // Shows progress as done / total, for example 3 / 120. Refresh repaints the label at once,
        // because this loop holds the UI thread.
        label.Text = (k + 1) + " / " + list.Count;
        label.Refresh();
      }
    }

    // after a chart changed or was deleted: the recipes whose chart is gone fall back to the standard chart (-1);
    // panel layouts keep their own cache (a.PanelLayoutStore.UpdateCachedRecipePanel)
    public static void DropDeletedChart(int chartId, int panelLayoutId)
    {
      // There is nothing to do for the standard chart (negative ID) or for a chart that still
      // exists, that is, one that was only changed.
      if (chartId < 0 || ChartsById.ContainsKey(chartId)) return;
      // Only the recipes' in-memory ChartID changes here.
      foreach (Recipe r in RecipesById.Values.Where(r => r.ChartID == chartId)) r.ChartID = -1;
    }

    // the GPT prompts (GptPrompts) to the database
    public static void SaveGptPrompts()
    {
      // The table is rewritten whole: all rows are deleted, then one command inserts each prompt
      // in list order.
      using (SQLiteConnection con = Open())
      using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM GPTPrompts", con))
      {
        cmd.ExecuteNonQuery();
        cmd.CommandText = "INSERT INTO GPTPrompts(Prompt) VALUES(@Prompt)";
        foreach (string p in GptPrompts)
        {
          // Clearing stops a second @Prompt parameter from being added on each pass.
          cmd.Parameters.Clear();
          cmd.Parameters.AddWithValue("@Prompt", p);
          cmd.ExecuteNonQuery();
        }
      }
    }

    static void Clear()
    {
      // Empties everything Load fills, including ICEAPI.StocktakingsById.
      IngredientsById.Clear(); CategoriesById.Clear(); TagsById.Clear(); RecipesById.Clear(); ChartsById.Clear(); TableLayoutsById.Clear(); ProductsById.Clear(); BatchesById.Clear(); MachinesById.Clear(); RecipeGroups.Clear(); GptPrompts.Clear();
      Productions.Clear(); RecipeItems.Clear(); ReportGroupItems.Clear(); Tracks.Clear(); ICEAPI.StocktakingsById.Clear();
    }

    /// <summary>
    /// Builds an ingredient from the current Ingredients row. NULL columns get the Read* defaults.
    /// </summary>
    static Ingredient ReadIngredient(SQLiteDataReader d)
    {
      // Files are stored one per line and empty entries are dropped, so the lines a, blank, b give
      // two files.
      Ingredient i = new Ingredient
      {
        ID = ReadInt(d, "ID"), OldID = ReadInt(d, "OldID"), CategoryID = ReadInt(d, "CategoryID"), Name = ReadString(d, "Name"), NameUntranslated = ReadString(d, "NameUntranslated"),
        Info = ReadString(d, "Info"), CostPerKg = ReadDouble(d, "CostPerKg"), GramPermL = ReadDouble(d, "GramPermL"), PortionSize = ReadDouble(d, "PortionSize"),
        SortOrder = ReadInt(d, "SortOrder"), UsedCnt = ReadInt(d, "UsedCnt"), NutrientsVerified = ReadBool(d, "NutrientsVerified"), ChangedDate = ReadDate(d, "ChangedDate"),
        Files = ReadString(d, "Files").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList()
      };
      // Base values are read by position from the columns named in Ingredient.Columns, so Base
      // needs at least as many entries as Columns.
      for (int k = 0; k < Ingredient.Columns.Length; k++) i.Base[k].Val = ReadDouble(d, Ingredient.Columns[k]);
      return i;
    }

    /// <summary>
    /// Maps one InputRecipes row to a Recipe. Its ingredients are added later by Fill.
    /// </summary>
    static Recipe ReadRecipe(SQLiteDataReader d)
    {
      return new Recipe
      {
        ID = ReadInt(d, "ID"), OldDBID = ReadInt(d, "OldDBID"), Name = ReadString(d, "Name"), DBGroup = ReadString(d, "DBGroup"), Info = ReadString(d, "Info"), Rtf = ReadString(d, "Rtf"),
        CreatedDate = ReadDate(d, "CreatedDate"), ChangedDate = ReadDate(d, "ChangedDate"), Revision = ReadInt(d, "Revision"), RevisionID = ReadInt(d, "RevisionID"),
        Evaporation = ReadDouble(d, "Evaporation"), _Density = ReadDouble(d, "Density"), _Overrun = ReadDouble(d, "Overrun"), Barcode = ReadString(d, "Barcode"), UserID = ReadString(d, "UserID"),
        QR = ReadString(d, "QR"), Locked = ReadBool(d, "Locked"), Flagged = ReadBool(d, "Flagged"), Active = ReadBool(d, "Active"), RCPX = ReadBool(d, "RCPX"),
        BestBefore = ReadDouble(d, "BestBefore"), Moulds = ReadDouble(d, "Moulds"), Cavities = ReadDouble(d, "Cavities"), RateOverall = ReadInt(d, "RateOverall"),
        RateBody = ReadInt(d, "RateBody"), RateTexture = ReadInt(d, "RateTexture"), RateTaste = ReadInt(d, "RateTaste"), RateColor = ReadInt(d, "RateColor"),
        AutoSizeTable = ReadInt(d, "AutoSizeTable"), ChartID = ReadInt(d, "ChartID"), PanelLayoutID = ReadInt(d, "PanelLayoutID")
      };
    }

    // a recipe's ingredients and add-ins from its RecipeItems; a sub-recipe item becomes that recipe as one ingredient
    static void Fill(Recipe r, ILookup<int, RecipeItem> items, HashSet<int> done)
    {
      // done.Add returns false when the recipe was already filled. This also stops a recipe that
      // reaches itself through sub-recipes from recursing forever.
      if (!done.Add(r.ID)) return;
      foreach (RecipeItem ri in items[r.ID])
      {
        Ingredient i = null;
        // A set RecipeID that names a loaded recipe makes the item a sub-recipe. That recipe is
        // filled first so that AsIngredient sees its ingredients. Otherwise the item is looked up
        // as an ingredient.
        if (ri.RecipeID >= 0 && RecipesById.TryGetValue(ri.RecipeID, out Recipe sub))
        {
          Fill(sub, items, done);
          i = sub.AsIngredient();
        }
        else if (IngredientsById.TryGetValue(ri.IngredientID, out Ingredient ing)) i = new Ingredient(ing);
        // An item whose recipe and ingredient are both unknown is skipped.
        if (i == null) continue;
        i.Weight = ri.Weight; i.Calc = ri.Calc; i.Comment = ri.Comment; i.Infusion = ri.Infusion; i.Locked = ri.Locked;
        i.Scale = ri.Scale; i.MinVal = ri.MinVal; i.MaxVal = ri.MaxVal;
        (ri.AddIn ? r.AddIns : r.Ingredients).Add(i);
      }
    }

    static SQLiteConnection Open()
    {
      // Each call opens a new connection. The caller owns it and disposes it with using.
      SQLiteConnection con = new SQLiteConnection(baa.bgt.HM() + ICEAPI.ConnectionString());
      con.Open();
      return con;
    }

    static void Rows(SQLiteConnection con, string sql, Action<SQLiteDataReader> row)
    {
      // Calls row once per result row, in query order. The command and reader are disposed when
      // the loop ends or when row throws.
      using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
      using (SQLiteDataReader d = cmd.ExecuteReader())
        while (d.Read()) row(d);
    }

    /// <summary>
    /// NULL defaults are: int -1, double 0, bool false, string empty, and date the current time.
    /// Conversions use the invariant culture, so stored text such as 1.5 reads the same under any
    /// locale.
    /// </summary>
    static int ReadInt(SQLiteDataReader d, string c) => d[c] is DBNull ? -1 : Convert.ToInt32(d[c], CultureInfo.InvariantCulture);
    static double ReadDouble(SQLiteDataReader d, string c) => d[c] is DBNull ? 0 : Convert.ToDouble(d[c], CultureInfo.InvariantCulture);
    static bool ReadBool(SQLiteDataReader d, string c) => !(d[c] is DBNull) && Convert.ToBoolean(d[c], CultureInfo.InvariantCulture);
    static string ReadString(SQLiteDataReader d, string c) => d[c] is DBNull ? "" : Convert.ToString(d[c], CultureInfo.InvariantCulture);
    static DateTime ReadDate(SQLiteDataReader d, string c) => d[c] is DBNull ? DateTime.Now : Convert.ToDateTime(d[c], CultureInfo.InvariantCulture);
  }
}
