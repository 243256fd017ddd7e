namespace Veldevik.Scripter.Debugger.IronPython.ExpressionEvaluation;

/// <summary>
/// Represents messages of expression evaluator errors.
/// </summary>
internal static class ExpressionEvaluatorErrorMessages
{
    /// <summary>
    /// The message that is used when we cannot resolve a variable's type -
    /// to display variable's type is impossible.
    /// </summary>
    public const string CannotResolveType = "Cannot resolve type: ";

    /// <summary>
    /// Message that is shown when 'this' reference is presented in static contexts.
    /// </summary>
    public const string CannotReferenceThisInStaticContext =
        "Cannot reference 'this' in static context.";
}
