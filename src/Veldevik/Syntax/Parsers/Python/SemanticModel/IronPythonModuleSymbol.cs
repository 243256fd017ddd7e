/*
 * Wraps a .NET type as a Python module symbol whose members come from that type by reflection.
 * CreateFrom makes one symbol per type and caches it process-wide; the constructor reads the
 * description through LoadSymbol only when a type is given. When a symbol is static,
 * AddTypeMembers exposes the type's public static methods and properties; otherwise it exposes the
 * nested types that pass IsSpecialType. The base members are then added after them. With no type,
 * as for a symbol built from a parsed file, only the base members and base description remain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Veldevik.Syntax;

using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Represents IronPython module symbol in the IronPython semantic analysis.
    /// </summary>
    public class IronPythonModuleSymbol : PythonNETModuleSymbol
    {
        /// <summary>
        /// Per-type cache shared by all environments: the environment passed on the first
        /// CreateFrom for a type is the one kept, and later calls for that type get the same
        /// symbol.
        /// </summary>
        private static IDictionary<Type, IPythonModuleSymbol> modules =
            new Dictionary<Type, IPythonModuleSymbol>();

        private Type? module;

        /// <summary>
        /// Initializes new instance of the <see cref="IronPythonModuleSymbol"/> class.
        /// </summary>
        public IronPythonModuleSymbol(
            string? fileName,
            string name,
            Type? module,
            ICodeEnvironment codeEnvironment,
            IPythonClassifier? classifier)
        : base(fileName, name, null, codeEnvironment, classifier)
        {
            this.module = module;

            // Only a type named ClrModule is given static scope here.
            if (module?.Name == "ClrModule")
            {
                Scope = PythonScope.Static;
            }

            if (module != null)
            {
                // A virtual call made from the constructor, so an override runs before a derived
                // constructor's body.
                LoadSymbol();
            }
        }

        /// <summary>
        /// Creates Python module symbol for specified type.
        /// </summary>
        /// <param name="fileName">Name of the file that corresponds to this module.</param>
        /// <param name="type"><see cref="Type"/> that corresponds to this module.</param>
        /// <param name="codeEnvironment">Current code execution environment.</param>
        public static IPythonModuleSymbol CreateFrom(
            string? fileName,
            Type type,
            ICodeEnvironment codeEnvironment)
        {
            IPythonModuleSymbol moduleSymbol;

            // The cache lookup and insert share one lock on the dictionary, so each type is built
            // at most once.
            lock (modules)
            {
                if (!modules.TryGetValue(type, out moduleSymbol))
                {
                    moduleSymbol = new IronPythonModuleSymbol(
                        fileName: fileName,
                        name: type.Name,
                        module: type,
                        codeEnvironment: codeEnvironment,
                        classifier: null);

                    // Marked non-global before it is cached, so every caller sees the same flag.
                    moduleSymbol.IsGlobal = false;
                    modules[type] = moduleSymbol;
                }
            }

            return moduleSymbol;
        }

        /// <inheritdoc/>
        protected override void AddTypeMembers()
        {
            if (module != null)
            {
                if (IsStatic)
                {
                    foreach (var methodInfo in module.GetMethods(
                        BindingFlags.Static | BindingFlags.Public))
                    {
                        // Each member is wrapped on its own, so one that throws while being built
                        // is dropped and the rest still load.
                        try
                        {
                            // Special-name methods such as property accessors are left out; those
                            // properties are added by the next loop instead.
                            if (!methodInfo.IsSpecialName)
                            {
                                Members.Add(new PythonNETMethodSymbol(
                                    name: methodInfo.Name,
                                    containingSymbol: this,
                                    methodInfo: methodInfo));
                            }
                        }
                        catch
                        {
                        }
                    }

                    foreach (var propertyInfo in module.GetProperties(
                        BindingFlags.Static | BindingFlags.Public))
                    {
                        try
                        {
                            Members.Add(new PythonNETPropertySymbol(
                                name: propertyInfo.Name,
                                containingSymbol: this,
                                propertyInfo: propertyInfo));
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Non-static symbols list only nested types, and never the methods or
                    // properties of the module type.
                    var nestedTypes = module.GetNestedTypes(
                        BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
                    foreach (var type in nestedTypes)
                    {
                        try
                        {
                            if (!IsSpecialType(type))
                            {
                                Members.Add(PythonNETTypeSymbol.CreateFrom(type));
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Base members are added after the reflected ones and also run when no type is set.
            base.AddTypeMembers();
        }

        /// <summary>
        /// Loads information about module.
        /// </summary>
        protected virtual void LoadSymbol()
        {
            // Called only from the constructor, and only when a type is present.
            Description = DescriptionHelper.GetDescription(module);
            return;
        }
    }
}
