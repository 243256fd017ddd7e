/*
 * Extends the public data tip contract with operations used only inside this assembly. These cover
 * access to the painter, expanding and collapsing items, scrolling, checking for open context
 * menus across parent and child popups, and raising add-watch requests.
 */
using System.Drawing;

using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    internal interface IDataTipInternal : IDataTip
    {
        DataTipPainter Painter { get; }

        void ExpandItem(EvaluationResult item, Rectangle itemScreenBounds);

        void CollapseExpandedItem();

        bool IsItemExpanded(EvaluationResult item);

        bool IsItemExpanding(EvaluationResult item);

        bool CanScroll(bool up);

        void Scroll(bool up);

        bool IsContextMenuOpenInAnyParentOrChildPopup();

        void RequestAddWatch(string expression);
    }
}
