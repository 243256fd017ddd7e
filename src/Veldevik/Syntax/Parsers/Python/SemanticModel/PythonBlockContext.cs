/*
 * Builds the name table for a block scope from its syntax node. LoadDeclarations walks the block's
 * direct children and turns function definitions, assignment targets and global statements into
 * symbols. Functions and locals go into the block symbol's BlockMembers, while names from a global
 * statement are stored on the containing module symbol instead. AddDeclarations then runs the base
 * step and registers every BlockMembers entry for lookup, so members are only found when the
 * inherited Load order (LoadDeclarations, then LoadDescription, then AddDeclarations) is kept. The
 * constructor passes a null symbol, so the base builds a block symbol named after the node through
 * CreateSymbol.
 */
using Veldevik.Syntax.Parsers.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonBlockContext : PythonContext
    {
        /// <summary>
        /// Passing null as the symbol makes the base constructor call the CreateSymbol override
        /// with node.Name, so node must not be null here.
        /// </summary>
        public PythonBlockContext(IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol containingSymbol)
            : base(model, node, null, containingSymbol)
        {
        }

        protected override IPythonSymbol CreateSymbol(string name, IPythonSymbol containingSymbol)
        {
            return new PythonBlockSymbol(name, containingSymbol);
        }

        protected override void LoadDeclarations()
        {
            // A missing node or one without children leaves the block with no declarations. Only
            // direct children are scanned, not deeper descendants.
            if (Node == null || !Node.HasChildren)
                return;

            foreach (ISyntaxNode node in Node.ChildList)
            {
                // Child node types with no case here produce no symbols.
                switch (node.NodeType)
                {
                    case (int)PythonNodeType.FunctionStatement:
                        LoadMethodDeclaration(node);
                        break;
                    case (int)PythonNodeType.AssignmentStatement:
                        LoadAssignmentDeclarations(node);
                        break;
                    case (int)PythonNodeType.GlobalStatement:
                        LoadGlobalStatement(node);
                        break;
                }
            }
        }

        /// <summary>
        /// Global names are recorded on the module rather than the block, so they belong to module
        /// scope. Each Declared entry of the GlobalVariableList becomes a local-variable symbol
        /// owned by the module and is added both through AddGlobalVariable and to Members. Its
        /// location is the global statement's name position, not the variable's own. Without a
        /// containing module nothing is recorded.
        /// </summary>
        protected virtual void LoadGlobalStatement(ISyntaxNode node)
        {
            var moduleSymbol = Symbol?.ContainingModule as IPythonModuleSymbol;
            if (moduleSymbol == null)
                return;

            var globalList = node.FindNode((int)PythonNodeType.GlobalVariableList);
            if (globalList != null && globalList.HasChildren)
            {
                foreach (var variable in globalList.ChildList)
                {
                    // Entries the parser did not flag as Declared are skipped.
                    if ((variable.Options & SyntaxNodeOptions.Declared) != 0)
                    {
                        var symbol = new PythonLocalVariableSymbol(variable.Name, moduleSymbol);
                        if (symbol != null)
                        {
                            symbol.Location = node.GetNamePosition();
                            moduleSymbol.AddGlobalVariable(symbol);
                            moduleSymbol.Members.Add(symbol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a nested class symbol, owned by the block, to BlockMembers at the class name's
        /// position.
        /// </summary>
        protected virtual void LoadClassDeclaration(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonBlockSymbol;
            if (blockSymbol == null)
                return;
            var methodSymbol = new PythonClassSymbol(node.Name, blockSymbol);
            methodSymbol.Location = node.GetNamePosition();
            blockSymbol.BlockMembers.Add(methodSymbol);
        }

        /// <summary>
        /// Parameters are filled in before the symbol is added, so by the time AddBlockMembers
        /// registers it, the symbol already has the parameter count that argument-count matching in
        /// FindBestCandidate compares against.
        /// </summary>
        protected virtual void LoadMethodDeclaration(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonBlockSymbol;
            if (blockSymbol == null)
                return;
            var methodSymbol = new PythonMethodSymbol(node.Name, blockSymbol);
            LoadParamtererList(node, methodSymbol);
            methodSymbol.Location = node.GetNamePosition();
            blockSymbol.BlockMembers.Add(methodSymbol);
        }

        /// <summary>
        /// Only children of type Parameter become parameter symbols. Other kinds of child in the
        /// Parameters list are skipped. Each parameter keeps its own position.
        /// </summary>
        protected virtual void LoadParamtererList(ISyntaxNode node, IPythonMethodSymbol methodSymbol)
        {
            if (node == null)
                return;
            if (methodSymbol == null)
                return;
            var parameterList = node.FindNode((int)PythonNodeType.Parameters);
            if (parameterList == null || !parameterList.HasChildren)
                return;
            foreach (var parameter in parameterList.ChildList)
            {
                IPythonParameterSymbol parameterSymbol = null;
                if (parameter.NodeType == (int)PythonNodeType.Parameter)
                    parameterSymbol = new PythonParameterSymbol(parameter.Name, methodSymbol);
                if (parameterSymbol != null)
                {
                    parameterSymbol.Location = parameter.Position;
                    methodSymbol.Parameters.Add(parameterSymbol);
                }
            }
        }

        /// <summary>
        /// Only tuple targets and GlobalVariableList children of the assignment declare names here.
        /// Other children are ignored.
        /// </summary>
        protected virtual void LoadAssignmentDeclarations(ISyntaxNode node)
        {
            if (!node.HasChildren)
                return;

            foreach (var variable in node.ChildList)
            {
                switch (variable.NodeType)
                {
                    case (int)PythonNodeType.TupleFreeVariables:
                        LoadTupleMembers(variable);
                        break;
                    case (int)PythonNodeType.GlobalVariableList:
                        LoadLocalVariables(variable);
                        break;
                }
            }
        }

        /// <summary>
        /// For each ValueName child that has children and is flagged Assigned, the first child
        /// holds the name. A local is created only if that name node is flagged Declared. It takes
        /// the name node's own position, which IsValidPosition later compares against the reference
        /// position.
        /// </summary>
        protected virtual void LoadTupleMembers(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonBlockSymbol;
            if (blockSymbol == null)
                return;
            if (!node.HasChildren)
                return;
            foreach (var member in node.ChildList)
            {
                IPythonSymbol symbol = null;
                if (member.NodeType == (int)PythonNodeType.ValueName)
                {
                    if (member.HasChildren && (member.Options & SyntaxNodeOptions.Assigned) != 0)
                    {
                        var nameNode = member.ChildList[0];
                        if ((nameNode.Options & SyntaxNodeOptions.Declared) != 0)
                        {
                            symbol = new PythonLocalVariableSymbol(nameNode.Name, blockSymbol);
                            symbol.Location = nameNode.Position;
                            blockSymbol.BlockMembers.Add(symbol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each LocalVariableExpression child becomes a local. The location is the list node's name
        /// position, so every variable in one list shares one location.
        /// </summary>
        protected virtual void LoadLocalVariables(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonBlockSymbol;
            if (blockSymbol == null)
                return;
            if (!node.HasChildren)
                return;
            foreach (var variable in node.ChildList)
            {
                IPythonSymbol symbol = null;
                if (variable.NodeType == (int)PythonNodeType.LocalVariableExpression)
                    symbol = new PythonLocalVariableSymbol(variable.Name, blockSymbol);
                if (symbol != null)
                {
                    symbol.Location = node.GetNamePosition();
                    blockSymbol.BlockMembers.Add(symbol);
                }
            }
        }

        /// <summary>
        /// The base step runs first, then the collected block members are registered.
        /// </summary>
        protected override void AddDeclarations()
        {
            base.AddDeclarations();
            AddBlockMembers();
        }

        /// <summary>
        /// Members are registered in list order. A repeated name appends to the same entry, and
        /// FindBestCandidate favours the later symbol.
        /// </summary>
        protected virtual void AddBlockMembers()
        {
            var blockSymbol = Symbol as IPythonBlockSymbol;
            if (blockSymbol == null)
                return;

            foreach (var member in blockSymbol.BlockMembers)
            {
                AddDeclaration(member);
            }
        }
    }
}
