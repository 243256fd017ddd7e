/*
 * Holds one recipe row as a name, display text, a number and optional info, filled by either a
 * numeric or a text-only constructor.
 */
namespace IceCreamCalculator;

public class RecipeData
{
    public string Name;

    public string Value1;

    public string Value2;

    public string Cost;

    public double V;

    public bool istemp;

    public Formula formula;

    public bool LUA;

    public string Info = string.Empty;

    /// <summary>
    /// The numeric form sets Value2 to empty but leaves Cost null.
    /// </summary>
    public RecipeData(
        string name,
        string display,
        double val,
        string info = "",
        bool useInEval = false,
        Formula? formula = null)
    {
        Name = name;
        Value1 = display;
        V = val;
        Value2 = string.Empty;
        Info = info;
        this.istemp = useInEval;
        this.formula = formula;
    }

    /// <summary>
    /// The text-only form sets V to 0 and leaves istemp false and formula null.
    /// </summary>
    public RecipeData(string name, string v1, string i = "", string v2 = "", string cost = "")
    {
        Name = name;
        Value1 = v1;
        Value2 = v2;
        Info = i;
        Cost = cost;
        V = 0;
    }
}
