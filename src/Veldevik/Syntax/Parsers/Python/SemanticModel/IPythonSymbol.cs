using System.Drawing;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python symbol.
    /// </summary>
    public interface IPythonSymbol
    {
        /// <summary>
        /// Gets or sets an identifier name of an inheriting class.
        /// </summary>
        string? Name { get; set; }

        /// <summary>
        /// Gets or sets a description displaying on descent of the description tooltip.
        /// </summary>
        string? Description { get; set; }

        /// <summary>
        /// Gets or sets a symbol kind.
        /// </summary>
        PythonSymbolKind SymbolKind { get; set; }

        /// <summary>
        /// Gets a parent symbol.
        /// </summary>
        /// <value>
        /// The containing symbol.
        /// </value>
        IPythonSymbol? ContainingSymbol { get; }

        /// <summary>
        /// Gets a module that contains current symbol.
        /// </summary>
        IPythonModuleSymbol ContainingModule { get; }

        /// <summary>
        /// Gets or sets a symbol location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        Point Location { get; set; }

        /// <summary>
        /// Gets or sets symbol scope.
        /// </summary>
        /// <value>
        /// The scope.
        /// </value>
        PythonScope Scope { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is static.
        /// </summary>
        bool IsStatic { get; }

        /// <summary>
        /// Gets the symbol name, display name, data type for the same interface.
        /// </summary>
        /// <returns></returns>
        string? GetName();

        /// <summary>
        /// Gets the symbol display name.
        /// </summary>
        /// <returns></returns>
        string GetDisplayName();

        /// <summary>
        /// Gets the symbol data type.
        /// </summary>
        /// <returns></returns>
        string GetDataType();
    }
}
