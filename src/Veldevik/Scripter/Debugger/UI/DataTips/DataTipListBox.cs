/*
 * Shows evaluation results as owner-drawn rows inside a data tip popup. SetItems turns each result
 * into a row through CreateItem. A lazily cached ItemsSize then measures the name and value
 * columns, so GetPreferredSize, OnDrawItem and OnMouseMove share one column layout. Each row is
 * painted left to right by the tip's painter: expand arrow, image, name, column separator and
 * value. Mouse movement tracks the hovered row for highlighting. When the pointer is over the
 * arrow column of an expandable row, the list asks the owning tip to open a child popup for that
 * row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;
using EvaluationResult = Veldevik.Scripter.Debugger.ExpressionEvaluation.EvaluationResult;

namespace Veldevik.Scripter.Debugger.UI.DataTips;

[ToolboxItem(false)]
[DesignerCategory("Code")]
class DataTipListBox : DataTipListBoxBase
{
    const int WS_VSCROLL = 0x00200000;

    readonly IDataTipInternal dataTip;
    /// <summary>
    /// Column layout for all rows, built on first use by GetItemsSize and cleared by SetItems;
    /// CalculateItemsSize measures a limited count without touching it.
    /// </summary>
    ItemsSize itemsSize;
    /// <summary>
    /// Row under the mouse, or -1; it drives the hover background in OnDrawItem and is exposed as
    /// SelectedIndex.
    /// </summary>
    int hoveredItemIndex = -1;
    /// <summary>
    /// Becomes true once any row has a value that is not blank; OnDrawItem draws the column
    /// separator only then, so a list of groups with empty values shows none.
    /// </summary>
    bool valueColumnNonEmpty;

    public DataTipListBox(IDataTipInternal dataTip)
    {
        this.dataTip = dataTip;
        // Row height is computed once here from the painter, see GetItemHeight.
        ItemHeight = GetItemHeight(dataTip);
        MaximumSize = new Size(int.MaxValue, int.MaxValue);
        Margin = new Padding();
        Padding = new Padding();
    } /* DataTipListBox */

    /// <summary>
    /// Reports the hovered row, not a clicked selection; it is -1 after the mouse leaves the list.
    /// </summary>
    internal int SelectedIndex => hoveredItemIndex;

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            // The window is created without the native vertical scroll bar style; the scroll
            // position changes through TopIndex.
            createParams.Style &= ~WS_VSCROLL;
            return createParams;
        }
    } /* CreateParams */

    /* Methods */
    public override Size GetPreferredSize(Size proposedSize)
    {
        // Ignores proposedSize and returns the cached size of every row.
        return GetItemsSize().TotalSize;
    } /* GetPreferredSize */

    /// <summary>
    /// Rows are replaced between BeginUpdate and EndUpdate, so the base control updates once rather
    /// than per added row; results for which CreateItem returns null get no row.
    /// </summary>
    public void SetItems(IEnumerable<EvaluationResult> results, DataTipEvaluationMode evaluationMode)
    {
        BeginUpdate();
        Items.Clear();
        valueColumnNonEmpty = false;
        foreach (EvaluationResult result in results)
        {
            DataTipListBoxItem item = CreateItem(result, evaluationMode);
            if (item != null)
            {
                if (!valueColumnNonEmpty)
                    valueColumnNonEmpty = !string.IsNullOrWhiteSpace(item.Value);
                Items.Add(item);
            }
        }
        EndUpdate();
        itemsSize = null;
    } /* SetItems */

    /// <summary>
    /// Measures only the first maxItemsCount rows without caching, for example 15 rows of 20 pixels
    /// give a height of 300; the width is the widest of those rows.
    /// </summary>
    public Size CalculateItemsSize(int maxItemsCount)
    {
        return CalculateItemsPreferredSize(maxItemsCount).TotalSize;
    } /* CalculateItemsSize */

    public bool IsItemVisible(int index)
    {
        if (index < TopIndex)
            return false;

        // A row counts as visible from TopIndex up to TopIndex plus the whole rows that fit in
        // Height; with Height 100, ItemHeight 20 and TopIndex 3, indexes 3 to 8 return true.
        int itemsInPage = Height / ItemHeight;
        if (index > TopIndex + itemsInPage)
            return false;

        return true;
    } /* IsItemVisible */

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        // While a context menu is open anywhere in the popup chain, hover tracking and
        // auto-expansion stop here.
        if (dataTip.IsContextMenuOpenInAnyParentOrChildPopup())
            return;

        // Hover is recomputed from the current cursor position, while the hit test below uses the
        // event location.
        UpdateHoveredItem();

        int itemIndex = IndexFromPoint(e.Location);
        if (itemIndex == -1)
            return;

        // The hover zone for expanding ends at the image's left padding: an arrow 9 wide with
        // horizontal padding 4, plus an image left padding of 2, gives 15, so X from 0 to 14
        // triggers.
        int expandArrowColumnEnd = GetItemsSize().ExpandArrowColumnEndPosition;
        if (e.Location.X < expandArrowColumnEnd)
        {
            DataTipListBoxItem item = (DataTipListBoxItem)Items[itemIndex];
            // The expanded and expanding checks keep a second child popup from being requested on
            // every move while one is open or still evaluating; the child is anchored at the row's
            // rectangle adjusted by WithX to the arrow column end, in screen coordinates.
            if (item.HasChildren && !dataTip.IsItemExpanded(item.Data) && !dataTip.IsItemExpanding(item.Data))
                dataTip.ExpandItem(item.Data, RectangleToScreen(GetItemRectangle(itemIndex).WithX(expandArrowColumnEnd)));
        }
    } /* OnMouseMove */

    protected override void OnTopIndexChanged()
    {
        base.OnTopIndexChanged();
        // Scrolling moves rows under a stationary cursor, so the hovered row is recomputed here.
        UpdateHoveredItem();
    } /* OnTopIndexChanged */

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        hoveredItemIndex = -1;
    } /* OnMouseLeave */

    protected override void OnPaintBackgroundRegion(Graphics g, Region region)
    {
        // The background comes from the tip's painter instead of the base fill with BackColor.
        dataTip.Painter.PaintPopupBackground(g, region, dataTip);
    } /* OnPaintBackgroundRegion */

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        DataTipPainter painter = dataTip.Painter;
        Graphics graphics = e.Graphics;
        Rectangle bounds = e.Bounds;

        DataTipListBoxItem item = (DataTipListBoxItem)Items[e.Index];

        // Places a part at the given left edge and centres it vertically in the row; for a row
        // with top 40 and height 20 and a part 16 high, Y is 40 + (20 - 16) / 2 = 42.
        var makeItemBounds = new Func<int, Size, Rectangle>((left, size) =>
            new Rectangle(new Point(left, 0), size).WithY(bounds.Top + (bounds.Height - size.Height) / 2));

        painter.PaintItemBackground(graphics, bounds, dataTip, hoveredItemIndex == e.Index);

        // Each column edge adds the previous part's right padding, its width and the next part's
        // left padding; the arrow's space is reserved even for rows without children, so the
        // columns line up.
        int left0 = bounds.Left + painter.ExpandArrowPadding.Left;
        Size expandArrowSize = painter.GetExpandArrowSize();
        if (item.HasChildren)
            painter.PaintItemExpandArrow(graphics, makeItemBounds(left0, expandArrowSize), dataTip, item.Data, dataTip.IsItemExpanded(item.Data));

        int left1 = left0 + painter.ExpandArrowPadding.Right + expandArrowSize.Width + painter.ItemImagePadding.Left;
        Size imageSize = painter.GetItemImageSize();
        painter.PaintItemImage(graphics, makeItemBounds(left1, imageSize), dataTip, item.Data);

        int left2 = left1 + painter.ItemImagePadding.Right + imageSize.Width + painter.ItemNameTextPadding.Left;
        Size nameTextSize = painter.MeasureItemNameText(item.Data, item.Name);
        painter.PaintItemNameText(graphics, makeItemBounds(left2, nameTextSize), dataTip, item.Data, item.Name);

        ItemsSize itemsSize = GetItemsSize();

        // The name column uses the widest name of all rows from the cached layout, not this row's
        // text width, so separators and values align across rows.
        int left3 = left2 + itemsSize.NameColumnWidth;
        if (valueColumnNonEmpty)
            painter.PaintColumnSeparator(graphics, new Point(left3, bounds.Top - 1), new Point(left3, bounds.Bottom + 1), dataTip);

        int left4 = left3 + painter.GetColumnSeparatorWidth() + painter.ItemValueTextPadding.Left;
        Size valueTextSize = painter.MeasureItemNameText(item.Data, item.Value);
        painter.PaintItemValueText(graphics, makeItemBounds(left4, valueTextSize), dataTip, item.Data, item.Value);
    } /* OnDrawItem */

    /* Internal */

    static int GetItemHeight(IDataTipInternal dataTip)
    {
        DataTipPainter painter = dataTip.Painter;

        // Rows are as tall as the text plus the largest vertical padding of the four parts; a text
        // height of 16 with paddings of 2, 4, 2 and 2 gives 20.
        int maxPaddingSize = new[]
        {
            painter.ExpandArrowPadding,
            painter.ItemImagePadding,
            painter.ItemNameTextPadding,
            painter.ItemValueTextPadding
        }.Max(x => x.Vertical);

        return painter.GetItemTextHeight() + maxPaddingSize;
    } /* GetItemHeight */

    void UpdateHoveredItem()
    {
        // Cursor.Position is in screen coordinates and is converted to client coordinates before
        // the hit test; a change repaints at once to move the highlight.
        int itemIndex = IndexFromPoint(PointToClient(Cursor.Position));
        if (hoveredItemIndex != itemIndex)
        {
            hoveredItemIndex = itemIndex;
            Refresh();
        }
    } /* UpdateHoveredItem */

    DataTipListBoxItem CreateItem(EvaluationResult data, DataTipEvaluationMode evaluationMode)
    {
        switch (data)
        {
            case ErrorEvaluationResult error:
            {
                // Errors with exactly this message produce no row, so SetItems skips them; other
                // errors show their message in the value column.
                if (string.Compare("Unable to evaluate expression.", error.ErrorMessage) == 0)
                    return null;

                // In Value mode the row shows the evaluated expression text, and in Children mode
                // each child's name.
                string name = evaluationMode == DataTipEvaluationMode.Value ? data.Expression : data.Name;
                return new DataTipListBoxItem(data, name, error.ErrorMessage, imageIndex: 0, hasChildren: false);
            }

            case ValueEvaluationResult valueResult:
            {
                string name = evaluationMode == DataTipEvaluationMode.Value ? data.Expression : data.Name;
                return new DataTipListBoxItem(data, name, valueResult.ValueString, imageIndex: 0, hasChildren: valueResult.HasChildren);
            }

            case GroupEvaluationResult groupResult:
            {
                string name = evaluationMode == DataTipEvaluationMode.Value ? data.Expression : data.Name;
                // Groups have no value text and are always expandable.
                return new DataTipListBoxItem(data, name, string.Empty, imageIndex: 0, hasChildren: true);
            }
            default:
                // Any other result type throws.
                throw new Exception();
        }
    } /* CreateItem */

    ItemsSize GetItemsSize()
    {
        if (itemsSize == null)
            itemsSize = CalculateItemsPreferredSize(int.MaxValue);
        return itemsSize;
    } /* GetItemsSize */

    ItemsSize CalculateItemsPreferredSize(int maxItemsCount)
    {
        DataTipPainter painter = dataTip.Painter;

        // Widths start at int.MinValue so that the first measured row sets them through Math.Max.
        int nameColumnWidth = int.MinValue;
        int valueColumnWidth = int.MinValue;

        int itemsCounter = 0;
        foreach (DataTipListBoxItem item in Items)
        {
            // The counter is incremented before the check, so the loop stops after exactly
            // maxItemsCount rows; int.MaxValue from GetItemsSize measures them all.
            if (++itemsCounter > maxItemsCount)
                break;

            int nameWidth = painter.MeasureItemNameText(item.Data, item.Name).Width + painter.ItemNameTextPadding.Horizontal;
            nameColumnWidth = Math.Max(nameColumnWidth, nameWidth);

            int valueWidth = painter.MeasureItemValueText(item.Data, item.Value).Width + painter.ItemValueTextPadding.Horizontal;
            valueColumnWidth = Math.Max(valueColumnWidth, valueWidth);
        }

        int totalTextWidth = nameColumnWidth + painter.GetColumnSeparatorWidth() + valueColumnWidth;

        int expandArrowColumnWidth = painter.GetExpandArrowSize().Width + painter.ExpandArrowPadding.Horizontal;
        int imageColumnWidth = painter.GetItemImageSize().Width + painter.ItemImagePadding.Horizontal;

        // Height is ItemHeight times at most maxItemsCount rows; the second value is the X where
        // the expand hover zone ends, used by OnMouseMove.
        return new ItemsSize(
            new Size(totalTextWidth + expandArrowColumnWidth + imageColumnWidth, Math.Min(Items.Count, maxItemsCount) * ItemHeight),
            expandArrowColumnWidth + painter.ItemImagePadding.Left,
            imageColumnWidth,
            nameColumnWidth);
    } /* CalculateItemsPreferredSize */

    #region ItemsSize Nested Type

    /// <summary>
    /// Result of one layout pass: the overall size plus the column positions shared by painting and
    /// hit testing.
    /// </summary>
    class ItemsSize
    {
        public ItemsSize(Size totalSize, int expandArrowColumnEndPosition, int imageColumnWidth, int nameColumnWidth)
        {
            TotalSize = totalSize;
            ExpandArrowColumnEndPosition = expandArrowColumnEndPosition;
            ImageColumnWidth = imageColumnWidth;
            NameColumnWidth = nameColumnWidth;
        } /* ItemsSize */

        public Size TotalSize { get; private set; }
        public int ExpandArrowColumnEndPosition { get; private set; }
        public int ImageColumnWidth { get; private set; }
        public int NameColumnWidth { get; private set; }
    } /* ItemsSize */

    #endregion Nested Type
} /* DataTipListBox */
