/*
 * Drives the inventory window and the dialogs it opens through their controls on a throwaway
 * SQLite database, then checks the results both in the grids and in the tables. The constructor
 * gives each test its own folder and database, loads the store and saves one ingredient for
 * products to link to. Saved, Purchase and Press act as user steps, while Scalar reads the tables
 * back directly. Each answer is registered before the click or call that opens its dialog, so
 * nested answers follow the order in which the dialogs appear.
 */
using System.Data.SQLite;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using Sheet = DocumentFormat.OpenXml.Spreadsheet.Sheet;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The inventory jobs from the inventory window the main window's Inventory button opens (InventoryForm.Apply(false)),
// on a fresh database: a product of an ingredient with two purchases found by name, a stocktaking count saved, a scanned code
// finding its product, the export to Excel, and an unknown code answered "Not found". Dialogs are answered by When<T> as a user would.
public class InventoryTests
{
  /// <summary>
  /// Reset by the constructor, which xUnit runs before each test, so it always holds the one
  /// ingredient of the current test's fresh store.
  /// </summary>
  static Ingredient cream;

  public InventoryTests()
  {
    // A GUID-named folder keeps each test's database apart, so no test sees rows another left
    // behind.
    string dir = Path.Combine(Path.GetTempPath(), "icc-inventory-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    // The schema must exist before Load reads the empty tables and before the ingredient row is
    // written below.
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    new Ingredient { Name = "Cream 35%", NameUntranslated = "Cream 35%" }.Save();
    // The ingredient is read back from the store rather than kept, so tests use the store's own
    // instance; Single throws if the new database holds any other ingredient.
    cream = A.DataStore.IngredientsById.Values.Single();
  }

  /// <summary>
  /// Type.EmptyTypes selects the parameterless overload of the private method; if no such method
  /// exists, GetMethod returns null and the Invoke call throws.
  /// </summary>
  static object Call(object o, string name) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(o, null);
  /// <summary>
  /// Depth-first, each control before its children, so Press also finds buttons nested in panels.
  /// </summary>
  static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
  /// <summary>
  /// First throws when no button has exactly this caption, so the test fails at the press.
  /// </summary>
  static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
  static string[] Names(Form inv) => F<DataGridView>(inv, "inventory").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
  static object Scalar(string sql)
  {
    // A separate connection per query reads what was committed; ExecuteScalar returns the first
    // column of the first row as SQLite stores it, Int64 for integers and Double for reals, hence
    // the (long) and 2.0 in the checks.
    using var con = new SQLiteConnection("Data Source=" + ICCForm.DatabaseFile);
    con.Open();
    return new SQLiteCommand(sql, con).ExecuteScalar();
  }

  static Product Saved(string name, string upc = "", double qty = 0)
  {
    var p = new Product { Name = name, UPC = upc, Quantity = qty };
    p.Save();
    return p;
  }


  // the inventory window as the main window opens it
  static void Inventory(Action<InventoryForm> answer)
  {
    // Registered before Apply(false) because the window opens during that call.
    When(answer);
    InventoryForm.Apply(false);
    Check();
  }

  static void Purchase(Form src, string qty, string price)
  {
    When<ProductItemForm>(pi =>
    {
      F<TextBox>(pi, "textBoxQuantity").Text = qty;
      F<TextBox>(pi, "textBoxPrice").Text = price;
      pi.AcceptButton.PerformClick();
    });
    Press(src, LTF.Add);
  }

  [Fact]
  public void ProductOfAnIngredientWithTwoPurchasesIsFoundByName()
  {
    // A second product without "cream" in its name, which the name filter must leave out.
    Saved("Sugar 25 kg bag");
    string[] found = null, row = null;
    Inventory(inv =>
    {
      When<IngredientSourceForm>(src =>
      {
        F<TextBox>(src, "tbName").Text = "Cream 10 l can";
        F<ComboBox>(src, "cbIngredient").SelectedItem = cream;
        F<TextBox>(src, "tbWeight").Text = "10";
        Purchase(src, "2", "20");
        Purchase(src, "3", "22");
        src.AcceptButton.PerformClick();
      });
      F<Button>(inv, "BtnFromIngredient").PerformClick();
      // Upper-case text still has to match "Cream 10 l can", so the check covers a filter that
      // ignores case.
      F<TextBox>(inv, "tbxName").Text = "CREAM";
      found = Names(inv);
      row = F<DataGridView>(inv, "inventory").Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
      inv.Close();
    });

    Assert.Equal(new[] { "Cream 10 l can" }, found);
    Assert.Equal(new[] { "5", "50", "106" }, new[] { row[2], row[4], row[5] });   // 5 cans of 10 kg, 2 x 20 + 3 x 22
    Product p = A.DataStore.ProductsById.Values.Single(x => x.Name == "Cream 10 l can");
    Assert.Equal((long)cream.ID, Scalar("SELECT ingredientid FROM Products WHERE id = " + p.ID));
    // The rows are ordered by ID before concatenation, so the string shows both purchases in the
    // order they were entered, stored as reals.
    Assert.Equal("2.0@20.0,3.0@22.0", Scalar("SELECT group_concat(Quantity || '@' || Price) FROM (SELECT * FROM BuyDB WHERE ProductId = " + p.ID + " ORDER BY ID)"));
  }

  [Fact]
  public void CountOfAStocktakingIsSavedAndBecomesTheProductsQuantity()
  {
    // The product starts at 5, so a final quantity of 2 shows the count replaced the old quantity
    // instead of being added to it (which would give 7).
    Product p = Saved("Cocoa 1 kg", "", 5);
    string listed = null, message = null;
    Inventory(inv =>
    {
      When<StocktakingForm>(st =>
      {
        When<EditStocktakingForm>(ed =>
        {
          // The inventory window opens again as a picker; its first row, the only product, is
          // selected and accepted.
          When<InventoryForm>(sel => { F<DataGridView>(sel, "inventory").Rows[0].Selected = true; sel.AcceptButton.PerformClick(); });
          Press(ed, LTF.Add);
          DataGridView g = F<DataGridView>(ed, "grid");
          // The count is typed into the added line's second cell through the editing control, as a
          // keyboard would.
          g.CurrentCell = g.Rows[0].Cells[1];
          g.BeginEdit(true);
          g.EditingControl.Text = "2";
          g.EndEdit();
          F<TextBox>(ed, "tbName").Text = "December";
          When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); });
          Press(ed, LTF.Update);
          Press(ed, LTF.OK);
        });
        F<Button>(st, "buttonNew").PerformClick();
        listed = (string)F<DataGridView>(st, "datagridViewInvoice").Rows[0].Cells[0].Value;
        st.Close();
      });
      F<Button>(inv, "button3").PerformClick();
      inv.Close();
    });

    Assert.Equal("December", listed);
    Assert.Equal(LTF.InventoryUpdated, message);
    StockTaking s = ICEAPI.StocktakingsById.Values.Single();
    Assert.Equal(2.0, Scalar("SELECT Qty FROM StocktakingLines WHERE StocktakingId = " + s.ID + " AND ProductID = " + p.ID));
    Assert.Equal(2.0, Scalar("SELECT quantity FROM Products WHERE id = " + p.ID));
  }

  [Fact]
  public void ScannedCodeOpensItsProduct()
  {
    // A second product with another code, so a match has to depend on the full code.
    Saved("Cream", "111");
    Product p = Saved("Vanilla pods", "4006381333931");
    Product opened = null;
    Inventory(inv =>
    {
      When<FindProductForm>(find =>
      {
        // The product dialog is cancelled after it is read; Assert.Same then requires the store's
        // own instance, not an equal copy.
        When<IngredientSourceForm>(src => { opened = F<Product>(src, "product"); src.CancelButton.PerformClick(); });
        F<TextBox>(find, "tb").Text = "4006381333931";
        Call(find, "Apply");
      });
      F<Button>(inv, "btnFindProduct").PerformClick();
      inv.Close();
    });
    Assert.Same(p, opened);
  }

  // scanned in a stocktaking: each scan counts one more; a code no product has becomes a new "Unknown product" with that code
  [Fact]
  public void ScansInAStocktakingCountTheirProducts()
  {
    Product p = Saved("Vanilla pods", "4006381333931");
    // The stocktaking starts empty, so every line in it comes from the scans.
    var s = new StockTaking();
    When<EditStocktakingForm>(ed =>
    {
      When<ScanProductForm>(scan =>
      {
        // Known, unknown, known: the repeated code must raise the first line to 2 rather than add
        // a third line, which gives the order the assertion expects.
        foreach (string code in new[] { "4006381333931", "999", "4006381333931" })
        {
          F<TextBox>(scan, "UPCTextBox").Text = code;
          Call(scan, "ApplyBarcode");
        }
        F<Button>(scan, "Cancel").PerformClick();
      });
      Press(ed, "Scan");
      Press(ed, LTF.OK);
    });
    EditStocktakingForm.Apply(s);
    Check();

    Assert.Equal(new[] { "Vanilla pods 2", "Unknown product 1" }, s.Items.Select(i => i.Name + " " + i.Qty));
    Assert.Equal("999", A.DataStore.ProductsById[s.Items[1].ProdId].UPC);
  }

  [Fact]
  public void InventoryIsExportedToExcel()
  {
    Product p = Saved("Sugar 25 kg bag", "", 4);
    // The ingredient link, weight and one purchase of 4 at 12.5 are set before the second Save;
    // the export then shows 4 × 12.5 = 50 and the ingredient's name in column index 10.
    p.IngredientId = cream.ID;
    p.Weight = 25;
    p.Items.Add(new ProductItem(-1, p.ID, 4, 12.5, DateTime.Today, DateTime.Today, ""));
    p.Save();
    // Existing exports are recorded first, so the Single below picks out the one new file and
    // throws if there is none or more than one.
    var before = new HashSet<string>(Directory.GetFiles(Path.GetTempPath(), "IceCreamCalculator_*.xlsx"));
    Inventory(inv =>
    {
      When<Form>(msg => Press(msg, "No"));   // Yes: a CSV file, No: an Excel sheet
      F<Button>(inv, "button5").PerformClick();
      inv.Close();
    });

    string file = Directory.GetFiles(Path.GetTempPath(), "IceCreamCalculator_*.xlsx").Single(x => !before.Contains(x));
    using (var doc = SpreadsheetDocument.Open(file, false))
    {
      Sheet sheet = doc.WorkbookPart.Workbook.Descendants<Sheet>().Single();
      var rows = ((WorksheetPart)doc.WorkbookPart.GetPartById(sheet.Id)).Worksheet.Descendants<Row>()
        .Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToList()).ToList();
      Assert.Equal("Inventory", sheet.Name.Value);
      Assert.Equal(new[] { LTF.ProductName, LTF.Quantity, LTF.Value }, rows[0].Take(3));
      Assert.Equal(new[] { "Sugar 25 kg bag", "4", "50" }, rows[1].Take(3));
      Assert.Equal("Cream 35%", rows[1][10]);
    }
    // The export goes to the shared temp folder, so it is removed here.
    File.Delete(file);
  }

  // the harmless mistake: a code no product has is answered "Not found" and the reader waits for the next code
  [Fact]
  public void UnknownCodeIsAnsweredNotFound()
  {
    Saved("Vanilla pods", "4006381333931");
    string message = null;
    bool stillOpen = false;
    Inventory(inv =>
    {
      When<FindProductForm>(find =>
      {
        When<Form>(msg => { message = F<string>(msg, "msgbox_text"); msg.Close(); });
        F<TextBox>(find, "tb").Text = "999";
        Call(find, "Apply");
        // Read inside the handler, before Cancel closes the finder: it has to still be shown, with
        // its text box emptied.
        stillOpen = find.Visible && F<TextBox>(find, "tb").Text == "";
        find.CancelButton.PerformClick();
      });
      F<Button>(inv, "btnFindProduct").PerformClick();
      inv.Close();
    });
    Assert.Equal(LTF.NotFound, message);
    Assert.True(stillOpen);
  }
}
