/*
 * Brushes a data tip painter can supply: popup backgrounds and the hovered item background.
 */
namespace Veldevik.Scripter.Debugger.UI.DataTips.Painting
{
    public enum DataTipPainterBrush
    {
        PopupBackgroundNormal,
        PopupBackgroundOverlapped,
        ItemBackgroundHovered,
    }
}
