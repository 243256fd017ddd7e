// Stand-in for Veldevik.Common.Projects.DotNet (Veldevik editor core): the base of a language's project class.
namespace Veldevik.Common.Projects.DotNet
{
    public abstract class DotNetProject
    {
        /// <summary>Extension of the language's source files, without the dot.</summary>
        public abstract string DefaultExtension { get; }

        protected abstract bool IsProjectFile(string fileName);
    }
}
