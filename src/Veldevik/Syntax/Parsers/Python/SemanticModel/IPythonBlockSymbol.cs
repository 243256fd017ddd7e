using System.Collections.Generic;

using Veldevik.Syntax.Parsers.Python.SemanticModel;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents a block symbol.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The python block symbol defines an inner scope.
    /// </para>
    /// </remarks>
    public interface IPythonBlockSymbol : IPythonSymbol
    {
        /// <summary>
        /// Gets symbols in the specified block.
        /// </summary>
        /// <value>
        /// Local symbols.
        /// </value>
        IList<IPythonSymbol> BlockMembers { get; set; }
    }
}
