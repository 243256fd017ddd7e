namespace IceCreamCalculator;

// Texts and file names of ICCForm.Buttons; cErsr, cErq8, cErq7 and cErv are the same values that the twin Form1 files take from baa.bgt and LTF.
internal static class Consts
{
    public const string Empty = "";
    public const string nl = "\r\n";
    public const string Minus = " - ";
    public const string Colon = ": ";
    public const string Dot = ".";
    public const string Name = "Name";
    public const string Content = "Content";
    public const string F1 = "F1";
    public const string F2 = "F2";
    public const string Slash = "/";
    public static string cErsr => baa.bgt.pF();
    public const string cErsq = "/usedcategories.txt";
    public const string cErqq = "/openrecipes.txt";
    public const string cErqR = "TranslationStatistics.txt";
    public const string cErqr = "/translations";
    public const string cErqS = ".txt";
    public const string cErqs = " (";
    public const string cErbY = ")";
    public const string cErqT = "v";
    public const string cErNH = " g\r\n";
    public const string cErqt = "Evaporation: ";
    public const string cErHV = " %";
    public const string cErMN = " \"";
    public const string cErMn = "\" ";
    public static string cErv => baa.bgt.v();
    public const string cErqU = "https://icecream.example/software/icecream/";
    public const string cErqu = "\r\n\r\n";
    public const string cErqV = " g ";
    public const string cErqv = "Printing failed";
    public static string cErq8 => LTF.Sum;
    public static string cErq7 => LTF.Balance;
    public const string cErqW = "Recipe";
    public const string cErqw = "Recipe: ";
    public const string cErqX = "Energy: ";
    public const string cErqx = " kcal/100 g";
    public const string cErqY = "Rating: ";
    public const string cErqy = "Ingredients:";
    public const string cErqZ = " g ";
    public const string cErqz = "";
    public const string cErRA = "ICC recipe (*.V1.LZ4)|*.V1.LZ4";
    public const string cErRa = "V1.LZ4";
    public const string cErRB = ".V1.LZ4";
    public const string cErRb = "Deleting...";
    public const string cErCr = "...";
}

// Column indexes of ICCForm.Buttons's recipe grid (as ICCForm.IngredientGrid reads its twin grid: 1 = weight/formula, 2 = amount).
internal enum RecipeGridColumn
{
    Calculation = 1,
    Amount = 2,
}
