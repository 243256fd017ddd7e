/*
 * Builds a fresh database and a hidden main window for each test, then triggers its private
 * handlers by reflection and checks the files or pages they produce. Because a handler blocks
 * while its modal dialog is open, every When answer must be registered before the call that opens
 * the dialog. A timer then finds that dialog and answers it. Nested When calls answer dialogs that
 * open from within other dialogs. The window, the data folder and the database file are static, so
 * each Window call replaces them for the test that follows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using IceCreamCalculator;
using PdfSharp.Pdf.IO;
using TheArtOfDev.HtmlRenderer.PdfSharp;
using TheArtOfDev.HtmlRenderer.WinForms;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using static Dialogs;

// The output jobs through the main window's own handlers and forms, on a recipe of three ingredients: the
// browser window with the data chosen in the print setup, HTML, PDF, CSV, Excel and web exports, printing with no
// printer, the bold note saved with the recipe and shown again; a weight typed as text for the weight grid refused.
// A dialog the code opens modally is answered by When<T>, as a user would.
public class OutputJobTests
{
  /// <summary>
  /// Replaced by every Window call and shared by the helpers below.
  /// </summary>
  static ICCForm main;
  static Recipe Current => main.CurrentRecipe;
  static DataGridView Grid => F<DataGridView>(main, "ingredientGrid");

  /// <summary>
  /// Picks the first non-public method with this name and argument count, so overloads are told
  /// apart only by count.
  /// </summary>
  static object Call(object o, string name, params object[] a) =>
    o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(o, a);
  /// <summary>
  /// Files go into the data folder that Window created, so each test writes into a new directory.
  /// </summary>
  static string Temp(string name) => Path.Combine(ICEAPI.DataFolder, name);

  // a fresh data folder and the main window (not shown) with 600 g milk, 200 g cream and 140 g sugar open
  static void Window()
  {
    string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "icc-output-" + Guid.NewGuid().ToString("N"))).FullName;
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    // The schema must exist and be loaded before the window is built.
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    main = new ICCForm();
    ICCForm.MainForm = main;
    // Creates the window's handles without showing it.
    main.CreateControl();
    Call(main, "InitRecipeTable");
    var r = new Recipe { Name = "Vanilla" };
    // Each ingredient is saved first, then copied with its weight. The total is 600 + 200 + 140 =
    // 940 g.
    r.Ingredients.Add(new Ingredient(Ing("Whole milk", 0.035, 0.125)) { Weight = 600 });
    r.Ingredients.Add(new Ingredient(Ing("Cream", 0.35, 0.41)) { Weight = 200 });
    r.Ingredients.Add(new Ingredient(Ing("Sugar", 0, 1)) { Weight = 140 });
    main.OpenRecipe(r);
    // Runs the calculation so that totals exist before any export reads them.
    Call(main, "ForceCalc");
  }

  /// <summary>
  /// Water is the rest of the solids, so cream with 0.41 solids gets 0.59 water.
  /// </summary>
  static Ingredient Ing(string name, double fat, double solids)
  {
    var i = new Ingredient { Name = name, NameUntranslated = name };
    i.TotalFat.Val = fat; i.TotalSolids.Val = solids; i.Water.Val = 1 - solids;
    i.Save();
    return i;
  }

  // answers the next dialog of type T shown (T = Form: a message box, or the one `which` picks)
  static void When<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
  {
    // With T = Form, only a form whose type is named MessageBoxForm matches, unless which is
    // given. A narrower T matches any form of that type.
    which = which ?? (x => typeof(T) != typeof(Form) || x.GetType().Name == "MessageBoxForm");
    // Forms already open now are never answered.
    var open = Application.OpenForms.Cast<Form>().ToList();
    // A Windows Forms timer ticks on the UI thread even while a modal dialog runs its own loop. It
    // keeps polling every 50 ms until a matching form appears.
    var t = new Timer { Interval = 50 };
    t.Tick += (s, e) =>
    {
      T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && !open.Contains(x) && which(x));
      if (f == null) return;
      // Stopped before answering, so a tick that comes during a nested dialog cannot answer the
      // same form twice.
      t.Stop();
      answer(f);
    };
    t.Start();
  }

  // the print setup, as the window's print menu opens it, with the recipe's total weight chosen; then the browser window's page
  static string PrintSetupAndBrowser()
  {
    When<DesignPrintForm>(d =>
    {
      var data = F<CheckedListBox>(d, "listData");
      // Checking Weight is what adds the total-weight row to the page.
      data.SetItemChecked(data.Items.IndexOf("Weight"), true);
      d.AcceptButton.PerformClick();
    });
    string page = null;
    When<WebBrowserForm>(w => { page = w.Controls.OfType<HtmlPanel>().Single().Text; w.Close(); });
    // This one handler opens both the print setup and the browser window, each answered by the
    // When calls above.
    Call(main, "toolStripButtonBrowserD_Click", null, EventArgs.Empty);
    return page;
  }

  [Fact]
  public void BrowserWindowShowsTheIngredientsAndTheTotalChosenInThePrintSetup()
  {
    Window();
    string page = PrintSetupAndBrowser();
    Assert.Contains("<h1>Vanilla</h1>", page);
    // The amount is the share of the total: 600 / 940 × 100 = 63.83, and sugar is 140 / 940 × 100
    // = 14.89.
    Assert.Contains("<tr><td>Whole milk</td><td>600.00</td><td>63.83</td></tr>", page);
    Assert.Contains("<tr><td>Sugar</td><td>140.00</td><td>14.89</td></tr>", page);
    Assert.Contains("<tr><td>Weight</td><td>940.00 g</td></tr>", page);
  }

  [Fact]
  public void HtmlExportListsTheIngredients()
  {
    Window();
    string file = Temp("recipe.html");
    Call(main, "ExportHTML", Grid, file);
    string html = File.ReadAllText(file);
    // Strips a leading byte-order mark, if the file has one.
    Assert.StartsWith("<html><body><h1>Vanilla", html.TrimStart('\uFEFF'));
    // Line endings are made uniform so the check holds on any platform.
    Assert.Contains(" 600.00 g Whole milk\r\n 200.00 g Cream\r\n 140.00 g Sugar", html.Replace(Environment.NewLine, "\r\n"));
  }

  [Fact]
  public void PdfExportIsOneA4PageOfTheRecipePage()
  {
    Window();
    // Makes the print setup choice first, so the HTML includes the Weight row.
    PrintSetupAndBrowser();
    string file = Temp("recipe.pdf");
    PdfGenerator.GeneratePdf(main.CreateHtmlFromRecipe(Current), PdfSharp.PageSize.A4, 20).Save(file); // as Export > PDF does
    var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import);
    Assert.Equal(1, pdf.PageCount);
    // The width of an A4 page is about 595.3 points, and the cast cuts it to 595.
    Assert.Equal(595, (int)pdf.Pages[0].Width.Point);
    string content = System.Text.Encoding.ASCII.GetString(pdf.Pages[0].Contents.CreateSingleContent().Stream.UnfilteredValue);
    string words = "Vanilla Ingredient Weight Amount Whole milk 600.00 63.83 Cream 200.00 21.28 Sugar 140.00 14.89 Name Amount Weight 940.00 g";
    // There are 19 words, and splitting on "Tj" gives one piece more than the number of text runs,
    // so the content must split into 20 pieces.
    Assert.Equal(words.Split(' ').Length, content.Split(new[] { "Tj" }, StringSplitOptions.None).Length - 1); // a text run a word
  }

  [Fact]
  public void CsvExportHoldsTheIngredientsAndTheTotalRow()
  {
    Window();
    string file = Temp("recipe.csv");
    ICEAPI.ExportToCSV(Grid, file); // as Export > CSV does with the file chosen
    var lines = File.ReadAllLines(file); // the header's "Volume\nL" takes two
    Assert.Equal(7, lines.Length);
    Assert.StartsWith("Whole milk,600.00,", lines[2]);
    Assert.StartsWith("Sugar,140.00,", lines[4]);
    // The total row holds 940.00.
    Assert.Contains(",940.00,", lines[5]);
  }

  [Fact]
  public void ExcelExportHoldsTheIngredientsAndTheTotalRow()
  {
    Window();
    // The files that exist before the export are listed so that Single finds exactly the new one,
    // and it throws on none or on more than one.
    var before = Directory.GetFiles(Path.GetTempPath(), "IceCreamCalculator_*.xlsx").ToList();
    Call(main, "toolStripButtonExportXLSX_Click", null, EventArgs.Empty);
    string file = Directory.GetFiles(Path.GetTempPath(), "IceCreamCalculator_*.xlsx").Single(x => !before.Contains(x));
    using (var doc = SpreadsheetDocument.Open(file, false))
    {
      var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Row>()
        .Select(r => r.Elements<S.Cell>().Select(c => c.InnerText).ToArray()).ToArray();
      Assert.Equal(new[] { "Whole milk", "600.00" }, rows[1].Take(2));
      Assert.Equal(new[] { "Sugar", "140.00" }, rows[3].Take(2));
      // Row 0 is the header, rows 1 to 3 are the ingredients and row 4 holds the total.
      Assert.Equal("940.00", rows[4][1]);
    }
    // The workbook lies outside the test's data folder, so it is deleted here.
    File.Delete(file);
  }

  [Fact]
  public void WebExportWritesTheRecipeWithItsIngredients()
  {
    Window();
    string file = Temp("web.json"), message = null;
    // The message box is registered before the export because the export shows one. Its text is
    // read from the private msgbox_text field.
    When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); });
    RecipeWebExportExtensions.ExportRecipesToWeb(file, Current);
    Assert.StartsWith("Successfully exported 1 recipe(s)", message);
    var json = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("recipes")[0];
    Assert.Equal("Vanilla", json.GetProperty("name").GetString());
    Assert.Equal(new[] { "Whole milk 600", "Cream 200", "Sugar 140" },
      json.GetProperty("ingredients").EnumerateArray().Select(i => i.GetProperty("name").GetString() + " " + i.GetProperty("weight").GetDouble()));
  }

  [Fact]
  public void QuickPrintWithNoPrinterWritesThePageToAFile()
  {
    Window();
    string file = Temp("print.pdf");
    // Answers the first non-message dialog by pointing the main window's print dialog at a file.
    When<Form>(d =>
    {
      F<PrintDialog>(main, "recipePrintDialog").PrinterSettings.PrintFileName = file;
      d.AcceptButton.PerformClick();
    }, d => d.GetType().Name != "MessageBoxForm");
    Call(main, "toolStripButtonPDFexp_Click", null, EventArgs.Empty);
    Assert.Equal(1, PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount);
  }

  [Fact]
  public void BoldNoteIsSavedWithTheRecipeAndShownAgainWhenReopened()
  {
    Window();
    var note = F<RichTextBox>(main, "notesBox");
    // Only "vanilla" is bold. Setting the note must mark the recipe as needing a save.
    note.Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Add \b vanilla\b0  at the end\par}";
    Assert.True(Current.NeedSave);
    Call(main, "SaveClick", null, EventArgs.Empty);
    // The ID is read after saving.
    int id = Current.ID;
    // Reloads the store and reopens a copy, so the note comes back from the database.
    A.DataStore.Load();
    main.OpenRecipe(new Recipe(ICCForm.Recipes[id]));
    note = F<RichTextBox>(main, "notesBox");
    Assert.Equal("Add vanilla at the end", note.Text.Trim());
    // The seven characters of "vanilla" must be bold, and "Add" must not be.
    note.Select(note.Text.IndexOf("vanilla"), 7);
    Assert.True(note.SelectionFont.Bold);
    note.Select(0, 3);
    Assert.False(note.SelectionFont.Bold);
  }

  [Fact]
  public void WeightTypedAsTextForANewWeightGridColumnIsRefused()
  {
    Window();
    string message = null;
    bool stayed = false;
    int columns = 0;
    When<WeightGridForm>(g =>
    {
      // Registered inside the grid's answer, so it waits only once the grid is open.
      When<InputStringForm>(i =>
      {
        F<TextBox>(i, "textBox").Text = "abc";
        When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); });
        i.AcceptButton.PerformClick();
        // After a refused entry, the input box must still be open. Cancel then closes it.
        stayed = i.Visible;
        i.CancelButton.PerformClick();
      });
      F<Button>(g, "btnColumnSettings").PerformClick();
      columns = F<DataGridView>(g, "dataGridView").Columns.Count;
      g.Close();
    });
    Call(main, "toolStripButton1_Click", null, EventArgs.Empty);
    Assert.Equal(LTF.InvalidValue + ": abc", message);
    Assert.True(stayed);
    // After the refused entry, the grid must have 12 columns.
    Assert.Equal(2 + 10, columns);
  }
}
