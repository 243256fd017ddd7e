// Stands in for HtmlRenderer's layout core (TheArtOfDev.HtmlRenderer, not available): reads the HTML's headings,
// paragraphs, line breaks, bold text, tables and data-URI images and lays them out in pages; PdfGenerator and
// HtmlRender draw the laid-out items. Styles are not read: body 11 pt, h1 18 pt bold, th bold on grey, cells boxed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace TheArtOfDev.HtmlRenderer.Core.Entities
{
    public struct HtmlFont
    {
        public HtmlFont(double size, bool bold) { Size = size; Bold = bold; }
        public double Size { get; }
        public bool Bold { get; }
    }

    // a word, a picture or a table cell's box (Text, Image and neither), at X/Y on its page
    public class HtmlItem
    {
        public double X, Y, Width, Height;
        public string Text;
        public HtmlFont Font;
        public byte[] Image;
        public System.Drawing.Image Picture;
        public bool Shade;

        internal HtmlItem Moved(double dx, double dy)
        {
            var m = (HtmlItem)MemberwiseClone();
            m.X += dx;
            m.Y += dy;
            return m;
        }
    }

    public static class HtmlLayout
    {
        const double Body = 11, Pad = 3;

        class Cell { public bool Header; public List<HtmlItem> Items = new List<HtmlItem>(); }

        // measure: width of a text in a font; lineHeight: line height of a font; pageHeight: infinity for one long page
        public static List<List<HtmlItem>> Layout(string html, double width, double pageHeight,
            Func<string, HtmlFont, double> measure, Func<HtmlFont, double> lineHeight)
        {
            var pages = new List<List<HtmlItem>> { new List<HtmlItem>() };
            double y = 0;
            void Place(IEnumerable<HtmlItem> items, double height)
            {
                if (y > 0 && y + height > pageHeight)
                {
                    pages.Add(new List<HtmlItem>());
                    y = 0;
                }
                pages[pages.Count - 1].AddRange(items.Select(i => i.Moved(0, y)));
                y += height;
            }
            double gap = lineHeight(new HtmlFont(Body, false)) / 2;
            foreach (object block in Parse(html))
            {
                if (block is List<HtmlItem> flow)
                {
                    var lines = Wrap(flow, width, measure, lineHeight);
                    foreach (var line in lines)
                        Place(line.Item1, line.Item2);
                    if (lines.Count > 0)
                        y += gap;
                    continue;
                }
                var rows = (List<List<Cell>>)block;
                int cols = rows.Select(r => r.Count).DefaultIfEmpty().Max();
                if (cols == 0)
                    continue;
                // Every column gets the same width, whatever its content, while HtmlRenderer sizes
                // table columns from their content, as CSS tables do.
                double colWidth = width / cols;
                foreach (var row in rows)
                {
                    var items = new List<HtmlItem>();
                    var boxes = new List<HtmlItem>();
                    double height = 0;
                    for (int c = 0; c < row.Count; c++)
                    {
                        double ch = 0;
                        foreach (var line in Wrap(row[c].Items, colWidth - 2 * Pad, measure, lineHeight))
                        {
                            items.AddRange(line.Item1.Select(i => i.Moved(c * colWidth + Pad, Pad + ch)));
                            ch += line.Item2;
                        }
                        height = Math.Max(height, ch + 2 * Pad);
                        boxes.Add(new HtmlItem { X = c * colWidth, Width = colWidth, Shade = row[c].Header });
                    }
                    if (row.Count == 0)
                        continue;
                    if (height == 0)
                        height = lineHeight(new HtmlFont(Body, false)) + 2 * Pad;
                    boxes.ForEach(b => b.Height = height);
                    Place(boxes.Concat(items), height);
                }
                y += gap;
            }
            return pages;
        }

        // lines of a flow: items placed from x = 0, bottoms on the line's bottom, and the line height
        static List<Tuple<List<HtmlItem>, double>> Wrap(List<HtmlItem> flow, double width,
            Func<string, HtmlFont, double> measure, Func<HtmlFont, double> lineHeight)
        {
            var lines = new List<Tuple<List<HtmlItem>, double>>();
            var line = new List<HtmlItem>();
            double x = 0, h = 0;
            bool space = false;
            void End()
            {
                line.ForEach(i => i.Y = h - i.Height);
                lines.Add(Tuple.Create(line, h));
                line = new List<HtmlItem>();
                x = h = 0;
                space = false;
            }
            foreach (var it in flow)
            {
                if (it.Text == "\n")
                {
                    if (h == 0)
                        h = lineHeight(it.Font);
                    End();
                    continue;
                }
                if (it.Text == " ")
                {
                    space = x > 0;
                    continue;
                }
                var w = it.Picture != null ? Math.Min(it.Width, width) : measure(it.Text, it.Font);
                var ih = it.Picture != null ? it.Height * w / it.Width : lineHeight(it.Font);
                var sw = space ? measure(" ", it.Font) : 0;
                if (x > 0 && x + sw + w > width)
                {
                    End();
                    sw = 0;
                }
                x += sw;
                line.Add(new HtmlItem { X = x, Width = w, Height = ih, Text = it.Text, Font = it.Font, Image = it.Image, Picture = it.Picture });
                x += w;
                h = Math.Max(h, ih);
                space = false;
            }
            if (line.Count > 0)
                End();
            return lines;
        }

        // blocks in order: a flow of words/pictures (List<HtmlItem>) or a table (rows of cells)
        static List<object> Parse(string html)
        {
            var blocks = new List<object>();
            List<HtmlItem> flow = null;
            List<List<Cell>> table = null;
            Cell cell = null;
            int bold = 0;
            double size = Body;
            string skip = null;
            List<HtmlItem> Target()
            {
                if (cell != null)
                    return cell.Items;
                if (flow == null)
                    blocks.Add(flow = new List<HtmlItem>());
                return flow;
            }
            void Add(string text) => Target().Add(new HtmlItem { Text = text, Font = new HtmlFont(size, bold > 0 || cell != null && cell.Header) });
            foreach (Match m in Regex.Matches(html ?? "", @"<!--.*?-->|<(/?)([a-zA-Z0-9]+)([^>]*)>|<[^>]*>|[^<]+", RegexOptions.Singleline))
            {
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool close = m.Groups[1].Value == "/";
                if (skip != null)
                {
                    if (close && tag == skip)
                        skip = null;
                    continue;
                }
                if (!m.Value.StartsWith("<"))
                {
                    foreach (Match w in Regex.Matches(WebUtility.HtmlDecode(m.Value), @"\S+|\s+"))
                        Add(char.IsWhiteSpace(w.Value[0]) ? " " : w.Value);
                    continue;
                }
                // Tags not handled below, such as i, em, u, a, ul and li, change nothing here, so
                // there are no italics, underlines, links or list bullets, all of which
                // HtmlRenderer draws.
                switch (tag)
                {
                    case "head": case "style": case "script": case "title":
                        if (!close)
                            skip = tag;
                        break;
                    // h2 and h3 only start a new block, at body size and not bold, and pre
                    // collapses its white space like any other text; HtmlRenderer's default
                    // stylesheet makes h2 and h3 larger and bold and keeps the spacing and line
                    // breaks of pre.
                    case "h1": case "h2": case "h3": case "p": case "div": case "pre":
                        flow = null;
                        if (tag == "h1")
                        {
                            size = close ? Body : 18;
                            bold += close ? -1 : 1;
                        }
                        break;
                    case "b": case "strong":
                        bold += close ? -1 : 1;
                        break;
                    case "br":
                        Add("\n");
                        break;
                    case "table":
                        flow = null;
                        cell = null;
                        table = null;
                        if (!close)
                            blocks.Add(table = new List<List<Cell>>());
                        break;
                    case "tr": case "td": case "th":
                        if (close)
                        {
                            cell = null;
                            break;
                        }
                        if (table == null)
                        {
                            flow = null;
                            blocks.Add(table = new List<List<Cell>>());
                        }
                        if (tag == "tr" || table.Count == 0)
                            table.Add(new List<Cell>());
                        if (tag != "tr")
                            table[table.Count - 1].Add(cell = new Cell { Header = tag == "th" });
                        break;
                    case "img":
                        // The width and height attributes are not read, so the picture keeps its
                        // pixel size at 0.75 pt a pixel; HtmlRenderer scales it to those
                        // attributes.
                        var src = Regex.Match(m.Groups[3].Value, @"src\s*=\s*[""']?data:[^;,]*;base64,([^""'\s>]+)");
                        if (!src.Success)
                            break;
                        var data = Convert.FromBase64String(src.Groups[1].Value);
                        var pic = System.Drawing.Image.FromStream(new MemoryStream(data));
                        Target().Add(new HtmlItem { Image = data, Picture = pic, Width = pic.Width * 0.75, Height = pic.Height * 0.75 });
                        break;
                }
                bold = Math.Max(bold, 0);
            }
            return blocks;
        }
    }
}
