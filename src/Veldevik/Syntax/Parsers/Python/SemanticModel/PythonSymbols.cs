/*
 * Defines the symbols the Python semantic model works with: classes, modules, methods, parameters,
 * variables, fields, blocks, aliases, imports and files. All of them build on one base symbol that
 * has a name, kind, scope, location and containing symbol. Classes hold a member list that
 * subclasses may fill lazily by overriding Members, and member lookup searches that list and then
 * the base-type chain. A module marked global gets the built-in functions and the built-in-named
 * types, while an import symbol resolves names through the module it points to and its map of
 * imported names. The kinds shown here set their SymbolKind in their constructors, and most report
 * their data type by the name of their type symbol.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Base of the symbols the semantic model declares and resolves.
    /// </summary>
    public class PythonSymbol : IPythonSymbol
    {
        public PythonSymbol(string name, IPythonSymbol containingSymbol)
        {
            Name = name;
            ContainingSymbol = containingSymbol;
        }

        public string Name { get; set; }

        public virtual string Description { get; set; }

        public PythonSymbolKind SymbolKind { get; set; }

        public IPythonSymbol ContainingSymbol { get; }

        /// <summary>
        /// Walks up the containing symbols to the nearest module. A module's own ContainingModule
        /// is the module around it, not itself, and the result is null at the top.
        /// </summary>
        public IPythonModuleSymbol ContainingModule
        {
            get
            {
                var s = ContainingSymbol;
                while (s != null && s is not IPythonModuleSymbol)
                    s = s.ContainingSymbol;
                return s as IPythonModuleSymbol;
            }
        }

        public Point Location { get; set; }

        public PythonScope Scope { get; set; } = PythonScope.Instance;

        /// <summary>
        /// Any scope that includes the static flag counts, so types, which carry both flags, are
        /// static.
        /// </summary>
        public bool IsStatic => (Scope & PythonScope.Static) != 0;

        public string GetName() => Name;

        public virtual string GetDisplayName() => Name;

        public virtual string GetDataType() => string.Empty;

        public override string ToString() => Name;
    }

    public class PythonTypeSymbol : PythonSymbol, IPythonTypeSymbol
    {
        public PythonTypeSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Class;
            // Types are reachable both through the class and through its instances.
            Scope = PythonScope.Instance | PythonScope.Static;
        }
    }

    public class PythonClassSymbol : PythonTypeSymbol, IPythonClassSymbol
    {
        /// <summary>
        /// The backing list is reached only through Members, so AddField and FindMember also see
        /// members that an override fills lazily.
        /// </summary>
        private readonly List<IPythonSymbol> members = new();

        public PythonClassSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
        }

        public IPythonClassSymbol BaseType { get; set; }

        public virtual IList<IPythonSymbol> Members => members;

        /// <summary>
        /// Returns the first constructor among the class's own members, otherwise the nearest one
        /// up the base chain; the result is null when none is found.
        /// </summary>
        public IPythonSymbol Constructor =>
            Members.OfType<IPythonMethodSymbol>().FirstOrDefault(m => m.IsConstructor) ?? BaseType?.Constructor;

        public void AddField(string fieldName)
        {
            // A name already defined here or in a base type is not added again.
            if (FindMember(fieldName) == null)
                Members.Add(new PythonFieldSymbol(fieldName, this));
        }

        /// <summary>
        /// LastOrDefault makes the latest member with a given name win, so a method defined twice
        /// resolves to its second definition. Names not found here are looked up in the base type.
        /// </summary>
        public IPythonSymbol FindMember(string name) => Members.LastOrDefault(m => m.Name == name) ?? BaseType?.FindMember(name);
    }

    public class PythonStructSymbol : PythonClassSymbol
    {
        public PythonStructSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Struct;
        }
    }

    public class PythonMethodSymbol : PythonSymbol, IPythonMethodSymbol
    {
        public PythonMethodSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Method;
        }

        public PythonMethodSymbol(
            string name,
            IPythonSymbol containingSymbol,
            IPythonTypeSymbol returnType,
            string[] parameterNames,
            IPythonTypeSymbol[] parameterTypes,
            int optionalParameter,
            bool openArgs)
            : this(name, containingSymbol)
        {
            ReturnType = returnType;
            OptionalParameter = optionalParameter;
            OpenArgs = openArgs;
            // A null name array gives no parameters. A missing type array, or one shorter than the
            // names, leaves the remaining parameter types null.
            for (int i = 0; i < (parameterNames?.Length ?? 0); i++)
            {
                // Parameters from index optionalParameter onward are optional. With names a, b and
                // c, an optionalParameter of 1 makes b and c optional, while -1 makes none
                // optional.
                Parameters.Add(new PythonParameterSymbol(parameterNames[i], this)
                {
                    ParameterType = i < (parameterTypes?.Length ?? 0) ? parameterTypes[i] : null,
                    IsOptional = optionalParameter >= 0 && i >= optionalParameter,
                });
            }
        }

        public IPythonTypeSymbol ReturnType { get; set; }

        public IList<IPythonParameterSymbol> Parameters { get; set; } = new List<IPythonParameterSymbol>();

        /// <summary>
        /// The name rule for Python classes; reflected .NET methods override it.
        /// </summary>
        public virtual bool IsConstructor => Name == "__init__";

        /// <summary>Index of the first optional parameter, -1 if none.</summary>
        public int OptionalParameter { get; set; } = -1;

        /// <summary>The method takes any number of arguments.</summary>
        public bool OpenArgs { get; set; }

        public override string GetDataType() => ReturnType?.Name ?? string.Empty;
    }

    public class PythonParameterSymbol : PythonSymbol, IPythonParameterSymbol
    {
        public PythonParameterSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Parameter;
        }

        public IPythonTypeSymbol ParameterType { get; set; }

        public bool IsOptional { get; set; }

        public override string GetDataType() => ParameterType?.Name ?? string.Empty;
    }

    public class PythonLocalVariableSymbol : PythonSymbol, IPythonLocalVariableSymbol
    {
        public PythonLocalVariableSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.LocalVar;
        }

        public IPythonTypeSymbol VariableType { get; set; }

        public override string GetDataType() => VariableType?.Name ?? string.Empty;
    }

    public class PythonFieldSymbol : PythonSymbol, IPythonFieldSymbol
    {
        public PythonFieldSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Field;
        }

        public IPythonTypeSymbol FieldType { get; set; }

        public override string GetDataType() => FieldType?.Name ?? string.Empty;
    }

    public class PythonBlockSymbol : PythonSymbol, IPythonBlockSymbol
    {
        public PythonBlockSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Block;
        }

        public IList<IPythonSymbol> BlockMembers { get; set; } = new List<IPythonSymbol>();
    }

    /// <summary>
    /// A name under which another symbol is known (an imported name).
    /// </summary>
    public class PythonAliasSymbol : PythonSymbol, IPythonAliasSymbol
    {
        public PythonAliasSymbol(string name, IPythonSymbol containingSymbol, IPythonSymbol referenceSymbol)
            : base(name, containingSymbol)
        {
            ReferenceSymbol = referenceSymbol;
            // Kind, scope, location and description are copied once here, so later changes to the
            // referenced symbol do not reach the alias, while GetDataType asks that symbol on
            // every call. A null reference gives kind None and keeps the default scope and
            // location.
            SymbolKind = referenceSymbol?.SymbolKind ?? PythonSymbolKind.None;
            Scope = referenceSymbol?.Scope ?? Scope;
            Location = referenceSymbol?.Location ?? Location;
            Description = referenceSymbol?.Description;
        }

        public IPythonSymbol ReferenceSymbol { get; }

        public override string GetDataType() => ReferenceSymbol?.GetDataType() ?? string.Empty;
    }

    public class PythonImportSymbol : PythonSymbol, IPythonImportSymbol
    {
        public PythonImportSymbol(string name, IPythonSymbol containingSymbol)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Include;
        }

        public string ModuleName { get; set; }

        public string Alias { get; set; }

        /// <summary>Imported names: the name in the importing module to the name in the imported one.</summary>
        public IDictionary<string, string> Declarations { get; } = new Dictionary<string, string>();

        public IPythonModuleSymbol Module { get; set; }

        public IPythonSymbol FindDeclaration(string reference)
        {
            if (Module == null || reference == null)
                return null;
            // An explicit entry is checked first. Otherwise, a "*" entry lets any name be looked
            // up unchanged in the module.
            if (Declarations.TryGetValue(reference, out var name))
                return Module.FindMember(name);
            return Declarations.ContainsKey("*") ? Module.FindMember(reference) : null;
        }

        /// <summary>
        /// Entries are keyed by the alias when there is one. AddDeclaration("a", "b") stores b → a,
        /// so the reference "b" finds member "a". A repeated key replaces the earlier entry.
        /// </summary>
        public void AddDeclaration(string declration, string alias) => Declarations[alias ?? declration] = declration;
    }

    public class PythonModuleSymbol : PythonClassSymbol, IPythonModuleSymbol
    {
        private bool isGlobal;

        public PythonModuleSymbol(string fileName, string name, IPythonSymbol containingSymbol)
            : this(fileName, name, containingSymbol, null)
        {
        }

        public PythonModuleSymbol(string fileName, string name, IPythonSymbol containingSymbol, IPythonClassifier classifier)
            : base(name, containingSymbol)
        {
            FileName = fileName;
            SymbolKind = PythonSymbolKind.Module;
            // A module is instance-scoped only, which replaces the Instance and Static scope it
            // gets as a type.
            Scope = PythonScope.Instance;
        }

        public string FileName { get; set; }

        /// <summary>The module is the script being edited: the built-in functions and types are declared in it.</summary>
        public bool IsGlobal
        {
            get => isGlobal;
            set
            {
                // Built-ins are added only when the flag goes from false to true, so setting it to
                // true twice adds them once.
                if (value && !isGlobal)
                {
                    foreach (var function in PythonBuiltinFunctions.CreateBuiltinFunctions(this))
                        Members.Add(function);
                    // Both registries hold only PythonObjectTypeSymbol instances, so the cast
                    // holds. Types whose expression differs from their name, such as iterable,
                    // function, file and None, are left out of GlobalTypes.
                    foreach (PythonObjectTypeSymbol type in PythonObjectTypeSymbol.Types.Concat(PythonPrimitiveTypeSymbol.Types))
                    {
                        if (type.IsBuiltinName)
                            GlobalTypes.Add(type);
                    }
                }

                isGlobal = value;
            }
        }

        /// <summary>
        /// This is true for a file named __init__ with any extension, for example
        /// "pkg/__init__.py". A null file name counts as empty and gives false.
        /// </summary>
        public bool IsPackage => Path.GetFileNameWithoutExtension(FileName ?? string.Empty) == "__init__";

        public IList<IPythonImportSymbol> Imports { get; } = new List<IPythonImportSymbol>();

        public IDictionary<string, IPythonSymbol> GlobalVariables { get; } = new Dictionary<string, IPythonSymbol>();

        public IList<IPythonTypeSymbol> GlobalTypes { get; } = new List<IPythonTypeSymbol>();

        /// <summary>
        /// A null name gives null instead of reaching the dictionary, which rejects null keys.
        /// </summary>
        public IPythonSymbol FindGlobalVariable(string name) =>
            name != null && GlobalVariables.TryGetValue(name, out var symbol) ? symbol : null;

        /// <summary>
        /// A later symbol with the same name replaces the earlier one.
        /// </summary>
        public void AddGlobalVariable(IPythonSymbol symbol) => GlobalVariables[symbol.Name] = symbol;
    }

    /// <summary>
    /// A module file or package folder offered for import.
    /// </summary>
    public class PythonFileSymbol : PythonSymbol, IPythonFileSymbol
    {
        /// <summary>
        /// The name drops the folder and the extension. "lib/utils.py" gives "utils", and the
        /// folder path "lib/pkg" gives "pkg".
        /// </summary>
        public PythonFileSymbol(string fileName, IPythonSymbol containingSymbol)
            : base(Path.GetFileNameWithoutExtension(fileName), containingSymbol)
        {
            FileName = fileName;
            SymbolKind = PythonSymbolKind.File;
        }

        public string FileName { get; set; }
    }
}
