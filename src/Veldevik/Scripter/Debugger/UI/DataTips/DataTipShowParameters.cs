/*
 * Holds the inputs for showing a data tip popup: the owning edit control, debugger, expression,
 * position and mode, plus an optional owner tip and painter. All values are set once in the
 * constructor and are read-only from outside. The mode defaults to Value, and the owner tip and
 * painter default to null.
 */
using System.Drawing;
using System.Windows.Forms;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    /* Encapsulates all parameters needed for data tip popup. */
    public class DataTipShowParameters
    {
        public DataTipShowParameters(
            Control ownerEditControl,
            IScriptDebuggerBase debugger,
            string expression,
            Point popupClientPosition,
            DataTipEvaluationMode evaluationMode = DataTipEvaluationMode.Value,
            IDataTip? ownerDataTip = default,
            DataTipPainter? customPainter = default)
        {
            OwnerEditControl = ownerEditControl;
            Debugger = debugger;
            Expression = expression;
            PopupClientPosition = popupClientPosition;
            EvaluationMode = evaluationMode;
            OwnerDataTip = ownerDataTip;
            CustomPainter = customPainter;
        }

        public Control OwnerEditControl { get; private set; }

        public IScriptDebuggerBase Debugger { get; private set; }

        public string Expression { get; private set; }

        public Point PopupClientPosition { get; private set; }

        /// <summary>
        /// In Children mode, the context menu picks a selected child and climbs the owner chain
        /// when a watch is added.
        /// </summary>
        public DataTipEvaluationMode EvaluationMode { get; private set; }

        /// <summary>
        /// The owner links form the chain that DoAddWatch follows up to the first tip not in
        /// Children mode.
        /// </summary>
        public IDataTip? OwnerDataTip { get; private set; }

        public DataTipPainter? CustomPainter { get; private set; }
    }
}
