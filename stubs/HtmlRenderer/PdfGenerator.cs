// Stands in for HtmlRenderer.PdfSharp's PdfGenerator (not available): the HTML laid out by HtmlLayout, drawn into
// PDF pages with PDFsharp 6. PDFsharp needs font files: the resolver takes DejaVu Sans (Debian: fonts-dejavu-core)
// from the system's font folders, or Arial on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using TheArtOfDev.HtmlRenderer.Core.Entities;

namespace TheArtOfDev.HtmlRenderer.PdfSharp
{
    public static class PdfGenerator
    {
        public static PdfDocument GeneratePdf(string html, PageSize pageSize, int margin = 20)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            XSize size = PageSizeConverter.ToSize(pageSize);
            var fonts = new Dictionary<HtmlFont, XFont>();
            XFont Font(HtmlFont f) => fonts.TryGetValue(f, out var x) ? x
                : fonts[f] = new XFont("Sans", f.Size, f.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            var doc = new PdfDocument();
            List<List<HtmlItem>> pages;
            using (var measure = XGraphics.CreateMeasureContext(size, XGraphicsUnit.Point, XPageDirection.Downwards))
                pages = HtmlLayout.Layout(html, size.Width - 2 * margin, size.Height - 2 * margin,
                    (s, f) => measure.MeasureString(s, Font(f)).Width, f => Font(f).GetHeight());
            foreach (var items in pages)
            {
                PdfPage page = doc.AddPage();
                page.Width = XUnit.FromPoint(size.Width);
                page.Height = XUnit.FromPoint(size.Height);
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    foreach (var i in items)
                    {
                        double x = i.X + margin, y = i.Y + margin;
                        if (i.Image != null)
                            g.DrawImage(XImage.FromStream(new MemoryStream(i.Image)), x, y, i.Width, i.Height);
                        else if (i.Text != null)
                            g.DrawString(i.Text, Font(i.Font), XBrushes.Black, x, y, XStringFormats.TopLeft);
                        else
                            g.DrawRectangle(new XPen(XColors.Black, 0.5), i.Shade ? new XSolidBrush(XColor.FromArgb(0xE0, 0xE0, 0xE0)) : null, x, y, i.Width, i.Height);
                    }
            }
            return doc;
        }

        sealed class SystemFontResolver : IFontResolver
        {
            static readonly string[] Dirs = { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts") };

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) =>
                new FontResolverInfo(bold ? "DejaVuSans-Bold.ttf|arialbd.ttf" : "DejaVuSans.ttf|arial.ttf");

            public byte[] GetFont(string faceName)
            {
                foreach (string name in faceName.Split('|'))
                    foreach (string dir in Dirs.Where(d => d != "" && Directory.Exists(d)))
                    {
                        string file = Directory.EnumerateFiles(dir, name, SearchOption.AllDirectories).FirstOrDefault();
                        if (file != null)
                            return File.ReadAllBytes(file);
                    }
                throw new FileNotFoundException("No font file found: " + faceName);
            }
        }
    }
}
