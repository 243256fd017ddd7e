using System;
using System.Collections.Generic;
using System.Drawing;

using Veldevik.Syntax.CodeCompletion;
using Veldevik.Syntax.Parsers.Python.SemanticModel;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Represents a python code completion repository interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>IPythonRepository</b> interface is a <b>ICodeCompletionRepository</b> descendant. It
    /// provides a default declaration of code completion services. This interface is implemented
    /// by the <see cref="PythonRepository">.</see>
    /// </para>
    /// <para>
    /// This interface focused on getting syntax information based on a specific position in the source code.
    /// It provide list of completion items, such as keywords, local identifiers, local types and etc.
    /// It also provide parameters information and quick info for source code symbols.
    /// It uses a syntax tree object to obtain symbol information and semantic model to
    /// resolve symbol names.
    /// </para>
    /// </remarks>
    public interface IPythonRepository : ICodeCompletionRepository, IDisposable
    {
        /// <summary>
        /// Finds the declaration for the specified symbol.
        /// </summary>
        /// <param name="model">The current semantic model.</param>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IPythonSymbol? FindDeclaration(IPythonSemanticModel? model, ISyntaxNode node);

        /// <summary>
        /// Gets the references for the specified symbol.
        /// </summary>
        /// <param name="model">The current semantic model.</param>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        IList<SymbolReference>? GetReferences(IPythonSemanticModel? model, ISyntaxNode node);

        /// <summary>
        /// Gets the quick information for the specified symbol.
        /// </summary>
        /// <param name="symbol">The code completion symbol.</param>
        /// <returns></returns>
        IQuickInfo GetQuickInfo(IPythonSymbol? symbol);

        /// <summary>
        /// Gets the syntax node list members.
        /// </summary>
        /// <param name="model">The semantic model to use.</param>
        /// <param name="node">A node to scan symbols in.</param>
        /// <param name="position">The position for the list members.</param>
        /// <returns></returns>
        IListMembers? ListMembers(IPythonSemanticModel? model, ISyntaxNode node, Point position);

        /// <summary>
        /// Returns method parameter info for the specified node.
        /// </summary>
        /// <param name="model">The semantic the model.</param>
        /// <param name="node">The node to get parameter info for.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <returns></returns>
        IParameterInfo? ParameterInfo(IPythonSemanticModel? model, ISyntaxNode node, int argumentIndex);
    }
}
