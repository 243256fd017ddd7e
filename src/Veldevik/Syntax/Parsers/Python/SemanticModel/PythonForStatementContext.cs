/*
 * Declares the loop variables of a for statement. It replaces the block's loading so that only
 * ForTargetList direct children are read, each through LoadLocalVariables. The resulting block
 * members are then registered by the inherited AddDeclarations.
 */
using Veldevik.Syntax.Parsers.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonForStatementContext : PythonBlockContext
    {
        public PythonForStatementContext(IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol containingSymbol)
            : base(model, node, containingSymbol)
        {
        }

        /// <summary>
        /// Statements in the loop body are not scanned here, only the target list.
        /// </summary>
        protected override void LoadDeclarations()
        {
            if (Node == null)
                return;
            LoadForInitializer(Node);
        }

        protected virtual void LoadForInitializer(ISyntaxNode node)
        {
            if (!node.HasChildren)
                return;

            foreach (ISyntaxNode child in node.ChildList)
            {
                if (child.NodeType == (int)PythonNodeType.ForTargetList)
                    LoadLocalVariables(child);
            }
        }
    }
}
