using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using IceCreamCalculator;
using Xunit;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;
using static Dialogs;

// The production jobs through the program's own forms, each on a fresh database: a production's weights for the
// machine's batch volume exported to Excel, planned productions closed with batch numbers and found again by them, an RCPX list
// of two recipes in moulds, the recipes that use an ingredient, a machine added and the current one deleted, and a bowl capacity that is no number.
// A dialog the code opens modally is answered by When<T>, as a user would.
public class ProductionTests
{
  /// <summary>
  /// One window for all tests of the class; each Db() sets it as MainForm again.
  /// </summary>
  static readonly ICCForm main = new ICCForm();
  static Ingredient milk, cream, sugar;

  static void Db()
  {
    ICCForm.MainForm = main;
    string dir = Path.Combine(Path.GetTempPath(), "icc-production-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    // Cleared so a machine set by another test does not carry over.
    ICCForm.CurrentMachine = null;
    milk = Ing("Whole milk", 0.875, 0.035);
    cream = Ing("Cream", 0.6, 0.35);
    // Water 0 makes TotalSolids 1.
    sugar = Ing("Sucrose", 0, 0);
  }

  static Ingredient Ing(string name, double water, double fat)
  {
    var i = new Ingredient { Name = name, NameUntranslated = name };
    i.Water.Val = water; i.TotalSolids.Val = 1 - water; i.TotalFat.Val = fat;
    i.Save();
    return i;
  }

  static Recipe Saved(string name, params (Ingredient i, double w)[] lines)
  {
    var r = new Recipe { Name = name };
    foreach (var l in lines) r.Ingredients.Add(new Ingredient(l.i) { Weight = l.w });
    // Stores the recipe so it has an ID the productions can refer to.
    r.InsertSQL();
    return r;
  }

  /// <summary>
  /// Searched among all descendants, taking a button that returns OK or is the accept button.
  /// </summary>
  static Button Ok(Form f) => Find<Button>(f).First(b => b.DialogResult == DialogResult.OK || b == f.AcceptButton);
  static IEnumerable<T> Find<T>(Control c) => c.Controls.Cast<Control>().SelectMany(x => (x is T t ? new[] { t } : new T[0]).Concat(Find<T>(x)));
  static long Scalar(string sql)
  {
    using (var con = new SQLiteConnection("Data Source=" + ICCForm.DatabaseFile))
    {
      con.Open();
      // COUNT and ids come back as 64-bit integers from SQLite.
      return Convert.ToInt64(new SQLiteCommand(sql, con).ExecuteScalar());
    }
  }

  // then: what answers the box after this one, waiting only once this one is open (two waiting at once race for the first)
  static void Type(string text, Action then = null) => When<InputStringForm>(i =>
  {
    then?.Invoke();
    i.Controls.OfType<TextBox>().First().Text = text;
    i.AcceptButton.PerformClick();
  });

  [Fact]
  public void WeightsForTheMachinesBatchVolumeAreExportedAsShown()
  {
    Db();
    // Optimal 5 l, with 4.25 and 5.75 as the lower and upper volumes, as the machine test reads
    // them.
    ICCForm.CurrentMachine = new Machine(-1, "Batch freezer", "", 5, 4.25, 5.75);
    Recipe vanilla = Saved("Vanilla", (milk, 650), (cream, 200), (sugar, 150));
    // Grams of this mix in a litre; 5 l of it is the batch weight expected.
    double perLitre = 1000 / new Recipe(vanilla).VolumeMix;
    // One second of slack, so the export written during the test passes the file-time filter
    // below.
    DateTime start = DateTime.Now.AddSeconds(-1);
    string[][] shown = null;
    When<ProductionProcessForm>(f =>
    {
      var volume = F<TextBox>(f, "mixVolumeTextBox");
      volume.Focus();
      volume.Text = ICCForm.CurrentMachine.OptimalStr;
      Click(f, "exportButton"); // leaving the volume computes the weights, then they are exported
      var table = F<TableLayoutPanel>(f, "ingredientsTable");
      // Rows 1 to 3 of the table hold the ingredients; column 0 is the name, column 1 the weight.
      shown = Enumerable.Range(1, 3).Select(r => new[] { table.GetControlFromPosition(0, r).Text, table.GetControlFromPosition(1, r).Text }).ToArray();
      Click(f, "okButton");
    });
    Assert.True(ProductionProcessForm.Apply(vanilla, out double weight));
    Check();
    Assert.Equal(5 * perLitre, weight, 1);
    // The recipe weighs 1000 g, so each weight scales by weight / 1000, e.g. 650 × weight / 1000.
    Assert.Equal(new[] { 650, 200, 150 }.Select(w => (w * weight / 1000).ToString("F2", CultureInfo.InvariantCulture)), shown.Select(s => s[1]));

    // The newest workbook written since the start is the one this export made.
    string xlsx = new DirectoryInfo(Path.GetTempPath()).GetFiles("IceCreamCalculator_*.xlsx").Where(x => x.LastWriteTime >= start).OrderBy(x => x.LastWriteTime).Last().FullName;
    using (var doc = SpreadsheetDocument.Open(xlsx, false))
    {
      Assert.Equal("Vanilla", doc.WorkbookPart.Workbook.Descendants<Sheet>().Single().Name.Value);
      var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToArray()).ToList();
      // A header, three ingredient rows and the total row, whose weight cell holds the batch
      // weight.
      Assert.Equal(5, rows.Count);
      Assert.Equal(shown.Select(s => s[0] + "|" + s[1]), rows.Skip(1).Take(3).Select(r => r[0] + "|" + r[1]));
      Assert.Equal(weight, double.Parse(rows[4][1], CultureInfo.InvariantCulture), 3);
    }
  }

  [Fact]
  public void PlannedProductionsAreClosedWithBatchNumbersAndFoundByThem()
  {
    Db();
    Recipe vanilla = Saved("Vanilla", (milk, 650), (cream, 200), (sugar, 150));
    // Planned for 4000 g, not yet produced.
    var plan = new Production(-1, vanilla.ID, DateTime.Now, "", vanilla.Weight(), 0, -1) { weight = 4000 };
    plan.Save();

    // a recipe not in the database is stored and closed at once (the Produce button's other way)
    var sorbet = new Recipe { Name = "Sorbet" };
    sorbet.Ingredients.Add(new Ingredient(sugar) { Weight = 300 });
    When<InputTextForm>(n => { When<BatchnrForm>(b => Click(b, "okButton")); Ok(n).PerformClick(); });
    BatchNr first = CloseProductionForm.Apply(sorbet, null);
    Check();
    // An ID of 0 or more shows the recipe was stored while being closed.
    Assert.True(sorbet.ID >= 0);

    // the planned one is opened from the production list, marked produced and noted; its batch is found by its number
    var list = new ProductionForm();
    list.Show();
    string[] found = null;
    string info = null;
    When<EditProdPanel>(p =>
    {
      When<InputTextForm>(n =>
      {
        Find<TextBox>(n).First().Text = "morning";
        When<BatchnrForm>(b =>
        {
          // The batch this closing creates gets the number after the first one, so the filter
          // shows only it.
          F<TextBox>(b, "idFilterTextBox").Text = (first.ID + 1).ToString();
          var grid = F<DataGridView>(b, "batchGrid");
          found = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value + " " + r.Cells[1].Value).ToArray();
          info = F<TextBox>(b, "infoTextBox").Text;
          Click(b, "okButton");
        });
        Ok(n).PerformClick();
      });
      F<CheckBox>(p, "produced").Checked = true;
      Ok(p).PerformClick();
    });
    ProdPanel panel = Find<ProdPanel>(list).Single();
    // OnClick is protected; calling it is what a click on the panel does and opens the edit panel
    // answered above.
    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { EventArgs.Empty });
    Check();
    list.Close();

    BatchNr second = A.DataStore.BatchesById.Values.Single(b => b.ID == first.ID + 1);
    Assert.Equal(new[] { second.ID + " morning" }, found);
    // The batch info shows the 4000.00 g weight and the recipe's name, joined by the separator.
    Assert.Contains("4000.00" + ICEAPI.BatchNrToolTipSeparator + "Vanilla", info);
    // The produced batch is kept both in the store and in the database row.
    Assert.Equal(second.ID, A.DataStore.Productions[plan.ID].produced);
    Assert.Equal(second.ID, Scalar("SELECT produced FROM Production WHERE id = " + plan.ID));
    Assert.Equal(("Vanilla", 4000.0), second.FromBatchNr().Select(p => (p.Key.Name, p.Value)).Single());
    Assert.Equal(("Sorbet", 300.0), first.FromBatchNr().Select(p => (p.Key.Name, p.Value)).Single());
    // One batch from the sorbet and one from the planned vanilla.
    Assert.Equal(2, Scalar("SELECT COUNT(*) FROM stored_batches"));
  }

  // a planned production of 2 kg of r, closed in its panel as produced (with a batch note and its batch number)
  static Production Produced(Recipe r)
  {
    // 2000 g of the 1000 g recipe, so 200 g of cream becomes 400 g.
    var made = new Production(-1, r.ID, DateTime.Now, "", r.Weight(), 0, -1) { weight = 2000 };
    made.Save();
    When<EditProdPanel>(p =>
    {
      When<InputTextForm>(n => { When<BatchnrForm>(b => Click(b, "okButton")); Ok(n).PerformClick(); });
      F<CheckBox>(p, "produced").Checked = true;
      Ok(p).PerformClick();
    });
    // The answers above are set up first, since Apply shows the panel modally.
    EditProdPanel.Apply(made, Point.Empty, out _, false);
    Check();
    return made;
  }

  // what a purchase of an ingredient went into (the inventory's Tracks button): the productions with that ingredient's weight, their batches
  [Fact]
  public void ProductionsAreTrackedByTheIngredientTheyUsed()
  {
    Db();
    Recipe vanilla = Saved("Vanilla", (milk, 650), (cream, 200), (sugar, 150));
    Produced(vanilla);
    BatchNr batch = A.DataStore.BatchesById.Values.Single();
    string[] row = null, batches = null;
    When<TrackProdForm>(f =>
    {
      var grid = F<DataGridView>(f, "dataGridView");
      row = new[] { (string)grid.Rows[0].Cells[0].Value, (string)grid.Rows[0].Cells[1].Value };
      grid.Rows[0].Selected = true;
      When<BatchnrForm>(b => { batches = F<DataGridView>(b, "batchGrid").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray(); Click(b, "okButton"); });
      Click(f, "batchButton");
      f.Close();
    });
    TrackProdForm.Apply(A.DataStore.Productions.Values.ToList(), cream.Name, cream.ID);
    Check();
    // Cream's 200 g of 1000 g, times 2000 g, is 400.0.
    Assert.Equal(new[] { "Vanilla", "400.0" }, row);
    Assert.Equal(new[] { batch.ID.ToString() }, batches);
  }

  // closing a planned production uses its ingredient's stock: the purchase that stock came from lists the production under Tracks
  [Fact]
  public void APurchaseTracksTheProductionThatUsedIt()
  {
    Db();
    // A 1 kg product with 4 in stock: two purchases of 2, a week ago and today.
    var can = new Product { Name = "Cream 1 kg", IngredientId = cream.ID, Weight = 1, Quantity = 4 };
    can.Items.Add(new ProductItem { Quantity = 2, PurchaseDate = DateTime.Today.AddDays(-7), BestBefore = DateTime.Today });
    can.Items.Add(new ProductItem { Quantity = 2, PurchaseDate = DateTime.Today, BestBefore = DateTime.Today });
    can.Save();
    Recipe vanilla = Saved("Vanilla", (milk, 650), (cream, 200), (sugar, 150));
    Production made = Produced(vanilla);
    Assert.Equal(made.ID, A.DataStore.Tracks.Values.Single().ProductionId); // else the window would say "Not found"
    string[] listed = null;
    When<ProductItemForm>(f =>
    {
      When<TrackProdForm>(t => { listed = F<DataGridView>(t, "dataGridView").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray(); Click(t, "closeButton"); });
      Click(f, "buttonTracks");
      Click(f, "button1");
    });
    // The purchase of today is the one whose Tracks list is checked.
    ProductItemForm.Apply(A.DataStore.ProductsById[can.ID].Items[1]);
    Check();
    Assert.Equal(new[] { "Vanilla 400.0" }, listed);
    // The 400 g of cream is 0.4 of a 1 kg unit: 4 - 0.4 = 3.6.
    Assert.Equal(3.6, A.DataStore.ProductsById[can.ID].Quantity, 6);
  }

  [Fact]
  public void AnRCPXListOfTwoRecipesInMouldsIsMadeOpenedAndKept()
  {
    Db();
    // The static ingredient database is replaced, so the list dialog offers exactly these two.
    ICCForm.database = new List<Ingredient2> { new Ingredient2 { Name = "Chocolate mix" }, new Ingredient2 { Name = "Coating" } };
    int tabs = F<TabControl>(main, "recipeTabs").TabPages.Count;
    var list = new RCPX();
    When<RCPXForm>(f =>
    {
      When<IngredientDatabaseForm>(d => { var l = Find<ListBox>(d).Single(); l.SetSelected(0, true); l.SetSelected(1, true); Ok(d).PerformClick(); });
      Click(f, "bAdd");
      F<TextBox>(f, "TBName").Text = "Sticks";
      F<TextBox>(f, "tbMould1").Text = "4";
      F<TextBox>(f, "tbMould2").Text = "10";
      var dg = F<DataGridView>(f, "dg");
      dg.Rows[0].Cells[1].Value = "80";
      dg.Rows[1].Cells[1].Value = "20";
      // A scale of 0.5 on the second recipe halves its weight.
      dg.Rows[1].Cells[2].Value = "0.5";
      // Both rows are selected, so both recipes open in tabs.
      foreach (DataGridViewRow r in dg.Rows) r.Cells[0].Selected = true;
      Click(f, "LTFbOpenMix");
      Click(f, "bOK");
    });
    Assert.True(RCPXForm.Apply(list, new List<Recipe2>()));
    Check();
    list.Save();

    var opened = F<TabControl>(main, "recipeTabs").TabPages.Cast<TabPage>().Skip(tabs - 1).Take(2).Select(p => (Recipe)p.Tag).ToList();
    // 4 moulds × 10 cavities × 80 g = 3200 g; the coating is 4 × 10 × 20 g × 0.5 = 400 g.
    Assert.Equal(new[] { ("Chocolate mix", 4 * 10 * 80.0), ("Coating", 4 * 10 * 20 * 0.5) }, opened.Select(r => (r.Name, r.Weight())));

    // Reloaded, so the kept list is read back from the database.
    RCPX.Load();
    RCPX kept = Globals.FindConstraint(list.SQLITEID);
    Assert.Equal(("Sticks", 4.0, 10.0), (kept.Name, kept.Moulds, kept.CavitiesPerMould));
    Assert.Equal(new[] { "Chocolate mix", "Coating" }, kept.recipes.Select(r => r.Name));
    Assert.Equal(new[] { 80.0, 20.0 }, kept.weights);
    Assert.Equal(new[] { 1.0, 0.5 }, kept.scale);
  }

  // the recipes that use an ingredient (the ingredient editor's Used in), listed, and the ingredient replaced in them all
  [Fact]
  public void TheRecipesUsingAnIngredientAreListedAndItIsReplacedInThem()
  {
    Db();
    // Only this recipe uses milk; the sorbet must not be listed.
    Saved("Fior di latte", (milk, 700), (sugar, 150));
    Saved("Sorbet", (sugar, 300));
    List<string> listed = null;
    string message = null;
    When<EditIngredientForm>(e =>
    {
      When<ListRCPXForm>(l =>
      {
        listed = F<ListBox>(l, "recipeListBox").Items.Cast<Recipe>().Select(r => r.Name).ToList();
        When<IngredientDatabaseForm>(d => { F<TextBox>(d, "filter").Text = "Cream"; d.AcceptButton.PerformClick(); });
        // The first dialog is the yes/no question and is answered Yes; the message after it must
        // start with 1, for one recipe changed.
        When<Form>(yes => { When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); }); yes.DialogResult = DialogResult.Yes; });
        Click(l, "replaceButton");
        l.Close();
      });
      e.GetType().GetMethod("UsedIn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(e, new object[] { null, null });
      e.Close();
    });
    EditIngredientForm.Apply(milk);
    Check();
    Assert.Equal(new[] { "Fior di latte" }, listed);
    Assert.StartsWith("1", message);
    // Reloaded, so the replacement is checked in the database: milk becomes cream at the same 700
    // g.
    A.DataStore.Load();
    var kept = A.DataStore.RecipesById.Values.Single(r => r.Name == "Fior di latte");
    Assert.Equal(new[] { ("Cream", 700.0), ("Sucrose", 150.0) }, kept.Ingredients.Select(i => (i.Name, i.Weight)));
  }

  [Fact]
  public void AMachineIsAddedAndDeletingTheCurrentOneHandsOverToTheNext()
  {
    Db();
    var small = new Machine(-1, "Small freezer", "", 1.5, 1.275, 1.725);
    small.UpdateBowls();
    ICCForm.CurrentMachine = small;
    When<MachineForm>(f =>
    {
      // A capacity of 10 gives optimal 5, lower 4.25 and upper 5.75, i.e. 0.85 and 1.15 of 5, the
      // same ratios as the small freezer's 1.275 and 1.725 of 1.5.
      Type("Batch freezer", () => Type("10"));
      Click(f, "LAdd");
      var dg = F<DataGridView>(f, "dgvMT");
      Assert.Equal(new[] { "Small freezer|1.5", "Batch freezer|5" }, dg.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value));
      dg.ClearSelection();
      dg.Rows[0].Cells[0].Selected = true;
      // The small freezer is the current machine being deleted.
      Click(f, "LDelete");
      // The remaining row is made current before OK, so it is the machine handed back.
      dg.CurrentCell = dg.Rows[0].Cells[0];
      Click(f, "bOK");
    });
    // A null from Apply keeps the machine that was current.
    ICCForm.CurrentMachine = MachineForm.Apply(ICCForm.CurrentMachine) ?? ICCForm.CurrentMachine; // as the Tools menu does
    Check();
    Assert.Equal(("Batch freezer", 5.0, 4.25, 5.75), (ICCForm.CurrentMachine.Name, ICCForm.CurrentMachine.Optimal, ICCForm.CurrentMachine.MinVol, ICCForm.CurrentMachine.MaxVol));
    // Only the added machine is left, in the store and in the database.
    Assert.Equal(new[] { ICCForm.CurrentMachine.ID }, A.DataStore.MachinesById.Keys);
    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Machines WHERE Name = 'Batch freezer'"));
    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Machines"));
  }

  // under Mono the added row's first cell is being edited at once: the first machine of an empty list still keeps its name
  [Fact]
  public void TheFirstMachineAddedKeepsItsName()
  {
    Db();
    When<MachineForm>(f =>
    {
      var dg = F<DataGridView>(f, "dgvMT");
      dg.Focus();
      Type("Batch freezer", () => Type("10"));
      Click(f, "LAdd");
      dg.EndEdit(); // leaving the grid for OK
      Click(f, "bOK");
    });
    // No machine is current, so the added one is the first of an empty list.
    MachineForm.Apply(null);
    Check();
    Assert.Equal("Batch freezer", A.DataStore.MachinesById.Values.Single().Name);
    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Machines WHERE Name = 'Batch freezer'"));
  }

  // a bowl capacity that is no number is refused with the code's message, asked again, and the corrected one taken
  [Fact]
  public void ABowlCapacityThatIsNoNumberIsRefusedAndAskedAgain()
  {
    Db();
    string message = null;
    When<MachineForm>(f =>
    {
      Type("Batch freezer", () => When<InputStringForm>(i =>
      {
        var box = i.Controls.OfType<TextBox>().First();
        box.Text = "ten";
        When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); });
        i.AcceptButton.PerformClick();
        // The timer starts after the message box's answer is set up, at twice its interval, so the
        // correction comes once the message is gone.
        var later = new Timer { Interval = 100 }; // the user corrects it once the message is gone
        // Checks Visible, so nothing is typed into a box that has already closed.
        later.Tick += (s, e) => { later.Stop(); if (i.Visible) { box.Text = "10"; i.AcceptButton.PerformClick(); } };
        later.Start();
      }));
      Click(f, "LAdd");
      var dg = F<DataGridView>(f, "dgvMT");
      dg.CurrentCell = dg.Rows[0].Cells[0];
      Click(f, "bOK");
    });
    Machine m = MachineForm.Apply(null);
    Check();
    Assert.Equal(LTF.InvalidValue + ": ten", message);
    Assert.NotNull(m);
    // A capacity of 10 gives optimal 5.
    Assert.Equal(("Batch freezer", 5.0), (m.Name, m.Optimal));
  }

  // weighing in more than a row needs: the row takes only what remained and is done
  [Fact]
  public void WeighingInTooMuchTakesOnlyWhatRemains()
  {
    Db();
    Recipe vanilla = Saved("Vanilla", (milk, 800), (sugar, 200));
    string[] row = null;
    When<ProductionProcessForm>(f =>
    {
      var table = F<TableLayoutPanel>(f, "ingredientsTable");
      // Set up first; the row's button opens the box modally.
      Type("999");
      ((Button)table.GetControlFromPosition(3, 2)).PerformClick();
      row = new[] { table.GetControlFromPosition(2, 2).Text, table.GetControlFromPosition(3, 2).Text };
      Click(f, "cancelButton");
    });
    // Cancelled, so Apply returns false.
    Assert.False(ProductionProcessForm.Apply(vanilla, out _));
    Check();
    // The sugar row needed 200 g; of the 999 typed it takes the 200 and shows 0 left.
    Assert.Equal(new[] { "200", "0" }, row);
  }
}
