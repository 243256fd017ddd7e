// Stands in for HtmlRenderer.WinForms (not available): HtmlPanel shows HTML in a window, HtmlRender draws it on any
// Graphics (a printer page too) from what HtmlLayout laid out. Mono's WebBrowser shows nothing on Linux.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Core.Entities;

namespace TheArtOfDev.HtmlRenderer.WinForms
{
    public static class HtmlRender
    {
        static readonly StringFormat Format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap };
        static readonly Dictionary<Tuple<HtmlFont, float>, Font> Fonts = new Dictionary<Tuple<HtmlFont, float>, Font>();

        // fonts and places in the Graphics' own units, k of them to a point (libgdiplus draws text wrongly in other page units)
        static Font Font(HtmlFont f, float k)
        {
            var key = Tuple.Create(f, k);
            return Fonts.TryGetValue(key, out var x) ? x
                : Fonts[key] = new Font(FontFamily.GenericSansSerif, (float)f.Size * k, f.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.World);
        }

        // the html's pages, page size in points
        public static List<List<HtmlItem>> Layout(Graphics g, string html, SizeF page, float k) =>
            HtmlLayout.Layout(html, page.Width, page.Height, (s, f) => g.MeasureString(s, Font(f, k), PointF.Empty, Format).Width / k, f => Font(f, k).GetHeight(g) / k);

        public static void Draw(Graphics g, List<HtmlItem> page, PointF at, float k)
        {
            using (var shade = new SolidBrush(Color.FromArgb(0xE0, 0xE0, 0xE0)))
            using (var pen = new Pen(Color.Black, 0.5f * k))
                foreach (var i in page)
                {
                    var r = new RectangleF(at.X + (float)i.X * k, at.Y + (float)i.Y * k, (float)i.Width * k, (float)i.Height * k);
                    if (i.Picture != null)
                        g.DrawImage(i.Picture, r);
                    else if (i.Text != null)
                        g.DrawString(i.Text, Font(i.Font, k), Brushes.Black, r.Location, Format);
                    else
                    {
                        if (i.Shade)
                            g.FillRectangle(shade, r);
                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    }
                }
        }
    }

    /// <summary>
    /// Shows the HTML only, without the text selection, clickable links or context menu that
    /// HtmlRenderer's HtmlPanel offers.
    /// </summary>
    public class HtmlPanel : ScrollableControl
    {
        const int Gap = 10;
        string html = "";
        List<HtmlItem> items = new List<HtmlItem>();
        float k = 1;

        public HtmlPanel()
        {
            AutoScroll = true;
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public override string Text
        {
            get => html;
            set { html = value ?? ""; Relayout(); }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Relayout();
        }

        void Relayout()
        {
            using (var g = CreateGraphics())
            {
                k = g.DpiY / 72f;
                items = HtmlRender.Layout(g, html, new SizeF(Math.Max(ClientSize.Width - 2 * Gap - SystemInformation.VerticalScrollBarWidth, 50) / k, float.PositiveInfinity), k)[0];
                AutoScrollMinSize = new Size(1, (int)((items.Count == 0 ? 0 : items.Max(i => i.Y + i.Height)) * k) + 2 * Gap);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            HtmlRender.Draw(e.Graphics, items, new PointF(Gap + AutoScrollPosition.X, Gap + AutoScrollPosition.Y), k);
        }
    }
}
