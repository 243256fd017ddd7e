/*
 * Holds a single constant: the address of a help page.
 */
namespace IceCreamCalculator;

internal static class MetaConsts
{
    public const string HelpUrl = "https://icecream.example/software/icecream/gridselect.html";
}
