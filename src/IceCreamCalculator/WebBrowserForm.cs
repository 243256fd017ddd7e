/*
 * Displays recipe HTML in a dialog with Print and Save buttons. Print hands the HTML to a
 * PrintingBL whose page handler lays it out with HtmlRender. PrintingBL.Print sends the pages to
 * the printer when the settings name a valid one; otherwise it raises the same page handler on A4
 * bitmaps and collects them into a PDF. Save writes the HTML unchanged as UTF-8.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using TheArtOfDev.HtmlRenderer.WinForms;

namespace IceCreamCalculator
{
    // Shows a recipe's HTML page (HtmlPanel: Mono's WebBrowser shows nothing on Linux), prints it or saves it.
    public class WebBrowserForm : Form
    {
        readonly string html;

        public WebBrowserForm(string html)
        {
            this.html = html;
            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.Add(LTF.Print, null, (s, e) => PrintPage());
            bar.Items.Add(LTF.SaveToFile, null, (s, e) => SavePage());
            Controls.Add(new HtmlPanel { Dock = DockStyle.Fill, Text = html });
            Controls.Add(bar);
            Text = LTF.Recipe;
            ClientSize = new Size(800, 700);
            StartPosition = FormStartPosition.CenterParent;
            ShowIcon = false;
            ShowInTaskbar = false;
        }

        public static void Apply(string html)
        {
            using (var f = new WebBrowserForm(html))
                f.ShowDialog();
        }

        void PrintPage()
        {
            // A new PrintingBL each time, so its page counters start at 0.
            var p = new PrintingBL { Html = html, P = new PrintDocument() };
            p.P.PrintPage += p.CreateDocument_PrintPage;
            using (var d = new PrintDialog { Document = p.P, UseEXDialog = true })
                if (d.ShowDialog() == DialogResult.OK)
                    p.Print();
        }

        void SavePage()
        {
            using (var d = new SaveFileDialog { Filter = baa.bgt.Rc(), FileName = baa.bgt.RD() })
                if (d.ShowDialog() == DialogResult.OK)
                    File.WriteAllText(d.FileName, html, Encoding.UTF8);
        }

        // Prints a text (Copies: lines of the recipe) or an HTML page on P's pages.
        public class PrintingBL
        {
            public string Copies = "";
            public string Html;
            public PrintDocument P;
            /// <summary>
            /// Progress across PrintPage calls: page counts pages in HTML mode, and pos is a
            /// character offset in text mode; nothing resets them.
            /// </summary>
            int page, pos;

            public void CreateDocument_PrintPage(object sender, PrintPageEventArgs e)
            {
                if (Html != null)
                {
                    // a printer page works in hundredths of an inch, the page is laid out in points
                    const float k = 100f / 72;
                    Rectangle m = e.MarginBounds;
                    // Layout runs again for every page; the margin size is converted to points,
                    // e.g. 650 hundredths of an inch is 468 pt.
                    var pages = HtmlRender.Layout(e.Graphics, Html, new SizeF(m.Width / k, m.Height / k), k);
                    HtmlRender.Draw(e.Graphics, pages[page], m.Location, k);
                    e.HasMorePages = ++page < pages.Count;
                    return;
                }
                string rest = Copies.Substring(pos);
                using (var font = new Font(FontFamily.GenericSansSerif, 10f))
                {
                    // chars is how much of the rest fits the margins, and pos advances by it, so
                    // an empty Copies prints one blank page.
                    e.Graphics.MeasureString(rest, font, e.MarginBounds.Size, StringFormat.GenericDefault, out int chars, out _);
                    e.Graphics.DrawString(rest.Substring(0, chars), font, Brushes.Black, e.MarginBounds, StringFormat.GenericDefault);
                    pos += chars;
                }
                e.HasMorePages = pos < Copies.Length;
            }

            // on the printer chosen in the print dialog; with no printer installed (Mono can't print then), the pages
            // (A4, 100 dpi: a pixel is a printer's hundredth of an inch) go into a PDF file: PrintFileName, else one the user names
            public void Print()
            {
                if (P.PrinterSettings.IsValid)
                {
                    P.Print();
                    return;
                }
                // With an invalid printer the PDF goes to PrintFileName when it is set, else to a
                // file picked here; cancelling that dialog prints nothing.
                string file = P.PrinterSettings.PrintFileName;
                if (string.IsNullOrEmpty(file))
                    using (var d = new SaveFileDialog { Filter = baa.bgt.Ep(), FileName = baa.bgt.RQ() })
                    {
                        if (d.ShowDialog() != DialogResult.OK)
                            return;
                        file = d.FileName;
                    }
                // OnPrintPage is protected, so it is called through reflection to run the same
                // PrintPage handlers on a bitmap.
                MethodInfo raise = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
                var pdf = new PdfDocument();
                PrintPageEventArgs e;
                do
                {
                    var png = new MemoryStream();
                    // 827 x 1169 pixels at 100 dpi is 8.27 x 11.69 inches, A4; the margin
                    // rectangle leaves 100 px, one inch, on every side.
                    using (var bmp = new Bitmap(827, 1169))
                    {
                        bmp.SetResolution(100, 100);
                        using (var g = Graphics.FromImage(bmp))
                        {
                            g.Clear(Color.White);
                            e = new PrintPageEventArgs(g, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), P.DefaultPageSettings);
                            raise.Invoke(P, new object[] { e });
                        }
                        bmp.Save(png, ImageFormat.Png);
                        // Rewound so XImage reads the PNG from its start.
                        png.Position = 0;
                    }
                    PdfPage p = pdf.AddPage();
                    p.Size = PdfSharp.PageSize.A4;
                    // The bitmap is stretched over the whole PDF page.
                    using (XGraphics xg = XGraphics.FromPdfPage(p))
                        xg.DrawImage(XImage.FromStream(png), 0, 0, p.Width.Point, p.Height.Point);
                }
                while (e.HasMorePages && !e.Cancel);
                // The file is written only after the handler reports no more pages or a cancel.
                pdf.Save(file);
            }
        }
    }
}
