namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python alias symbol interface.
    /// </summary>
    public interface IPythonAliasSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets the referenced symbol.
        /// </summary>
        IPythonSymbol? ReferenceSymbol { get; }
    }
}
