/*
 * Minimal owner-drawn list control with row-based scrolling that DataTipListBox builds on. Items
 * live in an observable collection. Each change updates the scroll range and repaints, except
 * between BeginUpdate and EndUpdate, which must be paired and not nested. Rows share one fixed
 * ItemHeight, and TopIndex sets the scroll offset in whole rows. Painting fills the background
 * through OnPaintBackgroundRegion and then draws, through the overridable OnDrawItem, only the
 * rows that meet the clip rectangle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI.DataTips;

[ToolboxItem(false)]
[DesignerCategory("Code")]
class DataTipListBoxBase : ScrollableControl
{
    readonly ObservableCollection<object> items = new ObservableCollection<object>();

    int topIndex;
    bool updating;

    public DataTipListBoxBase()
    {
        items.CollectionChanged +=
            (o, e) => OnItemsChanged();
        // Double-buffered and painted entirely in WM_PAINT, so the background and rows are drawn
        // in one pass.
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    } /* DataTipListBoxBase */

    public IList<object> Items => items;

    public int TopIndex
    {
        get => topIndex;
        set
        {
            int itemsOnScreen = ItemsInScrollPage;
            // Clamped so the last page stays full: 20 items with 15 fitting allow 0 to 5, so 8
            // becomes 5; when all items fit, Min goes negative and Max yields 0.
            int index = Math.Max(0, Math.Min(value, items.Count - itemsOnScreen));
            topIndex = index;
            // The scroll value is kept in pixels, matching the offset in GetItemRectangle.
            VerticalScroll.Value = index * ItemHeight;
            Refresh();
            OnTopIndexChanged();
        }
    } /* TopIndex */

    public int ItemHeight { get; set; }

    /// <summary>
    /// Counts only the whole rows that fit in the current height.
    /// </summary>
    protected int ItemsInScrollPage => Height / ItemHeight;

    public void BeginUpdate()
    {
        // A nested call throws, and so does EndUpdate without BeginUpdate.
        if (updating)
            throw new Exception();
        updating = true;
    } /* BeginUpdate */

    public void EndUpdate()
    {
        if (!updating)
            throw new Exception();
        updating = false;
        // One deferred update covers all changes made while updating.
        OnItemsChanged();
    } /* EndUpdate */

    protected virtual void OnTopIndexChanged()
    {
    } /* OnTopIndexChanged */

    protected virtual void OnDrawItem(DrawItemEventArgs e)
    {
        if (Items.Count > 0)
        {
            e.DrawBackground();
            e.Graphics.DrawString(
                Items[e.Index].ToString(),
                e.Font,
                new SolidBrush(ForeColor),
                new PointF(e.Bounds.X, e.Bounds.Y));
        }
    } /* OnDrawItem */

    protected virtual void OnPaintBackgroundRegion(Graphics g, Region region)
    {
        g.FillRegion(new SolidBrush(BackColor), region);
    } /* OnPaintBackgroundRegion */

    protected Rectangle GetItemRectangle(int index)
    {
        // A row's top is its pixel offset minus the scroll value; with ItemHeight 20, index 7 and
        // scroll 100, the top is 40, and rows above the view get negative tops.
        return new Rectangle(
            ClientRectangle.Left,
            ClientRectangle.Top + ItemHeight * index - VerticalScroll.Value,
            ClientRectangle.Width,
            ItemHeight);
    } /* GetItemRectangle */

    protected int IndexFromPoint(Point point)
    {
        if (!ClientRectangle.Contains(point))
            return -1;

        // The top visible row plus whole rows down, for example Y 45 with ItemHeight 20 and
        // TopIndex 3 gives 5.
        return TopIndex + point.Y / ItemHeight;
    } /* IndexFromPoint */

    protected override void OnPaint(PaintEventArgs e)
    {
        // The whole clip area gets the background first; the rows that meet it are then drawn on
        // top.
        Region region = new Region(e.ClipRectangle);
        OnPaintBackgroundRegion(e.Graphics, region);

        if (Items.Count > 0)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle bounds = GetItemRectangle(i);
                if (e.ClipRectangle.IntersectsWith(bounds))
                {
                    OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, bounds, i, DrawItemState.Default, ForeColor, BackColor));
                    region.Complement(bounds);
                }
            }
        }
        base.OnPaint(e);
    } /* OnPaint */

    void OnItemsChanged()
    {
        if (!updating)
        {
            // The scroll range in pixels covers every row.
            VerticalScroll.Maximum = items.Count * ItemHeight;
            Refresh();
        }
    } /* OnItemsChanged */
} /* DataTipListBoxBase */
