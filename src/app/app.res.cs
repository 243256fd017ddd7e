namespace app
{
    // texts, formats and SQL of ParsonSquareForm
    internal static class res
    {
        public static string JP() => "F2";
        public static string qq() => " (";
        public static string GG() => "%)";
        public static string xD() => "%";
        public static string GZ() => "(the recipe's)";
        public static string dh() => "https://icecream.example/software/icecream/milkcream.html#";
        public static string GE() => "Data Source=";
        public static string DL() => "DELETE FROM FavoriteMilk";
        public static string XIK() => "DELETE FROM FavoriteCream";
        public static string EI1() => "INSERT INTO FavoriteMilk(IngredientID) VALUES(@ID)";
        public static string E2() => "@ID";
        public static string EI2() => "INSERT INTO FavoriteCream(IngredientID) VALUES(@ID)";
    }
}
