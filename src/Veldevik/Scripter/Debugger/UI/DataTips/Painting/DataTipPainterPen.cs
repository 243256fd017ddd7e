/*
 * Pens a data tip painter can supply: popup border and column separator.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips.Painting
{
    public enum DataTipPainterPen
    {
        PopupBorder,
        ColumnSeparator,
    }
}
