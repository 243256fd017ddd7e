/*
 * Resolves an imported Python module name to a module symbol. The first lookup builds a
 * process-wide map from the module names declared in IronPython's module assembly to their
 * implementing .NET types, and adds "clr". A name found in that map becomes an IronPython module
 * symbol; any other name falls back to a Python.NET module symbol. Each non-null result is cached
 * under its lower-cased name. All static state lives here, and only the name cache is shared under
 * the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Veldevik.Common.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Implements Python module loader for IronPython sources.
    /// </summary>
    public static class IronPythonModuleLoader
    {
        /// <summary>
        /// Name cache keyed by the lower-cased module name, so "Clr" and "clr" share one entry once
        /// either has loaded.
        /// </summary>
        private static IDictionary<string, IPythonModuleSymbol> importedModules =
            new Dictionary<string, IPythonModuleSymbol>();

        /// <summary>
        /// Module name to implementing type map, built once by TryGetTypeForModule; keys are
        /// case-sensitive.
        /// </summary>
        private static IDictionary<string, Type>? typesByModuleNames;

        /// <summary>
        /// Set only after LoadTypeByModuleNames returns, so a call that throws leaves it false and
        /// the next lookup retries the build.
        /// </summary>
        private static bool typesByModuleNamesLoadAttempted;

        private static object loaderSyncObject = new();

        /// <summary>
        /// Clears module cache.
        /// </summary>
        public static void Clear()
        {
            // Only the name cache is emptied: the type map and the per-type cache inside
            // IronPythonModuleSymbol.CreateFrom keep their entries, so a reload of the same module
            // returns the earlier symbol.
            lock (loaderSyncObject)
            {
                importedModules.Clear();
            }
        }

        /// <summary>
        /// Loads IronPython module with specified name.
        /// </summary>
        /// <param name="codeEnvironment">
        /// Project source environment that specifies all required assemblies for the code analysis.
        /// </param>
        /// <param name="moduleName">
        /// Specifies name of the module.
        /// </param>
        public static IPythonModuleSymbol? LoadModule(ICodeEnvironment codeEnvironment, string moduleName)
        {
            // The lower-cased form is only the cache key, while the type lookup below uses the
            // name as given; for "Clr" the key is "clr", but "Clr" misses the "clr" entry and
            // takes the Python.NET path.
            string moduleNameLower = moduleName.ToLower();
            IPythonModuleSymbol? module;

            lock (loaderSyncObject)
            {
                if (importedModules.TryGetValue(moduleNameLower, out module))
                {
                    return module;
                }
            }

            // The type lookup and symbol build run outside the lock.
            var type = TryGetTypeForModule(moduleName);

            if (type != null)
            {
                module = IronPythonModuleSymbol.CreateFrom(type.Assembly.Location, type, codeEnvironment);
            }
            else
            {
                // A name with no IronPython type goes to the Python.NET loader with an empty file
                // name.
                module = PythonNETModuleSymbol.CreateFrom(
                    fileName: string.Empty, moduleName, codeEnvironment);
            }

            lock (loaderSyncObject)
            {
                if (module != null)
                {
                    // A null result is not stored, so a failed name is tried again on every call.
                    importedModules[moduleNameLower] = module;
                }
            }

            return module;
        }

        private static Type? LoadClrModule()
        {
            var asm = PythonNETTypeResolver.FindOrLoadAssembly("IronPython");
            return asm?.GetType("IronPython.Runtime.ClrModule");
        }

        private static IDictionary<string, Type> LoadTypeByModuleNames()
        {
            IDictionary<string, Type> dictionary = new Dictionary<string, Type>();
            Assembly? asm = PythonNETTypeResolver.FindOrLoadAssembly("IronPython.Modules");

            if (asm is not null)
            {
                // Each assembly-level PythonModuleAttribute supplies the module name as its first
                // constructor argument and the implementing type as its second.
                dictionary = asm.GetCustomAttributesData()
                    .Where(x => x.AttributeType.FullName == "IronPython.Runtime.PythonModuleAttribute")
                    .ToDictionary(x => (string)x.ConstructorArguments[0].Value!, x => (Type)x.ConstructorArguments[1].Value!);
            }

            Type? clrModule = LoadClrModule();
            if (clrModule is not null)
            {
                // "clr" is taken from the runtime assembly, and this assignment replaces any "clr"
                // entry that came from the attributes.
                dictionary["clr"] = clrModule;
            }

            return dictionary;
        }

        private static Type? TryGetTypeForModule(string moduleName)
        {
            if (!typesByModuleNamesLoadAttempted)
            {
                typesByModuleNames = LoadTypeByModuleNames();
                typesByModuleNamesLoadAttempted = true;
            }

            if (typesByModuleNames == null)
                return null;

            if (typesByModuleNames.TryGetValue(moduleName, out Type? type))
                return type;

            return null;
        }
    }
}
