/*
 * Base for the scope contexts of the semantic model. It holds the scope's symbol and a table from
 * each name to every symbol declared under it, and resolves a reference node to one of those
 * symbols. Load runs three hooks in order: LoadDeclarations, LoadDescription and AddDeclarations.
 * They are empty here and filled in by subclasses, and AddDeclaration is the one path by which
 * entries reach the table. FindDeclaration looks up the reference's name and filters by static or
 * instance scope and by source position. When several symbols remain, FindBestCandidate narrows
 * them by exact location, argument count and argument types, keeping the most recently added at
 * each step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonContext
    {
        private IPythonSymbol symbol;
        private IPythonSemanticModel model;

        /// <summary>
        /// Maps a name, or an import alias, to its symbols in registration order. Duplicates are
        /// kept, and later entries win ties.
        /// </summary>
        private IDictionary<string, IList<IPythonSymbol>> declarations =
            new Dictionary<string, IList<IPythonSymbol>>();

        public PythonContext(IPythonSemanticModel model, IPythonSymbol symbol)
        {
            this.model = model;
            this.symbol = symbol;
        }

        /// <summary>
        /// Node is set before CreateSymbol runs, and the virtual CreateSymbol executes inside this
        /// constructor before any derived constructor body. When symbol is null, node must not be
        /// null because node.Name is read.
        /// </summary>
        public PythonContext(
            IPythonSemanticModel model, ISyntaxNode node, IPythonSymbol symbol, IPythonSymbol containingSymbol,
            bool isLocal = false)
        {
            Node = node;
            IsLocal = isLocal;
            if (symbol == null)
                symbol = CreateSymbol(node.Name, containingSymbol);
            this.model = model;
            this.symbol = symbol;
        }

        public bool IsLocal { get; set; }

        public bool IsStatic { get; set; }

        public ISyntaxNode Node { get; set; }

        public IPythonSymbol Symbol
        {
            get { return symbol; }
        }

        public virtual void Load()
        {
            LoadDeclarations();
            LoadDescription();
            AddDeclarations();
        }

        /// <summary>
        /// In a static context a symbol needs the Static flag, otherwise it needs the Instance
        /// flag. A symbol with both flags passes either way.
        /// </summary>
        public virtual bool IsValidScope(IPythonSymbol symbol)
        {
            if (IsStatic)
                return (symbol.Scope & PythonScope.Static) != 0;
            return (symbol.Scope & PythonScope.Instance) != 0;
        }

        /// <summary>
        /// Static symbols and symbols that are not local variables are always visible. A local
        /// variable is visible only if it is declared at or before the position, comparing Y first
        /// and then X. Example: declared at (4,10) with position (2,10) gives false, and with
        /// position (4,10) gives true.
        /// </summary>
        public virtual bool IsValidPosition(IPythonSymbol symbol, Point position)
        {
            if ((symbol.Scope & PythonScope.Static) != 0)
                return true;

            if (symbol is IPythonLocalVariableSymbol)
            {
                if (symbol.Location.Y < position.Y)
                    return true;
                if (symbol.Location.Y == position.Y)
                    return symbol.Location.X <= position.X;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unknown names and empty lists give null. A single symbol must pass the scope, position
        /// and reference checks or null is returned. More than one symbol goes to
        /// FindBestCandidate.
        /// </summary>
        public virtual IPythonSymbol FindDeclaration(ISyntaxNode reference, Point position)
        {
            string name = reference.GetReferenceName();
            if (!declarations.TryGetValue(name, out var symbols))
                return null;
            if (symbols.Count == 0)
                return null;
            if (symbols.Count > 1)
                return FindBestCandidate(symbols, reference, position);

            var symbol = symbols[0];
            if (IsValidScope(symbol) && IsValidPosition(symbol, position) && IsValidReference(reference, symbol))
                return symbol;

            return null;
        }

        /// <summary>
        /// Keeps the symbols that pass all checks, then narrows them in stages. Each stage scans
        /// from the end, so the latest-registered symbol is preferred.
        /// </summary>
        protected virtual IPythonSymbol FindBestCandidate(
            IList<IPythonSymbol> symbols, ISyntaxNode reference, Point position)
        {
            IList<IPythonSymbol> candidates = new List<IPythonSymbol>();
            foreach (var symbol in symbols)
            {
                if (IsValidScope(symbol) && IsValidPosition(symbol, position) &&
                    IsValidReference(reference, symbol))
                {
                    candidates.Add(symbol);
                }
            }

            if (candidates.Count == 0)
                return null;

            // The last valid candidate is the fallback when later filters remove everything.
            IPythonSymbol latestCandidate = candidates[candidates.Count - 1];
            if (candidates.Count == 1)
                return latestCandidate;

            // For an assigned reference, a candidate declared at exactly the reference's position
            // (or at its Name attribute's position) wins, so an assignment resolves to the symbol
            // it created.
            if ((reference.Options & SyntaxNodeOptions.Assigned) != 0)
            {
                for (int i = candidates.Count - 1; i >= 0; i--)
                {
                    if (IsBestCandiateByLocation(candidates[i], reference))
                        return candidates[i];
                }
            }

            // Scanning backwards keeps indexes valid while removing candidates whose parameter
            // count does not fit the call.
            for (int i = candidates.Count - 1; i >= 0; i--)
            {
                if (!IsBestCandiateByArgCount(candidates[i], reference))
                    candidates.RemoveAt(i);
            }

            // If no candidate fits the argument count, the last scoped candidate is still returned
            // rather than null.
            if (candidates.Count == 0)
                return latestCandidate;

            latestCandidate = candidates[candidates.Count - 1];
            if (candidates.Count == 1)
                return latestCandidate;

            // If every remaining candidate fails the type check, the latest candidate that passed
            // the argument-count stage is returned.
            for (int i = candidates.Count - 1; i >= 0; i--)
            {
                if (!IsBestCandiateByArgType(candidates[i], reference))
                    candidates.RemoveAt(i);
            }

            if (candidates.Count > 0)
                return candidates[candidates.Count - 1];

            return latestCandidate;
        }

        protected virtual IPythonSymbol CreateSymbol(string name, IPythonSymbol containingSymbol)
        {
            return new PythonSymbol(name, containingSymbol);
        }

        /// <summary>
        /// A match is the reference's own position first. Otherwise the position of its Name
        /// attribute is used, if it has one.
        /// </summary>
        protected bool IsBestCandiateByLocation(IPythonSymbol candidate, ISyntaxNode reference)
        {
            var nameAttribute = reference.FindAttribute(PythonNodeType.Name.ToString());
            if (candidate.Location.Equals(reference.Position))
                return true;
            else if (nameAttribute != null)
                return candidate.Location.Equals(nameAttribute.Position);
            return false;
        }

        /// <summary>
        /// Only a method candidate whose reference sits directly in a Call is tested. Other cases
        /// pass. A count mismatch is still accepted when OptionalParameter is non-negative and the
        /// argument count reaches it, or when OpenArgs is set and at least one argument is given.
        /// Example: 3 parameters, OptionalParameter 1, 2 arguments passes, but 0 arguments fails.
        /// </summary>
        protected bool IsBestCandiateByArgCount(IPythonSymbol candidate, ISyntaxNode reference)
        {
            var parent = reference?.Parent;
            if (parent != null && parent.NodeType == (int)PythonNodeType.Call)
            {
                var methodSymbol = candidate as IPythonMethodSymbol;
                var argList = parent.FindNode((int)PythonNodeType.ArgList);
                int argCount = argList != null ? argList.ChildCount : 0;
                if (methodSymbol != null)
                {
                    if (methodSymbol.Parameters.Count != argCount)
                    {
                        if (methodSymbol.OptionalParameter >= 0 && argCount >= methodSymbol.OptionalParameter)
                            return true;
                        if (methodSymbol.OpenArgs && argCount > 0)
                            return true;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Compares parameters and arguments pairwise up to the shorter of the two lists. Example:
        /// 2 parameters and 3 arguments checks only the first two. Any mismatch rejects the
        /// candidate, and non-call references pass.
        /// </summary>
        protected bool IsBestCandiateByArgType(IPythonSymbol candidate, ISyntaxNode reference)
        {
            var parent = reference?.Parent;
            if (parent != null && parent.NodeType == (int)PythonNodeType.Call)
            {
                var methodSymbol = candidate as IPythonMethodSymbol;
                var argList = parent.FindNode((int)PythonNodeType.ArgList);
                int argCount = argList != null ? argList.ChildCount : 0;
                if (methodSymbol != null)
                {
                    for (int i = 0; i < System.Math.Min(methodSymbol.Parameters.Count, argCount); i++)
                    {
                        if (!IsTypeCompatible(methodSymbol.Parameters[i].ParameterType,
                            argList.ChildList[i]))
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The argument's type comes from the model for its first child. An argument with no
        /// children yields a null type, which is handed to the type checker as is.
        /// </summary>
        protected bool IsTypeCompatible(IPythonTypeSymbol type, ISyntaxNode argument)
        {
            var argTypeSymbol = argument.HasChildren ? model.GetSymbolType(argument.ChildList[0]) : null;
            return PythonTypeChecker.IsTypeCompatible(type, argTypeSymbol);
        }

        protected bool IsValidReference(ISyntaxNode reference, IPythonSymbol symbol)
        {
            return true;
        }

        protected virtual void LoadDeclarations()
        {
        }

        protected virtual void LoadDescription()
        {
        }

        protected virtual void AddDeclarations()
        {
        }

        /// <summary>
        /// The key is the import alias when the symbol is an import with a non-empty alias,
        /// otherwise GetName. A list is created the first time a name is seen.
        /// </summary>
        protected virtual void AddDeclaration(IPythonSymbol symbol)
        {
            string name = symbol.GetName();

            string alias = (symbol as IPythonImportSymbol)?.Alias;
            if (!string.IsNullOrEmpty(alias))
            {
                name = alias;
            }

            if (!declarations.TryGetValue(name, out var list))
            {
                list = new List<IPythonSymbol>();
                declarations[name] = list;
            }

            list.Add(symbol);
        }
    }
}
