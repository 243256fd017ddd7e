/*
 * Owner drawing is switched on so that OnDrawItem sees each item as it is painted. While the list
 * is open, the painted selected item's index is compared with the last one reported, and the event
 * fires only on a change.
 */
namespace IceCreamCalculator;

// a combo box that tells which item of its open list is highlighted (the chart list of the main window)
public class ComboBoxListEx : ComboBox
{
    public class ListItemSelectionChangedEventArgs : EventArgs
    {
        public int ItemIndex { get; }
        public object Item { get; }
        public ListItemSelectionChangedEventArgs(int index, object item)
        {
            ItemIndex = index;
            Item = item;
        }
    }

    public event EventHandler<ListItemSelectionChangedEventArgs> ListItemSelectionChanged;
    int highlighted = -1;

    public ComboBoxListEx()
    {
        DrawMode = DrawMode.OwnerDrawFixed;
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (e.Index >= 0)
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        e.DrawFocusRectangle();
        // Redrawing the same highlighted item does not fire again. highlighted is reset when the
        // list closes, so the first highlight of the next opening is reported.
        if (DroppedDown && (e.State & DrawItemState.Selected) != 0 && e.Index != highlighted)
        {
            highlighted = e.Index;
            ListItemSelectionChanged?.Invoke(this, new ListItemSelectionChangedEventArgs(e.Index, e.Index >= 0 ? Items[e.Index] : null));
        }
        base.OnDrawItem(e);
    }

    protected override void OnDropDownClosed(EventArgs e)
    {
        highlighted = -1;
        base.OnDropDownClosed(e);
    }
}
