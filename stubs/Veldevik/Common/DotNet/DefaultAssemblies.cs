// Stand-in for Veldevik.Common.DotNet.DefaultAssemblies (Veldevik editor core): the default .NET references
// a code environment starts from.
using System.Collections.Generic;
using System.Linq;

namespace Veldevik.Common.DotNet.DefaultAssemblies
{
    public enum TechnologyEnvironment
    {
        Unspecified,
    }

    public static class MinimalDotNetCoreDependenciesService
    {
        private static readonly string[] BasicFramework =
            { "mscorlib", "System", "System.Core", "System.Data", "System.Drawing", "System.Windows.Forms", "System.Xml" };

        public static IEnumerable<string> GetReferences(
            TechnologyEnvironment technology,
            bool includeBasicFramework,
            bool includeLateBoundDependencies,
            string targetFramework,
            bool addDefaultAssemblyReferences) =>
            includeBasicFramework ? BasicFramework : Enumerable.Empty<string>();
    }

    public class CodeEnvironmentComparer : IEqualityComparer<Veldevik.Common.Python.ICodeEnvironment>
    {
        public static CodeEnvironmentComparer Default { get; } = new CodeEnvironmentComparer();

        public bool Equals(Veldevik.Common.Python.ICodeEnvironment x, Veldevik.Common.Python.ICodeEnvironment y) =>
            ReferenceEquals(x, y) || (x != null && y != null && x.Technology == y.Technology &&
                x.References.SequenceEqual(y.References) && x.Imports.SequenceEqual(y.Imports));

        public int GetHashCode(Veldevik.Common.Python.ICodeEnvironment obj) =>
            obj == null ? 0 : obj.References.Aggregate((int)obj.Technology, (h, r) => h * 31 + (r?.GetHashCode() ?? 0));
    }
}
