namespace IceCreamCalculator;

// Font and help pages of CreateBaseForm and CustomWeightsForm.
internal static class Misc
{
    public const string f = "Microsoft Sans Serif";
    public const string helpCreateMixBase = "https://icecream.example/software/icecream/createbase.html";
    public const string helpCustomW = "https://icecream.example/software/icecream/customweights.html";
}
