namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python parameter symbol.
    /// </summary>
    public interface IPythonParameterSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance that defines parameter symbol type.
        /// </summary>
        /// <value>
        /// Type of the symbol.
        /// </value>
        IPythonTypeSymbol? ParameterType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is optional.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is optional; otherwise, <c>false</c>.
        /// </value>
        bool IsOptional { get; set; }
    }
}
