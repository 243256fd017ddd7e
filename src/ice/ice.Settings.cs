using System.Collections.Generic;
using System.Data.SQLite;
using IceCreamCalculator;

namespace ice
{
    // the Pearson square's favourite milks and creams (tables FavoriteMilk, FavoriteCream), read once; items = the ingredients
    internal static class Settings
    {
        public static Dictionary<int, Ingredient> items => global::A.DataStore.IngredientsById;
        public static List<int> list_milk = Read("FavoriteMilk");
        public static List<int> list_cream = Read("FavoriteCream");

        static List<int> Read(string table)
        {
            var l = new List<int>();
            var con = new SQLiteConnection(app.ParsonSquareStrings.DataSourcePrefix() + ICEAPI.ConnectionString());
            try
            {
                con.Open();
                var com = con.CreateCommand();
                com.CommandText = "SELECT IngredientID FROM " + table;
                using (var r = com.ExecuteReader())
                    while (r.Read())
                        l.Add(System.Convert.ToInt32(r[0]));
            }
            finally
            {
                con.Close();
            }
            return l;
        }
    }
}
