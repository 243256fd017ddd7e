// Stand-in for Veldevik.Common.Python (Veldevik editor core): the code environment (references, imports, module search paths) the Python parser resolves names in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Veldevik.Common.DotNet.DefaultAssemblies;

namespace Veldevik.Common.Python
{
    public interface ICodeEnvironment
    {
        IList<string> References { get; }
        IList<string> Imports { get; }
        IList<string> ModulesSearchPaths { get; }
        TechnologyEnvironment Technology { get; }
    }

    public class CodeEnvironment : ICodeEnvironment
    {
        public CodeEnvironment(IList<string> references, IList<string> modulesSearchPaths)
        {
            References = references ?? new List<string>();
            ModulesSearchPaths = (modulesSearchPaths ?? new List<string>()).Where(p => !string.IsNullOrEmpty(p)).ToList();
        }

        /// <summary>Folder of the running program, searched for modules.</summary>
        public static string AssemblyLibPath { get; set; } =
            Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(CodeEnvironment).Assembly).Location);

        /// <summary>Folder of the Python standard library.</summary>
        public static string PythonLibPath { get; set; } = Path.Combine(AssemblyLibPath ?? string.Empty, "Lib");

        public IList<string> References { get; }
        public IList<string> Imports { get; } = new List<string>();
        public IList<string> ModulesSearchPaths { get; }
        public TechnologyEnvironment Technology { get; set; }
    }

    public static class DescriptionHelper
    {
        public static string GetDescription(MemberInfo member)
        {
            if (member == null)
                return string.Empty;
            if (member is Type type)
                return (type.IsInterface ? "interface " : type.IsEnum ? "enum " : type.IsValueType ? "struct " : "class ") + type.FullName;
            return member.DeclaringType?.FullName + "." + member.Name;
        }
    }
}
