namespace IceCreamCalculator;

// TagsForm: a recipe data name as a tag, and the copied-to-clipboard message.
internal static class UI
{
    /// <summary>
    /// These are literal strings; they are never passed through Translator.
    /// </summary>
    public const string Viewer1Caption1 = "{";
    public const string Viewer1Caption2 = "}";
    public const string Viewer1Caption3 = " ";
}
