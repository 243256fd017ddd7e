using Veldevik.Scripter.Debugger.UI.DataTips.Painting;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    /// <summary>
    /// Shows data tips: popups with the value of an expression, whose members expand into further popups.
    /// </summary>
    public static class DataTip
    {
        /// <summary>The painter of data tips shown without a custom one.</summary>
        public static DataTipPainter DefaultPainter { get; set; } = new DataTipPainter();

        /// <summary>Evaluates the expression and shows the data tip once its value is known.</summary>
        public static IDataTip Show(DataTipShowParameters parameters)
        {
            // Each call creates a new popup; no popup is ever reused.
            return new DataTipPopup(parameters);
        }
    }
}
