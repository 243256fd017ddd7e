/*
 * Treats a lambda as a method scope whose parameters come from its LambdaParameters node.
 * LoadDeclarations adds a parameter symbol for each TypedParameter child, and the inherited
 * AddDeclarations registers those parameters by name. Because the constructor passes a null
 * symbol, the method context's CreateSymbol builds a method symbol from the node's name.
 */
using Veldevik.Syntax.Parsers.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonLambdaContext : PythonMethodContext
    {
        public PythonLambdaContext(IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol containingSymbol)
            : base(model, node, null, containingSymbol)
        {
        }

        protected override void LoadDeclarations()
        {
            if (Node == null)
                return;
            var methodSymbol = Symbol as IPythonMethodSymbol;
            if (methodSymbol == null)
                return;
            var parameterList = Node.FindNode((int)PythonNodeType.LambdaParameters);
            if (parameterList == null || !parameterList.HasChildren)
                return;
            foreach (var parameter in parameterList.ChildList)
            {
                IPythonParameterSymbol parameterSymbol = null;
                // Children that are not TypedParameter nodes are skipped. Each added parameter
                // keeps its own position.
                if (parameter.NodeType == (int)PythonNodeType.TypedParameter)
                    parameterSymbol = new PythonParameterSymbol(parameter.Name, methodSymbol);
                if (parameterSymbol != null)
                {
                    parameterSymbol.Location = parameter.Position;
                    methodSymbol.Parameters.Add(parameterSymbol);
                }
            }
        }
    }
}
