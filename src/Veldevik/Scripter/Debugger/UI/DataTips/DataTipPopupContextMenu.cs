/*
 * Context menu for a data tip popup that copies results as name=value lines, names only or values
 * only, and requests watches. In Children mode, the list index selected when the menu opens is
 * stored and later used to pick one result; with no valid selection, the copy commands act on
 * every result of the popup. The menu closes itself when the popup closes, and it sets the popup's
 * ContextMenuOpened flag while it is shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    [System.ComponentModel.DesignerCategory("Code")]
    internal class DataTipPopupContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// May be null; the Closed subscription is made only when it is set.
        /// </summary>
        private readonly DataTipPopup? popup;

        private ToolStripMenuItem copyContextMenuItem;
        private ToolStripMenuItem copyExpressionContextMenuItem;
        private ToolStripMenuItem copyValueContextMenuItem;
        private ToolStripMenuItem editValueContextMenuItem;
        private ToolStripMenuItem addWatchContextMenuItem;
        /// <summary>
        /// -1 means no single result is targeted; it is recomputed each time the menu opens.
        /// </summary>
        private int selectedIndex = -1;

        public DataTipPopupContextMenu(DataTipPopup? popup)
        {
            this.popup = popup;
            if (popup is not null)
                popup.Closed += Popup_Closed;

            // Each item is built from its text, no image, a click handler and a name.
            copyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                    "Copy", null, this.DoCopy, "cmiCopy");

            copyExpressionContextMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                    "Copy Expression", null, this.DoCopyExpression, "cmiCopyExpression");

            copyValueContextMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                    "Copy Value", null, this.DoCopyValue, "cmiCopyValue");

            editValueContextMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                    "Edit Value", null, this.DoEditValue, "cmiEditValue");

            addWatchContextMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                    "Add Watch", null, this.DoAddWatch, "cmiAddWatch");

            this.Items.Add(copyContextMenuItem);
            this.Items.Add(copyExpressionContextMenuItem);
            this.Items.Add(copyValueContextMenuItem);
            // A "-" entry is turned into a separator between the copy commands and the other
            // commands.
            this.Items.Add("-");
            this.Items.Add(editValueContextMenuItem);
            this.Items.Add(addWatchContextMenuItem);

            Opening += ContextMenu_Opening;
            Opened += ContextMenu_Opened;
            Closed += ContextMenu_Closed;
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // We need this here to avoid keeping the context menu visible after the popup disappears.
            this.Close();
        }

        private void DoCopy(object sender, EventArgs e)
        {
            StringBuilder sb = new();

            EvaluationResult? res = GetCurrentResult();
            if (res is not null)
            {
                // One line per result, for example name x with value 5 gives "x=5" followed by a
                // newline.
                sb.AppendLine(string.Format("{0}={1}", res.Name, GetValue(res)));
            }
            else if (popup is not null && popup.Results is not null)
            {
                foreach (EvaluationResult r in popup.Results)
                    sb.AppendLine(string.Format("{0}={1}", r.Name, GetValue(r)));
            }

            var text = sb.ToString();
            // Clipboard.SetText rejects an empty string, so nothing is copied when there were no
            // results.
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        private void DoCopyExpression(object sender, EventArgs e)
        {
            StringBuilder sb = new();

            EvaluationResult? res = GetCurrentResult();
            if (res is not null)
            {
                // The same single-or-all pattern as DoCopy, but with names only.
                sb.AppendLine(res.Name);
            }
            else if (popup is not null && popup.Results is not null)
            {
                foreach (EvaluationResult r in popup.Results)
                    sb.AppendLine(r.Name);
            }

            var text = sb.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        private void DoCopyValue(object sender, EventArgs e)
        {
            StringBuilder sb = new();

            EvaluationResult? res = GetCurrentResult();
            if (res is not null)
            {
                // The same pattern, with values only, taken from GetValue.
                sb.AppendLine(GetValue(res));
            }
            else if (popup is not null && popup.Results is not null)
            {
                foreach (EvaluationResult r in popup.Results)
                    sb.AppendLine(GetValue(r));
            }

            var text = sb.ToString();
            if (!string.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }

        private void DoEditValue(object sender, EventArgs e)
        {
        }

        private void DoAddWatch(object sender, EventArgs e)
        {
            // Without parameters there is no mode or expression to work from.
            if (popup?.Parameters == null)
                return;

            var expr = string.Empty;
            switch (popup.Parameters.EvaluationMode)
            {
                case DataTipEvaluationMode.Value: // expanded single value;
                    // In Value mode, the popup asks for its own expression to be watched.
                    popup.RequestAddWatch(popup.Parameters.Expression);
                    break;
                case DataTipEvaluationMode.Children:
                    // we want to add the root expression of this datatip
                    IDataTip? currentDataTip = popup.Parameters.OwnerDataTip;
                    // The loop climbs the owner chain past every tip in Children mode and stops at
                    // the first owner that is not in that mode or has no parameters; for example,
                    // from a Children tip whose owner is a Children tip whose owner is a Value
                    // popup, it stops at the Value popup.
                    while (currentDataTip is not null
                           && currentDataTip.Parameters is not null
                           && currentDataTip.Parameters.EvaluationMode == DataTipEvaluationMode.Children)
                        currentDataTip = currentDataTip.Parameters!.OwnerDataTip;

                    EvaluationResult? selected = GetCurrentResult();
                    // A selected child's expression takes precedence; otherwise the popup's own
                    // expression is used.
                    expr = selected is not null ? selected.Expression : popup.Parameters.Expression;

                    // The watch request is sent only if the ancestor found is a DataTipPopup.
                    if (currentDataTip is not null and DataTipPopup)
                        ((DataTipPopup)currentDataTip).RequestAddWatch(expr);

                    break;
            }
        }

        private void ContextMenu_Opening(object? sender, CancelEventArgs e)
        {
            // too late here to calculate the EvaluationResult from the cursor position;
            // mouse may be currently outside the listbox
            selectedIndex = (popup?.Content is null || popup.Parameters!.EvaluationMode != DataTipEvaluationMode.Children
                || popup?.Content is not DataTipPopupContentControl dataTipPopup)
                ? -1 : dataTipPopup.SelectedIndex;
        }

        private EvaluationResult? GetCurrentResult()
        {
            if (popup is not null && popup.Results is not null && popup.Parameters!.EvaluationMode == DataTipEvaluationMode.Children)
            {
                // Out-of-range or -1 indexes return null, so callers fall back to all results.
                if (selectedIndex < 0 || selectedIndex >= popup.Results.Count())
                    return default;

                return popup.Results.ToList()[selectedIndex];
            }

            return null;
        }

        private string GetValue(EvaluationResult value)
        {
            // The text depends on the result type: the value string, the error message or the
            // group tag, with the expression used for any other type.
            if (value is ValueEvaluationResult)
                return ((ValueEvaluationResult)value).ValueString;

            if (value is ErrorEvaluationResult)
                return ((ErrorEvaluationResult)value).ErrorMessage;

            if (value is GroupEvaluationResult)
                return ((GroupEvaluationResult)value).Tag;

            return value.Expression;
        }

        private void ContextMenu_Opened(object? sender, EventArgs e)
        {
            // The flag is set while the menu is open and cleared by ContextMenu_Closed.
            popup!.ContextMenuOpened = true;
        }

        private void ContextMenu_Closed(object? sender, ToolStripDropDownClosedEventArgs e)
        {
            popup!.ContextMenuOpened = false;
        }
    }
}
