/*
 * Text styles for data tip items, normal or overlapped.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips.Painting
{
    public enum DataTipPainterTextStyle
    {
        ItemTextNormal,
        ItemTextOverlapped
    }
}
