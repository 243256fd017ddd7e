/*
 * Builds the members of a class symbol from a class definition node and exposes them for name
 * lookup. LoadDeclarations scans the class body's direct children: nested classes, methods, fields
 * and assignment targets become symbols in the class's Members list. A staticmethod or classmethod
 * decorator marks the sibling that follows it, so the next method loaded is given a static scope.
 * AddDeclarations registers the members of the classes on the BaseType chain first and the class's
 * own members last, so for a repeated name the own symbol ends up latest in the lookup list. The
 * decorator mark is state shared by LoadDecorator and LoadMethodDeclaration, and it relies on
 * children being visited in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Veldevik.Syntax.Parsers.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonClassContext : PythonContext
    {
        /// <summary>
        /// The sibling node following a staticmethod or classmethod decorator. It is compared by
        /// reference and cleared after every method load.
        /// </summary>
        private ISyntaxNode staticMethod;

        /// <summary>
        /// When symbol is null, the base calls CreateSymbol with node.Name to build a class symbol.
        /// </summary>
        public PythonClassContext(
            IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol symbol, IPythonSymbol containingSymbol)
            : base(model, node, symbol, containingSymbol)
        {
        }

        /// <summary>
        /// Node stays null with this constructor, so LoadDeclarations and LoadDescription return
        /// early and only members already on the symbol and its bases are registered.
        /// </summary>
        public PythonClassContext(IPythonSemanticModel model, IPythonSymbol symbol)
            : base(model, symbol)
        {
        }

        protected override void AddDeclarations()
        {
            AddBaseMembers();
            AddMembers();
        }

        /// <summary>
        /// Returns the node's own description if it has one. Otherwise it walks up through
        /// AssignmentStatement and GlobalVariableList ancestors and returns the first non-empty
        /// description. At the first ancestor of any other type it stops with an empty string.
        /// Example: a variable with no description inside a GlobalVariableList inside a documented
        /// assignment gets the assignment's text.
        /// </summary>
        protected virtual string GetDescription(ISyntaxNode node)
        {
            string description = node.GetDescription();
            if (!string.IsNullOrEmpty(description))
                return description;
            ISyntaxNode parent = node.Parent;
            while (parent != null)
            {
                switch (parent.NodeType)
                {
                    case (int)PythonNodeType.AssignmentStatement:
                    case (int)PythonNodeType.GlobalVariableList:
                        description = parent.GetDescription();
                        if (!string.IsNullOrEmpty(description))
                            return description;
                        break;
                    default:
                        return string.Empty;
                }

                parent = parent.Parent;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the class node's own description is used here, with no ancestor walk.
        /// </summary>
        protected override void LoadDescription()
        {
            if (Node == null)
                return;

            var classSymbol = Symbol as IPythonClassSymbol;
            if (classSymbol == null)
                return;

            classSymbol.Description = Node.GetDescription();
        }

        /// <summary>
        /// Nothing is loaded without a node, a class symbol, or any children.
        /// </summary>
        protected override void LoadDeclarations()
        {
            if (Node == null)
                return;
            if (!(Symbol is IPythonClassSymbol))
                return;
            if (!Node.HasChildren)
                return;

            foreach (ISyntaxNode node in Node.ChildList)
            {
                switch (node.NodeType)
                {
                    case (int)PythonNodeType.ClassBases:
                        LoadTypeList(node);
                        break;
                    case (int)PythonNodeType.Field:
                        LoadFieldDeclaration(node);
                        break;
                    case (int)PythonNodeType.AssignmentStatement:
                        LoadAssignmentDeclarations(node);
                        break;
                    case (int)PythonNodeType.Decorator:
                        LoadDecorator(node);
                        break;                       
                    case (int)PythonNodeType.ClassStatement:
                        LoadClassDeclaration(node);
                        break;
                    case (int)PythonNodeType.FunctionStatement:
                        LoadMethodDeclaration(node);
                        break;
                    // Calls, attributes and plain names in the class body are matched but produce
                    // no symbols.
                    case (int)PythonNodeType.Call:
                        break;
                    case (int)PythonNodeType.Attribute:
                        break;
                    case (int)PythonNodeType.Name:
                        break;
                }
            }
        }

        /// <summary>
        /// The decorator's Index among its parent's children locates the next sibling. Example: a
        /// decorator at index 2 of 5 children marks child 3. A decorator that is the last child
        /// leaves the mark null.
        /// </summary>
        protected virtual void LoadDecorator(ISyntaxNode node)
        {
            if (node.Name == "staticmethod" ||
                node.Name == "classmethod")
            {
                var index = node.Index;
                var parent = node.Parent;
                staticMethod = parent != null && index < parent.ChildCount - 1 ?
                    parent.ChildList[index + 1] : null;
            }
        }

        /// <summary>
        /// A nested class gets both Instance and Static scope, so IsValidScope accepts it in static
        /// and instance contexts alike.
        /// </summary>
        protected virtual void LoadClassDeclaration(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
            if (blockSymbol == null)
                return;
            var methodSymbol = new PythonClassSymbol(node.Name, blockSymbol);
            methodSymbol.Scope = PythonScope.Instance | PythonScope.Static;
            methodSymbol.Location = node.GetNamePosition();
            blockSymbol.Members.Add(methodSymbol);
        }

        /// <summary>
        /// A method whose node is the one marked by the preceding decorator is given Instance and
        /// Static scope. Otherwise its scope stays as constructed.
        /// </summary>
        protected virtual void LoadMethodDeclaration(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
            if (blockSymbol == null)
                return;
            var methodSymbol = new PythonMethodSymbol(node.Name, blockSymbol);
            LoadParamtererList(node, methodSymbol);
            methodSymbol.Location = node.GetNamePosition();
            if (node == staticMethod)
                methodSymbol.Scope = PythonScope.Instance | PythonScope.Static;
            blockSymbol.Members.Add(methodSymbol);
            // Clearing after every method means a decorator mark applies to at most one method,
            // even if it does not match.
            staticMethod = null;
        }

        /// <summary>
        /// Only Parameter children of the Parameters node become parameter symbols, each at its own
        /// position, in source order.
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
        /// Recurses into nested VariableList children. Each LocalVariableExpression gets its
        /// description through the ancestor walk in GetDescription. The location is the name
        /// position of the list being scanned, so variables in a nested list take the nested list's
        /// position.
        /// </summary>
        protected virtual void LoadLocalVariables(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
            if (blockSymbol == null)
                return;
            if (!node.HasChildren)
                return;
            foreach (var variable in node.ChildList)
            {
                IPythonSymbol symbol = null;
                switch (variable.NodeType)
                {
                    case (int)PythonNodeType.LocalVariableExpression:
                        symbol = new PythonLocalVariableSymbol(variable.Name, blockSymbol);
                        symbol.Description = GetDescription(variable);
                        break;
                    case (int)PythonNodeType.VariableList:
                        LoadLocalVariables(variable);
                        break;
                }

                if (symbol != null)
                {
                    symbol.Location = node.GetNamePosition();
                    blockSymbol.Members.Add(symbol);
                }
            }
        }

        /// <summary>
        /// Handles a single assignment target. A VariableList is passed to LoadLocalVariables. A
        /// LocalVariableExpression is added at its own name position.
        /// </summary>
        protected virtual void LoadLocalVariable(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
            if (blockSymbol == null)
                return;
            IPythonSymbol symbol = null;
            switch (node.NodeType)
            {
                case (int)PythonNodeType.LocalVariableExpression:
                    symbol = new PythonLocalVariableSymbol(node.Name, blockSymbol);
                    symbol.Description = GetDescription(node);
                    break;
                case (int)PythonNodeType.VariableList:
                    LoadLocalVariables(node);
                    break;
            }

            if (symbol != null)
            {
                symbol.Location = node.GetNamePosition();
                blockSymbol.Members.Add(symbol);
            }
        }

        /// <summary>
        /// Same rule as the block version: only Assigned ValueName children whose first child is
        /// Declared become members, each at the name node's position.
        /// </summary>
        protected virtual void LoadTupleMembers(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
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
                            blockSymbol.Members.Add(symbol);
                        }
                    }
                }
            }
        }

        protected virtual void LoadTypeList(ISyntaxNode node)
        {
        }

        /// <summary>
        /// Unlike the block context, a LocalVariableExpression that is a direct child of the
        /// assignment also declares a class member here.
        /// </summary>
        protected virtual void LoadAssignmentDeclarations(ISyntaxNode node)
        {
            if (!node.HasChildren)
                return;

            foreach (var variable in node.ChildList)
            {
                switch (variable.NodeType)
                {
                    case (int)PythonNodeType.LocalVariableExpression:
                        LoadLocalVariable(variable);
                        break;
                    case (int)PythonNodeType.GlobalVariableList:
                        LoadLocalVariables(variable);
                        break;
                    case (int)PythonNodeType.TupleFreeVariables:
                        LoadTupleMembers(variable);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a field symbol at the field's name position.
        /// </summary>
        protected virtual void LoadFieldDeclaration(ISyntaxNode node)
        {
            var blockSymbol = Symbol as IPythonClassSymbol;
            if (blockSymbol == null)
                return;
            var fieldSymbol = new PythonFieldSymbol(node.Name, blockSymbol);
            fieldSymbol.Location = node.GetNamePosition();
            blockSymbol.Members.Add(fieldSymbol);
        }

        protected override IPythonSymbol CreateSymbol(string name, IPythonSymbol containingSymbol)
        {
            return new PythonClassSymbol(name, containingSymbol);
        }

        /// <summary>
        /// Registers the given class's members in list order. It is used both for the class itself
        /// and for each of its bases.
        /// </summary>
        protected virtual void AddMembers(IPythonClassSymbol classSymbol)
        {
            foreach (var member in classSymbol.Members)
            {
                AddDeclaration(member);
            }
        }

        protected virtual void AddMembers()
        {
            var classSymbol = Symbol as IPythonClassSymbol;
            if (classSymbol == null)
                return;

            AddMembers(classSymbol);
        }

        /// <summary>
        /// Collects the BaseType chain, nearest base first, and stops at the first class seen twice
        /// so that a cyclic chain cannot loop forever. Example: C with chain B, A, B collects [B,
        /// A], and B's members are registered before A's. AddMembers then adds the class's own
        /// members after all bases.
        /// </summary>
        protected virtual void AddBaseMembers()
        {
            var classSymbol = Symbol as IPythonClassSymbol;
            if (classSymbol == null)
                return;

            var bases = new List<IPythonClassSymbol>();
            var baseType = classSymbol.BaseType;
            while (baseType != null)
            {
                if (bases.Contains(baseType))
                    break;
                bases.Add(baseType);
                baseType = baseType.BaseType;
            }

            foreach (var baseType2 in bases)
            {
                AddMembers(baseType2);
            }
        }
    }
}
