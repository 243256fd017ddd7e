using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using Veldevik.Syntax;
using Veldevik.Syntax.Parsers.Python.SemanticModel;

using Veldevik.Common;
using Veldevik.Common.Python;
using Veldevik.Syntax.Parsers;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Python code completion service.
    /// </summary>
    public class PythonCodeCompletionService
    {
        /// <summary>
        /// Display underscore symbols.
        /// </summary>
        public static bool DisplayUnderscoreSymbols = false;

        /// <summary>
        /// Gets the symbols context of the node.
        /// </summary>
        /// <param name="model">The model</param>
        /// <param name="node">The node</param>
        /// <param name="position">Completion position</param>
        /// <returns>The symbols context</returns>
        public virtual IList<IPythonSymbol> GetContextSymbols(IPythonSemanticModel model, ISyntaxNode node, Point position)
        {
            bool isStatic;
            // Returns null when the node is not in a valid context or has no context symbol.
            // Callers must handle a null list.
            var symbol = GetContextSymbol(model, node, out isStatic);
            if (symbol == null)
                return null;

            // In a global module, block and class members are filtered by their position relative
            // to the caret.
            bool isGlobal = symbol is IPythonModuleSymbol && ((IPythonModuleSymbol)symbol).IsGlobal;
            // At the listed local node kinds only the innermost symbol contributes. Elsewhere the
            // loop walks outward through ContainingSymbol. For example, a method in a class in a
            // module yields the method's locals and parameters, then the class members, then the
            // module's members and imports.
            bool addLocals = !IsLocalContextNode(node);
            IList<IPythonSymbol> result = new List<IPythonSymbol>();
            // One visited set is shared across the whole walk, so each module's imports are
            // expanded at most once, even across chained "*" imports.
            IDictionary<IPythonModuleSymbol, bool> symbols = new Dictionary<IPythonModuleSymbol, bool>();
            while (symbol != null)
            {
                AddSymbols(model, result, symbol, position, isStatic, isGlobal, true, symbols);
                if (!addLocals)
                    break;
                symbol = symbol.ContainingSymbol;
            }
            return result;
        }

        /// <summary>
        /// Gets the method symbols context of the node.
        /// </summary>
        /// <param name="model">The model</param>
        /// <param name="node">The node</param>
        /// <returns>The signature symbols context</returns>
        public virtual IList<IPythonSymbol> GetSignatureSymbols(IPythonSemanticModel model, ISyntaxNode node)
        {
            // A class is replaced by its constructor, so a call on a class lists constructor
            // signatures. A class with no constructor yields null.
            var symbol = model.GetSymbol(node);
            var typeSymbol = symbol as IPythonClassSymbol;
            if (typeSymbol != null)
            {
                symbol = typeSymbol.Constructor;
            }

            if (symbol == null)
            {
                return null;
            }

            IList<IPythonSymbol> result = new List<IPythonSymbol>();
            AddMethodSymbols(result, symbol);
            return result;
        }

        /// <summary>
        /// Determines whether the node is a valid context node
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns>A value indicating whether the node is a valid context node</returns>
        protected virtual bool IsValidContext(ISyntaxNode node)
        {
            // The walk goes upward from the node. At each level the excluded kinds are checked
            // before the context test, and reaching the root without a match gives false.
            while (node != null)
            {
                if (node.NodeType == 14 || node.NodeType == 84)
                    return false;

                if (IsContextNode(node))
                    return true;

                node = node.Parent;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the node is a local context node
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns>A value indicating whether the node is a local context node</returns>
        protected virtual bool IsLocalContextNode(ISyntaxNode node)
        {
            return node.NodeType == 91 ||
                    node.NodeType == 3 ||
                    node.NodeType == 2;
        }

        /// <summary>
        /// Determines whether the node is a block of the statement
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns>A value indicating whether the node is a block of the statement</returns>
        protected virtual bool IsBlockOrStatementNode(ISyntaxNode node)
        {
            // These kinds also count as context nodes through the default branch of IsContextNode.
            switch (node.NodeType)
            {
                case 1:
                case 31:
                case 32:
                case 33:
                case 34:
                case 41:
                case 43:
                case 44:
                case 53:
                case 54:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether the node is a context node
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns>A value indicating whether the node is a context node</returns>
        protected virtual bool IsContextNode(ISyntaxNode node)
        {
            switch (node.NodeType)
            {
                case 1:
                case 2:
                case 3:
                case 6:
                case 7:
                case 11:
                case 15:
                case 91:
                    return true;
                default:
                    return IsBlockOrStatementNode(node);
            }
        }

        /// <summary>
        /// Adds the method symbols
        /// </summary>
        /// <param name="symbols">The symbols</param>
        /// <param name="symbol">The symbol</param>
        protected void AddMethodSymbols(IList<IPythonSymbol> symbols, IPythonSymbol symbol)
        {
            // The symbol itself comes first. It is followed by other methods of the containing
            // class that share its name; non-method members with that name are left out.
            symbols.Add(symbol);
            var typeSymbol = symbol.ContainingSymbol as IPythonClassSymbol;
            if (typeSymbol != null)
            {
                foreach (var subSymbol in typeSymbol.Members)
                {
                    if (subSymbol != symbol && subSymbol.Name == symbol.Name &&
                        subSymbol is IPythonMethodSymbol)
                    {
                        symbols.Add(subSymbol);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the symbol to the list.
        /// </summary>
        /// <param name="list">The symbol list</param>
        /// <param name="symbols">The symbols</param>
        protected virtual void AddSymbolList(IList<IPythonSymbol> list, IList<IPythonSymbol> symbols)
        {
            foreach (var symbol in symbols)
            {
                list.Add(symbol);
            }
        }

        /// <summary>
        /// Determines whether the symbol is constructor
        /// </summary>
        /// <param name="symbol">The symbol</param>
        /// <returns>A value indicating whether the symbol is constructor</returns>
        protected virtual bool IsConstructor(IPythonSymbol symbol)
        {
            var methodSymbol = symbol as IPythonMethodSymbol;
            return methodSymbol != null && methodSymbol.IsConstructor;
        }

        /// <summary>
        /// Determines whether the symbol is valid scope
        /// </summary>
        /// <param name="symbol">The symbol</param>
        /// <param name="isStatic">Whether is static</param>
        /// <returns>A value indicating whether the symbol is valid scope</returns>
        protected virtual bool IsValidScope(IPythonSymbol symbol, bool isStatic)
        {
            // Scope is a flag set. A member flagged both Static and Instance passes either check.
            if (isStatic)
                return (symbol.Scope & PythonScope.Static) != 0;

            return (symbol.Scope & PythonScope.Instance) != 0;
        }

        /// <summary>
        /// Determines whether the symbol is valid position
        /// </summary>
        /// <param name="symbol">The symbol</param>
        /// <param name="position">The position</param>
        /// <returns>A value indicating whether the symbol is valid position</returns>
        protected virtual bool IsValidPosition(IPythonSymbol symbol, Point position)
        {
            // Only local variables are filtered here. A local declared on a later line, or later
            // on the same line, is hidden. For example, with the caret at (10,5), a local at (2,7)
            // is shown and one at (12,7) is hidden.
            if (symbol is IPythonLocalVariableSymbol)
            {
                if (symbol.Location.Y > position.Y ||
                    (symbol.Location.Y == position.Y && symbol.Location.X > position.X))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Adds the imports to the list.
        /// </summary>
        /// <param name="model">The model</param>
        /// <param name="symbols">The symbols</param>
        /// <param name="moduleSymbol">The module symbol</param>
        /// <param name="addNamespaces">Whether to add namespaces</param>
        /// <param name="moduleSymbols">The module symbols</param>
        protected virtual void AddImportDeclarations(IPythonSemanticModel model,
            IList<IPythonSymbol> symbols, IPythonModuleSymbol moduleSymbol,
            bool addNamespaces, IDictionary<IPythonModuleSymbol, bool> moduleSymbols)
        {
            // This guards against expanding the same module twice and against import cycles.
            if (moduleSymbols.ContainsKey(moduleSymbol))
                return;

            moduleSymbols.Add(moduleSymbol, true);

            foreach (var importSymbol in moduleSymbol.Imports)
            {
                if (importSymbol.Module != null)
                {
                    if (importSymbol.ModuleName == ".")
                    {
                        if (addNamespaces && CanAddNamespace(importSymbol))
                        {
                            // Only the first declaration key is used for the alias.
                            var declaration = importSymbol.Declarations.Keys.FirstOrDefault();
                            if (declaration != null && CanAddSymbol(declaration))
                                symbols.Add(new PythonAliasSymbol(declaration, moduleSymbol, importSymbol));
                        }
                    }
                    else
                    {
                        if (addNamespaces && CanAddNamespace(importSymbol))
                        {
                            symbols.Add(importSymbol);
                        }

                        // For "*", every member of the imported module is added. Namespaces are
                        // not added, and the maximal position means no member is cut off by
                        // position.
                        if (importSymbol.Declarations.ContainsKey("*"))
                        {
                            AddSymbols(model, symbols, importSymbol.Module, new Point(int.MaxValue, int.MaxValue), false, false, false, moduleSymbols);
                        }
                        else
                        {
                            // Keys are the names visible in this module, and values are the member
                            // names looked up in the imported module. For example, key "b" with
                            // value "a" offers "b" for member "a". Names that are not found are
                            // skipped.
                            foreach (string symbolName in importSymbol.Declarations.Keys)
                            {
                                string declaration = importSymbol.Declarations[symbolName];
                                var declaredSymbol = importSymbol.Module.FindMember(declaration);
                                if (declaredSymbol != null)
                                {
                                    symbols.Add(new PythonAliasSymbol(symbolName, importSymbol, declaredSymbol));
                                }
                            }
                        }
                    }

                }
                else if (importSymbol.ModuleName != ".")
                {
                    // An unresolved module is still offered as a name, but nothing is imported
                    // from it.
                    if (addNamespaces && CanAddNamespace(importSymbol))
                    {
                        symbols.Add(importSymbol);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the symbols to the list.
        /// </summary>
        /// <param name="model">The model</param>
        /// <param name="symbols">The symbols</param>
        /// <param name="symbol">The symbol</param>
        /// <param name="position">Completion postion</param>
        /// <param name="isStatic">whether is static context</param>
        /// <param name="isGlobal">whether is global context</param>
        /// <param name="addNamespaces">whether to add namespaces context</param>
        /// <param name="moduleSymbols">module symbols</param>
        protected virtual void AddSymbols(IPythonSemanticModel model,
            IList<IPythonSymbol> symbols, IPythonSymbol symbol, Point position,
            bool isStatic, bool isGlobal, bool addNamespaces, IDictionary<IPythonModuleSymbol, bool> moduleSymbols)
        {
            var blockSymbol = symbol as IPythonBlockSymbol;
            if (blockSymbol != null)
            {
                foreach (var member in blockSymbol.BlockMembers)
                {
                    // Block members are filtered by position only in a global context.
                    if (!isGlobal || IsValidPosition(member, position))
                        symbols.Add(member);
                }
            }

            var methodSymbol = symbol as IPythonMethodSymbol;
            if (methodSymbol != null)
            {
                foreach (var parameterSymbol in methodSymbol.Parameters)
                {
                    symbols.Add(parameterSymbol);
                }
            }

            var moduleSymbol = symbol as IPythonModuleSymbol;
            if (moduleSymbol != null)
            {
                AddImportDeclarations(model, symbols, moduleSymbol, addNamespaces, moduleSymbols);
                if (moduleSymbol.IsGlobal)
                {
                    foreach (var typeSymbol in moduleSymbol.GlobalTypes)
                    {
                        symbols.Add(typeSymbol);
                    }
                }
            }

            var typeSymbol2 = symbol as IPythonClassSymbol;
            if (typeSymbol2 != null)
            {
                foreach (var subSymbol in typeSymbol2.Members)
                {
                    // In a global context, class members are filtered by position. Otherwise they
                    // are filtered by the underscore rule. Scope and constructor checks apply in
                    // both cases.
                    if (((isGlobal && IsValidPosition(subSymbol, position)) ||
                        (!isGlobal && CanAddSymbol(subSymbol))) &&
                        IsValidScope(subSymbol, isStatic) && !IsConstructor(subSymbol))
                        symbols.Add(subSymbol);
                }
            }

            var importSymbol = symbol as IPythonImportSymbol;
            if (importSymbol != null)
            {
                // The model may be null, in which case no code environment is passed on.
                AddKnownFilesAndPackages(symbols, importSymbol, position, model != null ? model.CodeEnvironment : null);
            }
        }

        /// <summary>
        /// Adds the known file to the list.
        /// </summary>
        /// <param name="symbols">The symbols</param>
        /// <param name="importSymbol">The import symbol</param>
        /// <param name="fileName">The file name</param>
        protected virtual void AddKnownFile(IList<IPythonSymbol> symbols, IPythonImportSymbol importSymbol, string fileName)
        {
            // The filter sees only the file or directory name. So "_x.py" is hidden unless
            // underscore symbols are displayed, and "__init__.py" is shown.
            if (CanAddSymbol(Path.GetFileName(fileName)))
            {
                symbols.Add(new PythonFileSymbol(fileName, importSymbol));
            }
        }

        /// <summary>
        /// Adds known files and packages.
        /// </summary>
        /// <param name="symbols">The symbols</param>
        /// <param name="importSymbol">The import symbol</param>
        /// <param name="position">The position</param>
        /// <param name="codeEnvironment">The code environment</param>
        protected virtual void AddKnownFilesAndPackages(IList<IPythonSymbol> symbols, IPythonImportSymbol importSymbol, Point position, ICodeEnvironment codeEnvironment)
        {
            var moduleName = importSymbol.ModuleName;
            int index = moduleName.LastIndexOf('.');
            IList<string> searchPaths;
            // The parent package is searched only when the module name has a dot after position 0
            // and the caret is past it. For "pkg.sub" at column 7, the index is 3, so a caret at
            // column 11 on the same line searches inside "pkg", while column 9 searches all paths.
            if (index > 0 && (importSymbol.Location.Y != position.Y || importSymbol.Location.X + index < position.X))
            {
                searchPaths = new List<string>();
                moduleName = moduleName.Substring(0, index);
                var path = PythonModuleLoader.ResolvePath(codeEnvironment, string.Empty, moduleName);
                // Only a package that resolves to an __init__ file contributes its directory.
                // Otherwise no path is searched and nothing is listed.
                if (!string.IsNullOrEmpty(path) && Path.GetFileName(path).Contains("__init__"))
                {
                    searchPaths.Add(Path.GetDirectoryName(path));
                }
            }
            else
            {
                searchPaths = PythonModuleLoader.GetSearchPaths(string.Empty, null, codeEnvironment);
            }

            foreach (var path in searchPaths)
            {
                var directoryInfo = new DirectoryInfo(path);

                // Search paths that do not exist are skipped silently.
                if (directoryInfo.Exists)
                {
                    foreach (var fileInfo in directoryInfo.GetFiles("*.py"))
                    {
                        AddKnownFile(symbols, importSymbol, fileInfo.FullName);
                    }

                    foreach (var fileInfo in directoryInfo.GetDirectories())
                    {
                        // A directory counts as a package only if it contains __init__.py.
                        if (File.Exists(Path.Combine(fileInfo.FullName, "__init__.py")))
                        {
                            AddKnownFile(symbols, importSymbol, fileInfo.FullName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether a symbol name can be added
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>A value indicating whether a symbol name can be added</returns>
        protected virtual bool CanAddSymbol(string name)
        {
            // The rule is: everything when the flag is set, names starting with "__" always, and
            // otherwise no leading "_". For example, "__init__" and "x" are shown, and "_x" is
            // hidden.
            if (DisplayUnderscoreSymbols)
                return true;

            if (name.StartsWith("__"))
                return true;

            return !name.StartsWith("_");
        }

        /// <summary>
        /// Determines whether a symbol can be added
        /// </summary>
        /// <param name="symbol">The symbol</param>
        /// <returns>A value indicating whether a symbol can be added</returns>
        protected virtual bool CanAddSymbol(IPythonSymbol symbol)
        {
            return CanAddSymbol(symbol.Name);
        }

        /// <summary>
        /// Determines whether a namespace can be added
        /// </summary>
        /// <param name="symbol">The symbol</param>
        /// <returns>A value indicating whether a namespace can be added</returns>
        protected virtual bool CanAddNamespace(IPythonImportSymbol symbol)
        {
            // A namespace is allowed only when there is no dot after position 0. So "os" and
            // ".rel" pass, and "os.path" does not.
            return symbol.ModuleName.IndexOf(".") <= 0;
        }

        /// <summary>
        /// Gets the symbol context of the current node.
        /// </summary>
        /// <param name="model">The model</param>
        /// <param name="node">The node</param>
        /// <param name="isStatic">A value indicating whether a static context is required/returned</param>
        /// <returns>The context symbol</returns>
        protected virtual IPythonSymbol GetContextSymbol(IPythonSemanticModel model, ISyntaxNode node, out bool isStatic)
        {
            // isStatic stays false on every early return.
            isStatic = false;
            if (!IsValidContext(node))
                return null;

            var foundNode = FindContextNode(node);
            if (foundNode == null)
                return null;

            // For this kind the symbol is the type of the first child, and isStatic comes from the
            // model. For all other kinds it is the node's own symbol.
            if (foundNode.NodeType == 91)
            {
                if (foundNode.HasChildren)
                    return model.GetSymbolType(foundNode.ChildList[0], out isStatic);
                else
                    return null;
            }
            else
                return model.GetSymbol(foundNode);
        }

        /// <summary>
        /// Finds the first context node of the node
        /// </summary>
        /// <param name="node">The node</param>
        /// <returns>The context symbol</returns>
        protected virtual ISyntaxNode FindContextNode(ISyntaxNode node)
        {
            // Returns the node itself or its nearest ancestor that is a context node, or null if
            // none up to the root.
            while (node != null)
            {
                if (IsContextNode(node))
                    return node;

                node = node.Parent;
            }
            return null;
        }
    }
}
