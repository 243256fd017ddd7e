/*
 * Describes Python's built-in types for the semantic model by asking IronPython for their members,
 * and decides whether one of these types may stand for another. Each built-in type is a static
 * instance that registers itself in a static list when it is constructed. The object-like types go
 * in one list and the primitive types in another, so lookups on one class do not find the other's
 * types. A type's members are filled on the first read of Members: its type expression is
 * evaluated in a shared IronPython engine, and each member becomes either a method symbol, with
 * parameter names parsed from its call signature, or a field symbol. The type checker compares
 * these shared instances by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Scripting.Hosting;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// The built-in object types; their members are the ones IronPython's type of the same name has.
    /// </summary>
    public class PythonObjectTypeSymbol : PythonClassSymbol
    {
        /// <summary>
        /// This must stay declared before the type fields. Static initializers run in text order,
        /// so a later declaration would give the constructors a null registry.
        /// </summary>
        private static readonly List<IPythonTypeSymbol> types = new();
        /// <summary>
        /// One IronPython engine serves all types; it is created on the first member lookup.
        /// </summary>
        private static ScriptEngine engine;
        private readonly string typeExpression;
        private bool membersAdded;

        public static readonly PythonObjectTypeSymbol ObjectType = new("object", "object", types);
        public static readonly PythonObjectTypeSymbol ListType = new("list", "list", types);
        public static readonly PythonObjectTypeSymbol DictType = new("dict", "dict", types);
        public static readonly PythonObjectTypeSymbol TupleType = new("tuple", "tuple", types);
        public static readonly PythonObjectTypeSymbol SetType = new("set", "set", types);
        public static readonly PythonObjectTypeSymbol RangeType = new("range", "range", types);
        public static readonly PythonObjectTypeSymbol IterableType = new("iterable", "type(iter(()))", types);
        public static readonly PythonObjectTypeSymbol FunctionType = new("function", "type(lambda: None)", types);
        public static readonly PythonObjectTypeSymbol FileType = new("file", "__import__('_io').TextIOWrapper", types);

        /// <param name="typeExpression">Python expression that gives the type in IronPython.</param>
        protected PythonObjectTypeSymbol(string name, string typeExpression, IList<IPythonTypeSymbol> registry)
            : base(name, null)
        {
            this.typeExpression = typeExpression;
            // Registration happens in the constructor, so each registry list is complete once its
            // class's static fields are initialized.
            registry.Add(this);
        }

        public static IList<IPythonTypeSymbol> Types => types;

        /// <summary>The type is a built-in name of Python ("list", not "function").</summary>
        public bool IsBuiltinName => typeExpression == Name;

        public override IList<IPythonSymbol> Members
        {
            get
            {
                // The flag is set before filling. As a result, a fill that throws is not retried,
                // and any members added before the failure stay in the list.
                if (!membersAdded)
                {
                    membersAdded = true;
                    AddMembers(base.Members);
                }

                return base.Members;
            }
        }

        public static IPythonTypeSymbol GetType(string name) => types.FirstOrDefault(t => t.Name == name);

        public static bool ContainsType(IPythonSymbol symbol) => symbol is IPythonTypeSymbol type && types.Contains(type);

        private void AddMembers(IList<IPythonSymbol> members)
        {
            engine ??= IronPython.Hosting.Python.CreateEngine();
            var ops = engine.Operations;
            // Evaluates the type expression; for example, "type(lambda: None)" gives the function
            // type object.
            object type = engine.Execute(typeExpression);
            Description = Safe(() => ops.GetDocumentation(type));
            foreach (string name in ops.GetMemberNames(type))
            {
                object value = ops.GetMember(type, name);
                PythonSymbol member;
                // Callables that are themselves types, such as nested classes, are recorded as
                // fields rather than methods.
                if (ops.IsCallable(value) && value is not IronPython.Runtime.Types.PythonType)
                {
                    // The longest signature, like "list split(str self, str sep, Int32 maxsplit)": its parameter names.
                    var method = new PythonMethodSymbol(name, this);
                    // Picks the longest call signature by string length. A failing lookup, or no
                    // signature at all, gives an empty string.
                    string signature = Safe(() => ops.GetCallSignatures(value).OrderBy(x => x.Length).LastOrDefault()) ?? string.Empty;
                    // When there is no '(', IndexOf gives -1, so start becomes 0 and the loop does
                    // not run, which leaves the method without parameters.
                    int depth = 0, start = signature.IndexOf('(') + 1;
                    for (int i = start; start > 0 && i < signature.Length; i++)
                    {
                        char c = signature[i];
                        // Brackets raise the depth, so a comma inside a bracketed type name does
                        // not end a parameter.
                        depth += c == '[' ? 1 : c == ']' ? -1 : 0;
                        if (depth == 0 && (c == ',' || c == ')'))
                        {
                            string parameter = signature.Substring(start, i - start).Trim().Split(' ').Last().TrimEnd('\u00f8');
                            if (parameter.Length > 0 && parameter != "self")
                                method.Parameters.Add(new PythonParameterSymbol(parameter, method));
                            // Moves start past the separator so the next piece begins after it.
                            start = i + 1;
                        }
                    }

                    member = method;
                }
                else
                {
                    member = new PythonFieldSymbol(name, this);
                }

                // Each member gets IronPython's documentation, or null when that lookup fails.
                member.Description = Safe(() => ops.GetDocumentation(value));
                members.Add(member);
            }
        }

        // IronPython fails to describe some of its members (under Mono): they go without description.
        private static string Safe(System.Func<string> get)
        {
            try
            {
                return get();
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The built-in primitive types.
    /// </summary>
    public class PythonPrimitiveTypeSymbol : PythonObjectTypeSymbol
    {
        /// <summary>
        /// The primitive types' own registry, which is again declared before the fields that fill
        /// it. Primitives are never added to the object-type list.
        /// </summary>
        private static readonly List<IPythonTypeSymbol> types = new();

        public static readonly PythonPrimitiveTypeSymbol IntType = new("int", "int");
        public static readonly PythonPrimitiveTypeSymbol FloatType = new("float", "float");
        public static readonly PythonPrimitiveTypeSymbol StringType = new("str", "str");
        public static readonly PythonPrimitiveTypeSymbol BoolType = new("bool", "bool");
        /// <summary>
        /// None's type expression differs from its name, so IsBuiltinName is false and it is not
        /// declared among a global module's types.
        /// </summary>
        public static readonly PythonPrimitiveTypeSymbol VoidType = new("None", "type(None)");

        private PythonPrimitiveTypeSymbol(string name, string typeExpression)
            : base(name, typeExpression, types)
        {
        }

        /// <summary>
        /// The new modifier hides the base members, so Types, GetType and ContainsType on this
        /// class search the primitive list only.
        /// </summary>
        public static new IList<IPythonTypeSymbol> Types => types;

        public static new IPythonTypeSymbol GetType(string name) => types.FirstOrDefault(t => t.Name == name);

        public static new bool ContainsType(IPythonSymbol symbol) => symbol is IPythonTypeSymbol type && types.Contains(type);
    }

    /// <summary>
    /// Tells whether a value of one type may be passed where another is expected.
    /// </summary>
    public static class PythonTypeChecker
    {
        /// <summary>
        /// The types accepted where an iterable is expected; str is among them.
        /// </summary>
        private static readonly IPythonTypeSymbol[] Iterables =
        {
            PythonObjectTypeSymbol.ListType, PythonObjectTypeSymbol.TupleType, PythonObjectTypeSymbol.DictType,
            PythonObjectTypeSymbol.SetType, PythonObjectTypeSymbol.RangeType, PythonPrimitiveTypeSymbol.StringType,
        };

        public static bool IsTypeCompatible(IPythonTypeSymbol type, IPythonTypeSymbol valueType)
        {
            // An unknown type on either side is accepted, and so is any value where object is
            // expected.
            if (type == null || valueType == null || type == valueType || type == PythonObjectTypeSymbol.ObjectType)
                return true;
            // An int is accepted where a float is expected. The reverse case falls through to the
            // base-type walk.
            if (type == PythonPrimitiveTypeSymbol.FloatType && valueType == PythonPrimitiveTypeSymbol.IntType)
                return true;
            if (type == PythonObjectTypeSymbol.IterableType && Iterables.Contains(valueType))
                return true;
            // Walks the value type's base chain, so a class is accepted where any of its ancestors
            // is expected. A value type that is not a class symbol skips the walk and is rejected.
            for (var baseType = (valueType as IPythonClassSymbol)?.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType == type)
                    return true;
            }

            return false;
        }
    }
}
