/*
 * Hosts the contents of a data tip popup: a list box of evaluation results with optional up and
 * down scroll buttons, all sized and drawn through the DataTip painter. The list box and buttons
 * are created on first access of their private properties and added to Controls then, and they
 * take DataTip when created, so DataTip must be set before any of them is touched.
 * SetEvaluationResults fills the list, GetPreferredSize and GetMaxHeight give heights for the
 * popup, and OnResize lays the children out. TopItemIndex and CanScroll read the backing fields
 * directly, so they depend on the list box and buttons already existing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    [System.ComponentModel.DesignerCategory("Code")]
    internal class DataTipPopupContentControl : Control
    {
        private DataTipListBox? resultsListBox;
        private DataTipScrollButton? upScrollButton;
        private DataTipScrollButton? downScrollButton;

        public DataTipPopupContentControl()
        {
            // Skipping background erase and buffering the paint lets OnPaint draw everything in
            // one pass, which avoids flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public IDataTipInternal DataTip { get; set; }

        /// <summary>
        /// Reading this or ItemsCount creates the list box if it does not exist yet.
        /// </summary>
        public int ItemHeight => ResultsListBox.ItemHeight;

        public int ItemsCount => ResultsListBox.Items.Count;

        public int TopItemIndex
        {
            get => resultsListBox!.TopIndex;
            set
            {
                // The early return skips needless repaints when the index does not change.
                if (resultsListBox!.TopIndex == value)
                    return;

                resultsListBox.TopIndex = value;
                // Both buttons repaint so their look follows the new scroll position; the
                // null-forgiving access assumes OnResize has already created them.
                upScrollButton!.Refresh();
                downScrollButton!.Refresh();
            }
        }

        internal int SelectedIndex => ResultsListBox.SelectedIndex;

        private DataTipListBox ResultsListBox
        {
            get
            {
                if (resultsListBox is null)
                {
                    resultsListBox = new DataTipListBox(DataTip);
                    Controls.Add(resultsListBox);
                }

                return resultsListBox;
            }
        }

        private DataTipScrollButton UpScrollButton
        {
            get
            {
                if (upScrollButton is null)
                {
                    upScrollButton = new DataTipScrollButton(DataTip, true);

                    Controls.Add(upScrollButton);
                }

                return upScrollButton;
            }
        }

        private DataTipScrollButton DownScrollButton
        {
            get
            {
                if (downScrollButton is null)
                {
                    downScrollButton = new DataTipScrollButton(DataTip, false);

                    Controls.Add(downScrollButton);
                }

                return downScrollButton;
            }
        }

        public void SetEvaluationResults(
            IEnumerable<EvaluationResult> items,
            DataTipEvaluationMode evaluationMode)
        {
            ResultsListBox.SetItems(items, evaluationMode);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The list box's preferred size plus the padding on both sides; for example, a 200x80
            // list with padding 4 on every side gives 208x88.
            return ResultsListBox.PreferredSize + DataTip.Painter.PopupPadding.Size;
        }

        public int GetMaxHeight(int maxVisibleItemsCount)
        {
            var painter = DataTip.Painter;

            // Room for maxVisibleItemsCount items plus both scroll buttons and the vertical
            // padding; for example, items 160 high, buttons 12 each and padding 4 top and bottom
            // give 160 + 24 + 8 = 192.
            var preferredHeight = ResultsListBox.CalculateItemsSize(maxVisibleItemsCount).Height
                + (painter.ScrollButtonHeight * 2) + painter.PopupPadding.Vertical;
            return preferredHeight;
        }

        public bool CanScroll(bool up)
        {
            // Up checks the first item and down checks the last; scrolling is possible when that
            // item is not reported visible.
            return !resultsListBox!.IsItemVisible(up ? 0 : resultsListBox.Items.Count - 1);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            var painter = DataTip.Painter;
            // The list area is the client rectangle shrunk by the border thickness on all sides,
            // then by the painter's padding.
            Rectangle innerBounds = ClientRectangle
                .DeflatedWithPadding(new(painter.PopupBorderThickness))
                .DeflatedWithPadding(painter.PopupPadding);

            // Any height other than the preferred one, such as a popup capped by GetMaxHeight,
            // turns the scroll buttons on.
            var showScrollButtons = PreferredSize.Height != this.Height;

            UpScrollButton.Visible = DownScrollButton.Visible = showScrollButtons;

            if (showScrollButtons)
            {
                int scrollButtonHeight = painter.ScrollButtonHeight;
                int borderThickness = painter.PopupBorderThickness;
                Padding scrollButtonInset = new(borderThickness, 0, borderThickness, 0);

                // Each button spans the width minus the border on the left and right, and is moved
                // inward by the border thickness so it sits inside the top border, or the bottom
                // border for the down button.
                UpScrollButton.Bounds = new Rectangle(
                    ClientRectangle.Left,
                    ClientRectangle.Top,
                    ClientRectangle.Width,
                    scrollButtonHeight)
                    .DeflatedWithPadding(scrollButtonInset)
                    .WithOffset(0, borderThickness);

                DownScrollButton.Bounds = new Rectangle(
                    ClientRectangle.Left,
                    ClientRectangle.Bottom - scrollButtonHeight,
                    ClientRectangle.Width,
                    scrollButtonHeight)
                    .DeflatedWithPadding(scrollButtonInset)
                    .WithOffset(0, -borderThickness);

                // The list gives up one button height at the top and one at the bottom so it does
                // not overlap the buttons.
                innerBounds = innerBounds.DeflatedWithPadding(
                    new Padding(0, scrollButtonHeight, 0, scrollButtonHeight));
            }

            ResultsListBox.Bounds = innerBounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The background is painted first so the border drawn next stays on top.
            DataTip.Painter.PaintItemBackground(e.Graphics, ClientRectangle, DataTip, collapsed: false);

            DataTip.Painter.PaintPopupBorder(e.Graphics, ClientRectangle, DataTip);
        }
    }
}
