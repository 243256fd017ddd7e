/*
 * Lets tabs be reordered by dragging. A left press records the tab under the cursor, the first
 * move with the button still down starts a drag-and-drop, and each drag-over moves the dragged
 * page to the index of the hovered tab.
 */
namespace IceCreamCalculator;

// a tab control whose recipe tabs are put in another order by dragging them; the last tab (new tab) stays last
public class DraggableTabControl : TabControl
{
    TabPage dragged;

    protected override void OnMouseDown(MouseEventArgs e)
    {
        dragged = e.Button == MouseButtons.Left ? PageAt(e.Location) : null;
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (dragged != null && e.Button == MouseButtons.Left && dragged != TabPages[TabCount - 1])
        {
            TabPage page = dragged;
            // Cleared before DoDragDrop, which blocks until the drop ends, so later moves do not
            // start a second drag.
            dragged = null;
            DoDragDrop(page, DragDropEffects.Move);
        }
        base.OnMouseMove(e);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        TabPage page = e.Data.GetData(typeof(TabPage)) as TabPage;
        TabPage over = PageAt(PointToClient(new Point(e.X, e.Y)));
        e.Effect = page != null && TabPages.Contains(page) ? DragDropEffects.Move : DragDropEffects.None;
        // Moving onto the last tab is refused, so that tab keeps its place at the end.
        if (page != null && over != null && over != page && over != TabPages[TabCount - 1] && TabPages.Contains(page))
        {
            int to = TabPages.IndexOf(over);
            TabPages.Remove(page);
            TabPages.Insert(to, page);
            SelectedTab = page;
        }
        base.OnDragOver(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        dragged = null;
        base.OnMouseUp(e);
    }

    TabPage PageAt(Point p)
    {
        for (int i = 0; i < TabCount; i++)
            if (GetTabRect(i).Contains(p))
                return TabPages[i];
        return null;
    }
}
