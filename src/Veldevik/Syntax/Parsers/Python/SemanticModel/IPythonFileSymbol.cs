namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python file symbol.
    /// </summary>
    public interface IPythonFileSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a file name associated with the symbol.
        /// </summary>
        /// <value>
        /// File name.
        /// </value>
        string? FileName { get; set; }
    }
}
