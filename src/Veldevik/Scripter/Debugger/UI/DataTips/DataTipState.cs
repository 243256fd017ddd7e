/*
 * Possible data tip states: Evaluating, Visible, Hidden and Closed.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    public enum DataTipState
    {
        Evaluating,
        Visible,
        Hidden,
        Closed,
    }
}
