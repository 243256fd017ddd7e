/*
 * Adapts the base project explorer to IronPython files. The project node uses image 0, designer
 * files are recognized by a "_Designer.<langExt>" suffix, and each designer file is moved under
 * the source file it belongs to. langExt and FindNode come from the base class.
 */
using Veldevik.Editor.Common;

namespace Veldevik.Editor.IronPython
{
    /// <summary>
    /// Represents a project explorer for IronPython scripts.
    /// </summary>
    /// <remarks><para>
    /// See remarks in the base class.
    /// </para></remarks>
    public class IronPythonProjectExplorer : DotNetProjectExplorer
    {
        /// <inheritdoc/>
        protected override int GetProjectImageIndex() => 0;

        /// <inheritdoc/>
        protected override bool IsDesignerNode(string nodeName, ref string newName)
        {
            string delim = $"_Designer.{langExt}";

            if (nodeName.EndsWith(delim))
            {
                // If langExt is "py", "Form1_Designer.py" yields newName "Form1". Replace removes
                // every occurrence of the suffix text, not just the one at the end.
                newName = nodeName.Replace(delim, string.Empty);
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        protected override void ProcessDesignNode(System.Windows.Forms.TreeNodeCollection nodes, System.Windows.Forms.TreeNode node)
        {
            // For a source node such as "Form1.py", the sibling "Form1_Designer.py" is looked up
            // and moved beneath it. Names containing "Designer" are skipped, so designer files are
            // not processed as sources.
            if (node.Name.EndsWith(langExt) && !node.Name.Contains("Designer"))
            {
                string name = System.IO.Path.GetFileNameWithoutExtension(node.Name);

                System.Windows.Forms.TreeNode? childNode = FindNode(nodes, $"{name}_Designer.{langExt}");
                if (childNode != null)
                {
                    childNode.Remove();
                    node.Nodes.Add(childNode);
                }
            }
        }
    }
}
