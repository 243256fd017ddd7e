using System.Collections.Generic;

using Veldevik.Syntax.CodeCompletion;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a python class symbol.
    /// </summary>
    public interface IPythonClassSymbol : IPythonTypeSymbol, IPythonSymbol
    {
        /// <summary>
        /// Gets base python class.
        /// </summary>
        /// <value>
        /// Base type.
        /// </value>
        IPythonClassSymbol? BaseType { get; set; }

        /// <summary>
        /// Gets symbols in the current class.
        /// </summary>
        IList<IPythonSymbol> Members { get; }

        /// <summary>
        /// Gets class constructor.
        /// </summary>
        /// <value>
        /// The constructor.
        /// </value>
        IPythonSymbol? Constructor { get; }

        /// <summary>
        /// Adds the field symbol.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        void AddField(string fieldName);

        /// <summary>
        /// Finds class member.
        /// </summary>
        /// <param name="name">The name of symbol.</param>
        /// <returns></returns>
        IPythonSymbol? FindMember(string name);
    }
}
