// Stand-in for Veldevik.Syntax (Veldevik editor core), the parts the debugging editor (Veldevik.Scripter.Integration) and the editor control call:
// the statement a breakpoint binds to, code-action support, and what the completion popups read from the lists.
using System.Collections;
using System.Drawing;
using System.Linq;
using Veldevik.Common;

namespace Veldevik.Syntax
{
    public partial interface ISyntaxParser
    {
        /// <summary>The range of the executable statement starting on the line of <paramref name="position"/> (empty if none).</summary>
        IRange GetActiveStatementAt(Point position);

        bool SupportsCodeActions();
    }

    public abstract partial class SyntaxParser
    {
        public virtual IRange GetActiveStatementAt(Point position)
        {
            ISyntaxNode Find(ISyntaxNode node) =>
                node == null ? null :
                (node.Options & SyntaxNodeOptions.IsExecutable) != 0 && node.Range.StartPoint.Y == position.Y ? node :
                node.HasChildren ? node.ChildList.Select(Find).FirstOrDefault(n => n != null) : null;

            var found = Find(SyntaxTree.Root);
            return found != null ? new Range(found.Range.StartPoint, found.Range.EndPoint) : new Range(position, position);
        }

        /// <summary>The base parser offers no code actions.</summary>
        public virtual bool SupportsCodeActions() => false;
    }
}

namespace Veldevik.Syntax.CodeCompletion
{
    public partial class CodeCompletionArgs
    {
        /// <summary>The request came from the editor's own timer or typing (not from a command).</summary>
        public bool Notify { get; set; }

        /// <summary>A handler showed what was asked for itself.</summary>
        public bool Handled { get; set; }
    }

    public partial interface IListMembers : IEnumerable
    {
        IListMember AddListMember();
    }

    public partial class ListMembers
    {
        public IListMember AddListMember() => AddListMember(CreateListMember());

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class ParameterInfo
    {
        public void Add(IListMember member) => AddListMember(member);
    }
}
