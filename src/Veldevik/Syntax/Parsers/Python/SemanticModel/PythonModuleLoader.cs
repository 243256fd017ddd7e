/*
 * Turns a Python import name into a .py or .pyi file, or a package's __init__ file, found under a
 * list of search directories. It then parses that file and caches the module symbol under the
 * lowercased path. LoadModule calls ResolvePath, which probes the directories from GetSearchPaths,
 * and then the private LoadFile overload. That overload checks importedModules and fileDates under
 * loaderSyncObject, and it parses again only when the recorded write time no longer matches. All
 * cache state is static and shared by every caller, and Clear empties both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Veldevik.Syntax.Parsers.Python;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel
{
    public static class PythonModuleLoader
    {
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public static void Clear()
        {
            // Both dictionaries are cleared under the same lock LoadFile uses, so a clear never
            // interleaves with a cache read or update.
            lock (loaderSyncObject)
            {
                fileDates.Clear();
                importedModules.Clear();
            }
        }

        /// <summary>
        /// Loads the module.
        /// </summary>
        /// <param name="codeEnvironment">The code environment.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="modulePath">The module path.</param>
        /// <param name="createParserFunc">The create parser function.</param>
        public static IPythonModuleSymbol? LoadModule(
            Veldevik.Common.Python.ICodeEnvironment codeEnvironment,
            string moduleName, string modulePath,
            Func<PythonParser>? createParserFunc = null)
        {
            string? path = ResolvePath(codeEnvironment, modulePath, moduleName);
            // ResolvePath reports every miss as string.Empty rather than null, so this check
            // covers all failures.
            if (!string.IsNullOrEmpty(path))
            {
                return LoadFile(codeEnvironment, path, createParserFunc);
            }

            return null;
        }

        /// <summary>
        /// Gets the search paths.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="modulePath">The module path.</param>
        /// <param name="codeEnvironment">The code environment.</param>
        public static IList<string> GetSearchPaths(
            string path, string? modulePath,
            Veldevik.Common.Python.ICodeEnvironment? codeEnvironment)
        {
            IList<string> searchPaths = new List<string>();
            // A leading dot marks a relative import, which searches only the importing module's
            // directory. Other imports search the environment's paths, then the assembly lib path,
            // then the Python lib path and its site-packages, in that order.
            if (path.StartsWith("."))
            {
                if (!string.IsNullOrEmpty(modulePath))
                {
                    searchPaths.Add(modulePath!);
                }
            }
            else
            {
                if (codeEnvironment is not null)
                {
                    foreach (var searchPath in codeEnvironment.ModulesSearchPaths)
                    {
                        searchPaths.Add(searchPath);
                    }
                }

                var assemblyPath = Veldevik.Common.Python.CodeEnvironment
                    .AssemblyLibPath;
                if (!string.IsNullOrEmpty(assemblyPath))
                {
                    searchPaths.Add(assemblyPath);
                }

                var pythonPath = Veldevik.Common.Python.CodeEnvironment
                    .PythonLibPath;
                if (!string.IsNullOrEmpty(pythonPath))
                {
                    searchPaths.Add(pythonPath);
                    searchPaths.Add(Path.Combine(pythonPath, "site-packages"));
                }

                // Duplicate directories are dropped so the same folder is not probed twice; the
                // relative branch returns at most one entry and skips this step.
                searchPaths = searchPaths.Distinct().ToArray();
            }

            return searchPaths;
        }

        /// <summary>
        /// Loads the file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        public static IStringList LoadFile(string fileName)
        {
            IStringList res = new StringList();
            var info = new FileInfo(fileName);
            if (info.Exists)
            {
                res.LoadFile(fileName);
            }

            return res;
        }

        /// <summary>
        /// Resolves the path.
        /// </summary>
        /// <param name="codeEnvironment">The code environment.</param>
        /// <param name="modulePath">The module path.</param>
        /// <param name="path">The path.</param>
        internal static string? ResolvePath(
            Veldevik.Common.Python.ICodeEnvironment? codeEnvironment,
            string? modulePath, string path)
        {
            // Names with invalid path characters or wildcards resolve to empty at once, and no
            // directory is probed.
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return string.Empty;
            }

            if (path.IndexOf('?') >= 0 || path.IndexOf('*') >= 0)
            {
                return string.Empty;
            }

            path = path.Replace("/", "\\");

            // A rooted path is used as given, but only if that exact file exists; search paths are
            // ignored.
            if (Path.IsPathRooted(path))
            {
                if (!File.Exists(path))
                {
                    return string.Empty;
                }

                return path;
            }

            // Search paths are computed before the dots are stripped, because GetSearchPaths
            // relies on the leading dot to choose the relative branch.
            var searchPaths = GetSearchPaths(path, modulePath, codeEnvironment);
            string parentPrefix = string.Empty;
            // Example: "..pkg.mod" loses its first dot to become ".pkg.mod", which gives parents =
            // 1 and prefix "..\\". The rest, "pkg.mod", turns into "pkg\\mod", so the result is
            // "..\\pkg\\mod". A single-dot ".mod" gives parents = 0 and just "mod".
            if (path.StartsWith("."))
            {
                path = path.Substring(1);
                int parents = path.Length - path.TrimStart('.').Length;
                parentPrefix = string.Concat(Enumerable.Repeat("..\\", parents));
                path = path.Substring(parents);
            }

            path = parentPrefix + path.Replace(".", "\\");

            // A bare "." leaves nothing to look up.
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            // In each directory a module file is tried before a package folder, and the first hit
            // in search order wins.
            foreach (var searchPath in searchPaths)
            {
                if (!string.IsNullOrEmpty(searchPath) &&
                    !string.IsNullOrWhiteSpace(searchPath))
                {
                    string? resFile = FindPath(searchPath, path);
                    if (!string.IsNullOrEmpty(resFile))
                    {
                        return resFile;
                    }

                    resFile = FindPackage(searchPath, path);
                    if (!string.IsNullOrEmpty(resFile))
                    {
                        return resFile;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether the file is up to date.
        /// </summary>
        private static bool IsUpToDate(string fileName)
        {
            lock (loaderSyncObject)
            {
                // A file with no recorded time is compared against DateTime.MinValue, which a real
                // write time will not match, so it counts as stale.
                if (!fileDates.TryGetValue(fileName.ToLower(), out var date))
                {
                    date = DateTime.MinValue;
                }

                return File.GetLastWriteTime(fileName) == date;
            }
        }

        /// <summary>
        /// Creates the parser.
        /// </summary>
        /// <param name="codeEnvironment">The code environment.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="createParserFunc">The create parser function.</param>
        private static PythonParser CreateParser(
            Veldevik.Common.Python.ICodeEnvironment codeEnvironment, string fileName,
            Func<PythonParser>? createParserFunc = null)
        {
            // The optional factory lets callers supply their own parser; the loader then fills in
            // file name, text, environment and model settings.
            var res = createParserFunc != null ? createParserFunc()
                : new PythonParser();
            res.FileName = fileName;
            // A missing file yields an empty StringList rather than an error.
            res.Strings = LoadFile(fileName);
            res.CodeEnvironment = codeEnvironment;
            res.Model.IsGlobal = false;

            return res;
        }

        /// <summary>
        /// Loads the file.
        /// </summary>
        /// <param name="codeEnvironment">The code environment.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="createParserFunc">The create parser function.</param>
        private static IPythonModuleSymbol? LoadFile(
            Veldevik.Common.Python.ICodeEnvironment codeEnvironment, string fileName,
            Func<PythonParser>? createParserFunc = null)
        {
            // The key is lowercased so paths that differ only in case share one cache entry;
            // IsUpToDate and the fileDates update use the same key.
            string lowerFileName = fileName.ToLower();

            lock (loaderSyncObject)
            {
                if (importedModules.TryGetValue(lowerFileName,
                    out var moduleSymbol))
                {
                    // A cached null is returned without parsing. It appears while the file is
                    // being parsed, so a nested load of the same file during ReparseText gets null
                    // instead of recursing. It also stays after a parse that produced no module,
                    // until Clear runs.
                    if (moduleSymbol is null || IsUpToDate(fileName))
                    {
                        return moduleSymbol;
                    }
                }

                // The null placeholder is stored before the lock is released, which is what marks
                // the file as in progress for other loads.
                importedModules[lowerFileName] = null;
            }

            // re-parse file.
            var parser = CreateParser(codeEnvironment, fileName,
                createParserFunc);
            // Parsing runs outside the lock, so loads of other files are not blocked while one
            // file is parsed.
            parser.ReparseText();

            IPythonModuleSymbol? resModule = parser.Model.ModuleSymbol;
            lock (loaderSyncObject)
            {
                if (resModule is not null)
                {
                    importedModules[lowerFileName] = resModule;
                    // The write time is stored with the module so IsUpToDate can detect a later
                    // edit and force a fresh parse.
                    fileDates[lowerFileName] = File.GetLastWriteTime(fileName);
                }
            }

            return resModule;
        }

        private static string? FindPackage(string basePath, string path)
        {
            var pkgPath = Path.Combine(basePath, path);
            // A stub __init__.pyi is preferred over __init__.py when a package has both.
            string? fileName = Path.Combine(pkgPath, "__init__.pyi");
            if (File.Exists(fileName))
            {
                return fileName;
            }

            fileName = Path.Combine(pkgPath, "__init__.py");
            if (File.Exists(fileName))
            {
                return fileName;
            }

            return null;
        }

        private static string? FindPath(string basePath, string path)
        {
            var fileName = Path.Combine(basePath, path);
            // Example: base "lib" and path "pkg\\mod" give "lib\\pkg\\mod.py" first. If that file
            // is absent, ChangeExtension turns it into "lib\\pkg\\mod.pyi".
            if (!string.Equals(Path.GetExtension(fileName), ".py",
                StringComparison.OrdinalIgnoreCase))
            {
                fileName += ".py";
            }

            if (File.Exists(fileName))
            {
                return fileName;
            }

            fileName = Path.ChangeExtension(fileName, "pyi");
            if (File.Exists(fileName))
            {
                return fileName;
            }

            return null;
        }

        /// <summary>
        /// Values may be null, meaning in progress or failed; see LoadFile.
        /// </summary>
        private static IDictionary<string, IPythonModuleSymbol?> importedModules
            = new Dictionary<string, IPythonModuleSymbol?>();

        private static IDictionary<string, DateTime> fileDates
            = new Dictionary<string, DateTime>();

        private static object loaderSyncObject = new();
    }
}
