/*
 * Scope for a function. Its symbol is a method symbol, created by CreateSymbol when none is
 * supplied. Its description is taken from the body Suite node, and only its parameters are
 * registered for name lookup. LoadDeclarations stays the base no-op, so the symbol must already
 * hold its parameters unless a subclass adds them, as the lambda context does.
 */
using Veldevik.Syntax.Parsers.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonMethodContext : PythonContext
    {
        public PythonMethodContext(
            IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol symbol, IPythonSymbol containingSymbol)
            : base(model, node, symbol, containingSymbol)
        {
        }

        protected override IPythonSymbol CreateSymbol(string name, IPythonSymbol containingSymbol)
        {
            return new PythonMethodSymbol(name, containingSymbol);
        }

        protected override void LoadDescription()
        {
            if (Node == null)
                return;
            var methodSymbol = Symbol as IPythonMethodSymbol;
            if (methodSymbol == null)
                return;

            // The description comes from the Suite child, not from the definition node itself.
            // Without a Suite the existing description is left unchanged.
            var bodyNode = Node.FindNode((int)PythonNodeType.Suite);
            if (bodyNode != null)
                methodSymbol.Description = bodyNode.GetDescription();
        }

        /// <summary>
        /// Only parameters are registered, in the order they appear in the Parameters list.
        /// </summary>
        protected override void AddDeclarations()
        {
            AddParameters();
        }

        protected virtual void AddParameters()
        {
            var methodSymbol = Symbol as IPythonMethodSymbol;
            if (methodSymbol == null)
                return;

            foreach (var parameter in methodSymbol.Parameters)
            {
                AddDeclaration(parameter);
            }
        }
    }
}
