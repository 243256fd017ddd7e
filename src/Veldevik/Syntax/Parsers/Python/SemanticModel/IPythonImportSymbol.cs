using System.Collections.Generic;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python import symbol.
    /// </summary>
    public interface IPythonImportSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a name of imported module.
        /// </summary>
        /// <value>
        /// Module name.
        /// </value>
        string? ModuleName { get; set; }

        /// <summary>
        /// Gets or sets an alias of imported module.
        /// </summary>
        /// <value>
        /// Module alias.
        /// </value>
        string? Alias { get; set; }

        /// <summary>
        /// Gets a list of import instructions.
        /// </summary>
        IDictionary<string, string> Declarations { get; }

        /// <summary>
        /// Gets or sets an imported module symbol.
        /// </summary>
        /// <value>
        /// An imported
        /// <see cref="IPythonModuleSymbol"/>.
        /// </value>
        IPythonModuleSymbol? Module { get; set; }

        /// <summary>
        /// Finds the declaration for the specified reference.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <returns></returns>
        IPythonSymbol? FindDeclaration(string reference);

        /// <summary>
        /// Adds the declaration.
        /// </summary>
        /// <param name="declration">The declaration.</param>
        /// <param name="alias">The alias.</param>
        void AddDeclaration(string declration, string alias);
    }
}
