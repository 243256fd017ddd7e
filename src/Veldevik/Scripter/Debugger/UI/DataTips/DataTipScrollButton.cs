/*
 * A scroll arrow shown at the top or bottom of the data tip list that scrolls while the mouse
 * rests on it. A hover starts a 200 ms delay timer; its first tick stops it and starts a 20 ms
 * repeat timer that calls dataTip.Scroll on each tick, and leaving the control stops both timers.
 * The timers are created on first use and disposed with the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veldevik.Common;

namespace Veldevik.Scripter.Debugger.UI.DataTips
{
    [System.ComponentModel.DesignerCategory("Code")]
    internal class DataTipScrollButton : Control
    {
        private readonly IDataTipInternal dataTip;
        private readonly bool up;

        private Timer? scrollingTimer;
        private Timer? scrollingStarterTimer;

        public DataTipScrollButton(IDataTipInternal dataTip, bool up)
        {
            this.dataTip = dataTip;
            this.up = up;

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Timer ScrollingTimer
        {
            get
            {
                if (scrollingTimer is null)
                {
                    // 20 ms gives about 50 scroll steps per second while the mouse stays on the
                    // button.
                    scrollingTimer = new Timer { Interval = 20 };
                    scrollingTimer.Tick += (_, _) => { dataTip.Scroll(up); };
                }

                return scrollingTimer;
            }
        }

        private Timer ScrollingStarterTimer
        {
            get
            {
                if (scrollingStarterTimer is null)
                {
                    scrollingStarterTimer = new Timer { Interval = 200 };
                    scrollingStarterTimer.Tick += (_, _) =>
                    {
                        // The delay timer stops at its first tick, so it acts only once before
                        // repeat scrolling takes over.
                        scrollingStarterTimer.Stop();
                        ScrollingTimer.Start();
                    };
                }

                return scrollingStarterTimer;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Only the height matters; the width comes from the bounds the parent sets.
            return new Size(0, dataTip.Painter.ScrollButtonHeight);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Utilities.Dispose(ref scrollingStarterTimer);
                Utilities.Dispose(ref scrollingTimer);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The painter is told whether scrolling in this direction is possible, so it can draw
            // the arrow as unavailable.
            dataTip.Painter.PaintScrollButton(e.Graphics, ClientRectangle, dataTip, up, dataTip.CanScroll(up));
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ScrollingStarterTimer.Stop();
            ScrollingTimer.Stop();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // The guard keeps a delay or scroll that is already running from being restarted.
            if (ScrollingStarterTimer.Enabled || ScrollingTimer.Enabled)
                return;

            ScrollingStarterTimer.Start();
        }
    }
}
