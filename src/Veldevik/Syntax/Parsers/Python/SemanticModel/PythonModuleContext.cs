/*
 * Builds the scope of a Python module for the semantic model. It reads the module's syntax
 * children into the module symbol: classes, structs, methods, assignments, and import statements
 * found anywhere outside method bodies. It then declares the module's members, its import symbols
 * and the names those imports bring in, walking imported modules recursively with a map of visited
 * modules. References are resolved against globals first, then each import, then the inherited
 * class lookup. Imports live in the module symbol's Imports list, which LoadImportDeclarations
 * fills and AddImports and FindDeclaration read, so imports must be loaded before they can be
 * declared or found.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents module python context.
    /// </summary>
    public class PythonModuleContext : PythonClassContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PythonModuleContext"/> class.
        /// </summary>
        /// <param name="model">The semantic model.</param>
        /// <param name="node">The syntax node.</param>
        /// <param name="symbol">The module symbol.</param>
        public PythonModuleContext(
            IPythonSemanticModel model,
            ISyntaxNode node,
            IPythonModuleSymbol symbol)
            : base(model, node, symbol, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PythonModuleContext"/> class.
        /// </summary>
        /// <param name="model">The semantic model.</param>
        /// <param name="symbol">The symbol.</param>
        public PythonModuleContext(IPythonSemanticModel model, IPythonSymbol symbol)
            : base(model, symbol)
        {
        }

        /// <inheritdoc/>
        public override IPythonSymbol? FindDeclaration(
            ISyntaxNode reference,
            Point position)
        {
            // A context whose symbol is not a module has no globals or imports, so the inherited
            // class lookup decides alone.
            if (Symbol is not IPythonModuleSymbol moduleSymbol)
                return base.FindDeclaration(reference, position);

            // Globals are checked before imports, so a global x shadows an imported x of the same
            // name.
            var result = moduleSymbol.FindGlobalVariable(reference.Name);
            if (result is not null)
                return result;

            // Imports are tried in list order and the first match wins, so when two imports
            // declare the same name, the earlier statement decides.
            foreach (var import in moduleSymbol.Imports)
            {
                result = import.FindDeclaration(reference.Name);
                if (result is not null)
                    return result;
            }

            // The inherited lookup runs only after globals and every import have missed.
            return base.FindDeclaration(reference, position);
        }

        /// <inheritdoc/>
        protected override void AddDeclarations()
        {
            // The module's own declarations go in first, and the imported ones are added after
            // them.
            base.AddDeclarations();
            AddImports();
        }

        /// <summary>
        /// Adds the imports to this instance.
        /// </summary>
        protected virtual void AddImports()
        {
            // A context without a module symbol declares no imports.
            if (Symbol is not IPythonModuleSymbol moduleSymbol)
                return;
            AddImports(moduleSymbol);
        }

        /// <summary>
        /// Adds the imports to this instance.
        /// </summary>
        /// <param name="moduleSymbol">The module symbol.</param>
        protected virtual void AddImports(IPythonModuleSymbol moduleSymbol)
        {
            // Each import symbol is declared so the module name or alias itself resolves. The
            // graph is then walked with namespaces allowed at this top level. A fresh visited map
            // per call means each walk starts with no modules seen.
            foreach (var import in moduleSymbol.Imports)
                AddDeclaration(import);
            AddImportDeclarations(
                moduleSymbol,
                true,
                new Dictionary<IPythonModuleSymbol, bool>());
        }

        /// <summary>
        /// Adds the imported symbols.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <param name="position">The position of the symbol.</param>
        /// <param name="isStatic">Whether to add static symbols.</param>
        /// <param name="isGlobal">Whether to add global symbols.</param>
        /// <param name="addNamespaces">Whether to add namespace symbols.</param>
        /// <param name="moduleSymbols">Module symbols.</param>
        protected virtual void AddImportedSymbols(
            IPythonSymbol symbol,
            Point position,
            bool isStatic,
            bool isGlobal,
            bool addNamespaces,
            IDictionary<IPythonModuleSymbol, bool> moduleSymbols)
        {
            // These checks are independent ifs, not else-ifs, so a symbol that is both a block and
            // a class contributes both sets of members.
            if (symbol is IPythonBlockSymbol block)
            {
                foreach (var member in block.BlockMembers)
                    AddDeclaration(member);
            }

            if (symbol is IPythonModuleSymbol module)
            {
                // The caller's namespace flag and shared visited map are passed on, so a module
                // reached by two paths is expanded only once.
                AddImportDeclarations(module, addNamespaces, moduleSymbols);
            }

            if (symbol is IPythonClassSymbol classSymbol)
            {
                foreach (var member in classSymbol.Members)
                {
                    // A class member is declared only when CanFilter and IsValidScope both accept
                    // it. CanFilter accepts every symbol here, so IsValidScope decides unless a
                    // subclass overrides it.
                    if (CanFilter(member))
                    {
                        if (IsValidScope(member))
                            AddDeclaration(member);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether python symbol can be filtered.
        /// </summary>
        /// <param name="sym">Symbol to check.</param>
        protected virtual bool CanFilter(IPythonSymbol sym) => true;

        /// <summary>
        /// Adds the import declarations.
        /// </summary>
        /// <param name="moduleSymbol">The module symbol.</param>
        /// <param name="addNamespaces">Whether to add namespace symbols.</param>
        /// <param name="moduleSymbols">The module symbols.</param>
        protected virtual void AddImportDeclarations(
            IPythonModuleSymbol moduleSymbol,
            bool addNamespaces,
            IDictionary<IPythonModuleSymbol, bool> moduleSymbols)
        {
            // Only key presence matters here. A module already seen is skipped, which ends cycles
            // such as a importing b importing a.
            if (moduleSymbols.ContainsKey(moduleSymbol))
                return;
            moduleSymbols.Add(moduleSymbol, true);
            foreach (var import in moduleSymbol.Imports)
            {
                // A resolved module can have its names expanded; an unresolved one can at most be
                // declared by name.
                if (import.Module is not null)
                {
                    // For an import whose module name is ".", only the first key the declarations
                    // yield is declared, as an alias pointing back at the import. No member lookup
                    // is done, and an import with no declarations adds nothing.
                    if (import.ModuleName == ".")
                    {
                        if (addNamespaces)
                        {
                            var key = import.Declarations.Keys.FirstOrDefault();
                            if (key is not null)
                            {
                                AddDeclaration(new PythonAliasSymbol(key, import, import));
                            }
                        }

                        continue;
                    }

                    // In recursive walks the flag is false, so import symbols of transitively
                    // imported modules are not declared here.
                    if (addNamespaces)
                        AddDeclaration(import);

                    // A "*" key brings in the imported module's symbols wholesale. The continue
                    // skips any other keys on the same import, and passing false keeps that
                    // module's own import names out.
                    if (import.Declarations.ContainsKey("*"))
                    {
                        AddImportedSymbols(
                            import.Module,
                            new Point(int.MaxValue, int.MaxValue),
                            false,
                            false,
                            false,
                            moduleSymbols);
                        continue;
                    }

                    foreach (var key in import.Declarations.Keys)
                    {
                        // The value stored under each key is the name looked up in the imported
                        // module. A found member is declared under the key through an alias
                        // symbol, and a missing one is skipped.
                        var name = import.Declarations[key];
                        var sym = import.Module.FindMember(name);
                        if (sym is not null)
                        {
                            AddDeclaration(new PythonAliasSymbol(key, import, sym));
                        }
                    }
                }
                else
                {
                    // An unresolved module is still declared so its name resolves, unless it is
                    // "." or namespaces are off for this walk.
                    if (import.ModuleName != "." && addNamespaces)
                        AddDeclaration(import);
                }
            }
        }

        /// <inheritdoc/>
        protected override IPythonSymbol CreateSymbol(string name, IPythonSymbol containingSymbol)
        {
            // Symbols this context creates for contained names are module symbols owned by
            // containingSymbol.
            return new PythonModuleSymbol(string.Empty, name, containingSymbol);
        }

        /// <inheritdoc/>
        protected override void LoadDescription()
        {
            if (Symbol is not IPythonModuleSymbol symbol)
                return;

            // Without a syntax node, the existing description is left unchanged.
            if (Node is not null)
                symbol.Description = Node.GetDescription();
        }

        /// <inheritdoc/>
        protected override void LoadDeclarations()
        {
            // A missing or childless node loads nothing, imports included.
            if (Node is null || !Node.HasChildren)
                return;

            foreach (var node in Node.ChildList)
            {
                // Only direct children are dispatched, so definitions nested inside classes are
                // not loaded here. Event, Enum and unlisted kinds add nothing.
                switch (node.NodeType)
                {
                case (int)PythonSyntaxNodeKinds.Property:
                    LoadFieldDeclaration(node);
                    break;
                case (int)PythonSyntaxNodeKinds.Field:
                    LoadStructDeclaration(node);
                    break;
                case (int)PythonSyntaxNodeKinds.Class:
                    LoadClassDeclaration(node);
                    break;
                case (int)PythonSyntaxNodeKinds.Method:
                    LoadMethodDeclaration(node);
                    break;
                case (int)PythonSyntaxNodeKinds.Assignment:
                    LoadAssignmentDeclarations(node);
                    break;
                case (int)PythonSyntaxNodeKinds.Event:
                    break;
                case (int)PythonSyntaxNodeKinds.Enum:
                    break;
                }
            }

            // Imports, unlike the kinds above, are collected from the whole subtree after the
            // members.
            LoadImportDeclarationsRecursive(Node);
        }

        /// <summary>
        /// Loads the import declarations recursive.
        /// </summary>
        /// <param name="node">The syntax node.</param>
        protected virtual void LoadImportDeclarationsRecursive(ISyntaxNode node)
        {
            if (node is null)
                return;

            // Import statements are loaded and their children are still walked. The return at
            // Method keeps imports inside function bodies out of the module's list.
            switch (node.NodeType)
            {
            case (int)PythonSyntaxNodeKinds.UsingStatement:
                LoadImportDeclarations(node);
                break;
            case (int)PythonSyntaxNodeKinds.Method:
                return;
            }

            if (node.HasChildren)
            {
                foreach (var item in node.ChildList)
                {
                    LoadImportDeclarationsRecursive(item);
                }
            }
        }

        /// <summary>
        /// Loads the import declarations.
        /// </summary>
        /// <param name="node">The syntax node.</param>
        protected virtual void LoadImportDeclarations(ISyntaxNode node)
        {
            if (Symbol is not IPythonModuleSymbol moduleSymbol)
                return;

            // A statement with no qualified identifier produces no import.
            var nameNode = node.FindNode((int)PythonSyntaxNodeKinds.QualifiedIdentifier);
            if (nameNode is null)
                return;

            var name = node.Name;
            // When the statement node has a name of its own, that name is the module name and each
            // qualified-identifier child is an imported name. Otherwise the qualified identifier
            // itself names the module.
            var hasName = !string.IsNullOrEmpty(name);
            if (!hasName)
                name = nameNode.Name;

            var import = new PythonImportSymbol(name, moduleSymbol);
            import.ModuleName = name;
            if (hasName)
            {
                foreach (var item in node.ChildList)
                {
                    if (item.NodeType == (int)PythonSyntaxNodeKinds.QualifiedIdentifier)
                    {
                        // An identifier under the imported name supplies its alias; without one,
                        // the name is stored against itself.
                        var aliasNode = item.FindNode((int)PythonSyntaxNodeKinds.Identifier);
                        import.AddDeclaration(
                            item.Name,
                            aliasNode is not null ? aliasNode.Name : item.Name);
                    }
                }
            }
            else
            {
                // In the unnamed form, an identifier under the module name becomes the import's
                // alias.
                var aliasNode = nameNode.FindNode((int)PythonSyntaxNodeKinds.Identifier);
                if (aliasNode is not null)
                    import.Alias = aliasNode.Name;
            }

            import.Location = hasName ? node.GetNamePosition() : nameNode.GetNamePosition();
            // Statements are appended in tree order, which is the order FindDeclaration tries
            // them.
            moduleSymbol.Imports.Add(import);
        }

        /// <inheritdoc/>
        protected override void LoadClassDeclaration(ISyntaxNode node)
        {
            if (Symbol is not IPythonModuleSymbol moduleSymbol)
                return;

            // Only the name and position are recorded; the class body is not loaded here.
            var symbol = new PythonClassSymbol(node.Name, moduleSymbol);
            symbol.Location = node.GetNamePosition();
            moduleSymbol.Members.Add(symbol);
        }

        /// <summary>
        /// Loads the struct declaration.
        /// </summary>
        /// <param name="node">The syntax node.</param>
        protected virtual void LoadStructDeclaration(ISyntaxNode node)
        {
            if (Symbol is not IPythonModuleSymbol moduleSymbol)
                return;

            // As with classes, only the name and position are recorded, and the symbol is added as
            // a module member.
            var symbol = new PythonStructSymbol(node.Name, moduleSymbol);
            symbol.Location = node.GetNamePosition();
            moduleSymbol.Members.Add(symbol);
        }
    }
}
