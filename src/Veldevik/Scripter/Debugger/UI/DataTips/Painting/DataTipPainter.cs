/*
 * Paints and measures the parts of a data tip popup with GDI+ and TextRenderer, taking colors,
 * paddings and sizes from properties that the layout code reads. Every paint method gets the data
 * tip and checks its HasExpandedItem flag, so backgrounds, text and arrows switch to the dimmed
 * colors while one of its items is expanded. Sizes and horizontal paddings go through
 * DisplayScaling.AutoScale, while vertical paddings, border and separator widths stay fixed in
 * pixels. Item type images are loaded from embedded resources on first use and cached per image
 * kind for the painter's lifetime.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;

namespace Veldevik.Scripter.Debugger.UI.DataTips.Painting
{
    /// <summary>
    /// Paints and measures data tips: background, border, the expand arrow, type image, name and value of each item.
    /// A data tip with an expanded item is painted "overlapped" (dimmed).
    /// </summary>
    public class DataTipPainter
    {
        /// <summary>
        /// Cache of loaded images keyed by kind; only PaintItemImage fills it, and nothing removes
        /// entries.
        /// </summary>
        private readonly Dictionary<DataTipPainterImage, Image> images = new Dictionary<DataTipPainterImage, Image>();

        /// <summary>
        /// Colors are ARGB integers that each paint call turns into a Color with Color.FromArgb;
        /// the getters are virtual, so a subclass can change the palette.
        /// </summary>
        public virtual int PopupBackgroundNormalColor => ColorHelper.FromRgb(0xF6F6F6).ToArgb();
        public virtual int PopupBackgroundOverlappedColor => ColorHelper.FromRgb(0xE4E4E4).ToArgb();
        public virtual int ItemBackgroundHoveredColor => ColorHelper.FromRgb(0xC9DEF5).ToArgb();
        public virtual int PopupBorderColor => ColorHelper.FromRgb(0x8E8F9A).ToArgb();
        public virtual int ColumnSeparatorColor => ColorHelper.FromRgb(0xCCCEDB).ToArgb();
        public virtual int ItemTextNormalColor => ColorHelper.FromRgb(0x1E1E1E).ToArgb();
        public virtual int ItemTextOverlappedColor => ColorHelper.FromRgb(0x808080).ToArgb();

        public Font Font { get; set; } = Control.DefaultFont;
        /// <summary>
        /// Horizontal paddings scale with display DPI, while the vertical 2-pixel paddings stay
        /// fixed.
        /// </summary>
        public Padding PopupPadding => new Padding(DisplayScaling.AutoScale(1));
        public Padding ExpandArrowPadding => new Padding(DisplayScaling.AutoScale(3), 2, DisplayScaling.AutoScale(2), 2);
        public Padding ItemImagePadding => new Padding(DisplayScaling.AutoScale(2), 2, DisplayScaling.AutoScale(2), 2);
        public Padding ItemNameTextPadding => new Padding(DisplayScaling.AutoScale(2), 2, DisplayScaling.AutoScale(6), 2);
        public Padding ItemValueTextPadding => new Padding(DisplayScaling.AutoScale(6), 2, DisplayScaling.AutoScale(6), 2);
        public int PopupBorderThickness => 1;
        public int ScrollButtonHeight => DisplayScaling.AutoScale(12);

        public int GetItemTextHeight() => Font.Height;

        public Size GetExpandArrowSize() => DisplayScaling.AutoScale(new Size(9, 9));

        public Size GetItemImageSize() => DisplayScaling.AutoScale(new Size(16, 16));

        public int GetColumnSeparatorWidth() => 1;

        /// <summary>
        /// A null text measures as the empty string, and NoPadding leaves out TextRenderer's
        /// default side margins, so the size covers the text alone; the item argument is not used.
        /// </summary>
        public Size MeasureItemNameText(EvaluationResult item, string text) => TextRenderer.MeasureText(text ?? string.Empty, Font, Size.Empty, TextFormatFlags.NoPadding);

        public Size MeasureItemValueText(EvaluationResult item, string text) => MeasureItemNameText(item, text);

        public void PaintPopupBackground(Graphics g, Region region, IDataTip dataTip)
        {
            // The whole popup takes the dimmed color while one of its items is expanded into a
            // child popup.
            using (var b = new SolidBrush(Color.FromArgb(dataTip.HasExpandedItem ? PopupBackgroundOverlappedColor : PopupBackgroundNormalColor)))
                g.FillRegion(b, region);
        }

        /// <summary>Fills an item's bounds: hovered when <paramref name="collapsed"/> is set, else as the popup.</summary>
        public void PaintItemBackground(Graphics g, Rectangle bounds, IDataTip dataTip, bool collapsed)
        {
            // An expanded item overrides the hover highlight: with one present the fill is the
            // overlapped color whatever collapsed says.
            int color = collapsed && !dataTip.HasExpandedItem ? ItemBackgroundHoveredColor
                : dataTip.HasExpandedItem ? PopupBackgroundOverlappedColor : PopupBackgroundNormalColor;
            using (var b = new SolidBrush(Color.FromArgb(color)))
                g.FillRectangle(b, bounds);
        }

        public void PaintPopupBorder(Graphics g, Rectangle bounds, IDataTip dataTip)
        {
            // GDI+ draws an outline one pixel wider and taller than the given size, so width and
            // height are reduced by one to keep the 1-pixel border inside the bounds.
            using (var p = new Pen(Color.FromArgb(PopupBorderColor), PopupBorderThickness))
                g.DrawRectangle(p, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }

        public void PaintColumnSeparator(Graphics g, Point start, Point end, IDataTip dataTip)
        {
            using (var p = new Pen(Color.FromArgb(ColumnSeparatorColor), GetColumnSeparatorWidth()))
                g.DrawLine(p, start, end);
        }

        /// <summary>A triangle pointing right (collapsed) or down (expanded).</summary>
        public void PaintItemExpandArrow(Graphics g, Rectangle bounds, IDataTip dataTip, EvaluationResult item, bool expanded)
        {
            // Example with a 9x9 arrow at 0,0: expanded gives (0,2), (9,2), (4,6), a downward
            // triangle; collapsed gives (2,0), (6,4), (2,9), pointing right.
            int x = bounds.X, y = bounds.Y, w = bounds.Width, h = bounds.Height;
            var points = expanded
                ? new[] { new Point(x, y + h / 4), new Point(x + w, y + h / 4), new Point(x + w / 2, y + h * 3 / 4) }
                : new[] { new Point(x + w / 4, y), new Point(x + w * 3 / 4, y + h / 2), new Point(x + w / 4, y + h) };
            using (var b = new SolidBrush(TextColor(dataTip)))
                g.FillPolygon(b, points);
        }

        public void PaintItemImage(Graphics g, Rectangle bounds, IDataTip dataTip, EvaluationResult item)
        {
            // Value results whose text is None or null get the nil image; otherwise a type name
            // containing Function picks a function image and any other type a class image, each in
            // its complex variant when the value has children. Results that are not value results
            // get the unknown image.
            var type = item is ValueEvaluationResult v
                ? v.ValueString == "None" || v.ValueString == "null" ? DataTipPainterImage.NilType
                : v.Metadata?.TypeName?.Contains("Function") == true ? (v.HasChildren ? DataTipPainterImage.ComplexFunctionType : DataTipPainterImage.SimpleFunctionType)
                : v.HasChildren ? DataTipPainterImage.ComplexClassType : DataTipPainterImage.SimpleClassType
                : DataTipPainterImage.UnknownType;
            // The virtual GetImageDescription is called only on the first paint of a kind; later
            // paints reuse the cached image.
            if (!images.TryGetValue(type, out var image))
                images[type] = image = GetImageDescription(type).Image;
            g.DrawImage(image, bounds);
        }

        public void PaintItemNameText(Graphics g, Rectangle bounds, IDataTip dataTip, EvaluationResult item, string text)
        {
            DrawText(g, text, bounds, TextColor(dataTip));
        }

        public void PaintItemValueText(Graphics g, Rectangle bounds, IDataTip dataTip, EvaluationResult item, string text)
        {
            // Error results keep their Firebrick value text even while the popup is dimmed.
            DrawText(g, text, bounds, item is ErrorEvaluationResult ? Color.Firebrick : TextColor(dataTip));
        }

        public void PaintScrollButton(Graphics g, Rectangle bounds, IDataTip dataTip, bool up, bool enabled)
        {
            // The button area is cleared with the popup's own background, never the hover color.
            PaintItemBackground(g, bounds, dataTip, false);
            // Example for a 12-pixel-high button: d is 4, so the up arrow's base spans 8 pixels at
            // cy+2 and its tip is at cy-2; a disabled arrow uses the dimmed text color.
            int cx = bounds.X + bounds.Width / 2, cy = bounds.Y + bounds.Height / 2, d = bounds.Height / 3;
            var points = up
                ? new[] { new Point(cx - d, cy + d / 2), new Point(cx + d, cy + d / 2), new Point(cx, cy - d / 2) }
                : new[] { new Point(cx - d, cy - d / 2), new Point(cx + d, cy - d / 2), new Point(cx, cy + d / 2) };
            using (var b = new SolidBrush(enabled ? TextColor(dataTip) : Color.FromArgb(ItemTextOverlappedColor)))
                g.FillPolygon(b, points);
        }

        protected virtual ImageDescription GetImageDescription(DataTipPainterImage type)
        {
            // The resource name ends in the enum member's name, so each image kind needs a
            // matching embedded resource in this assembly.
            return new ImageDescription(typeof(DataTipPainter).Assembly, "Veldevik.Scripter.Debugger.UI.Resources.DataTips." + type);
        }

        private void DrawText(Graphics g, string text, Rectangle bounds, Color color)
        {
            using (var b = new SolidBrush(color))
                g.DrawString(text, Font, b, bounds.Location);
        }

        private Color TextColor(IDataTip dataTip) => Color.FromArgb(dataTip.HasExpandedItem ? ItemTextOverlappedColor : ItemTextNormalColor);
    }
}
