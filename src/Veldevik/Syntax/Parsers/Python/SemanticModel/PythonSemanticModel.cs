using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Veldevik.Common;
using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// The Python language semantic model that provides semantic information about
    /// a portion of Python source.
    /// Note: in a document is created one python semantic model for whole document, but for each module imported by document python semantic model is created separately.
    /// Also ModuleSymbol property contains info about current module defined by the document.
    /// </summary>
    public class PythonSemanticModel : IPythonSemanticModel
    {
        /// <summary>
        /// That dictionary links nodes from syntax tree of ISyntaxTree to Python symbols that that nodes declare.
        /// </summary>
        private IDictionary<ISyntaxNode, IPythonSymbol> symbols = new Dictionary<ISyntaxNode, IPythonSymbol>();

        /// <summary>
        /// That dictionary links Python symbols to node that users that symbol.
        /// </summary>
        private IDictionary<IPythonSymbol, IList<SymbolReference>> symbolReferences = new Dictionary<IPythonSymbol, IList<SymbolReference>>();

        /// <summary>
        /// Indicates whether the module symbol is marked as global.
        /// </summary>
        private bool isGlobal = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonSemanticModel"/> class.
        /// </summary>
        public PythonSemanticModel()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to suppress the error catching.
        /// When errors are not suppressed, unresolved names are reported as semantic errors.
        /// </summary>
        public static bool SuppressErrors { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the module symbol is marked as global.
        /// </summary>
        public bool IsGlobal
        {
            get => isGlobal;
            set => isGlobal = value;
        }

        /// <summary>
        /// Gets or sets a code's environment.
        /// See <see cref="ICodeEnvironment"/>.
        /// </summary>
        public ICodeEnvironment? CodeEnvironment { get; set; }

        /// <summary>
        /// Gets the module's symbol corresponding to imported module.
        /// </summary>
        public IPythonModuleSymbol ModuleSymbol { get; private set; }

        /// <summary>
        /// Gets a symbol associated with a node.
        /// </summary>
        /// <param name="node">A node.</param>
        /// <returns>A symbol associated with the node.</returns>
        public virtual IPythonSymbol GetSymbol(ISyntaxNode node)
        {
            // The result is null when the node was never bound, e.g. after a failed lookup.
            if (symbols.TryGetValue(node, out IPythonSymbol symbol))
            {
                return symbol;
            }

            return null;
        }

        /// <summary>
        /// Gets the references for a specified symbol.
        /// To get the references the method must be associated with a syntax tree before.
        /// </summary>
        /// <param name="symbol">The symbol for which references are obtained.</param>
        /// <returns>An object containing line, position, node and other information.</returns>
        public virtual IList<SymbolReference> GetReferences(IPythonSymbol symbol)
        {
            // The result is null, not an empty list, when the symbol has no references, including
            // every built-in type symbol.
            if (symbolReferences.TryGetValue(symbol, out IList<SymbolReference> references))
            {
                return references;
            }

            return null;
        }

        /// <summary>
        /// Gets the type of the specified node declared by this semantic model's SyntaxTree. If the specified
        /// node does not represent a type then <see langword="null"/> is returned.
        /// </summary>
        /// <param name="node">The node that declares a type.</param>
        /// <returns>The type that is declared by the node.</returns>
        public virtual IPythonTypeSymbol? GetSymbolType(ISyntaxNode node)
        {
            bool isStatic;
            return GetSymbolType(node, out isStatic);
        }

        /// <summary>
        /// Gets the type of the specified symbol declared by this semantic model's SyntaxTree. If the specified
        /// symbol does not represent a type then <see langword="null"/> is returned.
        /// </summary>
        /// <param name="symbol">The symbol that declares a type.</param>
        /// <param name="isStatic">A value indicating whether <paramref name="symbol"/> is static.</param>
        /// <returns>The type that is declared by the symbol.</returns>
        public virtual IPythonTypeSymbol? GetSymbolType(IPythonSymbol symbol, out bool isStatic)
        {
            isStatic = false;
            // A symbol that is itself a type means the expression names the class, not an
            // instance, so it is static. Only imports and aliases can report static otherwise.
            if (symbol is IPythonTypeSymbol typeSymbol)
            {
                // ClassA.BaseClassB.
                isStatic = true;
                return typeSymbol;
            }

            if (symbol is IPythonLocalVariableSymbol variableSymbol)
            {
                return variableSymbol.VariableType;
            }

            if (symbol is IPythonFieldSymbol fieldSymbol)
            {
                return fieldSymbol.FieldType;
            }

            if (symbol is IPythonPropertySymbol propertySymbol)
            {
                return propertySymbol.PropertyType;
            }

            if (symbol is IPythonEventSymbol eventSymbol)
            {
                return eventSymbol.EventType;
            }

            if (symbol is IPythonParameterSymbol parameterSymbol)
            {
                return parameterSymbol.ParameterType;
            }

            if (symbol is IPythonMethodSymbol methodSymbol)
            {
                // A method's type is its return type, which is what an invocation node bound to
                // the callee reports.
                return methodSymbol.ReturnType;
            }

            if (symbol is IPythonImportSymbol importSymbol)
            {
                // isStatic follows the imported module; an import whose module did not load yields
                // null and false.
                isStatic = importSymbol.Module != null && importSymbol.Module.IsStatic;
                return importSymbol.Module;
            }

            if (symbol is IPythonAliasSymbol alias)
            {
                // An alias reports the type and static flag of the symbol it refers to.
                return GetSymbolType(alias.ReferenceSymbol, out isStatic);
            }

            return null;
        }

        /// <summary>
        /// Gets the type of the specified node declared by this semantic model's SyntaxTree. If the specified
        /// node does not represent a type then <see langword="null"/> is returned.
        /// </summary>
        /// <param name="node">The node that declares a type.</param>
        /// <param name="isStatic">A value indicating whether <paramref name="node"/> is static.</param>
        /// <returns>The type that is declared by the node.</returns>
        public virtual IPythonTypeSymbol? GetSymbolType(ISyntaxNode node, out bool isStatic)
        {
            isStatic = false;

            // Special node types.
            ISyntaxAttribute? attr;
            switch (node.NodeType)
            {
                // The literal's kind is read from an int "Type Specifier" attribute holding a
                // PythonNodeType. Any other kind, or a missing attribute, falls through to the
                // symbol lookup at the end.
                case (int)PythonNodeType.Literal:
                    attr = node.FindAttribute("Type Specifier");
                    if (attr != null)
                    {
                        var value = attr.Value;
                        if (value is int)
                        {
                            var type = (PythonNodeType)(int)value;
                            if (type == PythonNodeType.Int)
                            {
                                return PythonPrimitiveTypeSymbol.IntType;
                            }

                            if (type == PythonNodeType.Float || type == PythonNodeType.Double)
                            {
                                return PythonPrimitiveTypeSymbol.FloatType;
                            }

                            if (type == PythonNodeType.Boolean)
                            {
                                return PythonPrimitiveTypeSymbol.BoolType;
                            }

                            if (type == PythonNodeType.Char || type == PythonNodeType.String)
                            {
                                return PythonPrimitiveTypeSymbol.StringType;
                            }
                        }
                    }

                    break;
                // A binary arithmetic or bitwise expression takes the type of its first operand
                // only, so `1 + 2.0` types as int.
                case (int)PythonNodeType.BitwiseOrExpression:
                case (int)PythonNodeType.BitwiseAndExpression:
                case (int)PythonNodeType.AdditiveExpression:
                case (int)PythonNodeType.MultiplicativeExpression:
                case (int)PythonNodeType.PowerExpression:
                    if (node.HasChildren)
                    {
                        var type = GetSymbolType(node.ChildList[0]);
                        if (type != null)
                        {
                            return type;
                        }
                    }

                    break;
                // One level of ExpressionList is unwrapped and only its first element is typed:
                // `(x)` gives x's type.
                case (int)PythonNodeType.ParenthesizedExpression:
                    if (node.HasChildren)
                    {
                        var invocationNode = node.ChildList[0];
                        if (invocationNode.NodeType == (int)PythonNodeType.ExpressionList)
                        {
                            if (invocationNode.HasChildren)
                            {
                                invocationNode = invocationNode.ChildList[0];
                            }
                        }

                        var type = GetSymbolType(invocationNode);
                        if (type != null)
                        {
                            return type;
                        }
                    }
                    break;
                case (int)PythonNodeType.TupleExpression:
                    return PythonObjectTypeSymbol.TupleType;
                case (int)PythonNodeType.Expression:
                    if (node.HasChildren)
                    {
                        var type = GetSymbolType(node.ChildList[0]);
                        if (type != null)
                        {
                            return type;
                        }
                    }

                    break;
                // Logical expressions are always bool, without looking at the operands.
                case (int)PythonNodeType.LogicalOrExpression:
                case (int)PythonNodeType.LogicalAndExpression:
                case (int)PythonNodeType.LogicalNotExpression:
                case (int)PythonNodeType.NotEquivalentExpression:
                    return PythonPrimitiveTypeSymbol.BoolType;
                case (int)PythonNodeType.LambdaFunction:
                    return PythonObjectTypeSymbol.FunctionType;
                case (int)PythonNodeType.ListExpression:
                    return PythonObjectTypeSymbol.ListType;
                case (int)PythonNodeType.SetExpression:
                    return PythonObjectTypeSymbol.SetType;
                case (int)PythonNodeType.DictGeneratorExpression:
                    return PythonObjectTypeSymbol.DictType;
            }

            // Only nodes flagged as symbols fall back to their bound symbol; an unbound node
            // yields null.
            if ((node.Options & SyntaxNodeOptions.Symbol) != 0)
            {
                var symbol = GetSymbol(node);
                if (symbol != null)
                {
                    return GetSymbolType(symbol, out isStatic);
                }
            }

            return null;
        }

        /// <summary>
        /// Binds a semantic model to the specified python syntax tree.
        /// </summary>
        /// <param name="parser">Stores all information after parsing a code in specified language.</param>
        public virtual void Build(PythonParser parser)
        {
            // Build can be called repeatedly; both maps are emptied, so nothing from a previous
            // tree survives.
            symbols.Clear();
            symbolReferences.Clear();
            // CodeEnvironment must be set before binding, because LoadModule uses it for imports.
            // With a null parser, ModuleSymbol is still created, so the property is set after
            // every Build.
            CodeEnvironment = parser != null ? GetCodeEnvironment(parser) : null;
            ModuleSymbol = CreateModuleSymbol(parser);
            // IsGlobal is copied only here; changing it later affects the module symbol only after
            // the next Build.
            ModuleSymbol.IsGlobal = IsGlobal;
            if (parser == null)
            {
                return;
            }

            IList<PythonContext> contexts = new List<PythonContext>();
            BindUnit(parser.SyntaxTree, contexts);
        }

        /// <summary>
        /// Creates current module symbol.
        /// </summary>
        /// <param name="parser">Stores all information after parsing a code in specified language.</param>
        /// <returns>A new python module symbol.</returns>
        protected virtual IPythonModuleSymbol CreateModuleSymbol(PythonParser parser)
        {
            return new PythonModuleSymbol(parser?.FileName, string.Empty, null, parser?.Classifier);
        }

        /// <summary>
        /// Gets the code environment for the specified parser.
        /// </summary>
        /// <param name="parser">The parser.</param>
        /// <returns>The code environment for the parser.</returns>
        protected ICodeEnvironment? GetCodeEnvironment(PythonParser parser)
        {
            if (parser.CodeEnvironment != null)
            {
                return parser.CodeEnvironment;
            }

            // Make a stub code environment that only searches the file's current
            // directory.
            var fileName = parser.FileName;
            // A fully qualified file name gives its directory as the only search path, e.g.
            // "/src/app/main.py" searches "/src/app". A missing or relative name gives an empty
            // search directory. GetDirectoryName returns null for a root path, and then no
            // environment is returned.
            var dir = !string.IsNullOrEmpty(fileName) && PathUtilities.IsPathFullyQualified(fileName) ? System.IO.Path.GetDirectoryName(fileName) : string.Empty;
            return dir != null ? new CodeEnvironment(null, new[] { dir }) : null;
        }

        /// <summary>
        /// Creates and sets the syntax error.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="pos">The position.</param>
        /// <param name="endPos">The end position.</param>
        protected virtual void BindError(ISyntaxNode node, Point pos, Point endPos)
        {
            // SuppressErrors is static, so it applies to every semantic model at once. It is true
            // by default, and then nothing is reported.
            if (SuppressErrors)
            {
                return;
            }

            var error = new SyntaxError(pos, node.Name, "Can't find declaration");
            // A negative end line means there is no end point; the error then keeps the range it
            // was created with.
            if (endPos.Y >= 0)
            {
                error.Range.EndPoint = endPos;
            }

            error.ErrorType = SyntaxErrorType.Semantic;

            node.AddError(error);
        }

        /// <summary>
        /// Creates and sets the syntax error ("can't find a declaration").
        /// </summary>
        /// <param name="node">The node.</param>
        protected virtual void BindError(ISyntaxNode node)
        {
            // Without a Name attribute, the error spans from the name position to the end of the
            // node.
            Point pos = node.GetNamePosition();
            Point endPos = node.Range.EndPoint;
            var attr = node.FindAttribute(PythonNodeType.Name.ToString());
            if (attr != null)
            {
                pos = attr.Position;
                // The end is the start plus the name's length on the same line: a name "foo" at
                // (4, 2) ends at (7, 2).
                endPos = new Point(attr.Position.X + (attr.Value.ToString() ?? string.Empty).Length, attr.Position.Y);
            }

            BindError(node, pos, endPos);
        }

        /// <summary>
        /// Handle unit.
        /// </summary>
        /// <param name="tree"><see cref="ISyntaxTree"/> containing syntax information about whole program.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindUnit(ISyntaxTree? tree, IList<PythonContext> contexts)
        {
            if (tree == null)
            {
                return;
            }

            BindNode(tree.Root, contexts);
        }

        /// <summary>
        /// Handles class declaration and definition.
        /// </summary>
        /// <param name="node">Class node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindClass(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Binds the name and parameters.
            DoBindNode(node, contexts);

            if (!node.HasChildren)
            {
                return;
            }

            // Binds the inheritance, if any.
            var classSymbol = GetSymbol(node) as IPythonClassSymbol;
            // The base class list is bound before the class context is pushed, so base names
            // resolve in the enclosing scope rather than inside the class. It is then skipped when
            // the class body is bound.
            var inheritanceNode = node.FindNode((int)PythonNodeType.BaseClassList);
            if (classSymbol != null && inheritanceNode != null)
            {
                BindNode(inheritanceNode, contexts);

                // Handle the inheritance between classes. For the moment we only set the base class.
                if (inheritanceNode.HasChildren)
                {
                    // Only the first base is recorded. If it is not bound to a class symbol,
                    // BaseType becomes null, and `super` calls in this class are then bound by
                    // name.
                    classSymbol.BaseType = GetSymbol(inheritanceNode.ChildList[0]) as IPythonClassSymbol;
                }

                DoBindChildNodes(node, contexts, inheritanceNode);
            }
            else
            {
                DoBindChildNodes(node, contexts, null);
            }
        }

        /// <summary>
        /// Binds the specified node.
        /// </summary>
        /// <param name="node">A node.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void DoBindNode(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Match the name with the context; generate an error if none is found.  Since the visit
            // has already placed nodes inside the appropriate contexts, this often just involves
            // looking for matching names within the current context.
            if ((node.Options & SyntaxNodeOptions.Symbol) != 0)
            {
                Point pos = node.Position;
                Point endPos = node.Range.EndPoint;
                var decl = FindDeclaration(node, contexts, ref pos, ref endPos);
                if (decl != null)
                {
                    AddSymbol(node, decl);
                }
                else
                {
                    BindError(node, pos, endPos);
                }
            }
        }

        /// <summary>
        /// Gets an initializer for the node. Initializer is a expression to the right of an assignment operator e.g. a = expression.
        /// </summary>
        /// <param name="node">Syntax node.</param>
        /// <param name="index">Index in initializer list.</param>
        /// <returns>An initializer node.</returns>
        protected virtual ISyntaxNode? GetInitializer(ISyntaxNode node, int index)
        {
            // An index past the initializer's children gives null, so extra targets stay untyped.
            if (index >= node.ChildCount)
            {
                return null;
            }

            return node.ChildList[index];
        }

        /// <summary>
        /// Handles Python assignment statements: simple, augmented and multiple.
        /// </summary>
        /// <param name="node">Method node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindAssigmentStatement(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Binds all node children.
            BindChildNodes(node, contexts);

            // GetSymbolType below reads the symbols map, so the children must be bound first. At
            // least one target list and the initializer, which is always the last child, are
            // needed.
            if (node.ChildCount < 2)
            {
                return;
            }

            // Get initializer.
            var initializerNode = node.ChildList[node.ChildCount - 1];
            if (!initializerNode.HasChildren)
            {
                return;
            }

            // Each target list is matched against the initializer by position: in `a, b = 1, "x"`,
            // a gets int and b gets str. A target without a matching initializer element is left
            // untyped.
            for (var i = 0; i < node.ChildCount - 1; i++)
            {
                var nameNode = node.ChildList[i];
                // Tuple-expression targets are not typed here.
                if (nameNode.HasChildren && nameNode.NodeType != (int)PythonNodeType.TupleExpression)
                {
                    foreach (var node1 in nameNode.ChildList)
                    {
                        if (IsDeclarationNode(node1) || IsMemberAccessExpression(node1))
                        {
                            var expressionNode = GetInitializer(initializerNode, node1.Index);
                            if (expressionNode == null)
                            {
                                continue;
                            }

                            // Find a symbol of the node.
                            var symbol = GetSymbol(node1);
                            if (symbol != null)
                            {
                                var exprType = GetSymbolType(expressionNode);
                                if (exprType != null)
                                {
                                    // If exprType - list type, correction of type is used, to escape declaration of list item.
                                    // Incorrect type define can be in case of multiple assignments.
                                    if (exprType == PythonObjectTypeSymbol.ListType && nameNode.ChildList.Count > 1)
                                    {
                                        // This applies whenever the target list has two or more
                                        // entries, even if the list lines up with a single target:
                                        // in `a, b = [1], 2`, a gets object, not list.
                                        exprType = PythonObjectTypeSymbol.ObjectType;
                                    }

                                    // Sets the variable or field type.
                                    if (symbol is IPythonLocalVariableSymbol localVariableSymbol)
                                    {
                                        localVariableSymbol.VariableType = exprType;
                                    }

                                    // These checks are not exclusive: a symbol implementing
                                    // several of the interfaces gets each matching type set.
                                    if (symbol is IPythonFieldSymbol fieldSymbol)
                                    {
                                        fieldSymbol.FieldType = exprType;
                                    }

                                    if (symbol is IPythonPropertySymbol propertySymbol)
                                    {
                                        propertySymbol.PropertyType = exprType;
                                    }

                                    if (symbol is IPythonEventSymbol eventSymbol)
                                    {
                                        eventSymbol.EventType = exprType;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles parenthesized expressions.
        /// </summary>
        /// <param name="node">Expression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindParenthesizedExpression(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Parentheses without content are bound as a plain node.
            if (!node.HasChildren)
            {
                DoBindNode(node, contexts);
                return;
            }

            var expressionNode = node.ChildList[0];
            BindNode(expressionNode, contexts);
            if (expressionNode != null && expressionNode.HasChildren)
            {
                // The parenthesized node shares the symbol of the first element of its inner
                // expression without adding a reference, so `(f)` resolves like `f`.
                var symbol = GetSymbol(expressionNode.ChildList[0]);
                if (symbol != null)
                {
                    AddSymbol(node, symbol, addReference: false);
                }
            }
        }

        /// <summary>
        /// Handles tuple expressions.
        /// Tuple expression is translated into python tuple object.
        /// </summary>
        /// <param name="node">TupleExpression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindTupleExpression(ISyntaxNode node, IList<PythonContext> contexts)
        {
            if (!node.HasChildren)
            {
                DoBindNode(node, contexts);
                return;
            }

            DoBindChildNodes(node, contexts, null);
            // The tuple node is always typed as tuple, and built-in types get no reference entry.
            AddSymbol(node, PythonObjectTypeSymbol.TupleType);
        }

        /// <summary>
        /// Handles element access.
        /// </summary>
        /// <param name="node">ElementAccess node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindElementAccess(ISyntaxNode node, IList<PythonContext> contexts)
        {
            DoBindChildNodes(node, contexts, null);

            // Sets the property or method type.
            if (node.HasChildren)
            {
                // Indexing uses the type of the indexed expression: `s[0]` with s a str is str,
                // `xs[0]` with xs a list is object. An unknown type reports an error and leaves
                // the node unbound.
                var type = GetSymbolType(node.ChildList[0]);
                var elementType = GetElementSymbolType(type);
                if (elementType != null)
                {
                    AddSymbol(node, elementType, addReference: false);
                }
                else
                {
                    BindError(node);
                }
            }
        }

        /// <summary>
        /// Handles method parameter.
        /// </summary>
        /// <param name="node">Method parameter node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindMethodParameter(ISyntaxNode node, IList<PythonContext> contexts)
        {
            BindChildNodes(node, contexts);
            var symbol = GetSymbol(node) as IPythonParameterSymbol;
            if (symbol != null)
            {
                // Precedence is annotation first, then the class for the first parameter of an
                // instance method, then object, so ParameterType is never left null.
                var attr = node.FindAttribute("Type Declaration");
                if (attr != null && attr.Value is ISyntaxNode)
                {
                    var typeNode = (ISyntaxNode)attr.Value;
                    var type = FindTypeDeclaration(typeNode, contexts);
                    if (type != null)
                    {
                        symbol.ParameterType = type;
                    }
                }
                else if (node.Index == 0)
                {
                    // For python 3 first parameter of instance method is "self" - an instance of class.
                    var method = GetContainingSymbol(contexts) as IPythonMethodSymbol;
                    // Static methods are skipped, as are parameters at other positions.
                    if (method != null && !method.IsStatic)
                    {
                        var type = method?.ContainingSymbol as IPythonClassSymbol;
                        if (type != null)
                        {
                            symbol.ParameterType = type;
                        }
                    }
                }

                // If type can't be located assign object type by default.
                if (symbol.ParameterType == null)
                {
                    symbol.ParameterType = PythonObjectTypeSymbol.ObjectType;
                }
            }
        }

        /// <summary>
        /// Handles lambda expression parameter.
        /// </summary>
        /// <param name="node">Method parameter node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindLambdaParameter(ISyntaxNode node, IList<PythonContext> contexts)
        {
            BindChildNodes(node, contexts);

            var symbol = GetSymbol(node) as IPythonParameterSymbol;
            if (symbol != null)
            {
                // Lambda parameters are always typed object, overwriting any type set while
                // binding children.
                symbol.ParameterType = PythonObjectTypeSymbol.ObjectType;
            }
        }

        /// <summary>
        /// Handles a for statement header.
        /// </summary>
        /// <param name="node">Expression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindForStatement(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Children are bound first, inside the ForStatement context, so the targets already
            // have symbols when they are typed below.
            BindChildNodes(node, contexts);
            var exprListNode = node.FindNode((int)PythonNodeType.ForTargetList);
            var inListExprListNode = node.FindNode((int)PythonNodeType.ExpressionList);
            if (exprListNode != null && inListExprListNode != null)
            {
                for (var i = 0; i < exprListNode.ChildCount; i++)
                {
                    var node1 = exprListNode.ChildList[i];
                    if (node1.NodeType == (int)PythonNodeType.LocalVariableExpression)
                    {
                        var symbol = GetSymbol(node1) as IPythonLocalVariableSymbol;
                        if (symbol != null)
                        {
                            // Only the first expression after `in` is used, and every
                            // local-variable target gets the same element type. `for i in r` with
                            // r of RangeType types i as int, while `for a, b in items` with a list
                            // types both as object.
                            var inListExprType = inListExprListNode.ChildCount > 0 ? GetSymbolType(inListExprListNode.ChildList[0]) : null;
                            var elementType = GetElementSymbolType(inListExprType);

                            if (elementType != null)
                            {
                                symbol.VariableType = elementType;
                            }
                            else
                            {
                                BindError(node1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a sequence of symbols separating with dot.
        /// </summary>
        /// <param name="node">Expression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindMemberAccess(ISyntaxNode node, IList<PythonContext> contexts)
        {
            if (!node.HasChildren)
            {
                DoBindNode(node, contexts);
                return;
            }

            var objectNode = node.ChildList[0];
            BindNode(objectNode, contexts);
            bool isStatic;
            var type = GetSymbolType(objectNode, out isStatic);
            if (type is IPythonModuleSymbol moduleSymbol)
            {
                // Build context for the module type.
                var context = new PythonModuleContext(this, moduleSymbol);
                contexts.Add(context);
                try
                {
                    // IsLocal stops the lookup at this context, so the name after the dot is
                    // resolved only among the module's members. isStatic is passed on as
                    // GetSymbolType computed it for the object part.
                    context.IsLocal = true;
                    context.IsStatic = isStatic;
                    context.Load();
                    DoBindNode(node, contexts);
                }
                finally
                {
                    // The finally removes the context pushed above even when binding throws, which
                    // keeps the stack balanced for callers. It relies on nested binding having
                    // popped everything it pushed.
                    contexts.RemoveAt(contexts.Count - 1);
                }

                return;
            }

            if (type is IPythonClassSymbol classType)
            {
                // Assigning to a member of the class's own instance inside its constructor, e.g.
                // `self.x = 1` in `__init__`, declares a field. It is added before the class
                // context below is built and loaded for the lookup of the member name.
                if (IsAssignmentStatement(node.Parent) && InClassConstructor(classType, contexts))
                {
                    classType.AddField(node.Name);
                }

                // Build context for the type.
                var context = new PythonClassContext(this, classType);
                contexts.Add(context);
                try
                {
                    // As for modules, IsLocal limits the lookup to the class's members. isStatic
                    // is true when the object part names the class itself rather than an instance,
                    // e.g. `ClassA.attr`.
                    context.IsLocal = true;
                    context.IsStatic = isStatic;
                    context.Load();
                    DoBindNode(node, contexts);
                }
                finally
                {
                    contexts.RemoveAt(contexts.Count - 1);
                }

                return;
            }

            // The object part is neither a module nor a class type, so the member cannot be
            // resolved. It is reported (only when SuppressErrors is false) and the member name
            // stays unbound.
            BindError(node);
        }

        /// <summary>
        /// Handles invocation express.
        /// </summary>
        /// <param name="node">Expression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindInvocationExpression(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Binds a "super" call to the base class of the containing class.
            ISyntaxNode? skipNode = null;
            if (node.HasChildren)
            {
                var parameterNameNode = node.ChildList[0];
                if (parameterNameNode.Name == "super")
                {
                    // `super` resolves to the base type of the nearest enclosing class, found by
                    // walking containing symbols outward. If that class has no base type, the loop
                    // stops and `super` is bound like any other name.
                    for (var parent = GetContainingSymbol(contexts); parent != null; parent = parent.ContainingSymbol)
                    {
                        if (parent is IPythonClassSymbol containngClassSymbol)
                        {
                            if (containngClassSymbol.BaseType == null)
                            {
                                break;
                            }

                            AddSymbol(parameterNameNode, containngClassSymbol.BaseType);
                            // Skipping the node keeps DoBindChildNodes from binding `super` again
                            // by name, which would replace the base type just stored or report it
                            // as unresolved. In this case the argument list is not pre-bound; it
                            // is bound together with the other children.
                            skipNode = parameterNameNode;
                            break;
                        }
                    }
                }
            }

            if (skipNode == null)
            {
                var exprNode = node.FindNode((int)PythonNodeType.ArgumentList);
                if (exprNode != null)
                {
                    BindNode(exprNode, contexts);
                }

                // The argument list is bound first and then excluded, so it is not bound twice.
                skipNode = exprNode;
            }

            DoBindChildNodes(node, contexts, skipNode);

            // Sets the method call type.
            if (node.HasChildren)
            {
                // The invocation node shares the callee's symbol without a new reference, so
                // GetSymbolType yields the method's ReturnType for a call such as `f()`. The
                // callee node already holds the reference.
                var symbol = GetSymbol(node.ChildList[0]);
                if (symbol != null)
                {
                    AddSymbol(node, symbol, addReference: false);
                }
            }
        }

        /// <summary>
        /// Gets an element type.
        /// E.g. for python tuple returns python object type.
        /// </summary>
        /// <param name="typeSymbol">Python type symbol for which element type is got.</param>
        /// <returns>A python type element or null if element type cannot be defined.</returns>
        protected virtual IPythonTypeSymbol? GetElementSymbolType(IPythonTypeSymbol typeSymbol)
        {
            if (typeSymbol != null)
            {
                // Element types of containers are not tracked, so indexing or iterating any of
                // these yields object.
                if (typeSymbol == PythonObjectTypeSymbol.DictType || typeSymbol == PythonObjectTypeSymbol.ListType || typeSymbol == PythonObjectTypeSymbol.TupleType || typeSymbol == PythonObjectTypeSymbol.SetType)
                {
                    return PythonObjectTypeSymbol.ObjectType;
                }

                // Note: range element type is int.
                if (typeSymbol == PythonObjectTypeSymbol.RangeType)
                {
                    return PythonPrimitiveTypeSymbol.IntType;
                }

                // Note: string element type is string.
                if (typeSymbol == PythonPrimitiveTypeSymbol.StringType)
                {
                    return PythonPrimitiveTypeSymbol.StringType;
                }
            }

            return null;
        }

        /// <summary>
        /// Handles child nodes.
        /// </summary>
        /// <param name="node">Method node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindChildNodes(ISyntaxNode node, IList<PythonContext> contexts)
        {
            BindChildNodes(node, contexts, null);
        }

        /// <summary>
        /// Handles child nodes.
        /// </summary>
        /// <param name="node">Method node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <param name="skipNode">A node which do not process.</param>
        protected virtual void BindChildNodes(ISyntaxNode node, IList<PythonContext> contexts, ISyntaxNode? skipNode)
        {
            // DoBindNode must come first. When DoBindChildNodes builds the context for a class or
            // function node, CreateContext reads GetSymbol(node), which is only set once this node
            // has been bound.
            DoBindNode(node, contexts);
            DoBindChildNodes(node, contexts, skipNode);
        }

        /// <summary>
        /// Handles child nodes.
        /// </summary>
        /// <param name="node">Method node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <param name="skipNode">A node which do not process.</param>
        protected virtual void DoBindChildNodes(ISyntaxNode node, IList<PythonContext> contexts, ISyntaxNode? skipNode)
        {
            if (node.HasChildren)
            {
                // GetContext also binds the node to the context's symbol. The finally pops the
                // context even if binding a child throws.
                var context = GetContext(node, contexts);
                if (context != null)
                {
                    contexts.Add(context);
                }

                try
                {
                    foreach (var node1 in node.ChildList)
                    {
                        // The comparison is by reference: only that exact node is skipped, and
                        // null skips nothing.
                        if (node1 != skipNode)
                        {
                            BindNode(node1, contexts);
                        }
                    }
                }
                finally
                {
                    if (context != null)
                    {
                        contexts.RemoveAt(contexts.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Handles method.
        /// </summary>
        /// <param name="node">Method node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindMethod(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Without children nothing is bound, not even the function name. The return type comes
            // only from an annotation; otherwise ReturnType is left as it is.
            if (!node.HasChildren)
            {
                return;
            }

            BindChildNodes(node, contexts);

            // Sets the method type.
            var methodSymbol = GetSymbol(node) as IPythonMethodSymbol;
            if (methodSymbol != null)
            {
                var attr = node.FindAttribute("Type Declaration");
                if (attr != null && attr.Value is ISyntaxNode)
                {
                    var typeNode = (ISyntaxNode)attr.Value;
                    var type = FindTypeDeclaration(typeNode, contexts);
                    if (type != null)
                    {
                        methodSymbol.ReturnType = type;
                    }
                }
            }
        }

        /// <summary>
        /// Handles an import syntax node.
        /// </summary>
        /// <param name="node">Expression node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindImportNode(ISyntaxNode node, IList<PythonContext> contexts)
        {
            DoBindNode(node, contexts);

            var importNode = node;
            ISyntaxNode? lastBoundNode = null;

            // Bind the name and parameters.
            if (string.IsNullOrEmpty(node.Name))
            {
                // An Import node without its own name takes its name from the ImportExpressions
                // child, preferring a DottedName under it. That name node is bound here and later
                // skipped when the children are bound.
                importNode = node.FindNode((int)PythonNodeType.ImportExpressions);
                if (importNode != null)
                {
                    lastBoundNode = importNode.FindNode((int)PythonNodeType.DottedName);
                    if (lastBoundNode != null)
                    {
                        DoBindNode(lastBoundNode, contexts);
                    }
                    else
                    {
                        DoBindNode(importNode, contexts);
                    }
                }
            }

            // A nameless Import without an ImportExpressions child has nothing more to bind.
            if (importNode == null)
            {
                return;
            }

            var import = (IPythonImportSymbol?)null;

            // Loads the imported node symbol that contains name of imported module.
            if (lastBoundNode != null)
            {
                import = GetSymbol(lastBoundNode) as IPythonImportSymbol;
                if (import != null)
                {
                    // The ImportExpressions node gets the same import symbol, so lookups on either
                    // node agree.
                    AddSymbol(importNode, import);
                }
            }
            else
            {
                import = GetSymbol(importNode) as IPythonImportSymbol;
            }

            if (import != null)
            {
                // The loaded module is kept on the import symbol, so a later binding of the same
                // import does not load it again.
                if (import.Module == null)
                {
                    // A module name of "." loads a relative module: "." followed by the value
                    // under the first key of Declarations. With no declarations, Module stays null
                    // and the error below is reported.
                    if (import.ModuleName == ".")
                    {
                        var key = import.Declarations.Keys.FirstOrDefault();
                        if (key != null)
                        {
                            import.Module = LoadModule("." + import.Declarations[key]);
                        }
                    }
                    else
                    {
                        import.Module = LoadModule(import.ModuleName);
                    }

                    if (import.Module != null)
                    {
                        import.Description = import.Module.Description;
                    }
                }

                // This is reported only when an import symbol was found but no module could be
                // loaded. When no symbol was found at all, DoBindNode has already reported it.
                if (import.Module == null)
                {
                    BindError(node);
                }
            }

            // Loads the module context.
            if (!importNode.HasChildren)
            {
                return;
            }

            // The imported names are bound against the module's members; IsLocal keeps them from
            // resolving in the importing scopes.
            var context = new PythonModuleContext(this, import?.Module);
            contexts.Add(context);
            try
            {
                context.IsLocal = true;
                context.Load();
                DoBindChildNodes(importNode, contexts, lastBoundNode);
            }
            finally
            {
                contexts.RemoveAt(contexts.Count - 1);
            }
        }

        /// <summary>
        /// Handles different syntax structures: methods, classes, statement, expression lists etc.
        /// <remarks>
        /// If new nodes are created, BindNode should handle them for Semantic Model and Semantic Editor support.
        /// </remarks>
        /// </summary>
        /// <param name="node">Syntax node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        protected virtual void BindNode(ISyntaxNode node, IList<PythonContext> contexts)
        {
            switch (node.NodeType)
            {
                case (int)PythonNodeType.X_Assignment:
                    BindAssigmentStatement(node, contexts);
                    break;
                case (int)PythonNodeType.ElementAccess:
                case (int)PythonNodeType.X_ElementAccess:
                    BindElementAccess(node, contexts);
                    break;
                case (int)PythonNodeType.ForStatement:
                    BindForStatement(node, contexts);
                    break;
                case (int)PythonNodeType.Parameter:
                    BindMethodParameter(node, contexts);
                    break;
                case (int)PythonNodeType.LambdaParameter:
                    BindLambdaParameter(node, contexts);
                    break;
                case (int)PythonNodeType.ParenthesizedExpression:
                    BindParenthesizedExpression(node, contexts);
                    break;
                case (int)PythonNodeType.TupleExpression:
                    BindTupleExpression(node, contexts);
                    break;
                case (int)PythonNodeType.MemberAccessExpression:
                    BindMemberAccess(node, contexts);
                    break;
                case (int)PythonNodeType.InvocationExpression:
                    BindInvocationExpression(node, contexts);
                    break;
                case (int)PythonNodeType.Expression:
                    BindChildNodes(node, contexts);
                    break;
                case (int)PythonNodeType.Function:
                    BindMethod(node, contexts);
                    break;
                case (int)PythonNodeType.ClassDef:
                case (int)PythonNodeType.ClassDefn:
                    BindClass(node, contexts);
                    break;
                case (int)PythonNodeType.BaseClassList:
                case (int)PythonNodeType.Literal:
                    BindChildNodes(node, contexts);
                    break;
                case (int)PythonNodeType.Import:
                    BindImportNode(node, contexts);
                    break;
                // Node types not listed only get their own name and their children bound.
                default:
                    BindChildNodes(node, contexts);
                    break;
            }
        }

        /// <summary>
        /// Returns a path to working module (with extension).
        /// </summary>
        /// <returns>A path to working module.</returns>
        protected virtual string? GetModulePath()
        {
            var fn = ModuleSymbol?.FileName;
            // "/src/app/main.py" gives "/src/app". A missing, invalid or relative file name gives
            // an empty string, not null.
            if (string.IsNullOrEmpty(fn) || !PathUtilities.IsPathValid(fn) || !PathUtilities.IsPathFullyQualified(fn))
            {
                return string.Empty;
            }

            return System.IO.Path.GetDirectoryName(fn);
        }

        /// <summary>
        /// Loads the specified module and returns its symbol.
        /// </summary>
        /// <param name="moduleName">Module name.</param>
        /// <returns>A module symbol, if module is loaded.</returns>
        protected virtual IPythonModuleSymbol? LoadModule(string moduleName)
        {
            return PythonModuleLoader.LoadModule(CodeEnvironment, moduleName, GetModulePath());
        }

        /// <summary>
        /// Gets the module's symbol.
        /// </summary>
        /// <param name="contexts">The visibility contexts.</param>
        /// <returns>The module's symbol.</returns>
        protected IPythonModuleSymbol GetModuleSymbol(IList<PythonContext> contexts)
        {
            // With no symbol on the stack, the result is null.
            var symbol = GetContainingSymbol(contexts);
            if (symbol == null)
            {
                return null;
            }

            if (symbol is IPythonModuleSymbol moduleSymbol)
            {
                return moduleSymbol;
            }

            // A symbol inside a module reports that module through ContainingModule.
            return symbol.ContainingModule;
        }

        /// <summary>
        /// Finds the closest containing symbol by scanning a context stack.
        /// </summary>
        /// <param name="contexts">The visibility contexts.</param>
        /// <returns>The containing symbol.</returns>
        protected IPythonSymbol? GetContainingSymbol(IList<PythonContext> contexts)
        {
            // Blocks and lambdas may have no symbol and are skipped, so the result is the nearest
            // class, function or module.
            for (var i = contexts.Count - 1; i >= 0; i--)
            {
                var context = contexts[i];
                if (context.Symbol != null)
                {
                    return context.Symbol;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the specified visibility context.
        /// </summary>
        /// <param name="node">Текущий синтаксический узел.</param>
        /// <param name="contexts">Контексты видимости.</param>
        /// <returns>Выделенный контекст видимости.</returns>
        protected virtual PythonContext? CreateContext(ISyntaxNode node, IList<PythonContext> contexts)
        {
            switch (node.NodeType)
            {
                // The compilation unit opens the module context for ModuleSymbol, which Build
                // creates before binding starts.
                case (int)PythonNodeType.CompilationUnit:
                    return new PythonModuleContext(this, node, ModuleSymbol);
                case (int)PythonNodeType.ClassDef:
                case (int)PythonNodeType.ClassDefn:
                    // GetSymbol(node) returns the class symbol only if DoBindNode has already
                    // bound this node; BindClass and BindChildNodes do that before
                    // DoBindChildNodes. Otherwise the context is created with a null symbol.
                    return new PythonClassContext(this, node, GetSymbol(node), GetContainingSymbol(contexts));
                case (int)PythonNodeType.WhileStatement:
                case (int)PythonNodeType.WithStatement:
                case (int)PythonNodeType.ScopeStatement:
                case (int)PythonNodeType.DelStatement:
                case (int)PythonNodeType.ReturnStatement:
                case (int)PythonNodeType.RaiseStatement:
                case (int)PythonNodeType.Statement:
                case (int)PythonNodeType.BranchStatement:
                    return new PythonBlockContext(this, node, GetContainingSymbol(contexts));
                case (int)PythonNodeType.ForStatement:
                    return new PythonForStatementContext(this, node, GetContainingSymbol(contexts));
                case (int)PythonNodeType.Function:
                    // The same ordering rule as for classes applies: the Function node must be
                    // bound by DoBindNode before its context is created.
                    return new PythonMethodContext(this, node, GetSymbol(node), GetContainingSymbol(contexts));
                case (int)PythonNodeType.LambdaFunction:
                    return new PythonLambdaContext(this, node, GetContainingSymbol(contexts));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Handles a context.
        /// </summary>
        /// <param name="node">Syntax node from syntax tree of ISyntaxTree.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <returns>A context of node.</returns>
        protected virtual PythonContext? GetContext(ISyntaxNode node, IList<PythonContext> contexts)
        {
            var result = CreateContext(node, contexts);
            if (result != null)
            {
                result.Load();
                if (result.Symbol != null)
                {
                    // This overwrites what DoBindNode stored for the node. After binding,
                    // GetSymbol on a class or function node returns the context's symbol;
                    // BindMethod reads it after its children are bound.
                    AddSymbol(node, result.Symbol);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds a namespace or unit context by scanning a context stack.
        /// </summary>
        /// <param name="contexts">A visibility contexts.</param>
        /// <returns>A context or null.</returns>
        protected PythonContext? FindNamespaceOrUnitContext(IList<PythonContext> contexts)
        {
            for (var i = contexts.Count - 1; i >= 0; i--)
            {
                var context = contexts[i];

                if (context.Node != null)
                {
                    // This matches both the compilation unit and a ModuleAndMembers node.
                    if (context.Node.NodeType == (int)PythonNodeType.CompilationUnit || context.Node.NodeType == (int)PythonNodeType.ModuleAndMembers)
                    {
                        return context;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a symbol to symbols collection.
        /// Updates current semantic model metadata, associating syntax node with symbol which declares that syntax node and
        /// writing node reference into symbol metadada.
        /// The metadada is used to find symbol declartion and symbol references.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="addReference">A value indicating whether to add the reference.</param>
        protected virtual void AddSymbol(ISyntaxNode node, IPythonSymbol symbol, bool addReference = true)
        {
            // A node bound more than once keeps the last symbol. Several paths bind the same node,
            // e.g. DoBindNode and then GetContext for a class or function node.
            if (symbols.ContainsKey(node))
            {
                symbols[node] = symbol;
            }
            else
            {
                symbols.Add(node, symbol);
            }

            // The shared built-in type symbols are stored against the node but get no reference
            // list, so GetReferences returns null for them.
            if (!addReference || PythonObjectTypeSymbol.ContainsType(symbol) || PythonPrimitiveTypeSymbol.ContainsType(symbol))
            {
                return;
            }

            IList<SymbolReference> references;
            if (!symbolReferences.TryGetValue(symbol, out references))
            {
                references = new List<SymbolReference>();
                symbolReferences.Add(symbol, references);
            }

            // Ignore the reference if it already exists.
            if (FindReference(references, node) == null)
            {
                // References are unique per node, so rebinding a node does not duplicate its
                // entry. The check is a linear scan over the symbol's references.
                var reference = CreateSymbolReference(node, symbol);
                references.Add(reference);
            }
        }

        /// <summary>
        /// Finds the reference by node.
        /// </summary>
        /// <param name="references">The references.</param>
        /// <param name="node">The source node.</param>
        /// <returns>Symbol reference.</returns>
        protected SymbolReference? FindReference(IList<SymbolReference> references, ISyntaxNode node)
        {
            foreach (var reference in references)
            {
                if (reference.Node == node)
                {
                    return reference;
                }
            }

            return null;
        }

        /// <summary>
        /// Create symbol reference structure based on <paramref name="node"/> and the <paramref name="symbol"/> declaration fields.
        /// </summary>
        /// <param name="node">The source node.</param>
        /// <param name="symbol">The declaration symbol.</param>
        /// <returns>Symbol reference.</returns>
        protected SymbolReference CreateSymbolReference(ISyntaxNode node, IPythonSymbol symbol)
        {
            // The reference span covers the whole node, while the location is derived from the
            // node and the symbol.
            SymbolLocation location = node.CreateSymbolLocation(symbol);

            return new SymbolReference()
            {
                Location = location,
                Span = node.Range,
                Node = node,
            };
        }

        /// <summary>
        /// Determines whether the specified node member access expression.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if node is member access expression or false.</returns>
        protected bool IsMemberAccessExpression(ISyntaxNode node)
        {
            return node.NodeType == (int)PythonNodeType.MemberAccessExpression;
        }

        /// <summary>
        /// Determines whether the specified expression is class constructor method.
        /// </summary>
        /// <param name="classSymbol">The class symbol.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <returns>true if expression is constructor or false.</returns>
        protected bool InClassConstructor(IPythonSymbol classSymbol, IList<PythonContext> contexts)
        {
            var parent = GetContainingSymbol(contexts);
            for (; parent != null; parent = parent.ContainingSymbol)
            {
                // Only the innermost enclosing method decides, so code in a function nested inside
                // a constructor is not treated as constructor code.
                if (parent is IPythonMethodSymbol method)
                {
                    return InClassConstructor(method, classSymbol);
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified node is assignment statement.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if node is assignment statement or false.</returns>
        protected bool IsAssignmentStatement(ISyntaxNode? node)
        {
            // True only for the target list on the left of an assignment: an ExpressionList that
            // is the first child of an X_Assignment node. BindMemberAccess passes the member
            // access's parent, so a member access nested deeper in the target does not count.
            return node != null && node.NodeType == (int)PythonNodeType.ExpressionList && node.Parent != null && node.Parent.NodeType == (int)PythonNodeType.X_Assignment && node.Index == 0;
        }

        /// <summary>
        /// Determines whether the specified symbol instance of class constructor.
        /// </summary>
        /// <param name="symbol">The method symbol.</param>
        /// <param name="classSymbol">The class symbol.</param>
        /// <returns>true if the symbol instance of class constructor or false.</returns>
        protected virtual bool InClassConstructor(IPythonMethodSymbol symbol, IPythonSymbol classSymbol)
        {
            // The method must be declared directly in classSymbol; a constructor of another class,
            // including a base class, does not qualify.
            return (symbol.Name == "__init__" || symbol.Name == "__new_") && symbol.ContainingSymbol == classSymbol;
        }

        /// <summary>
        /// Determines whether the specified node is a declaration.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if node is a declaration or false.</returns>
        protected virtual bool IsDeclarationNode(ISyntaxNode node)
        {
            switch (node.NodeType)
            {
                case (int)PythonNodeType.ImportExpressions:
                case (int)PythonNodeType.ModuleAndMembers:
                case (int)PythonNodeType.ClassDef:
                case (int)PythonNodeType.ClassDefn:
                case (int)PythonNodeType.Identifier:
                case (int)PythonNodeType.LocalVariableExpression:
                case (int)PythonNodeType.Function:
                case (int)PythonNodeType.Parameter:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tries to find the declaration for the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <param name="position">The outting position of declaration.</param>
        /// <param name="endPos">The end position of declaration.</param>
        /// <returns>The symbol corresponding to the node if found or null otherwise.</returns>
        protected virtual IPythonSymbol? FindDeclaration(ISyntaxNode node, IList<PythonContext> contexts, ref Point position, ref Point endPos)
        {
            // Locate the matching declaration.
            var range = node.GetNameRange();
            // The position arguments are replaced by the node's name range, and the lookup starts
            // at the start of the name.
            position = range.StartPoint;
            endPos = range.EndPoint;
            return FindDeclaration(node, contexts, position);
        }

        /// <summary>
        /// Looks for a cannonical type reference.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="contexts">The visibility contexts.</param>
        /// <returns>A cannonical type that corresponds to the specified node.</returns>
        protected virtual IPythonTypeSymbol? FindTypeDeclaration(ISyntaxNode node, IList<PythonContext> contexts)
        {
            // Handle things like int, byte, bool.
            var type = PythonPrimitiveTypeSymbol.GetType(node.Name);
            // Primitive names are tried first and built-in object types second, so a user type
            // with the same name as one of these is never returned.
            if (type != null)
            {
                return type;
            }

            // Handle built-in object types.
            type = PythonObjectTypeSymbol.GetType(node.Name);
            if (type != null)
            {
                return type;
            }

            // Handle user types.
            return FindDeclaration(node, contexts, node.Position) as IPythonTypeSymbol;
        }

        /// <summary>
        /// Gets the declaration of a symbol by scanning the contexts.
        /// </summary>
        /// <param name="node">The node currently being visited.</param>
        /// <param name="contexts">The stack of visibility contexts.</param>
        /// <param name="position">The location at which the scan starts.</param>
        /// <returns>An symbol that represents the name found or null.</returns>
        protected IPythonSymbol? FindDeclaration(ISyntaxNode node, IList<PythonContext> contexts, Point position)
        {
            // Traverse the visibility context backwards until we find the name.
            IPythonSymbol? result = null;
            // Contexts are searched from the innermost outward, and the search stops after the
            // first context whose IsLocal is set. Member access and import binding push such a
            // context, so in `obj.name` the name is matched only against obj's class or module and
            // never falls back to enclosing scopes. With an empty stack the result is null.
            for (var i = contexts.Count - 1; i >= 0; i--)
            {
                var context = contexts[i];
                result = context.FindDeclaration(node, position);
                if (result != null)
                {
                    return result;
                }

                if (context.IsLocal)
                {
                    break;
                }
            }

            // If nothing was found do not look at global scopes.
            return result;
        }

        /// <summary>
        /// Determines whether a node is within a class or a namespace.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if the node is a module; otherwise false.</returns>
        protected virtual bool IsModuleNode(ISyntaxNode node)
        {
            while (node != null)
            {
                // This returns true when the node or any ancestor is an ImportExpressions node.
                if (node.NodeType == (int)PythonNodeType.ImportExpressions)
                {
                    return true;
                }

                node = node.Parent;
            }

            return false;
        }

        /// <summary>
        /// Finds an assignment node.
        /// </summary>
        /// <param name="node">A node to find.</param>
        /// <returns>An assignment node or null.</returns>
        protected ISyntaxNode? FindAssignmentNode(ISyntaxNode node)
        {
            // Only the ancestors are checked, not the node itself; the nearest X_Assignment wins.
            for (var parentNode = node.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                if (parentNode.NodeType == (int)PythonNodeType.X_Assignment)
                {
                    return parentNode;
                }
            }

            return null;
        }
    }
}
