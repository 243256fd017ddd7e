/*
 * Two evaluation modes for data tips: Value and Children.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    public enum DataTipEvaluationMode
    {
        Value,
        Children,
    }
}
