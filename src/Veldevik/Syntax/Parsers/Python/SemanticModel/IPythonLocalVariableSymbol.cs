namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python local variable symbol.
    /// </summary>
    public interface IPythonLocalVariableSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance that defines symbol type.
        /// </summary>
        /// <value>
        /// Variable symbol type.
        /// </value>
        IPythonTypeSymbol? VariableType { get; set; }
    }
}
