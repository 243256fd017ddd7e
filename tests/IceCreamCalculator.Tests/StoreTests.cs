/*
 * Checks that loading the data store on a fresh, uniquely named temp folder creates the database
 * file, that an ingredient and a recipe saved afterwards come back from a second load, and that an
 * ingredient file copied into the folder is imported on the first load. Each test gets its own
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using IceCreamCalculator;
using Xunit;

namespace IceCreamCalculator.Tests
{
  // the data store A.DataStore: first start on an empty data folder, then what the program saves is read back by the next start
  public class StoreTests
  {
    /// <summary>
    /// Sets static state that later loads read, so it must run before DataStore.Load; the Guid
    /// keeps each call's folder distinct.
    /// </summary>
    static string NewDataFolder()
    {
      string dir = Path.Combine(Path.GetTempPath(), "icc-store-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      ICEAPI.DataFolder = dir;
      ICCForm.DatabaseFile = "";
      return dir;
    }

    [Fact]
    public void FirstStartCreatesTheDatabaseAndTheNextLoadReadsBackWhatWasSaved()
    {
      NewDataFolder();
      global::A.DataStore.Load();
      Assert.True(File.Exists(ICEAPI.ConnectionString()));

      var milk = new Ingredient { Name = "Test milk", NameUntranslated = "Test milk" };
      milk.TotalFat.Val = 0.035;
      milk.Water.Val = 0.87;
      milk.SaveToDB();
      var recipe = new Recipe { Name = "Test recipe" };
      recipe.Ingredients.Add(new Ingredient(milk) { Weight = 500 });
      recipe.InsertSQL();

      // The asserts below read from the tables filled by this second Load, not from the milk and
      // recipe objects.
      global::A.DataStore.Load();
      Assert.Equal(0.035, global::A.DataStore.IngredientsById[milk.ID].TotalFat.Val, 6);
      Recipe back = global::A.DataStore.RecipesById[recipe.ID];
      Assert.Equal("Test recipe", back.Name);
      Ingredient line = Assert.Single(back.Ingredients);
      Assert.Equal(milk.ID, line.ID);
      Assert.Equal(500, line.Weight, 6);
      Assert.Equal(0.87, line.Water.Val, 6);
    }

    [Fact]
    public void FirstStartImportsTheShippedIngredientFile()
    {
      string dir = NewDataFolder();
      File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandardIngredients.ice"), Path.Combine(dir, "StandardIngredients.ice"));

      global::A.DataStore.Load();
      Ingredient cream = global::A.DataStore.IngredientsById.Values.Single(i => i.Name == "Cream 35%");
      Assert.Equal(0.35, cream.MilkFat.Val, 6);
      Assert.Equal("Dairy", cream.Category.Name);
      Assert.True(cream.OldID >= 0);
      // The count relies on the new folder holding only the copied file.
      Assert.Equal(13, global::A.DataStore.IngredientsById.Count);
    }
  }
}
