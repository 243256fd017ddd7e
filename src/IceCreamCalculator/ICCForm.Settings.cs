using IceCreamCalculatorOpenAI;
using SkiaSharp;
using System.Buffers;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;

namespace IceCreamCalculator
{
  public partial class ICCForm : Form
  {
    // Run Program Constants
    public static int VersionID = 410;
    public static int BetaVersionID = 26;
    public static bool BetaVersion = false;
    public static int ConvertTabIdx = 0;
    public static int ConvertUnitIdx = 0;
    public static string GPTModel = baa.bgt.aeU();
    public static int PrintIdx = 0;
    public static bool PrintAddIns = true;
    public static bool PrintNote = true;
    public static bool PrintBarcode = true;
    public static bool PrintQRCode = true;
    public static bool PrintNested = true;
    public static int VolumeIdx = 0;
    public static bool ShowAddins = false;
    public static bool AutoSizeT = true;
    public static bool ShowFreezingCurve = true;
    public static double GlobalOverrun = 25;
    public static double ServingTempIceCream = 75;
    public static double ServingTempGelato = 69;
    public static double ExtractFW = 50;
    public static bool Celsius = true;
    public static bool ShowLockedWarning = true;
    public static string Language = baa.bgt.E();
    public static string LanguagePassword = baa.bgt.E();
    public static string GridName = baa.bgt.gR();
    public static string IngredientGridName = baa.bgt.gR();
    public static int GridHeight = -1;
    public static string LastPrinterName = baa.bgt.E();
    public static bool AdjustWithOverrun = false;

#if false
    [DllImport("user32.dll")]
    private static extern int SendMessage(
        IntPtr hWnd,
        int wmsgCode,
        bool freeMemoryCache,
        int MinimumMemroyToKeepCached);
#endif

    public static string User1 = baa.bgt.oK();
    public static string User2 = baa.bgt.oL();
    public static string User3 = baa.bgt.oM();
    public static string User4 = baa.bgt.oN();
    public static string User5 = baa.bgt.oO();
    public static string User6 = baa.bgt.oP();
    public static double ProcW1 = 1000.0;
    public static double ProcW2 = 5000.0;
    public static double ProcW3 = 10000.0;
    public static double ProcW4 = 20000.0;
    public static double ProcW5 = 60000.0;
    public static double ProcX1 = 1.0;
    public static double ProcX2 = 2.0;
    public static double ProcX3 = 3.0;
    public static double ProcX4 = 4.0;
    public static double ProcX5 = 5.0;

    // Security Settings
    public static bool UsePIN = false;
    public static string PINCode = baa.bgt.E();

    // Settins Variables
    public static bool AutomaticBackups = true;
    public static string BackupFolder = baa.bgt.E();
    public static bool LoadLast = true;
    public static double NutrientsPer = 100.0;
    public static double EggWeight = 17;
    public static bool TranslateIngredients = true;
    public static Font DefFont = new Font(baa.bgt.Do(), 12f, FontStyle.Regular);
    public static string DefFontName = baa.bgt.Do();
    public static float DefFontSize = 12f;
    public static Font RecipeFont = new Font(baa.bgt.aeu(), 11f, FontStyle.Regular);
    public static int SplitterDistance = -1;
    public static string DatabaseFile = baa.bgt.E();
    public static int LatestRecipeID = -1;
    public static List<int> LastRecipes = new List<int>();
    public static int DefaultPanelsID = -1;
    public static int DefaultChartsID = -1;
    public static string DefaultNote = baa.bgt.E();
    public static bool ShowTags = false;
    public static int ICCDbVer = -1;
    public static bool SameAsExe = false;
    public static int MachineID = -1;
    public static bool RunReportScripts = true;
    public static int WizardRadio = 0;
    public static int WizardMilk = 0;
    public static int WizardCream = 0;
    public static int WizardSugar = 0;
    public static int WizardLiquid = 0;
    public static int WizardVeganSugar = 0;
    public static int WizardFat1 = 0;
    public static int WizardFat2 = 0;
    public static int WizardFiller1 = 0;
    public static int WizardFiller2 = 0;
    public static int WizardFlavor = 0;
    public static bool WizardInstructions = true;
    public static bool WizardLoadCharts = true;

    // Daily Values
    public static double DVTotalFat = 78;
    public static double DVSaturatedFat = 20;
    public static double DVCholesterol = 300;
    public static double DVSodium = 2300;
    public static double DVSalt = -1;
    public static double DVCarbs = 275;
    public static double DVFiber = 28;
    public static double DVTotalSugars = -1;
    public static double DVAddedSugars = 50;
    public static double DVProtein = 50;
    public static double DVVitaminD = 20;
    public static double DVCalcium = 1300;
    public static double DVIron = 18;
    public static double DVPotassium = 4700;

    // Update flags
    public static int CheckUpdateVer = 0;

    // Main Form Settings
    public static int FormWidth = 1178;
    public static int FormHeight = 1000;
    public static int FormX = -1;
    public static int FormY = -1;
    public static int IngredientFormWidth = 1528;
    public static int IngredientFormHeight = 611;
    public static bool IngredientSingleAdd = false;
    public static bool FormMaximized = true;
    public static int EditIngredientFormWidth = -1;
    public static int EditIngredientFormHeight = -1;
    public static bool ShowBtnMilkCream = false;
    public static bool ShowBtnOverrun = false;
    public static bool ShowBtnProduce = false;
    public static bool ShowBtnPlanning = false;
    public static bool ShowBtnBakers = false;
    public static bool ShowBtnWeightGrid = false;
    public static bool ShowBtnAsIngredient = false;
    public static bool ShowBtnRating = false;

    // Saved Variables from Settings
    public static List<int> RecentRecipes = new List<int>();

    // Saved Graph2 Items
    public static List<string> G2ChartItems = new List<string>();

    public static ICCForm MainForm = null;

    // Volume Units
    public static List<KeyValuePair<string, double>> VolumeUnits = new List<KeyValuePair<string, double>>();

    // Settings the Form1 files and other forms use that were declared nowhere
    public static string ChartName = baa.bgt.E();
    public static string PanelName = baa.bgt.E();
    public static string BalanceName = baa.bgt.E();
    public static string UserName = baa.bgt.E();
    public static string LoadLastFileName = baa.bgt.E();
    public static int LoadLastID = -1;
    public static string LUAScript = baa.bgt.E();
    public static string GPTLink = "https://chatgpt.com/";
    public static bool CarbsUS = true;
    public static bool FreezeCurveStandard = true;
    public static bool EnableScripts = false;
    public static bool RemoveStandardCharts = true;
    public static bool HideStandardDatabase = false;
    public static bool ViewFavourites = false;
    public static bool ResizeAuto = true;
    public static bool ShowAllergy = false;
    public static bool ShowNutrients = false;
    public static bool ShowChartPanel = false;
    public static bool HomeMachine = true;
    public static bool AutoArrangePanels = true;
    public static int MaxRows = 10;
    public static int CheckMessageVer = 0;
    public static bool ShowFreezeCurve { get => ShowFreezingCurve; set => ShowFreezingCurve = value; }
    public static bool DataSameAsExe { get => SameAsExe; set => SameAsExe = value; }
    public static string DataFolder { get => ICEAPI.DataFolder; set => ICEAPI.DataFolder = value; }
    public static List<Formula> Formulas = new List<Formula>();
    public static Dictionary<string, double> CostStandard = new Dictionary<string, double>();
    public static Dictionary<string, double> DensityStandard = new Dictionary<string, double>();
    public static Dictionary<string, int> MostUsed = new Dictionary<string, int>();
    public static List<string> Favourites = new List<string>();
    public static List<string> DataStringKeys => G2ChartItems;
    public static List<string> dataStringKeys => G2ChartItems;

    // the 10 corners of a 5-pointed star around center (RatingForm)
    public static PointF[] Calculate5StarPoints(PointF center, float outerRadius, float innerRadius)
    {
      PointF[] pts = new PointF[10];
      for (int i = 0; i < 10; i++)
      {
        double r = i % 2 == 0 ? outerRadius : innerRadius, a = Math.PI * (i / 5.0 - 0.5);
        pts[i] = new PointF(center.X + (float)(r * Math.Cos(a)), center.Y + (float)(r * Math.Sin(a)));
      }
      return pts;
    }
    private int CompareControlOrderDescending(Control first, Control second) =>
      buttonPositions[second].CompareTo(buttonPositions[first]);

    private void ReloadAndRefresh(
      double overrun)
    {
      Recompute();
      RefreshResults();
      Refresh();
    }
  }
}
