using System.Collections.Generic;

namespace IceCreamCalculator
{
  // the main window's names for the data store A.y
  public partial class ICCForm
  {
    public static Dictionary<int, Ingredient> Ingredients => global::A.y.erc;
    public static Dictionary<int, Category> IngredientCategories => global::A.y.erf;
    public static Dictionary<int, Tag> Tags => global::A.y.erg;
    public static Dictionary<int, Recipe> Recipes => global::A.y.erh;
    public static Dictionary<int, Recipe> RecipeDictionary => global::A.y.erh;
    public static Dictionary<int, Chart> Charts => global::A.y.eri;
    public static Dictionary<int, Product> Products => global::A.y.ern;
    public static List<RecipeItem> RecipeItems => global::A.y.RecipeItems;
    public static Dictionary<string, global::A.y.UserData> LUT => global::A.y.LUT;
    public static Dictionary<string, Ingredient2> DB => global::A.y.DB;
    public static List<Ingredient2> database { get => global::A.y.database; set => global::A.y.database = value; }
    public static Machine CurrentMachine { get => global::A.y.CurrentMachine; set => global::A.y.CurrentMachine = value; }
  }
}
