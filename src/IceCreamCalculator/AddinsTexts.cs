// Texts of AddinsForm and EditRevisionsForm. In the global namespace so that it does not hide the
// optimizer's type OptimizerVariable (formerly C) that Wizard2Form reaches through `using a;`.
internal static class AddinsTexts
{
    /// <summary>
    /// The leading space keeps the unit apart from the number it follows.
    /// </summary>
    public const string calculator_volume_unit = " ml";
    public const string url_HelpIngredientList = "https://icecream.example/software/icecream/addins.html";
    /// <summary>
    /// Both messages end in a space, separating whatever is appended after them.
    /// </summary>
    public const string msg_cant_insert_self = "A recipe can not be added to itself: ";
    public const string msg_cant_insert_self_loop = "This would add the recipe to itself through another recipe: ";
    public const string DARSHAN = " #";
}
