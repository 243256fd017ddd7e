/*
 * Describes table styles and applies them. A TableCellFormat holds colours, a border width and six
 * border flags for one part of a table, and a TableFormat combines seven such parts. Save turns a
 * TableFormat into a string that is kept in a Word table's description, and Load reads it back.
 * Resolve stacks the parts for one cell into its back colour, text colour and four borders, which
 * Apply writes into a document table and Paint draws into a sample picture. The static TableN
 * methods build the standard styles from a few colours.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DALVEREX.DORROTRA.Report3
{
    // how one part of a table looks; a transparent colour leaves the colour of the parts below, a border flag off leaves their border
    public class TableCellFormat
    {
        /// <summary>
        /// Transparent (alpha 0) means unset, so Resolve and Apply skip it.
        /// </summary>
        public Color BackColor = Color.Transparent;
        public Color BorderColor = Color.Black;
        public Color TextColor = Color.Transparent;
        public float BorderWidth = 1f;
        /// <summary>
        /// Outer flags apply where a cell lies on the part's edge, and inner flags apply between
        /// the part's cells.
        /// </summary>
        public bool BLeft, BRight, BTop, BBot, BInnerH, BInnerV;

        /// <summary>
        /// Writes ten comma-separated fields: three ARGB integers, the width, then the six flags as
        /// True or False. The default format gives
        /// 16777215,-16777216,16777215,1,False,False,False,False,False,False.
        /// </summary>
        public override string ToString() => string.Join(",", BackColor.ToArgb(), BorderColor.ToArgb(), TextColor.ToArgb(),
            BorderWidth.ToString(CultureInfo.InvariantCulture), BLeft, BRight, BTop, BBot, BInnerH, BInnerV);

        /// <summary>
        /// Reverses ToString and expects at least ten fields in that order.
        /// </summary>
        public static TableCellFormat Parse(string s)
        {
            var p = s.Split(',');
            return new TableCellFormat
            {
                BackColor = Color.FromArgb(int.Parse(p[0])), BorderColor = Color.FromArgb(int.Parse(p[1])), TextColor = Color.FromArgb(int.Parse(p[2])),
                BorderWidth = float.Parse(p[3], CultureInfo.InvariantCulture),
                BLeft = bool.Parse(p[4]), BRight = bool.Parse(p[5]), BTop = bool.Parse(p[6]), BBot = bool.Parse(p[7]), BInnerH = bool.Parse(p[8]), BInnerV = bool.Parse(p[9])
            };
        }
    }

    // a table style: formats for the whole table, the header row, banded rows/columns and the first column, applied in that order
    public class TableFormat
    {
        /// <summary>
        /// Marks a description as holding a stored format. Save starts its string with this tag,
        /// and callers test StartsWith before calling Load.
        /// </summary>
        public const string Tag = "TableFormat";
        public string Name = "";
        public Image img;
        /// <summary>
        /// Each part starts with transparent colours and every border flag off, so an unset part
        /// changes nothing.
        /// </summary>
        public TableCellFormat Table = new TableCellFormat(), Header = new TableCellFormat(), EvenRows = new TableCellFormat(), OddRows = new TableCellFormat(),
            EvenColumns = new TableCellFormat(), OddColumns = new TableCellFormat(), FirstColumn = new TableCellFormat();

        /// <summary>
        /// The seven parts, in the order that Save writes and Load reads them.
        /// </summary>
        TableCellFormat[] Cells => new[] { Table, Header, EvenRows, OddRows, EvenColumns, OddColumns, FirstColumn };

        /// <summary>
        /// Example: a style named Blue gives TableFormat|Blue followed by seven cell strings, for
        /// nine fields separated by bars.
        /// </summary>
        public string Save() => string.Join("|", new[] { Tag, Name }.Concat(Cells.Select(c => c.ToString())));

        public static TableFormat Load(string s)
        {
            // Field 0 is the tag, which callers have already checked. Fields 1 to 8 are the name
            // and the seven parts.
            var p = s.Split('|');
            return new TableFormat
            {
                Name = p[1], Table = TableCellFormat.Parse(p[2]), Header = TableCellFormat.Parse(p[3]), EvenRows = TableCellFormat.Parse(p[4]), OddRows = TableCellFormat.Parse(p[5]),
                EvenColumns = TableCellFormat.Parse(p[6]), OddColumns = TableCellFormat.Parse(p[7]), FirstColumn = TableCellFormat.Parse(p[8])
            };
        }

        // the look of cell (r, c) of a rows x cols table: back colour, text colour, and width/colour of its left, top, right, bottom borders
        public void Resolve(int r, int c, int rows, int cols, out Color back, out Color text, float[] width, Color[] border)
        {
            // Bands count from one. Column index 0 is an odd column, and row bands skip the header
            // row, so row 1 is the first odd row and row 2 the first even row.
            back = Color.Transparent;
            text = Color.Transparent;
            // Widths start at zero and only an enabled flag sets one. Border colours are not
            // reset, so a colour counts only where its width is above zero.
            Array.Clear(width, 0, 4);
            // layer, and the band (first row, last row, first column, last column) its outer borders go round
            var layers = new (TableCellFormat f, int r0, int r1, int c0, int c1)[]
            {
                (Table, 0, rows - 1, 0, cols - 1),
                (c % 2 == 0 ? OddColumns : EvenColumns, 0, rows - 1, c, c),
                (r == 0 ? null : r % 2 == 1 ? OddRows : EvenRows, r, r, 0, cols - 1),
                (c == 0 ? FirstColumn : null, 0, rows - 1, 0, 0),
                (r == 0 ? Header : null, 0, 0, 0, cols - 1)
            };
            // Later layers override earlier ones: the header beats the first column, which beats
            // the row bands, then the column bands, then the whole table. A flag that is off
            // leaves the earlier border, so a layer can add or recolour a border but never remove
            // one.
            foreach (var l in layers)
            {
                if (l.f == null)
                    continue;
                if (l.f.BackColor.A != 0) back = l.f.BackColor;
                if (l.f.TextColor.A != 0) text = l.f.TextColor;
                // Each side takes the outer flag where the cell lies on the layer's edge, and the
                // inner flag otherwise. In a 5 x 4 table, cell (0, 0) gets BLeft and BTop from the
                // Table layer, with BInnerV on its right and BInnerH below; the Header layer then
                // uses BBot below it.
                bool[] on = { c == l.c0 ? l.f.BLeft : l.f.BInnerV, r == l.r0 ? l.f.BTop : l.f.BInnerH, c == l.c1 ? l.f.BRight : l.f.BInnerV, r == l.r1 ? l.f.BBot : l.f.BInnerH };
                for (int i = 0; i < 4; i++)
                    if (on[i])
                    {
                        width[i] = l.f.BorderWidth;
                        border[i] = l.f.BorderColor;
                    }
            }
        }

        public void Apply(TXTextControl.Table t)
        {
            // Only resolved colours and non-zero widths are written, so anything else keeps the
            // cell's current look. Side indexes 0 to 3 are left, top, right and bottom, as in
            // Resolve.
            int rows = t.Rows, cols = t.Columns;
            var w = new float[4];
            var b = new Color[4];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                {
                    var cell = t[r, c];
                    Resolve(r, c, rows, cols, out Color back, out Color text, w, b);
                    if (back.A != 0) cell.BackColor = back;
                    if (text.A != 0) cell.TextColor = text;
                    for (int i = 0; i < 4; i++)
                        if (w[i] > 0) cell.SetBorder(i, w[i], b[i]);
                }
        }

        /// <summary>
        /// Draw gives the thumbnail with short bars, and PreviewDraw gives the preview with cell
        /// numbers.
        /// </summary>
        public void Draw(Graphics g, int w, int h) => Paint(g, w, h, false);

        public void PreviewDraw(Graphics g, int w, int h) => Paint(g, w, h, true);

        // a 5 x 4 sample table; the preview writes numbers in the cells, the thumbnail short bars
        void Paint(Graphics g, int w, int h, bool numbers)
        {
            const int rows = 5, cols = 4;
            // Leaves a 4-pixel margin round the grid. For example, w 208 and h 108 give 50 x 20
            // cells and a 9-pixel font, since the font is 45% of the cell height with a minimum of
            // 6.
            float x0 = 4, y0 = 4, cw = (w - 8f) / cols, ch = (h - 8f) / rows;
            var width = new float[4];
            var border = new Color[4];
            using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, ch * 0.45f), GraphicsUnit.Pixel))
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < cols; c++)
                    {
                        Resolve(r, c, rows, cols, out Color back, out Color text, width, border);
                        var rc = new RectangleF(x0 + c * cw, y0 + r * ch, cw, ch);
                        if (back.A != 0)
                            using (var br = new SolidBrush(back)) g.FillRectangle(br, rc);
                        // Black is used when no text colour was resolved. Numbers run row by row
                        // from 1, so cell (1, 2) shows 7.
                        using (var tb = new SolidBrush(text.A != 0 ? text : Color.Black))
                            if (numbers)
                                g.DrawString((r * cols + c + 1).ToString(), font, tb, rc.X + 2, rc.Y + 1);
                            else
                                g.FillRectangle(tb, rc.X + cw * 0.2f, rc.Y + ch * 0.4f, cw * 0.5f, Math.Max(1f, ch * 0.15f));
                        // Gives the line ends for each side in left, top, right, bottom order.
                        // Each cell draws its own edges, so where two cells share an edge, the one
                        // drawn later covers the earlier.
                        var pts = new[] { (rc.Left, rc.Top, rc.Left, rc.Bottom), (rc.Left, rc.Top, rc.Right, rc.Top), (rc.Right, rc.Top, rc.Right, rc.Bottom), (rc.Left, rc.Bottom, rc.Right, rc.Bottom) };
                        for (int i = 0; i < 4; i++)
                            if (width[i] > 0)
                                using (var pen = new Pen(border[i], width[i]))
                                    g.DrawLine(pen, pts[i].Item1, pts[i].Item2, pts[i].Item3, pts[i].Item4);
                    }
        }

        // colour sets 1..7 (grey, blue, orange, green, gold, navy, red): a dark, b medium, c light
        public static Color T1a = Color.FromArgb(0x40, 0x40, 0x40), T1b = Color.FromArgb(0x7F, 0x7F, 0x7F), T1c = Color.FromArgb(0xE7, 0xE7, 0xE7);
        public static Color T2a = Color.FromArgb(0x1F, 0x4E, 0x79), T2b = Color.FromArgb(0x5B, 0x9B, 0xD5), T2c = Color.FromArgb(0xDD, 0xEB, 0xF7);
        public static Color T3a = Color.FromArgb(0x84, 0x3C, 0x0C), T3b = Color.FromArgb(0xED, 0x7D, 0x31), T3c = Color.FromArgb(0xFC, 0xE4, 0xD6);
        public static Color T4a = Color.FromArgb(0x37, 0x56, 0x23), T4b = Color.FromArgb(0x70, 0xAD, 0x47), T4c = Color.FromArgb(0xE2, 0xEF, 0xDA);
        public static Color T5a = Color.FromArgb(0x7F, 0x60, 0x00), T5b = Color.FromArgb(0xFF, 0xC0, 0x00), T5c = Color.FromArgb(0xFF, 0xF2, 0xCC);
        public static Color T6a = Color.FromArgb(0x20, 0x38, 0x64), T6b = Color.FromArgb(0x44, 0x72, 0xC4), T6c = Color.FromArgb(0xD9, 0xE1, 0xF2);
        public static Color T7a = Color.FromArgb(0x7B, 0x1C, 0x1C), T7b = Color.FromArgb(0xC0, 0x00, 0x00), T7c = Color.FromArgb(0xF8, 0xD7, 0xD7);

        /// <summary>
        /// The outer argument turns on all four outer flags at once. The inner flags are set
        /// separately.
        /// </summary>
        static TableCellFormat Cell(Color back, Color text, Color border, float w, bool outer, bool innerH, bool innerV) => new TableCellFormat
        {
            BackColor = back, TextColor = text, BorderColor = border, BorderWidth = w,
            BLeft = outer, BRight = outer, BTop = outer, BBot = outer, BInnerH = innerH, BInnerV = innerV
        };

        /// <summary>
        /// A colour that overrides nothing when used in a part.
        /// </summary>
        static readonly Color None = Color.Transparent;

        // grid lines of colour c, width w
        public static TableFormat Table1(string name, Color c, float w) => new TableFormat { Name = name, Table = Cell(None, None, c, w, true, true, true) };

        // header filled b, light lines c between rows
        public static TableFormat Table2(string name, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, c, 1f, false, true, false), Header = Cell(b, Color.White, b, 1f, false, false, false) };

        // rows banded c, lines b above and below the table
        public static TableFormat Table3(string name, Color b, Color c) => new TableFormat
        { Name = name, Table = new TableCellFormat { BorderColor = b, BorderWidth = 1.5f, BTop = true, BBot = true }, OddRows = Cell(c, None, b, 1f, false, false, false) };

        // header a, rows banded c, frame a
        public static TableFormat Table4(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, a, 1f, true, false, false), Header = Cell(a, Color.White, a, 1f, false, false, false), OddRows = Cell(c, None, b, 1f, false, false, false) };

        // first column a, rows banded c, lines b
        public static TableFormat Table5(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, b, 1f, true, true, false), OddRows = Cell(c, None, b, 1f, false, false, false), FirstColumn = Cell(a, Color.White, a, 1f, false, false, false) };

        // header a, first column c, grid b
        public static TableFormat Table5b(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, b, 1f, true, true, true), FirstColumn = Cell(c, None, b, 1f, false, false, false), Header = Cell(a, Color.White, a, 1f, false, false, false) };

        // frame a of width w, header underlined b, light lines c between rows
        public static TableFormat Table6(string name, Color a, Color b, Color c, float w) => new TableFormat
        { Name = name, Table = Cell(None, None, a, w, true, false, false), EvenRows = new TableCellFormat { BorderColor = c, BTop = true }, OddRows = new TableCellFormat { BorderColor = c, BTop = true }, Header = new TableCellFormat { TextColor = a, BorderColor = b, BorderWidth = w, BBot = true } };

        // header a, columns banded c, lines b
        public static TableFormat Table7(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, b, 1f, true, false, true), OddColumns = Cell(c, None, b, 1f, false, false, false), Header = Cell(a, Color.White, a, 1f, false, false, false) };

        // list: header b, lines a above and below, rows banded c
        public static TableFormat Table8(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = new TableCellFormat { BorderColor = a, BorderWidth = 1.5f, BTop = true, BBot = true }, Header = Cell(b, Color.White, a, 1f, false, false, false), EvenRows = Cell(c, None, a, 1f, false, false, false) };

        // light grid: cells c with white lines, header a
        public static TableFormat Table9(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(c, None, Color.White, 1.5f, true, true, true), Header = Cell(a, Color.White, Color.White, 1.5f, false, false, false), FirstColumn = new TableCellFormat { TextColor = b } };

        // minimal: header text a between lines a, last line b
        public static TableFormat Table10(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = new TableCellFormat { BorderColor = b, BBot = true }, Header = new TableCellFormat { TextColor = a, BorderColor = a, BorderWidth = 2f, BTop = true, BBot = true }, EvenRows = new TableCellFormat { BackColor = c } };

        // grid b, header a, rows banded c
        public static TableFormat Table11(string name, Color a, Color b, Color c) => new TableFormat
        { Name = name, Table = Cell(None, None, b, 1f, true, true, true), Header = Cell(a, Color.White, a, 1f, false, false, false), OddRows = Cell(c, None, b, 1f, false, false, false) };
    }
}
