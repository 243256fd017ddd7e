using System.Collections.Generic;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python module symbol.
    /// </summary>
    public interface IPythonModuleSymbol : IPythonClassSymbol, IPythonTypeSymbol
    {
        /// <summary>
        /// Gets or sets a name of the file associated with the symbol.
        /// </summary>
        /// <value>
        /// File name.
        /// </value>
        string? FileName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance tis a global module.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is global module; otherwise, <c>false</c>.
        /// </value>
        bool IsGlobal { get; set; }

        /// <summary>
        /// Gets a value indicating whether the module is a package.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the module is package; otherwise, <c>false</c>.
        /// </value>
        bool IsPackage { get; }

        /// <summary>
        /// Gets the imports.
        /// </summary>
        IList<IPythonImportSymbol> Imports { get; }

        /// <summary>
        /// Gets global variables.
        /// </summary>
        IDictionary<string, IPythonSymbol> GlobalVariables { get; }

        /// <summary>
        /// Gets the collection of the module global types
        /// (derived from the all types in all namespaces in all modules).
        /// </summary>
        IList<IPythonTypeSymbol> GlobalTypes { get; }

        /// <summary>
        /// Finds the global variable.
        /// </summary>
        /// <param name="name">Global variable name.</param>
        /// <returns>Value of global variable.</returns>
        IPythonSymbol? FindGlobalVariable(string name);

        /// <summary>
        /// Adds the global variable.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        void AddGlobalVariable(IPythonSymbol symbol);
    }
}
