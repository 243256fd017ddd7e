/*
 * The main window's static properties pass straight through to the shared A.DataStore, so form
 * code reads and changes the same dictionaries and lists that the store holds. Recipes and
 * RecipeDictionary return the same dictionary. Only database and CurrentMachine have setters, and
 * those assign the store's own member.
 */
using System.Collections.Generic;

namespace IceCreamCalculator
{
  // the main window's names for the data store A.DataStore
  public partial class ICCForm
  {
    public static Dictionary<int, Ingredient> Ingredients => global::A.DataStore.IngredientsById;
    public static Dictionary<int, Category> IngredientCategories => global::A.DataStore.CategoriesById;
    public static Dictionary<int, Tag> Tags => global::A.DataStore.TagsById;
    public static Dictionary<int, Recipe> Recipes => global::A.DataStore.RecipesById;
    /// <summary>
    /// This is the same RecipesById dictionary as Recipes, so a change made through either name
    /// shows up in both.
    /// </summary>
    public static Dictionary<int, Recipe> RecipeDictionary => global::A.DataStore.RecipesById;
    public static Dictionary<int, Chart> Charts => global::A.DataStore.ChartsById;
    public static Dictionary<int, Product> Products => global::A.DataStore.ProductsById;
    public static List<RecipeItem> RecipeItems => global::A.DataStore.RecipeItems;
    public static Dictionary<string, global::A.DataStore.UserData> LUT => global::A.DataStore.LUT;
    public static Dictionary<string, Ingredient2> DB => global::A.DataStore.DB;
    /// <summary>
    /// Assigning here replaces A.DataStore.database itself, so any later read through the store or
    /// through this property returns the new list.
    /// </summary>
    public static List<Ingredient2> database { get => global::A.DataStore.database; set => global::A.DataStore.database = value; }
    public static Machine CurrentMachine { get => global::A.DataStore.CurrentMachine; set => global::A.DataStore.CurrentMachine = value; }
  }
}
