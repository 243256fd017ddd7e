/*
 * Each test calls Db first, which gives it its own temp folder and SQLite database and refills the
 * static ingredient fields, so a test sees only the recipes it saves itself. Recipes are written
 * straight to the database by Saved, then the program's forms are driven through their named
 * buttons and grids, and the test reads the results back from the grid or after reloading the
 * store. A dialog's answer is always registered before the click or Apply call that opens it,
 * because that call does not return until the modal dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The recipe jobs through the program's own forms: new from a standard base, file save/open, recent,
// the recipe database list, a second revision, a tag found again, a rating, and an empty name answered as the code does.
// A dialog the code opens modally is answered by WhenShown<T>, as a user would.
public class RecipeJobTests
{
  /// <summary>
  /// One window is shared by every test in the class; Db sets it as ICCForm.MainForm again on each
  /// run.
  /// </summary>
  static readonly ICCForm main = new ICCForm();
  /// <summary>
  /// Refilled by every Db call, so they always hold ingredients saved into the current test's
  /// database.
  /// </summary>
  static Ingredient milk, cream, sugar;
  static string dir;

  // a fresh database holding three ingredients
  static void Db()
  {
    ICCForm.MainForm = main;
    // A new GUID-named folder on each call keeps one test's database and files out of the next
    // test's way.
    dir = Path.Combine(Path.GetTempPath(), "icc-recipes-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    // The schema is created before Load, so Load reads the new, empty tables.
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    // Fat is given as a fraction of weight: 0.035 is 3.5 % for milk and 0.35 is 35 % for cream.
    milk = Ing("Milk", 0.035);
    cream = Ing("Cream", 0.35);
    sugar = Ing("Sugar", 0);
  }

  static Ingredient Ing(string name, double fat)
  {
    var i = new Ingredient { Name = name, NameUntranslated = name };
    i.TotalFat.Val = fat;
    // The ingredient is saved before it is returned, so recipes built from it refer to a stored
    // ingredient.
    i.Save();
    return i;
  }

  // a recipe saved into the database, as the Save button does (created a day ago, so that copies are newer)
  static Recipe Saved(string name, params (Ingredient i, double w)[] lines)
  {
    var r = new Recipe { Name = name, CreatedDate = DateTime.Now.AddDays(-1) };
    // Each line is a new Ingredient built from the saved one, carrying that line's own weight.
    foreach (var l in lines) r.Ingredients.Add(new Ingredient(l.i) { Weight = l.w });
    r.InsertSQL(false);
    return r;
  }

  static DataGridView Grid(RecipeDBForm f) => F<DataGridView>(f, "recipeListView");
  /// <summary>
  /// Column 0 holds the recipe name, so this gives the names in the order the grid shows them.
  /// </summary>
  static string[] Names(RecipeDBForm f) => Grid(f).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();

  /// <summary>
  /// Fills the first text box of the next name prompt and accepts it; it must be called before the
  /// click that asks for the name.
  /// </summary>
  static void Type(string text) => WhenShown<InputStringForm>(i => { i.Controls.OfType<TextBox>().First().Text = text; i.AcceptButton.PerformClick(); });

  /// <summary>
  /// The list is shown non-modally and its default selection is cleared, so only the given row
  /// indexes end up selected; with no indexes nothing is selected.
  /// </summary>
  static RecipeDBForm List(params int[] selected)
  {
    var f = new RecipeDBForm(true);
    f.Show();
    Grid(f).ClearSelection();
    foreach (int i in selected) Grid(f).Rows[i].Selected = true;
    return f;
  }

  [Fact]
  public void NewRecipeStartsFromARecipeAddedAsStandardBase()
  {
    Db();
    var b = Saved("Vanilla base", (milk, 600), (cream, 250));
    WhenShown<StandardRecipesForm>(f =>
    {
      // This answer is registered inside the outer one, before btCopy opens the recipe list; it
      // picks row 0, the only saved recipe.
      WhenShown<RecipeDBForm>(d => { Grid(d).Rows[0].Selected = true; Click(d, "btnOK"); });
      Click(f, "btCopy");
      Click(f, "btOk");
    });
    var n = StandardRecipesForm.Apply();
    // The new recipe is unsaved (ID -1) and takes the default name, not the base's name.
    Assert.Equal((-1, LTF.Noname), (n.ID, n.Name));
    Assert.Equal(new[] { 600.0, 250.0 }, n.Ingredients.Select(i => i.Weight));
    string[] bases = null;
    WhenShown<StandardRecipesForm>(f => { bases = F<ListBox>(f, "listBox").Items.Cast<Recipe>().Select(r => r.Name).ToArray(); f.Close(); });
    // Closing the form without OK makes Apply return null.
    Assert.Null(StandardRecipesForm.Apply());
    // The list starts with the empty entry, followed by the base added in the first run.
    Assert.Equal(new[] { LTF.Empty, "Vanilla base" }, bases);
  }

  [Fact]
  public void RecipeSavedToAFileOpensWithTheSameWeightsAndTotals()
  {
    Db();
    var r = new Recipe { Name = "Vanilla" };
    r.Ingredients.AddRange(new[] { new Ingredient(milk) { Weight = 600 }, new Ingredient(cream) { Weight = 250 }, new Ingredient(sugar) { Weight = 150.5 } });
    string file = Path.Combine(dir, "Vanilla.ice.json");
    r.SaveToFile(file);
    var o = Recipe.Open(file);
    Assert.Equal("Vanilla", o.Name);
    Assert.Equal(new[] { "Milk 600", "Cream 250", "Sugar 150.5" }, o.Ingredients.Select(i => i.Name + " " + i.Weight));
    Assert.Equal(1000.5, o.TotalWeight, 6);
    Assert.Equal(r.IMix.TotalFat.Val, o.IMix.TotalFat.Val, 9);
    // Fat = (600·0.035 + 250·0.35 + 150.5·0) / 1000.5 = (21 + 87.5) / 1000.5 = 108.5 / 1000.5.
    Assert.Equal(108.5 / 1000.5, o.IMix.TotalFat.Val, 9);
  }

  [Fact]
  public void RecentListOpensTheChosenRecipe()
  {
    Db();
    var a = Saved("Lemon", (milk, 500));
    var b = Saved("Vanilla", (milk, 600), (cream, 250), (sugar, 150));
    WhenShown<RecentFilesForm>(f => { F<ListBox>(f, "listRecent").ClearSelected(); F<ListBox>(f, "listRecent").SelectedIndex = 1; Click(f, "buttonOK"); });
    // Index 1 of the IDs given here is Vanilla, the row selected above.
    var res = RecentFilesForm.Apply(new List<int> { a.ID, b.ID }, new List<Recipe>());
    Assert.Equal(new[] { "Vanilla" }, res.Select(r => r.Name));
    // 600 + 250 + 150 = 1000.
    Assert.Equal(1000, res[0].TotalWeight, 6);
  }

  [Fact]
  public void SavedRecipeShowsInTheDatabaseList()
  {
    Db();
    Saved("Vanilla", (milk, 600), (cream, 250), (sugar, 150));
    using (var f = List())
    {
      Assert.Equal(new[] { "Vanilla" }, Names(f));
      // Column 1 holds the total weight, 1000, shown with two decimals.
      Assert.Equal("1000.00", Grid(f).Rows[0].Cells[1].Value);
    }
  }

  [Fact]
  public void CopyLinkedToItsRecipeIsItsSecondRevision()
  {
    Db();
    var r = Saved("Vanilla", (milk, 600), (sugar, 150));
    using (var f = List(0))
    {
      // The name for the copy is registered before btnCopy asks for it.
      Type("Vanilla less sugar");
      Click(f, "btnCopy");
      // Both the original and the copy are selected, so linking joins them into one revision
      // chain.
      Grid(f).SelectAll();
      Click(f, "btnLinkRevisions");
      Assert.Equal(new[] { "Vanilla less sugar" }, Names(f));
      Assert.Equal(2, Grid(f).Rows[0].Cells[8].Value);
      // The copy's own name is removed first, so the check passes only if the original's name
      // appears in the revision tooltip.
      Assert.Contains("Vanilla", Grid(f).Rows[0].Cells[8].ToolTipText.Replace("Vanilla less sugar", ""));
    }
    A.DataStore.Load();
    var copy = A.DataStore.RecipesById.Values.Single(x => x.Name == "Vanilla less sugar");
    // After the reload, the original points at the copy and is revision 1.
    Assert.Equal((copy.ID, 1), (A.DataStore.RecipesById[r.ID].RevisionID, A.DataStore.RecipesById[r.ID].Revision));
  }

  // the revisions of an older recipe (Recipe2) are listed, and OK confirms them
  [Fact]
  public void RevisionsOfAnOlderRecipeAreListedAndConfirmed()
  {
    Db();
    var r = new Recipe2 { Name = "Vanilla" };
    RecipeDBTable.Insert(r);
    // The recipe is made its own revision chain, and Update writes that to the database.
    r.RevisionSQLITEID = r.SQLITEID;
    RecipeDBTable.Update(r, false);
    string[] listed = null;
    When<EditRevisionsForm>(e => { listed = F<ListBox>(e, "listBoxRevisions").Items.Cast<Recipe2>().Select(x => x.Name).ToArray(); e.AcceptButton.PerformClick(); });
    Assert.True(EditRevisionsForm.Apply(r));
    Assert.Equal(new[] { "Vanilla" }, listed);
  }

  [Fact]
  public void BaseOfTwoRecipesHoldsWhatTheyHaveInCommon()
  {
    Db();
    Saved("Vanilla", (milk, 600), (cream, 250), (sugar, 150));
    Saved("Lemon", (milk, 800), (sugar, 200));
    using (var f = List(0, 1))
    {
      WhenShown<CreateBaseForm>(c => Click(c, "cmdOk"));
      Click(f, "btnBalanceST");
      var b = Assert.Single(f.OpenRecipes);
      // Cream, which only Vanilla has, is left out; rounding to 6 decimals absorbs floating-point
      // noise, and sorting makes the check independent of line order.
      Assert.Equal(new[] { "Milk 800", "Sugar 200" }, b.Ingredients.Select(i => i.Name + " " + Math.Round(i.Weight, 6)).OrderBy(s => s));
    }
  }

  [Fact]
  public void TagGivenInTheListFindsTheRecipeAgain()
  {
    Db();
    Saved("Lemon", (milk, 500));
    Saved("Vanilla", (milk, 600));
    using (var f = List(0))
    {
      // The name is read before tagging, because the filter below has to bring back exactly this
      // row.
      string tagged = Names(f)[0];
      WhenShown<HashTagForm>(h =>
      {
        // Registered inside the tag dialog's answer, before button4 opens the text prompt.
        Type("Classic");
        Click(h, "button4");
        Click(h, "button2");
      });
      Click(f, "btnTags");
      // Column 5 shows the recipe's tags.
      Assert.Equal("Classic", Grid(f).Rows[0].Cells[5].Value);
      // Checking the first tag and confirming makes btnSelectTags keep only the recipes that carry
      // it.
      WhenShown<HashTagForm>(h => { F<CheckedListBox>(h, "listBox1").SetItemChecked(0, true); Click(h, "button2"); });
      Click(f, "btnSelectTags");
      Assert.Equal(new[] { tagged }, Names(f));
    }
  }

  [Fact]
  public void RatingGivenInTheListIsStored()
  {
    Db();
    var r = Saved("Vanilla", (milk, 600));
    using (var f = List(0))
    {
      WhenShown<RatingForm>(g =>
      {
        // OnMouseDown is protected on Control, so a left mouse-down on the fourth star is raised
        // through reflection.
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(F<Button>(g, "oallStar4"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        Click(g, "btnOK");
      });
      Click(f, "btnChangeRating");
      // Column 6 shows the rating right away; the reload below confirms it was stored.
      Assert.Equal(4, Grid(f).Rows[0].Cells[6].Value);
    }
    A.DataStore.Load();
    Assert.Equal(4, A.DataStore.RecipesById[r.ID].RateOverall);
  }

  [Fact]
  public void EmptyNameLeavesTheRecipeAsItWas()
  {
    Db();
    var r = Saved("Vanilla", (milk, 600));
    using (var f = List(0))
    {
      // A name of only spaces is given to Rename, and an empty one to Copy; both must leave the
      // list and the database unchanged.
      Type("  ");
      Click(f, "btnRename");
      Type("");
      Click(f, "btnCopy");
      Assert.Equal(new[] { "Vanilla" }, Names(f));
    }
    A.DataStore.Load();
    Assert.Equal(new[] { "Vanilla" }, A.DataStore.RecipesById.Values.Select(x => x.Name));
  }
}
