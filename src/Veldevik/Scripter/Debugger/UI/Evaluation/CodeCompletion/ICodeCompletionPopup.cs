/*
 * Contract for the code completion list. The caller supplies Symbol items, reads them back as
 * strings, reads the selected one, moves the selection with ChangePopupSelectionCommand values,
 * and shows the list for an owner control at a given point.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Veldevik.Scripter.Debugger.ExpressionEvaluation.CodeCompletion;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    public interface ICodeCompletionPopup
    {
        bool Visible { get; }

        void Close();

        void SetItems(IEnumerable<Symbol> items);
        IEnumerable<string> GetItems();
        string GetSelectedItem();
        void ChangeSelection(ChangePopupSelectionCommand command);

        void Show(Control ownerControl, Point position);
    }
}
