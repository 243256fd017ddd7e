namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a symbol that is a type: a class, a module or a built-in type.
    /// </summary>
    public interface IPythonTypeSymbol : IPythonSymbol
    {
    }
}
