/*
 * Public contract for a data tip: outside code can read its state, placement and expansion status,
 * listen for add-to-watch requests, and close it.
 */
using System;
using System.Drawing;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    public interface IDataTip
    {
        DataTipState State { get; }

        DataTipShowParameters Parameters { get; }

        Rectangle ScreenBounds { get; }

        bool HasExpandedItem { get; }

        event EventHandler<AddToWatchClickEventArgs> AddWatchRequested;

        void Close();
    }
}
