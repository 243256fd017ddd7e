/*
 * Shows a tooltip holding a display text, a symbol description and a parameter description, plus
 * an "n of m" switcher with up and down arrows when the data holds more than one symbol. ShowPopup
 * hands the data to the nested content control and sizes the popup to that control's preferred
 * size, then shows it for the configured owner control. Mouse clicks are intercepted in WndProc
 * before the window activates. An arrow hit reports -1 or +1 through the configuration's callback,
 * and any other click inside the content reports +1. The popup closes itself when the application
 * loses activation.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Veldevik.Common;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    /// <summary>
    /// Derives from Popup, which receives the ContentControl in the constructor call and returns it
    /// as Content.
    /// </summary>
    public class ParameterInfoToolTip : Popup, IParameterInfoToolTip
    {
        /// <summary>
        /// Win32 message identifiers, plus the WM_MOUSEACTIVATE return value that refuses
        /// activation and discards the mouse message that caused it.
        /// </summary>
        private const int WM_ACTIVATEAPP = 0x001C;
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATEANDEAT = 4;

        /// <summary>
        /// Typed reference to the same control the base holds as Content, so ContentControl members
        /// can be called without casting each time.
        /// </summary>
        private ContentControl content;

        /// <summary>
        /// Supplies the owner control passed to Show and the callback that receives -1 or +1 when
        /// the user clicks to change the current symbol.
        /// </summary>
        private ParameterInfoToolTipConfiguration configuration;

        /// <summary>
        /// The ContentControl is created and given to Popup before this body runs; the body then
        /// reads it back through Content.
        /// </summary>
        public ParameterInfoToolTip(ParameterInfoToolTipConfiguration configuration)
            : base(new ContentControl())
        {
            this.configuration = configuration;

            content = (ContentControl)Content;

            // Set on the container so the child labels and switcher take it through WinForms
            // ambient font inheritance, unless they set their own.
            content.Font = new Font("Segoe UI", 9);
            content.Margin = Padding.Empty;

            // With these Popup settings off, closing happens only through Close, which the
            // interface exposes, and through OnApplicationDeactivated.
            ShowingAnimation = PopupAnimations.None;
            HidingAnimation = PopupAnimations.None;

            DropShadowEnabled = false;

            FocusOnOpen = false;
            AutoClose = false;
        }

        bool IParameterInfoToolTip.Visible => Visible;

        /// <summary>
        /// SetData fills the labels and resizes the popup before Show, so the window appears at its
        /// final size. PerformLayout then places the children inside the shown window.
        /// invalidateChildren makes the labels and arrows repaint too.
        /// </summary>
        public void ShowPopup(ParameterInfoSymbol data, Point position)
        {
            SetData(data);

            Show(configuration.OwnerControl, position);

            Content.PerformLayout();
            Content.Invalidate(invalidateChildren: true);
        }

        /// <summary>
        /// Explicit implementation that maps the interface's Close onto the inherited Close.
        /// </summary>
        void IParameterInfoToolTip.Close()
        {
            Close();
        }

        /// <summary>
        /// Measures the content for the data last set; SetSizeToContent gives the popup this same
        /// size.
        /// </summary>
        public Size GetPreferredSize()
        {
            return content.GetPreferredSize(Size.Empty);
        }

        protected override void WndProc(ref Message m)
        {
            // WM_ACTIVATEAPP with WParam zero means this application is losing activation, so the
            // popup closes. The message still continues to base.WndProc.
            if (m.Msg == WM_ACTIVATEAPP)
            {
                if (m.WParam == IntPtr.Zero)
                    OnApplicationDeactivated();
            }

            // WM_MOUSEACTIVATE arrives when a click would activate a window, and WParam holds the
            // top-level window being activated. When that window is this popup, the click is
            // handled here and MA_NOACTIVATEANDEAT is returned. The popup therefore stays
            // inactive, the click never reaches base.WndProc, and activation stays with the
            // previous window.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                if (m.WParam == Handle)
                {
                    ProcessClick();

                    m.Result = (IntPtr)MA_NOACTIVATEANDEAT;
                    return;
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Content first, then size: the preferred size depends on the new label texts and on
        /// data.SymbolsCount.
        /// </summary>
        private void SetData(ParameterInfoSymbol data)
        {
            content.SetData(data);
            SetSizeToContent();
        }

        /// <summary>
        /// Closes only when shown, so a deactivation message that arrives while hidden does
        /// nothing.
        /// </summary>
        private void OnApplicationDeactivated()
        {
            if (Visible)
                Close();
        }

        /// <summary>
        /// An arrow hit takes priority: the up arrow sends -1 and the down arrow +1. Otherwise a
        /// click anywhere inside the content sends +1, so clicking the text also steps to the next
        /// symbol. A click outside the content sends nothing.
        /// </summary>
        private void ProcessClick()
        {
            var scrollButtonIndex = content.TryScrollButtonClick();
            if (scrollButtonIndex != null)
            {
                configuration.ChangeCurrentSymbolAction(scrollButtonIndex.Value);
                return;
            }

            // The cursor position is read at handling time rather than taken from the message, and
            // PointToClient converts it into content coordinates.
            if (!content.ClientRectangle.Contains(content.PointToClient(Cursor.Position)))
                return;

            configuration.ChangeCurrentSymbolAction(1);
        }

        private void SetSizeToContent()
        {
            Size = GetPreferredSize();
        }

        /// <summary>
        /// Paints its own background and border and places its children by hand in OnLayout. The
        /// switcher goes at the top left and the three labels are stacked to its right;
        /// GetPreferredSize follows the same arrangement.
        /// </summary>
        private class ContentControl : Control
        {
            /// <summary>
            /// Fixed fill and border colours built from RGB values; the brush and pen made from
            /// them are static and shared by all instances.
            /// </summary>
            private static readonly Color BackgroundColor = ColorHelper.FromRgb(0xF6F6F6);
            private static readonly Color BorderColor = ColorHelper.FromRgb(0xCCCEDB);

            private static readonly Brush BackgroundBrush = new SolidBrush(BackgroundColor);
            private static readonly Pen BorderPen = new Pen(BorderColor, 1);

            /// <summary>
            /// Vertical gap above each description label, and the space kept to the right of the
            /// switcher through its right padding.
            /// </summary>
            private const int DescriptionTopPadding = 5;
            private const int ScrollButtonsControlRightPadding = 7;

            /// <summary>
            /// Last data passed to SetData. It is null until then, which keeps
            /// ScrollButtonsControlVisible false.
            /// </summary>
            private ParameterInfoSymbol data;

            private FormattedLabel displayTextLabel;
            private Label symbolDescriptionLabel;
            private FormattedLabel parameterDescriptionLabel;
            private ScrollButtonsControl scrollButtonsControl;

            public ContentControl()
            {
                // Painting happens only in OnPaint into an off-screen buffer, which avoids flicker
                // when the tooltip redraws.
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

                // Layout is suspended while children are added, so OnLayout runs once in
                // ResumeLayout rather than after each Add.
                SuspendLayout();

                try
                {
                    // 5 pixels on every side: OnLayout starts at Padding.Left and Padding.Top, and
                    // GetPreferredSize adds Padding.Size (10 by 10) at the end.
                    Padding = new Padding(5);

                    displayTextLabel = new FormattedLabel { BackColor = Color.Transparent };
                    Controls.Add(displayTextLabel);

                    symbolDescriptionLabel = new FormattedLabel { BackColor = Color.Transparent };
                    Controls.Add(symbolDescriptionLabel);

                    parameterDescriptionLabel = new FormattedLabel { BackColor = Color.Transparent };
                    Controls.Add(parameterDescriptionLabel);

                    scrollButtonsControl = new ScrollButtonsControl()
                    {
                        Padding = new Padding(0, 0, ScrollButtonsControlRightPadding, 0)
                    };
                    Controls.Add(scrollButtonsControl);
                }
                finally
                {
                    ResumeLayout(performLayout: true);
                }
            }

            /// <summary>
            /// The switcher is shown only when there is more than one symbol to step through; with
            /// one symbol or no data it is hidden and takes no space.
            /// </summary>
            private bool ScrollButtonsControlVisible => data != null && data.SymbolsCount > 1;

            /// <summary>
            /// Hit-tests each arrow against the current cursor position. On a hit it flashes that
            /// arrow and returns its delta: index 0 is up with -1, and index 1 is down with +1,
            /// matching DisplayScrollButtonClick. Returns null when neither arrow is under the
            /// cursor.
            /// </summary>
            public int? TryScrollButtonClick()
            {
                var scrollButtons = scrollButtonsControl.GetScrollButtons();

                for (var i = 0; i < scrollButtons.Length; i++)
                {
                    var (scrollButton, delta) = scrollButtons[i];

                    if (scrollButton.ClientRectangle.Contains(scrollButton.PointToClient(Cursor.Position)))
                    {
                        scrollButtonsControl.DisplayScrollButtonClick(i);
                        return delta;
                    }
                }

                return null;
            }

            /// <summary>
            /// data is stored before the labels change, because SetScrollButtonsControlData and the
            /// layout run by ResumeLayout read it through ScrollButtonsControlVisible. Its members
            /// are read directly, so a non-null value is required.
            /// </summary>
            public void SetData(ParameterInfoSymbol data)
            {
                this.data = data;

                SuspendLayout();

                try
                {
                    displayTextLabel.Text = data.DisplayText;
                    symbolDescriptionLabel.Text = data.SymbolDescription;
                    parameterDescriptionLabel.Text = data.ParameterDescription;

                    SetScrollButtonsControlData(data);
                }
                finally
                {
                    ResumeLayout(performLayout: true);
                }
            }

            /// <summary>
            /// Widths take the maximum and heights stack, with DescriptionTopPadding added only for
            /// descriptions that have text. The switcher's width is then added and the larger
            /// height kept. Example: display text 200x16, symbol description 150x16, no parameter
            /// description, switcher 60x14. That gives 200x37, then 260x37, and 270x47 after
            /// padding. This reads data, so SetData has to come first, as it does in ShowPopup.
            /// </summary>
            public override Size GetPreferredSize(Size proposedSize)
            {
                var size = displayTextLabel.PreferredSize;

                if (!string.IsNullOrEmpty(data.SymbolDescription))
                {
                    var descriptionSize = symbolDescriptionLabel.PreferredSize;
                    size = new Size(Math.Max(size.Width, descriptionSize.Width), size.Height + DescriptionTopPadding + descriptionSize.Height);
                }

                if (!string.IsNullOrEmpty(data.ParameterDescription))
                {
                    var paramDescriptionSize = parameterDescriptionLabel.PreferredSize;
                    size = new Size(Math.Max(size.Width, paramDescriptionSize.Width), size.Height + DescriptionTopPadding + paramDescriptionSize.Height);
                }

                if (ScrollButtonsControlVisible)
                {
                    var scrollButtonsControlSize = scrollButtonsControl.PreferredSize;

                    size.Width += scrollButtonsControlSize.Width;
                    size.Height = Math.Max(size.Height, scrollButtonsControlSize.Height);
                }

                return size + Padding.Size;
            }

            /// <summary>
            /// The border rectangle is one pixel smaller in each direction because DrawRectangle
            /// with a 1-pixel pen covers Width+1 by Height+1 pixels. Without that, the right and
            /// bottom edges would fall outside the control.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(BackgroundBrush, ClientRectangle);

                var borderRect = ClientRectangle;
                borderRect.Size -= new Size(1, 1);

                e.Graphics.DrawRectangle(BorderPen, borderRect);
            }

            /// <summary>
            /// The switcher, when shown, sits at the padded top-left corner and shifts the labels
            /// right by its width. Each label sits DescriptionTopPadding below the bottom of the
            /// one above it, at its preferred size.
            /// </summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                var contentX = Padding.Left;

                if (ScrollButtonsControlVisible)
                {
                    var scrollButtonControlSize = scrollButtonsControl.PreferredSize;

                    scrollButtonsControl.Bounds = new Rectangle(new Point(contentX, Padding.Top), scrollButtonControlSize);
                    contentX += scrollButtonControlSize.Width;
                }
                else
                {
                    // Empty bounds so the hidden switcher occupies no area.
                    scrollButtonsControl.Bounds = Rectangle.Empty;
                }

                displayTextLabel.Bounds = new Rectangle(new Point(contentX, Padding.Top), displayTextLabel.PreferredSize);
                symbolDescriptionLabel.Bounds = new Rectangle(new Point(contentX, displayTextLabel.Bottom + DescriptionTopPadding), symbolDescriptionLabel.PreferredSize);
                parameterDescriptionLabel.Bounds = new Rectangle(new Point(contentX, symbolDescriptionLabel.Bottom + DescriptionTopPadding), parameterDescriptionLabel.PreferredSize);
            }

            /// <summary>
            /// Converts the zero-based index for display: CurrentSymbolIndex 1 with SymbolsCount 3
            /// gives "2 of 3". The text is cleared when the switcher is hidden.
            /// </summary>
            private void SetScrollButtonsControlData(ParameterInfoSymbol data)
            {
                if (ScrollButtonsControlVisible)
                {
                    scrollButtonsControl.Text = string.Format("{0} of {1}", data.CurrentSymbolIndex + 1, data.SymbolsCount);
                }
                else
                {
                    scrollButtonsControl.Text = null;
                }

                scrollButtonsControl.Visible = ScrollButtonsControlVisible;
            }

            /// <summary>
            /// Up arrow at the left, the "n of m" text in the middle and the down arrow at the
            /// right, all inside the control's Padding.
            /// </summary>
            private class ScrollButtonsControl : Control
            {
                /// <summary>
                /// Normal (Item1) and pressed (Item2) images shared by all instances and loaded
                /// once, on first construction.
                /// </summary>
                private static Tuple<Image, Image> upButtonImages;
                private static Tuple<Image, Image> downButtonImages;

                private ScrollButton upButton;
                private ScrollButton downButton;

                /// <summary>
                /// 2 pixels before the text and 1 after; added to the measured text size, and used
                /// as the text offset in OnPaint.
                /// </summary>
                private Padding textPadding = new Padding(2, 0, 1, 0);

                public ScrollButtonsControl()
                {
                    SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                    SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                    BackColor = Color.Transparent;

                    // Must run before the buttons are created, since each button takes one of the
                    // static image pairs.
                    EnsureButtonImagesLoaded();

                    SuspendLayout();

                    try
                    {
                        upButton = new ScrollButton(upButtonImages);
                        Controls.Add(upButton);

                        downButton = new ScrollButton(downButtonImages);
                        Controls.Add(downButton);
                    }
                    finally
                    {
                        ResumeLayout(performLayout: true);
                    }
                }

                /// <summary>
                /// Width is both arrows plus the padded text, and height is the tallest of the
                /// three, with Padding added last. Example: 10x10 arrows, 30x15 text, textPadding
                /// 3x0 and right padding 7 give 10+33+10+7 = 60 wide and 15 high.
                /// </summary>
                public override Size GetPreferredSize(Size proposedSize)
                {
                    var textSize = TextRenderer.MeasureText(Text, Font) + textPadding.Size;
                    var upButtonSize = upButton.PreferredSize;
                    var downButtonSize = downButton.PreferredSize;

                    return new Size(
                        upButtonSize.Width + textSize.Width + downButtonSize.Width,
                        MathUtilities.Max(
                            upButtonSize.Height,
                            textSize.Height,
                            downButtonSize.Height)) + Padding.Size;
                }

                /// <summary>
                /// Array order defines the indexes that DisplayScrollButtonClick accepts: 0 is up
                /// with -1, and 1 is down with +1.
                /// </summary>
                public Tuple<Control, int>[] GetScrollButtons()
                {
                    return new[]
                    {
                        Tuple.Create<Control, int>(upButton, -1),
                        Tuple.Create<Control, int>(downButton, +1),
                    };
                }

                /// <summary>
                /// Any index other than 0 or 1 throws InvalidOperationException.
                /// </summary>
                public void DisplayScrollButtonClick(int buttonIndex)
                {
                    ScrollButton scrollButton;

                    switch (buttonIndex)
                    {
                        case 0:
                            scrollButton = upButton;
                            break;
                        case 1:
                            scrollButton = downButton;
                            break;
                        default:
                            throw new InvalidOperationException();
                    }

                    scrollButton.DisplayClickEffect();
                }

                /// <summary>
                /// Both arrows span the full content height; the down arrow is aligned to the right
                /// edge, leaving the text area between the two.
                /// </summary>
                protected override void OnLayout(LayoutEventArgs levent)
                {
                    var contentRect = GetContentRect();

                    var upButtonSize = upButton.PreferredSize;
                    var downButtonSize = downButton.PreferredSize;

                    upButton.Bounds = new Rectangle(contentRect.Location, new Size(upButtonSize.Width, contentRect.Height));

                    downButton.Bounds = new Rectangle(
                        contentRect.Right - downButtonSize.Width,
                        contentRect.Top,
                        downButtonSize.Width,
                        contentRect.Height);
                }

                protected override void OnPaint(PaintEventArgs e)
                {
                    var contentRect = GetContentRect();

                    // Text starts after the up arrow plus the left text padding and is centred
                    // vertically by (content height - (font height + vertical text padding)) / 2.
                    var location = contentRect.Location + new Size(upButton.PreferredSize.Width + textPadding.Left, (contentRect.Height - (Font.Height + textPadding.Vertical)) / 2);

                    TextRenderer.DrawText(
                        e.Graphics,
                        Text,
                        Font,
                        location,
                        SystemColors.ControlText);
                }

                /// <summary>
                /// Fills the static pairs lazily, and upButtonImages doubles as the loaded flag.
                /// Only the up images come from embedded resources, with both the normal and the
                /// _HighDpi loaders handed to DisplayScaledImage. The down images are flipped
                /// copies of them.
                /// </summary>
                private static void EnsureButtonImagesLoaded()
                {
                    if (upButtonImages != null)
                        return;

                    Func<string, Image> load = name =>
                    {
                        // Builds names such as
                        // Veldevik.Scripter.Debugger.UI.Resources.ParameterInfoTooltip.ScrollButtonNormal_HighDpi.png.
                        var resourceName = string.Format("Veldevik.Scripter.Debugger.UI.Resources.ParameterInfoTooltip.{0}.png", name);
                        return Image.FromStream(typeof(ParameterInfoToolTip).Assembly.GetManifestResourceStream(resourceName));
                    };

                    Func<string, Image> loadDpiScaled = name => new DisplayScaledImage(
                        () => load(name),
                        () => load(name + "_HighDpi")).Image;

                    Func<Image, Image> rotateDown = image =>
                    {
                        // new Bitmap copies the image, so the flip leaves the shared up-arrow
                        // image unchanged.
                        var resultImage = new Bitmap(image);
                        resultImage.RotateFlip(RotateFlipType.RotateNoneFlipY);
                        return resultImage;
                    };

                    upButtonImages = Tuple.Create(
                        loadDpiScaled("ScrollButtonNormal"),
                        loadDpiScaled("ScrollButtonPressed"));
                    // Built after upButtonImages because the down images are derived from them.
                    downButtonImages = Tuple.Create(
                        rotateDown(upButtonImages.Item1),
                        rotateDown(upButtonImages.Item2));
                }

                /// <summary>
                /// Client area minus Padding. With the 7-pixel right padding set by ContentControl,
                /// the down arrow ends 7 pixels short of the right edge.
                /// </summary>
                private Rectangle GetContentRect()
                {
                    return new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
                }
                /// <summary>
                /// Draws one of two images and briefly shows the pressed one after a click. The
                /// click itself is detected by hit-testing in ContentControl.TryScrollButtonClick.
                /// </summary>
                private class ScrollButton : Control
                {
                    private Tuple<Image, Image> images;

                    private Timer clickEffectTimer;
                    private bool isPressed;

                    public ScrollButton(Tuple<Image, Image> images)
                    {
                        this.images = images;

                        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                        SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                        BackColor = Color.Transparent;
                        AutoSize = false;
                        Padding = Padding.Empty;

                        InitializeClickEffectTimer();
                    }

                    public override Size GetPreferredSize(Size proposedSize)
                    {
                        // Fixed 10x10 size passed through DisplayScaling.AutoScale.
                        return DisplayScaling.AutoScale(new Size(10, 10));
                    }

                    public void DisplayClickEffect()
                    {
                        isPressed = true;
                        Invalidate();
                        clickEffectTimer.Start();
                    }

                    protected override void OnPaint(PaintEventArgs e)
                    {
                        // The image is drawn at its own size, left-aligned and centred vertically
                        // in the button.
                        var image = isPressed ? images.Item2 : images.Item1;
                        e.Graphics.DrawImage(image, new Point(0, (Height - image.Height) / 2));
                    }

                    /// <summary>
                    /// A WinForms Timer ticks on the UI thread. The first tick, after 100 ms, stops
                    /// the timer, clears isPressed and repaints, so the pressed image lasts about
                    /// one interval.
                    /// </summary>
                    private void InitializeClickEffectTimer()
                    {
                        clickEffectTimer = new Timer()
                        {
                            Interval = 100,
                        };

                        clickEffectTimer.Tick += (o, e) =>
                        {
                            clickEffectTimer.Stop();
                            isPressed = false;
                            Invalidate();
                        };
                    }
                }
            }
        }
    }
}
