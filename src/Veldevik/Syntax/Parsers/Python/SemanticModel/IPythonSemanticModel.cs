using System.Collections.Generic;

using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python semantic model interface.
    /// </summary>
    public interface IPythonSemanticModel
    {
        /// <summary>
        /// Gets or sets the code environment.
        /// </summary>
        /// <value>
        /// The code environment.
        /// </value>
        ICodeEnvironment? CodeEnvironment { get; set; }

        /// <summary>
        /// Gets the module symbol.
        /// </summary>
        /// <value>
        /// The module or namespace.
        /// </value>
        IPythonModuleSymbol ModuleSymbol { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is global.
        /// </summary>
        /// <value><c>true</c> if this instance is global; otherwise, <c>false</c>.</value>
        bool IsGlobal { get; set; }

        /// <summary>
        /// Gets the symbol associated with the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IPythonSymbol? GetSymbol(ISyntaxNode node);

        /// <summary>
        /// Gets the references for the specified symbol.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        /// The list of the references.
        /// </returns>
        IList<SymbolReference> GetReferences(IPythonSymbol symbol);

        /// <summary>
        /// Gets the symbol type associated with the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IPythonTypeSymbol GetSymbolType(ISyntaxNode node);

        /// <summary>
        /// Gets the symbol type associated with the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="isStatic">if set to <c>true</c> returns static symbol type.</param>
        /// <returns></returns>
        IPythonTypeSymbol GetSymbolType(ISyntaxNode node, out bool isStatic);

        /// <summary>
        /// Gets the symbol type for the specified symbol.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <param name="isStatic">if set to <c>true</c> returns static symbol type.</param>
        /// <returns></returns>
        IPythonTypeSymbol GetSymbolType(IPythonSymbol symbol, out bool isStatic);

        /// <summary>
        /// Builds a semantic model for the specified parser.
        /// </summary>
        /// <param name="parser">The parser.</param>
        void Build(PythonParser parser);
    }
}
