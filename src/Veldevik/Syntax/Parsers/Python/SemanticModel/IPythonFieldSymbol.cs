namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python field symbol.
    /// </summary>
    public interface IPythonFieldSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance  that defines symbol type.
        /// </summary>
        /// <value>
        /// Field symbol type.
        /// </value>
        IPythonTypeSymbol? FieldType { get; set; }
    }
}
