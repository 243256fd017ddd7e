/*
 * Wraps a .NET Type as a Python class symbol so that reflected members can be looked up like
 * Python ones. CreateFrom caches one symbol per Type in a static dictionary and builds new ones
 * through the replaceable CreateTypeSymbolFunc. The constructor only loads the description.
 * Members are built lazily on the first read of Members: public instance and static methods,
 * properties, fields, events and public constructors are each wrapped in a symbol, and a
 * name-keyed index is then rebuilt for FindMember. Constructor searches that same list for the
 * first method flagged IsConstructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Veldevik.Syntax.Parsers.Python;
using Veldevik.Common.Python;
#nullable disable warnings
#nullable disable annotations

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public class PythonNETTypeSymbol : PythonTypeSymbol, IPythonClassSymbol
    {
        /// <summary>
        /// Cache shared by all instances and keyed by Type, so repeated CreateFrom calls for one
        /// Type return the same symbol.
        /// </summary>
        private static IDictionary<Type, IPythonTypeSymbol> types =
            new Dictionary<Type, IPythonTypeSymbol>();

        /// <summary>
        /// Filled only by BuildFastMembers. Overloads share a name, so the member added last for a
        /// name is the one stored. Example: two Write overloads leave the second in the index.
        /// </summary>
        private IDictionary<string, IPythonSymbol> fastMembers =
            new Dictionary<string, IPythonSymbol>();

        private IList<IPythonSymbol> members;

        private Type type;

        public PythonNETTypeSymbol(string name, Type type)
            : base(name, null)
        {
            SymbolKind = PythonSymbolKind.Class;
            this.type = type;
            LoadSymbol();
        }

        /// <summary>
        /// Factory used by CreateFrom for uncached types. It defaults to CreateTypeSymbol and can
        /// be replaced to return a different symbol type.
        /// </summary>
        public static Func<string, Type, IPythonTypeSymbol> CreateTypeSymbolFunc { get; set; }
            = CreateTypeSymbol;

        public IPythonClassSymbol BaseType { get; set; }

        public Type Type
        {
            get { return type; }
        }

        public IList<IPythonSymbol> Members
        {
            get
            {
                // The field is assigned before AddTypeMembers runs, so its own reads of Members
                // return this list instead of starting the build again.
                if (members == null)
                {
                    members = new List<IPythonSymbol>();
                    AddTypeMembers();
                }

                return members;
            }

            // Assigning a list does not rebuild fastMembers, which FindMember reads.
            set
            {
                members = value;
            }
        }

        /// <summary>
        /// Reading this forces the lazy member build. It returns null if no wrapped method is
        /// flagged IsConstructor.
        /// </summary>
        public IPythonSymbol Constructor
        {
            get
            {
                foreach (IPythonSymbol symbol in Members)
                {
                    var methodSymbol = symbol as IPythonMethodSymbol;
                    if (methodSymbol != null)
                    {
                        if (methodSymbol.IsConstructor)
                            return methodSymbol;
                    }
                }

                return null;
            }
        }

        public static IPythonTypeSymbol CreateTypeSymbol(string typeName, Type type)
        {
            var typeSymbol = new PythonNETTypeSymbol(typeName, type);
            return typeSymbol;
        }

        /// <summary>
        /// A new symbol's name is trimmed for generic types. Example: a type named List`1 gets the
        /// name List.
        /// </summary>
        public static IPythonTypeSymbol CreateFrom(Type type)
        {
            if (!types.TryGetValue(type, out var typeSymbol))
            {
                var typeName = GetGenericTypeName(type, type.Name, false);
                typeSymbol = CreateTypeSymbolFunc(typeName, type);
                types[type] = typeSymbol;
            }

            return typeSymbol;
        }

        public void AddField(string fieldName)
        {
        }

        /// <summary>
        /// Reading Members first ensures the lazy build, and with it the fastMembers index, has run
        /// before the lookup.
        /// </summary>
        public IPythonSymbol FindMember(string name)
        {
            if (Members != null && fastMembers.TryGetValue(name, out var symbol))
            {
                return symbol;
            }

            return null;
        }

        public override string GetDisplayName()
        {
            // The cast to object makes this a reference null check rather than a use of Type's
            // equality operator.
            if ((object)type != null)
            {
                // Uses the full name, and generic types get a [] suffix. Example:
                // System.Collections.Generic.List`1 shows as System.Collections.Generic.List[].
                return GetGenericTypeName(type, type.FullName, true);
            }

            return base.GetDisplayName();
        }

        /// <summary>
        /// IsSpecialName marks compiler-generated methods such as property and event accessors and
        /// operators. These are left out because properties and events are wrapped separately.
        /// </summary>
        protected virtual bool IsSpecialMethod(MethodBase method)
        {
            return IsSpecialMember(method) || method.IsSpecialName;
        }

        protected virtual bool IsSpecialConstructor(ConstructorInfo constructor)
        {
            // Non-public constructors are excluded on top of the IsSpecialMember hook.
            return IsSpecialMember(constructor) || !constructor.IsPublic;
        }

        protected virtual bool IsSpecialMember(MemberInfo member)
        {
            // Hook that returns false by default, so every member is kept unless a subclass
            // overrides it.
            return false;
        }

        /// <summary>
        /// Each member is wrapped in its own try block, so one that throws while being wrapped is
        /// skipped and the rest still load. The order is methods, properties, fields, constructors,
        /// then events, and it decides which same-named symbol BuildFastMembers keeps, namely the
        /// last one. GetConstructors without flags returns only public instance constructors.
        /// </summary>
        protected virtual void AddTypeMembers()
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static))
            {
                try
                {
                    if (!IsSpecialMethod(method))
                        Members.Add(new PythonNETMethodSymbol(method.Name, this, method));
                }
                catch
                {
                }
            }

            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static))
            {
                try
                {
                    if (!IsSpecialMember(property))
                        Members.Add(new PythonNETPropertySymbol(property.Name, this, property));
                }
                catch
                {
                }
            }

            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static))
            {
                try
                {
                    if (!IsSpecialMember(field))
                        Members.Add(new PythonNETFieldSymbol(field.Name, this, field));
                }
                catch
                {
                }
            }

            foreach (ConstructorInfo constructor in type.GetConstructors())
            {
                try
                {
                    if (!IsSpecialConstructor(constructor))
                        Members.Add(new PythonNETMethodSymbol(constructor.Name, this, constructor));
                }
                catch
                {
                }
            }

            foreach (EventInfo evn in type.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static))
            {
                try
                {
                    if (!IsSpecialMember(evn))
                        Members.Add(new PythonNETEventSymbol(evn.Name, this, evn));
                }
                catch
                {
                }
            }

            // The index is built only after every member has been added.
            BuildFastMembers();
        }

        protected void BuildFastMembers()
        {
            // Clearing first means the index reflects only the current Members list.
            fastMembers.Clear();
            foreach (IPythonSymbol symbol in Members)
            {
                fastMembers[symbol.Name] = symbol;
            }
        }

        protected virtual void LoadSymbol()
        {
            // Called from the constructor, so the description is set before any member is loaded.
            Description = DescriptionHelper.GetDescription(type);
        }

        private static string GetGenericTypeName(Type type, string typeName, bool withSuffix)
        {
            // Only generic types are trimmed at the first backtick. With withSuffix set, [] is
            // appended. Non-generic names, and generic names without a backtick, are returned
            // unchanged.
            if (type.IsGenericType)
            {
                var index = typeName.IndexOf('`');
                if (index >= 0)
                {
                    return typeName.Substring(0, index) + (withSuffix ? "[]" : string.Empty);
                }
            }

            return typeName;
        }
    }
}
