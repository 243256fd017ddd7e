using System.Collections.Generic;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python method symbol.
    /// </summary>
    public interface IPythonMethodSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets or sets a <see cref="IPythonSymbol"/> instance that defines method return type.
        /// </summary>
        /// <value>
        /// Type of the method return type.
        /// </value>
        IPythonTypeSymbol? ReturnType { get; set; }

        /// <summary>
        /// Gets or sets a collection of method parameters.
        /// </summary>
        /// <value>
        /// Method parameters.
        /// </value>
        IList<IPythonParameterSymbol> Parameters { get; set; }

        /// <summary>
        /// Gets a value indicating whether the method is constructor.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is constructor; otherwise, <c>false</c>.
        /// </value>
        bool IsConstructor { get; }

        /// <summary>
        /// Gets or sets the number of optional parameter.
        /// </summary>
        /// <value>The index of optional parameter.</value>
        int OptionalParameter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether unlimited arguments are accepted.
        /// </summary>
        /// <value><c>true</c> if open args; otherwise, <c>false</c>.</value>
        bool OpenArgs { get; set; }
    }
}
