using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI.Evaluation.CodeCompletion
{
    /// <summary>
    /// A drop-down window hosting a content control (data tips, parameter info).
    /// </summary>
    [DesignerCategory("Code")]
    public class Popup : ToolStripDropDown
    {
        private readonly ToolStripControlHost host;

        public Popup(Control content)
        {
            Content = content;
            // With AutoSize off on both the drop-down and the host, the popup keeps the Size set
            // on it instead of sizing to its content.
            AutoSize = false;
            Padding = Margin = Padding.Empty;
            host = new ToolStripControlHost(content) { AutoSize = false, Padding = Padding.Empty, Margin = Padding.Empty };
            Items.Add(host);
        }

        public Control Content { get; }

        /// <summary>Animation when shown (popups are not animated here).</summary>
        public PopupAnimations ShowingAnimation { get; set; } = PopupAnimations.None;

        /// <summary>Animation when hidden (popups are not animated here).</summary>
        public PopupAnimations HidingAnimation { get; set; } = PopupAnimations.None;

        /// <summary>Whether the content takes the focus when the popup opens.</summary>
        public bool FocusOnOpen { get; set; } = true;

        /// <summary>Shows the popup below <paramref name="area"/> (client coordinates of <paramref name="control"/>).</summary>
        public void Show(Control control, Rectangle area)
        {
            Show(control, new Point(area.Left, area.Bottom));
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout can run while the constructor is still setting properties, before host is
            // assigned.
            if (host == null)
                return;
            host.Size = Size;
            // The content always fills the whole popup from its top-left corner.
            Content.Bounds = new Rectangle(Point.Empty, Size);
        }

        protected override void OnOpened(System.EventArgs e)
        {
            base.OnOpened(e);
            if (FocusOnOpen)
                Content.Focus();
        }
    }
}
