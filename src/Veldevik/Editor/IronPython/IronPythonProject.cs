using Veldevik.Common.Projects.DotNet;

namespace Veldevik.Editor.IronPython
{
    /// <summary>
    /// Project class for IronPython projects.
    /// </summary>
    /// <remarks>
    /// Every code editor for every language may have its own subclass
    /// of <see cref="Veldevik.Common.IProject"/> class to provide project
    /// support specific for the language's IDE.
    /// </remarks>
    public class IronPythonProject : DotNetProject
    {
        /// <inheritdoc/>
        public override string DefaultExtension => "py";

        /// <inheritdoc/>
        protected override bool IsProjectFile(string fileName)
        {
            // This check is case-sensitive, so "Main.PY" is not a project file; unlike
            // DefaultExtension, it includes the dot.
            return fileName.EndsWith(".py");
        }
    }
}
