using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Veldevik.Syntax;

using Veldevik.Common;
using Veldevik.Common.Python;
using Veldevik.Common.DotNet.DefaultAssemblies;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    /// <summary>
    /// Implements helper class to resolve .NET types for the
    /// Python.NET module loader. Also handles <see cref="ICodeEnvironment"/>.
    /// Support all techniques that allows to resolve auxilliary data for the code analysis.
    /// </summary>
    public static class PythonNETTypeResolver
    {
        /// <summary>
        /// One type map per environment, matched by CodeEnvironmentComparer; a null environment
        /// uses DefaultCodeEnvironmentCache instead.
        /// </summary>
        private static readonly Dictionary<ICodeEnvironment?, IDictionary<string, Type>> TypeCache =
            new(CodeEnvironmentComparer.Default);

        private static readonly IDictionary<string, Type> DefaultCodeEnvironmentCache =
            new Dictionary<string, Type>(StringComparer.Ordinal);

        private static IDictionary<string, Assembly>? assemblies;

        /// <summary>
        /// Gets dictionary with loaded assemblies for the current application domain.
        /// </summary>
        public static IDictionary<string, Assembly> Assemblies
        {
            get
            {
                // A snapshot of the assemblies loaded when this is first read. Assemblies loaded
                // later enter only through FindOrLoadAssembly, keyed by the reference string. When
                // two assemblies share a simple name, the last one wins.
                if (assemblies == null)
                {
                    assemblies = new Dictionary<string, Assembly>();
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        assemblies[assembly.GetName().Name!] = assembly;
                    }
                }

                return assemblies;
            }
        }

        /// <summary>
        /// Clears type cache.
        /// </summary>
        public static void ClearCache()
        {
            // The Assemblies map is not cleared, so load results, including failures, persist.
            TypeCache.Clear();
            DefaultCodeEnvironmentCache.Clear();
        }

        /// <summary>
        /// Finds or loads assembly with specified reference.
        /// </summary>
        /// <param name="reference">Reference to the assembly (file name of library for example).</param>
        public static Assembly? FindOrLoadAssembly(string reference)
        {
            bool IsNameWithDllExtension(string fileName) => Path
                .GetExtension(fileName)
                .Equals(".dll", StringComparison.OrdinalIgnoreCase);

            // The key is the reference exactly as given, so "IronPython" and "IronPython.dll" are
            // separate entries.
            if (!Assemblies.TryGetValue(reference, out Assembly? asm))
            {
                try
                {
                    if (PathUtilities.IsPathFullyQualified(reference))
                    {
                        asm = Assembly.LoadFrom(reference);
                    }
                    else if (IsNameWithDllExtension(reference))
                    {
                        // "Foo.dll" is loaded by assembly name "Foo", not as a file path.
                        asm = Assembly.Load(Path.GetFileNameWithoutExtension(reference)!);
                    }
                    else
                    {
                        asm = Assembly.Load(reference);
                    }
                }
                catch
                {
                }

                // Stores null when loading failed, so the failure is remembered and never retried,
                // and callers get null.
                Assemblies[reference] = asm!;
            }

            return asm;
        }

        /// <summary>
        /// Gets list of the assemblies for the project source source environment.
        /// </summary>
        /// <param name="codeEnvironment">
        /// Project source environment that specifies all required assemblies for the code analysis.
        /// Can be <b>null</b>.
        /// </param>
        public static string[] GetAssemblies(ICodeEnvironment? codeEnvironment)
        {
            var list = codeEnvironment?.References ?? Array.Empty<string>();

            // Framework references come first, so a project reference that differs only in case is
            // dropped.
            return RemoveDuplicateReferences(
                MinimalDotNetCoreDependenciesService.GetReferences(
                    codeEnvironment?.Technology ?? TechnologyEnvironment.Unspecified,
                    includeBasicFramework: true,
                    includeLateBoundDependencies: false,
                    targetFramework: null,
                    addDefaultAssemblyReferences: false).Concat(list)
                ).ToArray();
        }

        /// <summary>
        /// Loads .NET types for the specified project source environment.
        /// </summary>
        /// <param name="codeEnvironment">
        /// Project source environment that specifies all required assemblies for the code analysis.
        /// Can be <b>null</b>.
        /// </param>
        public static IDictionary<string, Type> LoadTypes(ICodeEnvironment? codeEnvironment)
        {
            IDictionary<string, Type> dictionary;

            if (codeEnvironment == null)
            {
                dictionary = DefaultCodeEnvironmentCache;

                // An empty map triggers a reload, so if no types load, the work repeats on every
                // call.
                if (dictionary.Count == 0)
                {
                    InternalLoadTypes(codeEnvironment, dictionary);
                }
            }
            else if (!TypeCache.TryGetValue(codeEnvironment, out dictionary))
            {
                dictionary = new Dictionary<string, Type>(StringComparer.Ordinal);
                TypeCache.Add(codeEnvironment, dictionary);

                InternalLoadTypes(codeEnvironment, dictionary);
            }

            return dictionary;
        }

        /// <summary>
        /// Finds .NET Type with specified name.
        /// </summary>
        /// <param name="name">The name of the type.</param>
        /// <param name="codeEnvironment">
        /// Project source environment that specifies all required assemblies for the code analysis.
        /// Can be <b>null</b>.
        /// </param>
        public static Type? FindType(string name, ICodeEnvironment? codeEnvironment)
        {
            if (LoadTypes(codeEnvironment).TryGetValue(name, out Type? type))
                return type;
            return null;
        }

        /// <summary>
        /// Gets collection of the .NET Types for the specified namespace.
        /// </summary>
        /// <param name="nameSpace">Name of the namespace.</param>
        /// <param name="codeEnvironment">
        /// Project source environment that specifies all required assemblies for the code analysis.
        /// Can be <b>null</b>.
        /// </param>
        public static IList<Type> GetTypes(string nameSpace, ICodeEnvironment? codeEnvironment)
        {
            var list = new List<Type>();
            var typeDictionary = LoadTypes(codeEnvironment);

            // The trailing dot keeps "System" from matching "SystemX.Foo"; types in deeper
            // namespaces such as "System.IO" still match "System".
            string nameSpacePrefix = nameSpace + ".";

            foreach (var type in typeDictionary.Values)
            {
                if (type.FullName!.StartsWith(nameSpacePrefix))
                {
                    list.Add(type);
                }
            }

            return list;
        }

        private static void InternalLoadTypes(
            ICodeEnvironment? codeEnvironment,
            IDictionary<string, Type> typeDictionary)
        {
            var assemblies = GetAssemblies(codeEnvironment);

            foreach (var reference in assemblies)
            {
                var asm = FindOrLoadAssembly(reference);

                if (asm != null)
                {
                    try
                    {
                        Type[] types = null;

                        try
                        {
                            types = asm.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            // On a partial load, the array holds null for each type that failed,
                            // hence the null check below.
                            types = e.Types;
                        }

                        foreach (var t in types)
                        {
                            if (t is not null)
                            {
                                if (IsSpecialType(t))
                                {
                                    continue;
                                }

                                if (codeEnvironment is not null)
                                {
                                    // Types in imported namespaces are also registered by short
                                    // name, and a later assembly overwrites an earlier type with
                                    // the same short name. Full names are always registered.
                                    if (codeEnvironment.Imports.Contains(t.Namespace!))
                                    {
                                        typeDictionary[t.Name] = t;
                                    }
                                }

                                typeDictionary[t.FullName!] = t;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        private static bool IsSpecialType(Type type)
        {
            // Keeps only top-level public types: IsNotPublic covers non-public top-level types,
            // and every nested type is excluded whatever its visibility.
            return
                type.IsSpecialName ||
                type.IsNotPublic ||
                type.IsNestedPublic ||
                type.IsNestedPrivate ||
                type.IsNestedAssembly ||
                type.IsNestedFamily ||
                type.IsNestedFamANDAssem ||
                type.Name.StartsWith("$$") ||
                type.Name.StartsWith("<") ||
                type.Name.StartsWith("__");
        }

        private static IEnumerable<string> RemoveDuplicateReferences(IEnumerable<string> references)
        {
            var existingReferences = new HashSet<string>();
            foreach (var item in references)
            {
                // The comparison ignores case and keeps the first spelling; the check scans the
                // set linearly.
                if (!existingReferences.Contains(item, StringComparer.OrdinalIgnoreCase))
                {
                    existingReferences.Add(item);
                    yield return item;
                }
            }
        }
    }
}
