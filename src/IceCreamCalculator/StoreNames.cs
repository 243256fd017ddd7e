/*
 * Gives the program's collections several static access points, each reading A.DataStore on every
 * access, so every name reaches the store's current dictionaries and lists. AppData also carries
 * the connection prefix and a helper that turns an image into text. Globals adds a lookup in
 * RCPX.Lists and the link buttons read from an ini file.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace IceCreamCalculator
{
  // the data store A.DataStore under the names other parts of the program use
  public static class App
  {
    public static Dictionary<int, Ingredient> Ingredients => global::A.DataStore.IngredientsById;
    public static Dictionary<int, Category> Categories => global::A.DataStore.CategoriesById;
  }

  public class AppData
  {
    /// <summary>
    /// Current and Instance both return this one object.
    /// </summary>
    public static readonly AppData Current = new AppData();
    public static AppData Instance => Current;
    public static Dictionary<int, Production> prods => global::A.DataStore.Productions;
    public static Dictionary<int, Product> products => global::A.DataStore.ProductsById;
    public static Dictionary<int, Track> tracks => global::A.DataStore.Tracks;
    public Dictionary<int, Recipe> Recipes => global::A.DataStore.RecipesById;
    public Dictionary<int, Product> Products => global::A.DataStore.ProductsById;
    /// <summary>
    /// The instance properties Products and Productions read the same store members as the static
    /// products and prods.
    /// </summary>
    public Dictionary<int, Production> Productions => global::A.DataStore.Productions;
    public string ConnectionPrefix => ICEAPI.SqliteConnectionPrefix;
    /// <summary>
    /// A null image gives an empty string; otherwise the bytes from ICEAPI.ImageToByteArray become
    /// Base64 text.
    /// </summary>
    public string ImageToString(Image image) => image == null ? "" : System.Convert.ToBase64String(ICEAPI.ImageToByteArray(image));
  }

  public static class Database
  {
    public static Dictionary<int, Product> Products => global::A.DataStore.ProductsById;
    public static Dictionary<int, Ingredient> Ingredients => global::A.DataStore.IngredientsById;
  }

  public static class Globals
  {
    public static Dictionary<int, Tag> Tags => global::A.DataStore.TagsById;
    public static Dictionary<int, Product> products => global::A.DataStore.ProductsById;
    public static Dictionary<int, Ingredient> idCostMap => global::A.DataStore.IngredientsById;
    public static Dictionary<int, TableLayout> Columns => global::A.DataStore.TableLayoutsById;
    // the RCPX production list with this SQLITEID (the recipe keys of old batch numbers)
    public static RCPX FindConstraint(int id) => RCPX.Lists.TryGetValue(id, out RCPX x) ? x : null;

    // the link buttons of the data folder (LinkButtons.ini: a section per button, its Name and Content = page or file)
    public static List<KeyValuePair<string, string>> ReadMoreUrls
    {
      // Reads the file again on every access; sections whose Name or Content is missing or empty
      // are dropped, and the rest keep the order of ini.Sections.
      get
      {
        // ToList builds the list inside the using block, before the IniFile is disposed.
        using (IniFile ini = new IniFile(ICEAPI.LinkButtonsFileName()))
          return ini.Sections.Select(s => new KeyValuePair<string, string>(ini.ReadString(s, Consts.Name, ""), ini.ReadString(s, Consts.Content, "")))
            .Where(p => p.Key != "" && p.Value != "").ToList();
      }
    }
  }

  public static class Storage
  {
    public static Dictionary<int, Recipe> Recipes => global::A.DataStore.RecipesById;
    public static Dictionary<int, BatchNr> Batches => global::A.DataStore.BatchesById;
  }
}

namespace YourIceCream
{
  public static class DataLists
  {
    public static List<IceCreamCalculator.RecipeItem> recipeitems => global::A.DataStore.RecipeItems;
    public static Dictionary<int, IceCreamCalculator.Chart> charts => global::A.DataStore.ChartsById;
    public static List<IceCreamCalculator.ReportGroupItem> reportGroupItems => global::A.DataStore.ReportGroupItems;
  }
}
