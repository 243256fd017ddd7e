// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono ships that assembly only as a shell that throws
// NotImplementedException. Only the members the program calls; it draws line, point, column and doughnut series,
// the axes with their grids, titles and a legend with GDI+.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Spline, Column, Bar, Area, Pie, Doughnut }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }
    public enum Docking { Top, Right, Bottom, Left }
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }
    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf, EmfDual, EmfPlus }
    public enum AxisEnabled { Auto, True, False }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    public enum LabelOutsidePlotAreaStyle { Partial, Yes, No }

    public class NamedCollection<T> : Collection<T> where T : class
    {
        internal Func<T, string> name;
        public T this[string key] => this.FirstOrDefault(x => name(x) == key) ?? throw new ArgumentException(key);
        public int IndexOf(string key) { for (int i = 0; i < Count; i++) if (name(this[i]) == key) return i; return -1; }
        internal Action<T> added;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); added?.Invoke(item); }
    }

    public class Grid { public bool Enabled { get; set; } = true; public double Interval { get; set; } public Color LineColor { get; set; } = Color.Black; }
    public class TickMark : Grid { }
    public class LabelStyle { public string Format { get; set; } = ""; public double Interval { get; set; } }
    public class Area3DStyle { public LightStyle LightStyle { get; set; } public int WallWidth { get; set; } }
    public class SmartLabelStyle { public LabelOutsidePlotAreaStyle AllowOutsidePlotArea { get; set; } }

    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public string Title { get; set; } = "";
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public TextOrientation TextOrientation { get; set; }
        public AxisEnabled Enabled { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public bool IsStartedFromZero { get; set; } = true;
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
    }

    public class ChartArea
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
        public string Name { get; set; } = "ChartArea1";
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public Color BackColor { get; set; } = Color.Transparent;
        public Color BackSecondaryColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Area3DStyle Area3DStyle { get; } = new Area3DStyle();
    }

    public class DataPoint
    {
        public DataPoint() { }
        public DataPoint(double x, double y) { XValue = x; YValues = new[] { y }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0 };
        public string AxisLabel { get; set; } = "";
        public string Label { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        static double D(object o) => o is DateTime t ? t.ToOADate() : Convert.ToDouble(o, CultureInfo.InvariantCulture);
        public int AddXY(object x, params object[] y)
        {
            var p = new DataPoint { YValues = y.Select(D).ToArray() };
            if (x is string s) { p.AxisLabel = s; p.XValue = Count + 1; } else p.XValue = D(x);
            Add(p);
            return Count - 1;
        }
        public int AddY(params object[] y) => AddXY(Count + 1, y);
        // the chart redraws when its points change
        internal Control owner;
        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); owner?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); owner?.Invalidate(); }
    }

    public class Series
    {
        public Series() { }
        public Series(string name) { Name = name; }
        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public string LegendText { get; set; } = "";
        public string Label { get; set; } = "";
        public string LabelFormat { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Color Color { get; set; } = Color.Empty;
        public Color LabelForeColor { get; set; } = Color.Black;
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int ShadowOffset { get; set; }
        public int YValuesPerPoint { get; set; } = 1;
        public bool IsValueShownAsLabel { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 8f);
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Legend
    {
        public string Name { get; set; } = "Legend1";
        public bool Enabled { get; set; } = true;
        public Docking Docking { get; set; } = Docking.Right;
    }

    public class Title
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);
        public Color ForeColor { get; set; } = Color.Black;
        public Docking Docking { get; set; } = Docking.Top;
        public string DockedToChartArea { get; set; } = "";
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public TextOrientation TextOrientation { get; set; }
    }

    public class Chart : Control, System.ComponentModel.ISupportInitialize
    {
        static readonly Color[] bright = { Color.Green, Color.Blue, Color.Purple, Color.Lime, Color.Fuchsia, Color.Teal, Color.Yellow, Color.Gray, Color.Aqua, Color.Navy, Color.Maroon, Color.Red, Color.Olive, Color.Silver, Color.Tomato };
        static readonly Color[] pastel = { Color.SkyBlue, Color.LimeGreen, Color.MediumOrchid, Color.LightCoral, Color.SteelBlue, Color.YellowGreen, Color.Turquoise, Color.HotPink, Color.Khaki, Color.Tan, Color.DarkSeaGreen, Color.CornflowerBlue, Color.Plum, Color.CadetBlue, Color.PeachPuff };
        static readonly Color[] brightPastel = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75), Color.FromArgb(0, 92, 219) };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            ChartAreas.name = a => a.Name; Series.name = s => s.Name; Series.added = s => s.Points.owner = this; Legends.name = l => l.Name; Titles.name = t => t.Name;
        }
        public NamedCollection<ChartArea> ChartAreas { get; } = new NamedCollection<ChartArea>();
        public NamedCollection<Series> Series { get; } = new NamedCollection<Series>();
        public NamedCollection<Legend> Legends { get; } = new NamedCollection<Legend>();
        public NamedCollection<Title> Titles { get; } = new NamedCollection<Title>();
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        /// <summary>
        /// The three Borderline properties are only stored and Draw paints no border, whereas the
        /// library's Chart draws a border line around the control from them.
        /// </summary>
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; } = 1;
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() => Invalidate();

        public void SaveImage(string fileName, ChartImageFormat format)
        {
            using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (var g = Graphics.FromImage(bmp)) Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
                // Emf, EmfDual and EmfPlus fall through to PNG here, unlike the library, which
                // writes a metafile for them.
                var f = format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Bmp ? ImageFormat.Bmp : format == ChartImageFormat.Gif ? ImageFormat.Gif : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : ImageFormat.Png;
                bmp.Save(fileName, f);
            }
        }

        protected override void OnPaint(PaintEventArgs e) => Draw(e.Graphics, ClientRectangle);

        Color SeriesColor(Series s, int i)
        {
            if (!s.Color.IsEmpty) return s.Color;
            var p = Palette == ChartColorPalette.Bright ? bright : Palette == ChartColorPalette.Pastel ? pastel : brightPastel;
            return p[i % p.Length];
        }

        static double Nice(double span)
        {
            double step = Math.Pow(10, Math.Floor(Math.Log10(span / 5)));
            foreach (double m in new[] { 1.0, 2, 5, 10 }) if (span / (step * m) <= 8) return step * m;
            return step * 10;
        }

        void Draw(Graphics g, Rectangle r)
        {
            using (var back = BackGradientStyle == GradientStyle.TopBottom && !BackSecondaryColor.IsEmpty
                ? (Brush)new LinearGradientBrush(r, BackColor, BackSecondaryColor, 90f) : new SolidBrush(BackColor))
                g.FillRectangle(back, r);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var plot = Rectangle.Inflate(r, -8, -8);
            foreach (var t in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                var sz = g.MeasureString(t.Text, t.Font);
                using (var b = new SolidBrush(t.ForeColor))
                    if (t.Docking == Docking.Left || t.Docking == Docking.Right)
                    {
                        var st = g.Save();
                        float x = t.Docking == Docking.Left ? plot.Left : plot.Right - sz.Height;
                        g.TranslateTransform(x, plot.Top + plot.Height / 2f + sz.Width / 2f); g.RotateTransform(-90);
                        g.DrawString(t.Text, t.Font, b, 0, 0); g.Restore(st);
                        if (t.Docking == Docking.Left) plot.X += (int)sz.Height + 4; plot.Width -= (int)sz.Height + 4;
                    }
                    else
                    {
                        // Top and bottom titles are always centred; Alignment and
                        // DockedToChartArea have no effect here, while the library places titles
                        // by them.
                        g.DrawString(t.Text, t.Font, b, plot.Left + (plot.Width - sz.Width) / 2, t.Docking == Docking.Top ? plot.Top : plot.Bottom - sz.Height);
                        if (t.Docking == Docking.Top) plot.Y += (int)sz.Height + 4; plot.Height -= (int)sz.Height + 4;
                    }
            }
            var shown = Series.Where(s => s.Enabled).ToList();
            // Only the first legend is drawn and Series.Legend is never read; the library draws
            // every enabled legend, each listing the series assigned to it.
            var legend = Legends.FirstOrDefault();
            var inLegend = shown.Where(s => s.IsVisibleInLegend).ToList();
            if (legend != null && legend.Enabled && inLegend.Count > 0)
            {
                float x = plot.Left, lh = Font.Height + 2;
                float y = legend.Docking == Docking.Bottom ? plot.Bottom - lh : plot.Top;
                if (legend.Docking == Docking.Right) x = plot.Right - 120;
                foreach (var s in inLegend)
                {
                    string text = s.LegendText != "" ? s.LegendText : s.Name;
                    using (var b = new SolidBrush(SeriesColor(s, Series.IndexOf(s)))) g.FillRectangle(b, x, y + 3, 12, lh - 6);
                    g.DrawString(text, Font, Brushes.Black, x + 14, y);
                    if (legend.Docking == Docking.Right) y += lh; else x += 20 + g.MeasureString(text, Font).Width;
                }
                if (legend.Docking == Docking.Top) { plot.Y += (int)lh + 4; plot.Height -= (int)lh + 4; }
                else if (legend.Docking == Docking.Bottom) plot.Height -= (int)lh + 4;
                else plot.Width -= 124;
            }
            // Everything is drawn into the first chart area, ignoring Series.ChartArea and any
            // further areas; the library gives each area its own plot holding its own series.
            var area = ChartAreas.FirstOrDefault() ?? new ChartArea();
            if (area.BackColor != Color.Transparent) using (var b = new SolidBrush(area.BackColor)) g.FillRectangle(b, plot);
            var round = shown.Where(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut).ToList();
            if (round.Count > 0) { DrawRound(g, plot, round[0]); return; }
            DrawXY(g, plot, area, shown);
        }

        void DrawRound(Graphics g, Rectangle plot, Series s)
        {
            double sum = s.Points.Sum(p => Math.Abs(p.YValues[0]));
            int d = Math.Min(plot.Width, plot.Height) - 4;
            if (d <= 0 || sum <= 0) return;
            var c = new Rectangle(plot.Left + (plot.Width - d) / 2, plot.Top + (plot.Height - d) / 2, d, d);
            float a = -90;
            for (int i = 0; i < s.Points.Count; i++)
            {
                var p = s.Points[i];
                float sweep = (float)(360 * Math.Abs(p.YValues[0]) / sum);
                using (var b = new SolidBrush(p.Color.IsEmpty ? SeriesColor(s, i) : p.Color)) g.FillPie(b, c, a, sweep);
                a += sweep;
            }
            if (s.ChartType == SeriesChartType.Doughnut)
                using (var b = new SolidBrush(BackColor.A == 0 ? Parent?.BackColor ?? Color.White : BackColor)) g.FillEllipse(b, Rectangle.Inflate(c, -d / 4, -d / 4));
            // each slice's label (else its x text) in the middle of its ring part
            a = -90;
            using (var b = new SolidBrush(s.LabelForeColor))
                foreach (var p in s.Points)
                {
                    float sweep = (float)(360 * Math.Abs(p.YValues[0]) / sum), r = d * (s.ChartType == SeriesChartType.Doughnut ? 0.375f : 0.3f);
                    double m = (a + sweep / 2) * Math.PI / 180;
                    string t = p.Label != "" ? p.Label : p.AxisLabel;
                    var sz = g.MeasureString(t, s.Font);
                    g.DrawString(t, s.Font, b, c.Left + d / 2f + r * (float)Math.Cos(m) - sz.Width / 2, c.Top + d / 2f + r * (float)Math.Sin(m) - sz.Height / 2);
                    a += sweep;
                }
        }

        void DrawXY(Graphics g, Rectangle plot, ChartArea area, List<Series> shown)
        {
            var pts = shown.SelectMany(s => s.Points).ToList();
            bool categories = pts.Any(p => p.AxisLabel != "");
            double xmin = !double.IsNaN(area.AxisX.Minimum) ? area.AxisX.Minimum : categories ? 0.5 : pts.Count > 0 ? pts.Min(p => p.XValue) : 0;
            double xmax = !double.IsNaN(area.AxisX.Maximum) ? area.AxisX.Maximum : categories ? pts.Max(p => p.XValue) + 0.5 : pts.Count > 0 ? pts.Max(p => p.XValue) : 1;
            double ymin = !double.IsNaN(area.AxisY.Minimum) ? area.AxisY.Minimum : pts.Count > 0 ? pts.Min(p => p.YValues[0]) : 0;
            double ymax = !double.IsNaN(area.AxisY.Maximum) ? area.AxisY.Maximum : pts.Count > 0 ? pts.Max(p => p.YValues[0]) : 1;
            if (double.IsNaN(area.AxisY.Minimum) && area.AxisY.IsStartedFromZero && ymin > 0) ymin = 0;
            if (xmax <= xmin) xmax = xmin + 1;
            if (ymax <= ymin) ymax = ymin + 1;
            double yStep = area.AxisY.Interval > 0 ? area.AxisY.Interval : Nice(ymax - ymin);
            double xStep = area.AxisX.Interval > 0 ? area.AxisX.Interval : categories ? 1 : Nice(xmax - xmin);
            if (double.IsNaN(area.AxisY.Maximum)) ymax = Math.Ceiling(ymax / yStep) * yStep;
            if (double.IsNaN(area.AxisY.Minimum)) ymin = Math.Floor(ymin / yStep) * yStep;
            while ((ymax - ymin) / yStep > 12) yStep *= 2;
            int left = 40 + (area.AxisY.Title != "" ? 16 : 0), bottom = 20 + (area.AxisX.Title != "" ? 16 : 0);
            bool y2 = area.AxisY2.Enabled == AxisEnabled.True;
            // The right-hand axis only repeats the primary Y labels, while in the library the
            // secondary Y axis has its own range for the series plotted against it.
            var pr = new Rectangle(plot.Left + left, plot.Top + 4, plot.Width - left - (y2 ? 40 : 10), plot.Height - bottom - 4);
            if (pr.Width <= 0 || pr.Height <= 0) return;
            Func<double, float> X = x => (float)(pr.Left + (x - xmin) / (xmax - xmin) * pr.Width);
            Func<double, float> Y = y => (float)(pr.Bottom - (y - ymin) / (ymax - ymin) * pr.Height);
            var font = Font;
            using (var gridPen = new Pen(area.AxisY.MajorGrid.LineColor))
                for (double y = ymin; y <= ymax + yStep / 1000; y += yStep)
                {
                    if (area.AxisY.MajorGrid.Enabled) g.DrawLine(gridPen, pr.Left, Y(y), pr.Right, Y(y));
                    string t = y.ToString(area.AxisY.LabelStyle.Format, CultureInfo.CurrentCulture);
                    var sz = g.MeasureString(t, font);
                    g.DrawString(t, font, Brushes.Black, pr.Left - sz.Width - 2, Y(y) - sz.Height / 2);
                    if (y2) g.DrawString(t, font, Brushes.Black, pr.Right + 2, Y(y) - sz.Height / 2);
                }
            using (var gridPen = new Pen(area.AxisX.MajorGrid.LineColor))
                for (double x = categories ? 1 : xmin; x <= xmax + xStep / 1000; x += xStep)
                {
                    if (area.AxisX.MajorGrid.Enabled && !categories) g.DrawLine(gridPen, X(x), pr.Top, X(x), pr.Bottom);
                    string t = categories ? pts.FirstOrDefault(p => Math.Abs(p.XValue - x) < 1e-9)?.AxisLabel ?? "" : x.ToString(area.AxisX.LabelStyle.Format, CultureInfo.CurrentCulture);
                    var sz = g.MeasureString(t, font);
                    g.DrawString(t, font, Brushes.Black, X(x) - sz.Width / 2, pr.Bottom + 2);
                }
            g.DrawRectangle(Pens.Black, pr);
            if (area.AxisX.Title != "")
            {
                var sz = g.MeasureString(area.AxisX.Title, font);
                g.DrawString(area.AxisX.Title, font, Brushes.Black, pr.Left + (pr.Width - sz.Width) / 2, pr.Bottom + 18);
            }
            if (area.AxisY.Title != "")
            {
                var st = g.Save();
                var sz = g.MeasureString(area.AxisY.Title, font);
                g.TranslateTransform(plot.Left, pr.Top + (area.AxisY.TitleAlignment == StringAlignment.Near ? pr.Height : (pr.Height + sz.Width) / 2));
                g.RotateTransform(-90);
                g.DrawString(area.AxisY.Title, font, Brushes.Black, 0, 0);
                g.Restore(st);
            }
            // Bar series are drawn as vertical columns beside the Column ones, whereas the library
            // draws Bar as horizontal bars.
            var columns = shown.Where(s => s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar).ToList();
            var clip = g.Clip; g.SetClip(pr);
            foreach (var s in shown)
            {
                var color = SeriesColor(s, Series.IndexOf(s));
                var list = s.Points.ToList();
                if (columns.Contains(s))
                {
                    float w = (float)(pr.Width / Math.Max(1, (xmax - xmin)) * 0.8 / columns.Count);
                    foreach (var p in list)
                    {
                        float x = X(p.XValue) - w * columns.Count / 2 + w * columns.IndexOf(s), y = Y(p.YValues[0]), y0 = Y(Math.Max(ymin, 0));
                        using (var b = new SolidBrush(p.Color.IsEmpty ? color : p.Color)) g.FillRectangle(b, x, Math.Min(y, y0), w, Math.Abs(y0 - y));
                    }
                }
                else if (s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint)
                    using (var b = new SolidBrush(color))
                        foreach (var p in list) g.FillEllipse(b, X(p.XValue) - 4, Y(p.YValues[0]) - 4, 8, 8);
                else if (list.Count > 1)
                    using (var pen = new Pen(color, Math.Max(1, s.BorderWidth)))
                    {
                        // DashDot and DashDotDot are drawn solid here, while the library renders
                        // them with their dash-dot patterns.
                        if (s.BorderDashStyle == ChartDashStyle.Dot) pen.DashStyle = DashStyle.Dot;
                        else if (s.BorderDashStyle == ChartDashStyle.Dash) pen.DashStyle = DashStyle.Dash;
                        // Spline and Area, like Line, become a straight polyline here; the library
                        // curves Spline and fills the region under Area.
                        g.DrawLines(pen, list.Select(p => new PointF(X(p.XValue), Y(p.YValues[0]))).ToArray());
                    }
                using (var lb = new SolidBrush(s.LabelForeColor))
                    foreach (var p in list)
                    {
                        string t = p.Label != "" ? p.Label : s.Label != "" ? s.Label : s.IsValueShownAsLabel ? p.YValues[0].ToString(s.LabelFormat, CultureInfo.CurrentCulture) : null;
                        if (t != null) g.DrawString(t, font, lb, X(p.XValue) + 4, Y(p.YValues[0]) - font.Height - 2);
                    }
            }
            g.Clip = clip;
        }
    }
}
