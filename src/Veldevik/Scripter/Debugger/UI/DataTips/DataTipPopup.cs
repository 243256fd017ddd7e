/*
 * Evaluates an expression through the debugger and, once results arrive, shows them as rows in a
 * popup. Evaluation starts in the constructor, and State reports Evaluating until it finishes;
 * Close in that phase cancels the evaluation rather than closing. Expanding a row opens a nested
 * DataTipPopup in Children mode that names this one as its owner, so popups form a chain with at
 * most one expanded child each. An input hook registered when the popup is shown closes it on key
 * presses and on mouse activity outside the chain, unless a context menu in the chain is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using Veldevik.Scripter.Debugger.UI.DataTips.Painting;
using Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion;
using EvaluationResult = Veldevik.Scripter.Debugger.ExpressionEvaluation.EvaluationResult;

namespace Veldevik.Scripter.Debugger.UI.DataTips;

[DesignerCategory("Code")]
class DataTipPopup : Popup, IDataTipInternal, IDataTip
{
    /// <summary>
    /// Above this many rows the popup height is capped, and the rest is reached by scrolling.
    /// </summary>
    const int MaxVisibleItemsCount = 15;
    /// <summary>
    /// Margin in unscaled pixels around the popup chain inside which the mouse may move without
    /// closing it; DisplayScaling.AutoScale adapts it to the display.
    /// </summary>
    const int CloseOnMouseLeaveRegionPadding = 30;

    bool evaluated;
    bool closed;
    /// <summary>
    /// Cancelled by Close while evaluation runs, and checked after evaluation so a cancelled tip is
    /// not shown.
    /// </summary>
    readonly CancellationTokenSource evaluationCancellationTokenSource = new CancellationTokenSource();
    MouseHookListener hookListener;
    /// <summary>
    /// The open child popup for an expanded row, or null; it is cleared when the child closes or is
    /// collapsed.
    /// </summary>
    DataTipPopup expandedItemPopup;
    ContextMenuStrip contextMenu;

    public DataTipPopup(DataTipShowParameters parameters)
        : base(new DataTipPopupContentControl())
    {
        InitContextMenu();

        Content.DataTip = this;
        Parameters = parameters;
        Size = new Size(100, 100);
        ShowingAnimation = PopupAnimations.None;
        HidingAnimation = PopupAnimations.None;
        FocusOnOpen = false;
        AutoClose = false;
        // Starts the async evaluation at once; the popup is shown only when it completes.
        Evaluate();
    } /* DataTipPopup */

    /* Properties */

    public DataTipShowParameters Parameters { get; private set; }

    public bool ContextMenuOpened { get; set; }

    public DataTipState State
    {
        get
        {
            // Evaluating takes precedence over visibility; after evaluation, a popup that is not
            // visible is Closed only once OnClosed has run, otherwise Hidden.
            if (!evaluated)
                return DataTipState.Evaluating;
            if (!Visible)
                return closed ? DataTipState.Closed : DataTipState.Hidden;
            return DataTipState.Visible;
        }
    } /* State */

    /// <summary>
    /// A child that is still evaluating does not count as expanded.
    /// </summary>
    public bool HasExpandedItem => expandedItemPopup != null && expandedItemPopup.State == DataTipState.Visible;

    /// <summary>
    /// The custom painter from the parameters is used if given, else the shared default.
    /// </summary>
    public DataTipPainter Painter => Parameters.CustomPainter ?? DataTip.DefaultPainter;

    public Rectangle ScreenBounds => Bounds;

    internal IEnumerable<EvaluationResult> Results { get; private set; }

    /* Events */

    public event EventHandler<AddToWatchClickEventArgs> AddWatchRequested;

    /* Internal Stuff */

    DataTipPopupContentControl Content => (DataTipPopupContentControl)base.Content;

    public virtual void RequestAddWatch(string expression)
    {
        var args = new AddToWatchClickEventArgs();
        args.Expression = expression;
        AddWatchRequested?.Invoke(this, args);
    }

    /* Operations */

    void IDataTipInternal.ExpandItem(EvaluationResult item, Rectangle itemScreenBounds)
    {
        // Only one child can be expanded, so an existing one is closed first.
        if (expandedItemPopup != null)
            ((IDataTipInternal)this).CollapseExpandedItem();

        // The child evaluates this row's expression in Children mode and is placed at the row's
        // lower left corner, converted from screen to edit control coordinates, so it appears just
        // below the row.
        expandedItemPopup = (DataTipPopup)DataTip.Show(new DataTipShowParameters(
            Parameters.OwnerEditControl,
            Parameters.Debugger,
            item.Expression,
            Parameters.OwnerEditControl.PointToClient(new Point(itemScreenBounds.Left, itemScreenBounds.Bottom)),
            DataTipEvaluationMode.Children,
            ownerDataTip: this,
            Parameters.CustomPainter));
    } /* ExpandItem */

    bool IDataTipInternal.IsItemExpanded(EvaluationResult item)
    {
        if (expandedItemPopup == null)
            return false;

        // Rows are matched by expression text; an evaluating child counts as expanding, not as
        // expanded.
        return expandedItemPopup.Parameters.Expression == item.Expression && expandedItemPopup.State == DataTipState.Visible;
    } /* IsItemExpanded */

    bool IDataTipInternal.IsItemExpanding(EvaluationResult item)
    {
        if (expandedItemPopup == null)
            return false;

        return expandedItemPopup.Parameters.Expression == item.Expression && expandedItemPopup.State == DataTipState.Evaluating;
    } /* IsItemExpanding */

    void IDataTipInternal.CollapseExpandedItem()
    {
        ((IDataTip)expandedItemPopup).Close();
        // A child still evaluating is cancelled rather than closed; either way the reference is
        // dropped and the list repaints its arrows.
        expandedItemPopup = null;
        Refresh();
    } /* CollapseExpandedItem */

    void IDataTip.Close()
    {
        if (State != DataTipState.Evaluating)
            Close();
        else
            evaluationCancellationTokenSource.Cancel();
    } /* Close */

    public bool CanScroll(bool up)
    {
        return Content.CanScroll(up);
    } /* CanScroll */

    void IDataTipInternal.Scroll(bool up)
    {
        if (up)
        {
            // Wheel up moves the top row back by one, and wheel down moves it forward by one while
            // it is before the last item.
            if (Content.TopItemIndex > 0)
                Content.TopItemIndex--;
        }
        else
        {
            if (Content.TopItemIndex < Content.ItemsCount - 1)
                Content.TopItemIndex++;
        }
    } /* Scroll */

    public bool IsContextMenuOpenInAnyParentOrChildPopup()
    {
        // Climbs the owner links to the root popup, then checks the root and each expanded child
        // below it, so an open menu anywhere in the chain is found.
        DataTipPopup popup = this;
        while (true)
        {
            DataTipPopup tip = popup.Parameters.OwnerDataTip as DataTipPopup;
            if (tip == null)
                break;

            popup = tip;
        }

        return popup.IsContextMenuOpenInAnyChildPopup();
    } /* IsContextMenuOpenInAnyParentOrChildPopup */

    protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
    {
        // Closing cascades: the expanded child closes first, and through its own OnClosed any
        // deeper children close too.
        if (expandedItemPopup != null)
            ((IDataTipInternal)this).CollapseExpandedItem();

        // The hook registered in ShowPopup is removed, and closed makes State report Closed
        // instead of Hidden.
        InputSpy.UnregisterListener(hookListener);
        closed = true;

        // The owner drops its reference to this popup and repaints.
        DataTipPopup popup = (DataTipPopup)Parameters.OwnerDataTip;
        if (popup != null)
            popup.OnExpandedItemPopupClosed();

        base.OnClosed(e);
    } /* OnClosed */

    /* Internal Stuff */

    protected virtual ContextMenuStrip CreateContextMenu()
    {
        return new DataTipPopupContextMenu(this);
    } /* CreateContextMenu */

    protected virtual void InitContextMenu()
    {
        contextMenu = CreateContextMenu();
        ContextMenuStrip = contextMenu;
    } /* InitContextMenu */

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        if (disposing)
        {
            contextMenu?.Dispose();
            contextMenu = null;
        }
    } /* Dispose */

    async void Evaluate()
    {
        evaluated = false;

        try
        {
            // If the evaluator throws OperationCanceledException after Close, Results stays null
            // and nothing is shown.
            Results = await GetEvaluationResultsAsync();
            Content.SetEvaluationResults(Results, Parameters.EvaluationMode);
        }
        catch (OperationCanceledException)
        {
        }

        evaluated = true;

        // A top-level tip whose results are all errors, or that has no results, is not shown at
        // all; child tips do show error rows.
        if (Results == null || Parameters.OwnerDataTip == null && Results.All(x => x is ErrorEvaluationResult))
            return;

        // Covers an evaluation that completed even though a cancel was requested.
        if (!evaluationCancellationTokenSource.IsCancellationRequested)
        {
            ShowPopup();

            DataTipPopup popup = (DataTipPopup)Parameters.OwnerDataTip;
            // The owner repaints so the row's arrow reflects the child that is now visible.
            popup?.OnExpandedItemPopupShown();
        }
    } /* Evaluate */

    void OnExpandedItemPopupShown()
    {
        Refresh();
    } /* OnExpandedItemPopupShown */

    void ShowPopup()
    {
        // With no rows, for example when every result was dropped by the list, nothing is shown.
        if (Content.ItemsCount == 0)
            return;

        Size size = Content.PreferredSize;
        // With more than 15 rows, the height is capped to that many rows and the width stays the
        // preferred width.
        if (Content.ItemsCount > MaxVisibleItemsCount)
            size.Height = Content.GetMaxHeight(MaxVisibleItemsCount);

        Size = size;

        // The hook is registered just before showing and removed again in OnClosed.
        InputSpy.RegisterListener(hookListener = new MouseHookListener(this));
        // The popup is anchored at a 1 by 1 rectangle at PopupClientPosition in the owner edit
        // control.
        Show(Parameters.OwnerEditControl, new Rectangle(Parameters.PopupClientPosition, new Size(1, 1)));
    } /* ShowPopup */

    /* Area Hit Testing */

    bool IsPointInBounds(Point point, Padding padding)
    {
        return Bounds.InflatedWithPadding(padding).Contains(point);
    } /* IsPointInBounds */

    bool IsPointInBoundsOfThisOrAnyChildPopup(Point point, Padding padding)
    {
        if (IsPointInBounds(point, padding))
            return true;

        if (expandedItemPopup == null)
            return false;

        // The recursion follows the single expanded child down the chain.
        return expandedItemPopup.IsPointInBoundsOfThisOrAnyChildPopup(point, padding);
    } /* IsPointInBoundsOfThisOrAnyChildPopup */

    bool IsPointInBoundsOfThisOrAnyChildPopup(Point point)
    {
        // Adds the scaled leave margin on every side of this popup and each child.
        return IsPointInBoundsOfThisOrAnyChildPopup(point, new Padding(DisplayScaling.AutoScale(CloseOnMouseLeaveRegionPadding)));
    } /* IsPointInBoundsOfThisOrAnyChildPopup */

    bool IsContextMenuOpenInAnyChildPopup()
    {
        if (contextMenu != null && contextMenu.Visible)
            return true;

        if (expandedItemPopup == null)
            return false;

        return expandedItemPopup.IsContextMenuOpenInAnyChildPopup();
    } /* IsContextMenuOpenInAnyChildPopup */

    void OnExpandedItemPopupClosed()
    {
        expandedItemPopup = null;
        Refresh();
    } /* OnExpandedItemPopupClosed */

    async Task<IEnumerable<EvaluationResult>> GetEvaluationResultsAsync()
    {
        switch (Parameters.EvaluationMode)
        {
            case DataTipEvaluationMode.Value:
            {
                EvaluationResult result = await Parameters.Debugger.ExpressionEvaluator.EvaluateExpressionAsync(Parameters.Expression, evaluationCancellationTokenSource.Token);
                return new[] {result};
            }
            case DataTipEvaluationMode.Children:
                return await Parameters.Debugger.ExpressionEvaluator.EvaluateChildrenAsync(Parameters.Expression, evaluationCancellationTokenSource.Token);
            default:
                throw Check.GetEnumValueNotSupportedException(Parameters.EvaluationMode);
        }
    } /* GetEvaluationResultsAsync */

    #region MouseHookListener Nested Type

    /// <summary>
    /// One listener is registered for each shown popup; per the note in OnInputSpyMouseMove,
    /// returning false lets the input pass on.
    /// </summary>
    class MouseHookListener : InputSpy.IInputSpyListener, InputSpy.IInputSpyMouseListener, InputSpy.IInputSpyKeyboardListener
    {
        readonly DataTipPopup popup;

        public MouseHookListener(DataTipPopup popup)
        {
            this.popup = popup;
        } /* MouseHookListener */

        public bool OnInputSpyKeyDown(InputSpy.InputSpyKeyEventArgs e)
        {
            // Any key press closes the popup and is passed on.
            popup.Close();
            return false;
        } /* OnInputSpyKeyDown */

        public bool OnInputSpyKeyUp(InputSpy.InputSpyKeyEventArgs e)
        {
            return false;
        } /* OnInputSpyKeyUp */

        public bool OnInputSpyMouseDown(InputSpy.InputSpyMouseEventArgs e)
        {
            // A click outside the chain, with no margin, closes the popup unless a context menu in
            // the chain is open.
            if (!popup.IsPointInBoundsOfThisOrAnyChildPopup(e.Location, new Padding()))
            {
                // In case some context menu opened, don't close popup.
                if (popup.IsContextMenuOpenInAnyParentOrChildPopup())
                    return false;

                popup.Close();
            }
            return true;
        } /* OnInputSpyMouseDown */

        public bool OnInputSpyMouseMove(InputSpy.InputSpyMouseEventArgs e)
        {
            // NOTE: We never stop mouse movements (return false).

            if (!popup.IsPointInBoundsOfThisOrAnyChildPopup(e.Location) && !popup.ContextMenuOpened)
            {
                // In case some context menu opened, don't close popup.
                if (popup.IsContextMenuOpenInAnyParentOrChildPopup())
                    return false;

                popup.Close();
            }
            return false;
        } /* OnInputSpyMouseMove */

        public bool OnInputSpyMouseUp(InputSpy.InputSpyMouseEventArgs e)
        {
            return false;
        } /* OnInputSpyMouseUp */

        public bool OnInputSpyMouseWheel(InputSpy.InputSpyMouseEventArgs e)
        {
            // The wheel scrolls this popup only when the pointer is over it and it has no visible
            // child, and a positive Delta scrolls up; outside the whole chain it closes the popup,
            // and over a child it does nothing here.
            if (popup.IsPointInBounds(e.Location, new Padding()) && !popup.HasExpandedItem)
                ((IDataTipInternal)popup).Scroll(e.Delta > 0);
            else if (!popup.IsPointInBoundsOfThisOrAnyChildPopup(e.Location, new Padding()))
                popup.Close();

            return false;
        } /* OnInputSpyMouseWheel */
    } /* MouseHookListener */

    #endregion MouseHookListener Nested Type
} /* DataTipPopup */
