namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python property symbol.
    /// </summary>
    public interface IPythonPropertySymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance that defines symbol type.
        /// </summary>
        /// <value>
        /// The type of the property.
        /// </value>
        IPythonTypeSymbol? PropertyType { get; set; }
    }
}
