// Stand-in for Veldevik.Editor.Common (Veldevik editor control library): the parts of the script editor and
// project explorer that Veldevik.Editor.IronPython calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Veldevik.Syntax.Lexer;

namespace Veldevik.Editor.Common
{
    public partial interface IScriptEdit { }

    public partial class ScriptCodeEdit : Control
    {
        /// <summary>Parser type per file extension (".py").</summary>
        public static IDictionary<string, Type> Parsers { get; } = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Creates the parser (lexer) of a parser type.</summary>
        public static Func<Type, ILexer> CreateParserFunc { get; set; } = t => Activator.CreateInstance(t) as ILexer;
    }

    public abstract class DotNetProjectExplorer : TreeView
    {
        /// <summary>Extension of the language's source files, without the dot.</summary>
        protected string langExt = string.Empty;

        protected abstract int GetProjectImageIndex();

        protected abstract bool IsDesignerNode(string nodeName, ref string newName);

        protected abstract void ProcessDesignNode(TreeNodeCollection nodes, TreeNode node);

        protected TreeNode FindNode(TreeNodeCollection nodes, string name)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Name == name)
                    return node;
                var found = FindNode(node.Nodes, name);
                if (found != null)
                    return found;
            }

            return null;
        }
    }
}
