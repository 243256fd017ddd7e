/*
 * Shared static helpers for the calculator: number and text formats, help URLs, file paths under a
 * data folder found through Settings.ini, a SQLite table store for Recipe2 and Ingredient2, number
 * parsing and text-box validation, a formula evaluator, grid export to CSV and xlsx, and barcode
 * images. DataFolder is worked out on its first read and then cached, and most of the file-name
 * helpers build on it. The SQLite helpers turn objects into blobs by saving them through
 * Recipe2.Save to temporary .ice files and loading them back the same way. Formula evaluation
 * keeps per-pass state in each ingredient's _evaluated flag, and UpdateFormulas and UpdateCalcs
 * clear that flag before each pass.
 */
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace IceCreamCalculator
{
  public static partial class ICEAPI
  {
    /// <summary>
    /// Formatting and parsing use the invariant culture, so numbers use '.' as the decimal
    /// separator whatever the user's regional settings are.
    /// </summary>
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // grid column ids (ICCForm.Load GridPrimary/GridSecondary)
    public enum IDS
    {
      /// <summary>
      /// Each member's integer value comes from its position, so inserting a member shifts the
      /// value of every member after it.
      /// </summary>
      Ingredient, Weight, Percent, Min, Max, Volume, WWater, Category, ButterFat, CocoaFat, Fat, TotalFat, Protein,
      Sugar, Lactose, TotalSugar, MSNF, OtherSolids, CocoaSolids, Stabilizers, Emulsifiers, TSNF, TotalSolids, Salt,
      Alcohol, Water, FWater, KCAL, KJ, AddedHF, AddedPAC, AddedPOD, HF, PAC, POD, Cost, CostKg, Custom,
      User1, User2, User3, User4, User5, User6, Formula
    }

    #region texts and number formats

    public static string EmptyString = "";
    public static string dots = "...";
    public static string BriksF = "Range: ";
    public static string Locale = "0.##";
    public static string Cost2 = "F2";
    public static string DoubleToStrFormat = "0.###";
    public static string AMOUNT = "0.###";
    public static string NonEditableMenuString = " g";
    public static string BatchNrToolTipHeader = "Batch number: ";
    public static string BatchNrToolTipSeparator = " g ";
    public static string SqliteConnectionPrefix = "Data Source=";
    public static string BetaTestVersion = " (beta)";
    public static string ArgForUpdate = "...";
    public static string UpdateFileNameWin = "IceCreamCalculatorSetup.exe";
    public static string UpdateScriptArgument = "/SILENT";
    // row tags of the ingredient grid: the total row and the row for a new ingredient
    public static string TotalRowTag = "Total";
    public static string NewRowTag = "New";
    public static string RecipeGridTableName = "RecipeGrid";
    public static string NewLine = "\r\n";
    /// <summary>
    /// This is computed on every read, so it follows the current text of LTF.Available, for example
    /// after the language changes.
    /// </summary>
    public static string AvailableLine => "\r\n" + LTF.Available;
    public static string EqualsSeparator = " = ";
    public static string FormulaMark = "fx";
    public static string OpenParen = "(";
    public static string CloseParen = ")";

    public static string GetCostCountFormat() => "F2";
    public static string OutFormat() => "0.####";
    /// <summary>
    /// Gives exactly the requested number of decimals: ToString(2.5, 2) gives "2.50".
    /// </summary>
    public static string ToString(double value, int decimals) => value.ToString("F" + decimals, Inv);

    #endregion

    #region web pages

    /// <summary>
    /// The page properties below add a file name to this base. HelpPageUrl returns only the
    /// relative name.
    /// </summary>
    public static string BaseURL() => "https://icecream.example/software/icecream/";
    public static string HelpPageUrl() => "help.html";
    public static string ResourcesUrl() => BaseURL() + "resources.html";
    public static string HelpPageFindProductForm => BaseURL() + "findproduct.html";
    public static string VersionsListURL => BaseURL() + "versions.html";
    public static string HelpURL => BaseURL() + "update.html";
    public static string BakersPercentageForm_HelpURL => BaseURL() + "bakers.html";
    /// <summary>
    /// This is the local help file in the Doc folder beside the executable.
    /// </summary>
    public static string HelpFile() => Path.Combine(Application.StartupPath, "Doc", "IceCreamCalculator_Help.html");

    // opens a file or web page with the system's handler (xdg-open under Mono on Linux)
    public static bool ProcessStart(string file, string arguments = "")
    {
      try
      {
        // A "://" marks a URL. For URLs the arguments are appended to the address, because the
        // shell and xdg-open each receive a single target string.
        bool url = file.Contains("://");
        if (url && !string.IsNullOrEmpty(arguments))
        {
          file += arguments;
          arguments = "";
        }
        // On Unix the target is passed to xdg-open in quotes, and backslashes in file paths become
        // '/'. The arguments of a plain file are not passed on this branch.
        if (Environment.OSVersion.Platform == PlatformID.Unix)
          Process.Start("xdg-open", "\"" + (url ? file : file.Replace('\\', '/')) + "\"");
        else
          Process.Start(new ProcessStartInfo(file, arguments ?? "") { UseShellExecute = true });
        return true;
      }
      catch (Exception)
      {
        // Any failure, including a missing handler, becomes a false result instead of an
        // exception.
        return false;
      }
    }

    #endregion

    #region data folder and its files

    /// <summary>
    /// Cached result of DataFolder. It stays null until the first read or until the setter assigns
    /// it.
    /// </summary>
    private static string dataFolder;

    // exe folder when DataFolderIsExeFolder.txt lies beside the exe (or the settings say so), else the folder in the settings, else the default
    public static string DataFolder
    {
      get
      {
        // This is checked on every read before the cache, so the flag wins over any cached or
        // assigned folder.
        if (ICCForm.DataSameAsExe)
          return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        if (dataFolder == null)
        {
          string exe = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
          using (var ini = new IniFile(SettingsFileName()))
          {
            // Either the marker file beside the executable or the DataSameAsExe setting makes the
            // executable's folder the data folder.
            if (File.Exists(Path.Combine(exe, "DataFolderIsExeFolder.txt")) || ini.ReadBool("Settings", "DataSameAsExe", false))
              dataFolder = exe;
            else
              dataFolder = ini.ReadString("Settings", "database localization folder", "");
          }
          // An empty or missing setting falls back to the Data folder under the application data
          // directory.
          if (dataFolder == "")
            dataFolder = DefaultDataFolder();
          CreateDirectoryIfNotExists(dataFolder);
        }
        return dataFolder;
      }
      // The setter creates no directory. Assigning null makes the next read resolve the folder
      // again from the settings.
      set => dataFolder = value;
    }

    public static string DefaultDataFolder() => AppPaths.GetAppDataDir("Data");
    public static string DefaultBackupPath() => AppPaths.GetAppDataDir("Backup");
    /// <summary>
    /// Settings.ini sits in the application data directory, not in DataFolder, because DataFolder
    /// itself reads this file to find its location.
    /// </summary>
    public static string SettingsFileName() => Path.Combine(AppPaths.GetAppDataDir(), "Settings.ini");
    public static string FormulasFileName() => Path.Combine(DataFolder, "Formulas.ini");
    public static string LinkButtonsFileName() => Path.Combine(DataFolder, "LinkButtons.ini");
    public static string PanelsFileName(string name) => Path.Combine(DataFolder, name + ".panels");
    public static string ChartFileName() => Path.Combine(DataFolder, ICCForm.ChartName + ".chart");
    public static string RecentFilesName() => Path.Combine(DataFolder, "RecentFiles.txt");
    public static string RecentFileIDS() => Path.Combine(DataFolder, "RecentIDs.txt");
    public static string RecentGUIDS() => Path.Combine(DataFolder, "RecentGUIDs.txt");
    public static string LUADataScript() => Path.Combine(DataFolder, "Data.lua");
    public static string LatestRecipeFileName() => Path.Combine(DataFolder, "LatestRecipe.ice");
    public static string WeightListFileName() => Path.Combine(DataFolder, "WeightList.txt");
    public static string TranslationFileName() => Path.Combine(DataFolder, "Translations.txt");
    public static string TranslationStatisticsFileName() => Path.Combine(DataFolder, "TranslationStatistics.txt");
    /// <summary>
    /// The value begins with the directory separator, so it is meant to be concatenated directly
    /// onto a folder string.
    /// </summary>
    public static string DB2 = Path.DirectorySeparatorChar + "data.json";
    /// <summary>
    /// The timestamp reaches milliseconds and no extension is added. Two calls in the same
    /// millisecond return the same name.
    /// </summary>
    public static string ExcelFileName() => Path.Combine(Path.GetTempPath(), "IceCreamCalculator_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", Inv));

    // the panel set named in the settings
    public static string PanelsDefaultFileName()
    {
      // Uses "Default.panels" in DataFolder when the settings name no panel set.
      using (var ini = new IniFile(SettingsFileName()))
        return PanelsFileName(ini.ReadString("Settings", "PanelName", "Default"));
    }

    /// <summary>
    /// Returns the panel-set names without the ".panels" extension, sorted by name.
    /// </summary>
    public static List<string> GetPanelFiles() =>
      Directory.GetFiles(DataFolder, "*.panels").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();

    public static void CreateDirectoryIfNotExists(string path)
    {
      if (!Directory.Exists(path))
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Stores the version both in memory and in Settings.ini, so the current session and later
    /// starts agree on it.
    /// </summary>
    public static void SaveVersionInfo(int version)
    {
      ICCForm.CheckUpdateVer = version;
      using (var ini = new IniFile(SettingsFileName()))
        ini.Write("Settings", "CheckUpdateVer", version);
    }

    #endregion

    #region SQLite database

    // path of the database file; callers put "Data Source=" (ConnectionSchema) in front
    public static string ConnectionString()
    {
      // The first call with no database file set fixes it to IceCreamCalculator.db in the data
      // folder. Later calls return that stored path even if DataFolder changes afterwards.
      if (string.IsNullOrEmpty(ICCForm.DatabaseFile))
        ICCForm.DatabaseFile = Path.Combine(DataFolder, "IceCreamCalculator.db");
      return ICCForm.DatabaseFile;
    }

    public static string ConnectionSchema() => "Data Source=";

    /// <summary>
    /// This and the lower-case products return the same store dictionary.
    /// </summary>
    public static Dictionary<int, Product> Products => global::A.DataStore.ProductsById;
    public static Dictionary<int, Product> products => global::A.DataStore.ProductsById;
    public static Dictionary<int, StockTaking> StocktakingsById = new Dictionary<int, StockTaking>();
    public static List<GContainer> Containers = new List<GContainer>();

    // legacy Ingredient2 / Recipe2 rows: each holds what Recipe2.Save writes
    private const string Ingredients2Table = "CREATE TABLE IF NOT EXISTS Ingredients2 (DBID INTEGER PRIMARY KEY AUTOINCREMENT, Data BLOB)";
    /// <summary>
    /// Beside the blob, the name and revision are kept in their own columns.
    /// </summary>
    internal const string Recipes2Table = "CREATE TABLE IF NOT EXISTS Recipes2 (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, Revision INTEGER, Data BLOB)";

    /// <summary>
    /// Opens a new connection and first runs the given CREATE TABLE IF NOT EXISTS statement, so the
    /// queries that follow never meet a missing table. The caller owns the connection and must
    /// dispose it.
    /// </summary>
    internal static SQLiteConnection OpenLegacy(string table)
    {
      var con = new SQLiteConnection(ConnectionSchema() + ConnectionString());
      con.Open();
      using (var cmd = new SQLiteCommand(table, con))
        cmd.ExecuteNonQuery();
      return con;
    }

    private static int Execute(string table, string sql, params object[] args)
    {
      using (var con = OpenLegacy(table))
      using (var cmd = new SQLiteCommand(sql, con))
      {
        for (int i = 0; i < args.Length; i++)
          cmd.Parameters.AddWithValue("@p" + i, args[i]);
        int n = cmd.ExecuteNonQuery();
        // Statements whose text starts with "INSERT" return the new row id. Every other statement
        // returns the number of affected rows.
        return sql.StartsWith("INSERT") ? (int)con.LastInsertRowId : n;
      }
    }

    /// <summary>
    /// Turns a recipe into bytes by saving it to a uniquely named temporary .ice file and reading
    /// that file back.
    /// </summary>
    private static byte[] Pack(Recipe2 r)
    {
      string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ice");
      // Filename is put back in the finally block, so it ends up as it was before Save, whatever
      // Save did to it.
      string fn = r.Filename;
      try
      {
        r.Save(tmp);
        return File.ReadAllBytes(tmp);
      }
      finally
      {
        r.Filename = fn;
        // The temporary file is deleted even when Save or the read throws.
        File.Delete(tmp);
      }
    }

    /// <summary>
    /// The reverse of Pack: writes the blob to a temporary .ice file and loads it with
    /// Recipe2.Load.
    /// </summary>
    internal static Recipe2 Unpack(byte[] data)
    {
      string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ice");
      try
      {
        File.WriteAllBytes(tmp, data);
        return Recipe2.Load(tmp, false);
      }
      finally
      {
        File.Delete(tmp);
      }
    }

    /// <summary>
    /// An ingredient is stored as a recipe holding only that ingredient, so both tables share one
    /// format. SQLIngredients2 reads it back through the recipe's ingredients.
    /// </summary>
    private static byte[] Pack(Ingredient2 i) => Pack(new Recipe2 { ingredients = new List<Ingredient2> { i } });

    /// <summary>
    /// Rows are read in DBID order. Each ingredient found in a blob is given that row's DBID.
    /// </summary>
    public static List<Ingredient2> SQLIngredients2()
    {
      var list = new List<Ingredient2>();
      using (var con = OpenLegacy(Ingredients2Table))
      using (var cmd = new SQLiteCommand("SELECT DBID, Data FROM Ingredients2 ORDER BY DBID", con))
      using (var rd = cmd.ExecuteReader())
        while (rd.Read())
          foreach (var i in Unpack((byte[])rd[1]).ingredients)
          {
            i.DBID = rd.GetInt32(0);
            list.Add(i);
          }
      return list;
    }

    public static int AddObjectToTable(Ingredient2 i)
    {
      // The new row id is returned and also stored on the ingredient, linking it to its row.
      i.DBID = Execute(Ingredients2Table, "INSERT INTO Ingredients2 (Data) VALUES (@p0)", Pack(i));
      return i.DBID;
    }

    // a recipe's ingredient takes the current values of the ingredient database (ICCForm.DB)
    public static void UpdateIngredient(Ingredient2 i)
    {
      // The ingredient is looked up by guid in the ingredient database. Nothing happens when the
      // guid is unknown or when the entry is the same object.
      if (ICCForm.DB.TryGetValue(i.guid, out var d) && d != i)
      {
        // Only the name and whatever CopyNutrientsFrom copies are taken over. Other fields, such
        // as the weight in the recipe, are left as they are.
        i.Name = d.Name;
        i.CopyNutrientsFrom(d);
      }
    }

    /// <summary>
    /// Returns the new row id. It does not assign r.SQLITEID.
    /// </summary>
    public static int SaveIceCreamRecipe(Recipe2 r) =>
      Execute(Recipes2Table, "INSERT INTO Recipes2 (Name, Revision, Data) VALUES (@p0, @p1, @p2)", r.Name, r.Revision, Pack(r));

    // true when the recipe's row exists; its row is then rewritten when update is set
    public static bool RecipeExists(Recipe2 r, bool update)
    {
      // A negative SQLITEID means the recipe has no row yet.
      if (r.SQLITEID < 0)
        return false;
      if (update)
        return Execute(Recipes2Table, "UPDATE Recipes2 SET Name=@p0, Revision=@p1, Data=@p2 WHERE ID=@p3", r.Name, r.Revision, Pack(r), r.SQLITEID) > 0;
      using (var con = OpenLegacy(Recipes2Table))
      using (var cmd = new SQLiteCommand("SELECT COUNT(*) FROM Recipes2 WHERE ID=@p0", con))
      {
        cmd.Parameters.AddWithValue("@p0", r.SQLITEID);
        return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
      }
    }

    // a recipe or ingredient file saved by Recipe2.Save (*.ice, *.json)
    public static List<Ingredient2> LoadDB(string file) => Recipe2.Load(file, false).ingredients;

    public static void ReplaceLatestRecipe(Recipe2 r, bool overwrite)
    {
      // With overwrite false, an existing latest-recipe file is kept, and the file is written only
      // when it is missing.
      if (overwrite || !File.Exists(LatestRecipeFileName()))
        r.Save(LatestRecipeFileName());
    }

    // translates the ingredient names of a recipe (legacy standard recipe)
    public static void TranslateIngredientNames(Recipe2 r, bool translate)
    {
      if (!translate)
        return;
      // Covers both the ingredients and the add-ins.
      foreach (var i in r.ingredients.Concat(r.addins))
      {
        // The name from before translation is kept in NameUntranslated.
        i.NameUntranslated = i.Name;
        i.Name = Translator.GetString(i.Name);
      }
    }

    /// <summary>
    /// False for an empty name or for one made only of spaces and punctuation.
    /// </summary>
    public static bool ContainsAny(string name) => name.Any(char.IsLetterOrDigit);

    #endregion

    #region temperature, weight and numbers

    // Celsius to the user's unit and back (ICCForm.Celsius)
    public static double CtoF(double c) => ICCForm.Celsius ? c : c * 9.0 / 5.0 + 32.0;
    /// <summary>
    /// Same as CtoF.
    /// </summary>
    public static double CtoDegUser(double c) => CtoF(c);
    /// <summary>
    /// The inverse of CtoF. In Fahrenheit mode CtoF(0) is 32 and FtoC(32) is 0.
    /// </summary>
    public static double FtoC(double t) => ICCForm.Celsius ? t : (t - 32.0) * 5.0 / 9.0;
    /// <summary>
    /// One decimal plus the unit. In Fahrenheit mode, -18 °C gives "-0.4 °F" (-18·9/5+32).
    /// </summary>
    public static string CtoFstr(double c) => CtoF(c).ToString("F1", Inv) + (ICCForm.Celsius ? " °C" : " °F");
    public static string CtoFS(double c) => CtoFstr(c);

    // a number as typed: '.' or ',' decimals, spaces between digit groups
    public static bool GetWeight(string text, out double value)
    {
      // Whitespace is removed and commas become dots, so "1 234,5" becomes 1234.5. "1,234.5"
      // becomes "1.234.5", which fails to parse.
      string s = Regex.Replace(text ?? "", @"\s", "").Replace(',', '.');
      // The text "NaN" or "Infinity" parses, but those values are rejected here.
      if (double.TryParse(s, NumberStyles.Float, Inv, out value) && !double.IsNaN(value) && !double.IsInfinity(value))
        return true;
      // After a failure the out value is 0.
      value = 0;
      return false;
    }

    /// <summary>
    /// Unparseable text also gives 0, so it can't be told apart from a typed "0".
    /// </summary>
    public static double GetWeight(string text) => GetWeight(text, out double v) ? v : 0;

    // the number in a grid cell, without unit, percent or brackets around it
    public static bool GetWeightForSorting(string text, out double value) =>
      GetWeight(Regex.Replace(text ?? "", @"^[^\d\-.,]+|[^\d.,]+$", ""), out value);

    /// <summary>
    /// Linear rescaling: Map(5, 0, 10, 0, 100) is 50. When fromLow equals fromHigh, the double
    /// division gives Infinity or NaN instead of throwing.
    /// </summary>
    public static double Map(double value, double fromLow, double fromHigh, double toLow, double toHigh) =>
      toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);

    // no range when max <= 0
    public static bool IsWithin(double value, double min, double max) => max <= 0 || (value >= min && value <= max);
    /// <summary>
    /// Same as IsWithin.
    /// </summary>
    public static bool InRange(double value, double min, double max) => IsWithin(value, min, max);

    // x < y, and x > y, at the given decimals
    public static bool IsLessRounded(double x, double y, int decimals) => Math.Round(x, decimals) < Math.Round(y, decimals);
    /// <summary>
    /// Math.Round rounds midpoints to the even neighbour, so at 0 decimals 2.5 becomes 2 and 3.5
    /// becomes 4. IsLessRounded(1.004, 1.0, 2) is false.
    /// </summary>
    public static bool IsGreaterRounded(double x, double y, int decimals) => Math.Round(x, decimals) > Math.Round(y, decimals);

    // sucrose equivalents (sucrose = 1) of the sugars and alcohol in an ingredient
    public static double CalcPOD(double sucrose, double lactose, double glucose, double fructose, double invertSugar, double galactose, double maltose, double alcohol) =>
      sucrose + 0.16 * lactose + 0.7 * glucose + 1.7 * fructose + 1.3 * invertSugar + 0.32 * galactose + 0.32 * maltose;

    /// <summary>
    /// For example, 10 sucrose, 5 glucose and 1 alcohol give 10 + 1.9·5 + 7.4·1 = 26.9.
    /// </summary>
    public static double CalcPAC(double sucrose, double lactose, double glucose, double fructose, double invertSugar, double galactose, double maltose, double alcohol) =>
      sucrose + lactose + 1.9 * (glucose + fructose + invertSugar + galactose) + maltose + 7.4 * alcohol;

    #endregion

    #region number entry validation

    /// <summary>
    /// Blank text passes, so a field may be left empty. Both bounds are inclusive and apply only
    /// when given.
    /// </summary>
    private static void Check(object sender, CancelEventArgs e, double? min = null, double? max = null)
    {
      // Senders that are not controls are ignored.
      if (!(sender is Control c) || c.Text.Trim() == "")
        return;
      if (GetWeight(c.Text, out double v) && (min == null || v >= min) && (max == null || v <= max))
        return;
      // Cancelling the Validating event keeps the focus in the control until the text is valid.
      // The warning uses the owning form's caption as its title.
      e.Cancel = true;
      MessageBox.Show(LTF.InvalidValue + ": " + c.Text, c.FindForm()?.Text ?? "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// These handlers all call Check and differ only in the bounds they pass. The ones without
    /// bounds accept any finite number.
    /// </summary>
    public static void ValidateNumeric(object sender, CancelEventArgs e) => Check(sender, e);
    public static void ValidateNumericRange(object sender, CancelEventArgs e, double? min, double? max) => Check(sender, e, min, max);
    public static void ValidateNumber(object sender, CancelEventArgs e, double? min, double? max) => Check(sender, e, min, max);
    public static void ValidateDouble(object sender, CancelEventArgs e, double? min = null, double? max = null) => Check(sender, e, min, max);
    public static void ValidateDoubleString(object sender, CancelEventArgs e, double? min, double? max) => Check(sender, e, min, max);
    public static void CheckIsNumeric(object sender, CancelEventArgs e, double? min, double? max) => Check(sender, e, min, max);
    public static void TextBox_Validating(object sender, CancelEventArgs e, double? min, double? max) => Check(sender, e, min, max);
    public static void ValidateNumEntry(object sender, CancelEventArgs e) => Check(sender, e);
    public static void NumTextBoxValidator(object sender, CancelEventArgs e) => Check(sender, e);
    public static void ValidatingDouble(object sender, CancelEventArgs e) => Check(sender, e);
    public static void ParseDigits(object sender, CancelEventArgs e) => Check(sender, e);
    public static void _Check(object sender, CancelEventArgs e) => Check(sender, e);

    // a small calculation typed into the box ("2*50+10") is replaced by its result
    public static void SmallCalcCaller(object sender, CancelEventArgs e)
    {
      // Only text that is not already a plain number is sent to Solve, with no names. The result
      // is written with up to three decimals, so "2*50+10" becomes "110".
      if (sender is Control c && !GetWeight(c.Text, out _) && Solve(c.Text, new Dictionary<string, Func<double>>(), out double v, out _))
        c.Text = v.ToString("0.###", Inv);
      // Check then validates the replaced text. If Solve failed, it validates the original text,
      // which brings up the warning.
      Check(sender, e);
    }

    public static bool IsControlDown() => (Control.ModifierKeys & Keys.Control) == Keys.Control;

    #endregion

    #region formulas

    // "=Milk*0.1": ingredient names stand for their weights; formulas they hold are evaluated first
    private static bool Solve(string formula, Dictionary<string, Func<double>> names, out double result, out string error)
    {
      result = 0;
      error = "";
      // A leading '=' is optional: "=2*3" and "2*3" give the same result.
      string text = (formula ?? "").Trim().TrimStart('=');
      // Names are replaced longest first, case-insensitively and anywhere in the text, so a longer
      // name that contains a shorter one is replaced whole before the shorter one can match inside
      // it.
      foreach (var n in names.Keys.Where(k => k != "").OrderByDescending(k => k.Length))
        if (text.IndexOf(n, StringComparison.OrdinalIgnoreCase) >= 0)
          text = Regex.Replace(text, Regex.Escape(n), "(" + names[n]().ToString("0.##########", Inv) + ")", RegexOptions.IgnoreCase);
      try
      {
        result = ExpressionSolver.Solve(ref text);
      }
      catch (Exception ex)
      {
        // A throwing expression gives false, with the exception's message as the error.
        error = ex.Message;
        return false;
      }
      // Any text that ExpressionSolver leaves in its ref argument is reported as the error.
      if (text.Trim() != "")
        error = text.Trim();
      else if (double.IsNaN(result) || double.IsInfinity(result))
        error = result.ToString(Inv);
      return error == "";
    }

    public static bool EvaluateFormula(Ingredient ing, Recipe r, out double weight, out string error)
    {
      // The flag is set before any reference is resolved. In a cycle where A uses B and B uses A,
      // B's lookup finds A already flagged and uses A's current weight instead of recursing.
      ing._evaluated = true;
      var names = new Dictionary<string, Func<double>>(StringComparer.OrdinalIgnoreCase);
      // The ingredient's own name is excluded, so it is not replaced in its own formula. When two
      // ingredients share a name, the later one wins in the dictionary.
      foreach (var i in r.Ingredients.Where(i => i != ing && !string.IsNullOrEmpty(i.Name)))
        names[i.Name] = () =>
        {
          // A referenced ingredient that has an unevaluated formula is evaluated first, and its
          // result is stored in its Weight.
          if (!string.IsNullOrEmpty(i.Calc) && !i._evaluated && EvaluateFormula(i, r, out double w, out _))
            i.Weight = w;
          return i.Weight;
        };
      if (Solve(ing.Calc, names, out weight, out error))
        return true;
      // On failure the out weight is the ingredient's current weight, so callers can assign it
      // without changing anything.
      weight = ing.Weight;
      return false;
    }

    /// <summary>
    /// Same algorithm as the Recipe overload, applied to Recipe2 and Ingredient2.
    /// </summary>
    public static bool EvaluateFormula(Ingredient2 ing, Recipe2 r, out double weight, out string error)
    {
      ing._evaluated = true;
      var names = new Dictionary<string, Func<double>>(StringComparer.OrdinalIgnoreCase);
      foreach (var i in r.ingredients.Where(i => i != ing && !string.IsNullOrEmpty(i.Name)))
        names[i.Name] = () =>
        {
          if (!string.IsNullOrEmpty(i.Calc) && !i._evaluated && EvaluateFormula(i, r, out double w, out _))
            i.Weight = w;
          return i.Weight;
        };
      if (Solve(ing.Calc, names, out weight, out error))
        return true;
      weight = ing.Weight;
      return false;
    }

    public static void UpdateFormulas(Recipe r)
    {
      // The flags are cleared first. Otherwise ingredients flagged in an earlier pass would be
      // skipped.
      r.Ingredients.ForEach(i => i._evaluated = false);
      // Ingredients already worked out as dependencies are skipped. With A "=B*2" and B "=10",
      // evaluating A sets B to 10 and A to 20, and the loop then skips B.
      foreach (var i in r.Ingredients)
        if (!string.IsNullOrEmpty(i.Calc) && !i._evaluated && EvaluateFormula(i, r, out double w, out _))
          i.Weight = w;
    }

    public static void UpdateCalcs(Recipe2 r)
    {
      // Same pass as UpdateFormulas, for Recipe2.
      r.ingredients.ForEach(i => i._evaluated = false);
      foreach (var i in r.ingredients)
        if (!string.IsNullOrEmpty(i.Calc) && !i._evaluated && EvaluateFormula(i, r, out double w, out _))
          i.Weight = w;
    }

    #endregion

    #region messages, export, barcode

    // a small message window; the caller disposes it (ok: a done/saved note)
    public static Form ShowInfoMessage(string text, bool ok = false)
    {
      // A borderless window that stays on top and sizes itself to the text, pale green when ok is
      // set and the system info colour otherwise.
      var form = new Form
      {
        FormBorderStyle = FormBorderStyle.None,
        StartPosition = FormStartPosition.CenterScreen,
        ShowInTaskbar = false,
        TopMost = true,
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        BackColor = ok ? Color.FromArgb(200, 240, 200) : SystemColors.Info,
        Padding = new Padding(20)
      };
      form.Controls.Add(new Label { Text = text, AutoSize = true, Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 11f) });
      // Show returns at once. Refresh paints the text now, so it appears even if the caller then
      // keeps the UI thread busy.
      form.Show();
      form.Refresh();
      return form;
    }

    private static List<List<string>> GridRows(DataGridView grid, bool selectedOnly = false)
    {
      // Only visible columns are used, in the order they are displayed. The first row holds the
      // header texts.
      var cols = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
      var rows = new List<List<string>> { cols.Select(c => c.HeaderText).ToList() };
      // The grid's new-entry row is left out. With selectedOnly set, only the selected rows are
      // kept.
      foreach (DataGridViewRow row in grid.Rows)
        if (!row.IsNewRow && (!selectedOnly || row.Selected))
          rows.Add(cols.Select(c => row.Cells[c.Index].FormattedValue?.ToString() ?? "").ToList());
      return rows;
    }

    public static void ExportToCSV(DataGridView grid, string file)
    {
      var sb = new StringBuilder();
      foreach (var row in GridRows(grid))
        sb.AppendLine(string.Join(",", row.Select(v => v.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v)));
      // Encoding.UTF8 writes a byte-order mark at the start of the file.
      File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
    }

    /// <summary>
    /// One sheet named after name. The result of SaveXlsx is returned.
    /// </summary>
    public static bool ExportToExcel(string name, DataGridView grid, string file) =>
      SaveXlsx(file, new[] { new KeyValuePair<string, List<List<string>>>(name, GridRows(grid)) });

    // the selected grid rows, then one sheet per recipe with its ingredients
    public static void ExportRecipesToExcel(List<Recipe> recipes, string file, DataGridView grid)
    {
      // The first sheet, titled LTF.Recipe, holds only the selected grid rows.
      var sheets = new List<KeyValuePair<string, List<List<string>>>> { new KeyValuePair<string, List<List<string>>>(LTF.Recipe, GridRows(grid, true)) };
      foreach (var r in recipes)
      {
        var rows = new List<List<string>> { new List<string> { LTF.Ingredient, LTF.Weight } };
        rows.AddRange(r.Ingredients.Select(i => new List<string> { i.Name, i.WeightStr }));
        // Each recipe sheet ends with a total row taken from r.WeightStr(1).
        rows.Add(new List<string> { LTF.Total, r.WeightStr(1) });
        sheets.Add(new KeyValuePair<string, List<List<string>>>(r.Name, rows));
      }
      SaveXlsx(file, sheets);
    }

    public static void Refresh(string name, DataGridView grid)
    {
      // The owning form's caption becomes name when the grid is on a form.
      if (grid.FindForm() != null)
        grid.FindForm().Text = name;
      grid.AutoResizeColumns();
      grid.Refresh();
    }

    private static bool SaveXlsx(string file, IEnumerable<KeyValuePair<string, List<List<string>>>> sheets)
    {
      try
      {
        using (var doc = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
        {
          var wb = doc.AddWorkbookPart();
          wb.Workbook = new S.Workbook();
          var list = wb.Workbook.AppendChild(new S.Sheets());
          var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
          uint id = 1;
          foreach (var s in sheets)
          {
            // Every value becomes an inline-string or number cell, so the workbook needs no
            // shared-strings part.
            var data = new S.SheetData();
            foreach (var r in s.Value)
              data.AppendChild(new S.Row(r.Select(v => double.TryParse(v, NumberStyles.Float, Inv, out double d) && !double.IsNaN(d) && !double.IsInfinity(d)
                ? new S.Cell { DataType = S.CellValues.Number, CellValue = new S.CellValue(v) }
                : new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(v) { Space = SpaceProcessingModeValues.Preserve }) })));
            var ws = wb.AddNewPart<WorksheetPart>();
            ws.Worksheet = new S.Worksheet(data);
            // Characters that Excel forbids in sheet names become '_', and an empty name becomes
            // "Sheet".
            string sheet = Regex.Replace(s.Key ?? "", @"[\[\]:*?/\\]", "_").Trim();
            // Names are cut to 28 characters, so a suffix such as " 10" still fits Excel's
            // 31-character limit.
            sheet = sheet == "" ? "Sheet" : sheet.Substring(0, Math.Min(sheet.Length, 28));
            string unique = sheet;
            // Names are compared case-insensitively. A second "Milk" becomes "Milk 2" and a third
            // becomes "Milk 3".
            for (int n = 2; !used.Add(unique); n++)
              unique = sheet + " " + n;
            // SheetId counts up from 1, and the part id links each sheet entry to its worksheet
            // part.
            list.AppendChild(new S.Sheet { Id = wb.GetIdOfPart(ws), SheetId = id++, Name = unique });
          }
        }
        return true;
      }
      catch (IOException ex)
      {
        // Only IOException is caught and shown. Any other exception reaches the caller.
        MessageBox.Show(ex.Message, file);
        return false;
      }
    }

    public static byte[] ImageToByteArray(Image image)
    {
      using (var ms = new MemoryStream())
      {
        // The image is always encoded as PNG, whatever its original format.
        image.Save(ms, ImageFormat.Png);
        return ms.ToArray();
      }
    }

    // EAN-13 for 12/13 digit codes with a right check digit, else Code 128 (set B)
    public static Image CreateBarcodeImage(string code, int height)
    {
      // Ean13 returns null for codes it doesn't accept, and those fall back to Code128.
      string bars = Ean13(code) ?? Code128(code);
      // Each module is 2 pixels wide, with 10 white modules on each side. An EAN-13 pattern of 95
      // modules gives (95+20)·2 = 230 pixels.
      const int module = 2, quiet = 10;
      var bmp = new Bitmap((bars.Length + 2 * quiet) * module, height);
      using (var g = Graphics.FromImage(bmp))
      {
        g.Clear(Color.White);
        for (int i = 0; i < bars.Length; i++)
          if (bars[i] == '1')
            g.FillRectangle(Brushes.Black, (quiet + i) * module, 0, module, height);
      }
      return bmp;
    }

    /// <summary>
    /// Each entry gives alternating bar and space widths, starting with a bar, and is indexed by
    /// the symbol value Code128 computes.
    /// </summary>
    private static readonly string[] Code128Widths =
    {
      "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
      "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
      "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
      "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
      "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
      "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
      "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
      "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
      "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
      "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
      "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
    };

    private static string Code128(string code)
    {
      // The start value 104 comes first. Characters outside ' '..'~' are encoded as '?', and the
      // rest as their code minus 32.
      var values = new List<int> { 104 };
      values.AddRange(code.Select(ch => ch >= ' ' && ch <= '~' ? ch - 32 : '?' - 32));
      // The checksum is the start value plus each value times its position, mod 103. For "A"
      // (value 33), 104 + 33 = 137, and 137 mod 103 is 34.
      int sum = 104;
      for (int i = 1; i < values.Count; i++)
        sum += i * values[i];
      values.Add(sum % 103);
      // 106 ends the symbol. Every width entry except the last has six digits, which sum to 11
      // modules.
      values.Add(106);
      var sb = new StringBuilder();
      foreach (int v in values)
        for (int k = 0; k < Code128Widths[v].Length; k++)
          sb.Append(k % 2 == 0 ? '1' : '0', Code128Widths[v][k] - '0');
      return sb.ToString();
    }

    /// <summary>
    /// Left-half patterns in the L set, indexed by digit. EanParity picks L or G for each left
    /// digit, indexed by the first digit.
    /// </summary>
    private static readonly string[] EanL = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
    private static readonly string[] EanParity = { "LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL" };

    private static string Ean13(string code)
    {
      // Only 12 or 13 digits are accepted, and anything else returns null.
      if (code == null || !code.All(char.IsDigit) || (code.Length != 12 && code.Length != 13))
        return null;
      int sum = 0;
      for (int i = 0; i < 12; i++)
        sum += (code[i] - '0') * (i % 2 == 0 ? 1 : 3);
      char check = (char)('0' + (10 - sum % 10) % 10);
      // A 13-digit code with a wrong check digit is rejected here and will be drawn as Code128
      // instead.
      if (code.Length == 13 && code[12] != check)
        return null;
      // A 12-digit code gets its computed check digit appended.
      string d = code.Substring(0, 12) + check;
      var sb = new StringBuilder("101");
      for (int i = 1; i <= 6; i++)
      {
        string l = EanL[d[i] - '0'];
        string r = new string(l.Select(c => c == '0' ? '1' : '0').ToArray());
        // A G pattern is the L pattern inverted and reversed. The first digit has no bars of its
        // own; it is carried only by which left digits use L and which use G.
        sb.Append(EanParity[d[0] - '0'][i - 1] == 'L' ? l : new string(r.Reverse().ToArray()));
      }
      // Centre guard between the two halves.
      sb.Append("01010");
      for (int i = 7; i <= 12; i++)
        sb.Append(new string(EanL[d[i] - '0'].Select(c => c == '0' ? '1' : '0').ToArray()));
      return sb.Append("101").ToString();
    }

    #endregion
  }
}
