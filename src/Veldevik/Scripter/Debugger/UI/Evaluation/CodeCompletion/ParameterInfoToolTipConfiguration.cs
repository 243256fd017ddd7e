/*
 * Bundles what the parameter info tooltip needs from its host: the control it is shown for, and
 * the callback that receives -1 or +1 when the user clicks to change the current symbol.
 */
using System;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    public class ParameterInfoToolTipConfiguration
    {
        public ParameterInfoToolTipConfiguration(Control ownerControl, Action<int> changeCurrentSymbolAction)
        {
            OwnerControl = ownerControl;
            ChangeCurrentSymbolAction = changeCurrentSymbolAction;
        }

        public Control OwnerControl { get; private set; }

        public Action<int> ChangeCurrentSymbolAction { get; private set; }
    }
}
