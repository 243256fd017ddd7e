namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python event symbol.
    /// </summary>
    public interface IPythonEventSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance that defines symbol type.
        /// </summary>
        /// <value>
        /// The type of the event.
        /// </value>
        IPythonTypeSymbol? EventType { get; set; }
    }
}
