namespace app
{
    // texts, formats and SQL of ParsonSquareForm
    internal static class ParsonSquareStrings
    {
        /// <summary>
        /// "F2" is fixed-point with two decimals, so 3.14159 becomes "3.14".
        /// </summary>
        public static string TwoDecimalsFormat() => "F2";
        public static string OpenBracket() => " (";
        public static string PercentCloseBracket() => "%)";
        public static string Percent() => "%";
        public static string TheRecipes() => "(the recipe's)";
        public static string HelpUrl() => "https://icecream.example/software/icecream/milkcream.html#";
        /// <summary>
        /// A file path follows this prefix to form the SQLite connection string.
        /// </summary>
        public static string DataSourcePrefix() => "Data Source=";
        /// <summary>
        /// Without WHERE, every favourite row is removed.
        /// </summary>
        public static string DeleteFavoriteMilkSql() => "DELETE FROM FavoriteMilk";
        public static string DeleteFavoriteCreamSql() => "DELETE FROM FavoriteCream";
        public static string InsertFavoriteMilkSql() => "INSERT INTO FavoriteMilk(IngredientID) VALUES(@ID)";
        public static string IdParameter() => "@ID";
        public static string InsertFavoriteCreamSql() => "INSERT INTO FavoriteCream(IngredientID) VALUES(@ID)";
    }
}
