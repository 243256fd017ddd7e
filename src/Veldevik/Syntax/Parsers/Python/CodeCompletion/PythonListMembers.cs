/*
 * Python completion list that creates PythonListMember entries owned by itself.
 */
using Veldevik.Syntax.CodeCompletion;

namespace Veldevik.Syntax.Parsers.Python.CodeCompletion
{
    /// <summary>
    /// Code element member list.
    /// </summary>
    public class PythonListMembers : ListMembers
    {
        /// <inheritdoc/>
        public override IListMember CreateListMember()
        {
            return new PythonListMember(this);
        }

        /// <inheritdoc/>
        public override string GetColumnText(int index, int column)
        {
            // Column 1 is always blank; other columns come from the base list.
            if (column == 1)
            {
                return string.Empty;
            }

            return base.GetColumnText(index, column);
        }
    }
}
