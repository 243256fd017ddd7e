/*
 * Extends the Python semantic model so that imports can name .NET namespaces, and wraps reflected
 * .NET members as Python symbols. When the module loader gives no module for an import, a
 * namespace module is made instead if any referenced type lies in that namespace. A namespace
 * module's members are the types of that namespace plus one module for each direct sub-namespace,
 * and they are built on the first read of Members. Each method, property, field and event symbol
 * takes its type, its static or instance scope and its description from the reflection object it
 * is built from; types are turned into symbols through PythonNETTypeSymbol.CreateFrom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// A semantic model that also resolves imports of .NET namespaces.
    /// </summary>
    public class PythonNETSemanticModel : PythonSemanticModel
    {
        /// <summary>Creates the parser of an imported module file.</summary>
        protected virtual PythonParser CreateParser() => new PythonNETParser();

        /// <summary>
        /// The module of the edited file gets an empty name, so its AddTypeMembers adds nothing.
        /// </summary>
        protected override IPythonModuleSymbol CreateModuleSymbol(PythonParser parser) =>
            new PythonNETModuleSymbol(parser.FileName, string.Empty, null, CodeEnvironment, parser.Classifier);

        /// <summary>
        /// A module from the loader takes precedence. Only when the loader gives null is the name
        /// tried as a namespace, and the result is null when both fail.
        /// </summary>
        protected override IPythonModuleSymbol LoadModule(string moduleName) =>
            PythonModuleLoader.LoadModule(CodeEnvironment, moduleName, GetModulePath(), CreateParser) ??
            PythonNETModuleSymbol.CreateFrom(string.Empty, moduleName, CodeEnvironment);
    }

    /// <summary>
    /// A module whose members are the types and sub-namespaces of a .NET namespace.
    /// </summary>
    public class PythonNETModuleSymbol : PythonModuleSymbol
    {
        private readonly ICodeEnvironment codeEnvironment;
        private readonly string nameSpace;
        private bool membersAdded;

        public PythonNETModuleSymbol(
            string fileName,
            string name,
            IPythonSymbol containingSymbol,
            ICodeEnvironment codeEnvironment,
            IPythonClassifier classifier)
            : base(fileName, name, containingSymbol, classifier)
        {
            this.codeEnvironment = codeEnvironment;
            nameSpace = name;
            // Both scope flags are set, so the namespace's static and instance members are
            // offered.
            Scope = PythonScope.Instance | PythonScope.Static;
            if (!string.IsNullOrEmpty(name))
                Description = "namespace " + name;
        }

        public override IList<IPythonSymbol> Members
        {
            get
            {
                // The flag is set before filling, so the list is built once. Sub-namespace modules
                // fill their own lists only when those lists are read in turn.
                if (!membersAdded)
                {
                    membersAdded = true;
                    AddTypeMembers();
                }

                return base.Members;
            }
        }

        /// <summary>The module of namespace <paramref name="name"/>, null if no referenced type is in it.</summary>
        public static IPythonModuleSymbol CreateFrom(string fileName, string name, ICodeEnvironment codeEnvironment) =>
            PythonNETTypeResolver.GetTypes(name, codeEnvironment).Count > 0
                ? new PythonNETModuleSymbol(fileName, name, null, codeEnvironment, null)
                : null;

        protected virtual void AddTypeMembers()
        {
            if (string.IsNullOrEmpty(nameSpace))
                return;

            var subSpaces = new SortedSet<string>();
            // Distinct drops repeated Type entries before they can become duplicate symbols.
            foreach (var type in PythonNETTypeResolver.GetTypes(nameSpace, codeEnvironment).Distinct())
            {
                if (type.Namespace == nameSpace)
                {
                    if (!IsSpecialType(type))
                        base.Members.Add(PythonNETTypeSymbol.CreateFrom(type));
                }
                else if (type.Namespace != null)
                {
                    // This relies on every other type having a namespace below nameSpace. For
                    // nameSpace "System" and a type namespace of "System.Collections.Generic", the
                    // segment after "System." is "Collections", and the sorted set keeps one entry
                    // per segment.
                    subSpaces.Add(type.Namespace.Substring(nameSpace.Length + 1).Split('.')[0]);
                }
            }

            foreach (var subSpace in subSpaces)
                base.Members.Add(new PythonNETModuleSymbol(FileName, nameSpace + "." + subSpace, this, codeEnvironment, null) { Name = subSpace });
        }

        /// <summary>
        /// Leaves out types not visible outside their assembly, types with special names, and names
        /// beginning with "&lt;" or "$$".
        /// </summary>
        protected virtual bool IsSpecialType(Type type) =>
            !type.IsVisible || type.IsSpecialName || type.Name.StartsWith("<") || type.Name.StartsWith("$$");
    }

    public class PythonNETMethodSymbol : PythonMethodSymbol
    {
        public PythonNETMethodSymbol(string name, IPythonSymbol containingSymbol, MethodBase methodInfo)
            : base(name, containingSymbol)
        {
            MethodInfo = methodInfo;
            // Only methods get a return type. Constructors come as ConstructorInfo, which is not a
            // MethodInfo, so they keep a null ReturnType.
            Scope = methodInfo.IsStatic ? PythonScope.Static : PythonScope.Instance;
            Description = DescriptionHelper.GetDescription(methodInfo);
            if (methodInfo is MethodInfo method)
                ReturnType = PythonNETTypeSymbol.CreateFrom(method.ReturnType);

            foreach (var p in methodInfo.GetParameters())
            {
                Parameters.Add(new PythonParameterSymbol(p.Name, this)
                {
                    ParameterType = PythonNETTypeSymbol.CreateFrom(p.ParameterType),
                    IsOptional = p.IsOptional,
                });
                // A single params-array parameter makes the whole method take open arguments.
                OpenArgs |= p.IsDefined(typeof(ParamArrayAttribute), false);
            }
        }

        public MethodBase MethodInfo { get; }

        /// <summary>
        /// Constructor status comes from reflection, not from the base class's "__init__" name
        /// rule.
        /// </summary>
        public override bool IsConstructor => MethodInfo is ConstructorInfo;
    }

    public class PythonNETPropertySymbol : PythonSymbol, IPythonPropertySymbol
    {
        public PythonNETPropertySymbol(string name, IPythonSymbol containingSymbol, PropertyInfo propertyInfo)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Property;
            PropertyType = PythonNETTypeSymbol.CreateFrom(propertyInfo.PropertyType);
            // GetGetMethod and GetSetMethod without arguments return only public accessors. The
            // getter decides when there is one, so a property with neither public accessor counts
            // as an instance member.
            Scope = (propertyInfo.GetGetMethod() ?? propertyInfo.GetSetMethod())?.IsStatic == true ? PythonScope.Static : PythonScope.Instance;
            Description = DescriptionHelper.GetDescription(propertyInfo);
        }

        public IPythonTypeSymbol PropertyType { get; set; }

        public override string GetDataType() => PropertyType?.Name ?? string.Empty;
    }

    public class PythonNETFieldSymbol : PythonFieldSymbol
    {
        public PythonNETFieldSymbol(string name, IPythonSymbol containingSymbol, FieldInfo fieldInfo)
            : base(name, containingSymbol)
        {
            FieldType = PythonNETTypeSymbol.CreateFrom(fieldInfo.FieldType);
            Scope = fieldInfo.IsStatic ? PythonScope.Static : PythonScope.Instance;
            Description = DescriptionHelper.GetDescription(fieldInfo);
        }
    }

    public class PythonNETEventSymbol : PythonSymbol, IPythonEventSymbol
    {
        public PythonNETEventSymbol(string name, IPythonSymbol containingSymbol, EventInfo eventInfo)
            : base(name, containingSymbol)
        {
            SymbolKind = PythonSymbolKind.Event;
            EventType = PythonNETTypeSymbol.CreateFrom(eventInfo.EventHandlerType);
            // Events follow the same rule: they are static only when a public add accessor exists
            // and is static.
            Scope = eventInfo.GetAddMethod()?.IsStatic == true ? PythonScope.Static : PythonScope.Instance;
            Description = DescriptionHelper.GetDescription(eventInfo);
        }

        public IPythonTypeSymbol EventType { get; set; }

        public override string GetDataType() => EventType?.Name ?? string.Empty;
    }
}
