/*
 * Draws a radar chart. Each RadarData is one axis with a value range, and each RadarItem is a
 * named, coloured polygon whose values are keyed by the axis DataName. All layout and drawing are
 * recomputed in OnPaint on every repaint. Resizing and mouse moves only invalidate the control,
 * and the stored mouse position lets a hovered legend entry highlight its polygon. The
 * constructor's sample axes and items stay in place until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public partial class RadarChart : UserControl
    {
        /// <summary>
        /// Axes in drawing order. Axis i sits at angle i·2π/count, measured from the right and
        /// turning clockwise, because screen y grows downward.
        /// </summary>
        List<RadarData> FDataList = new List<RadarData>();
        List<RadarItem> FItems = new List<RadarItem>();
        bool FShowlegend = true;
        /// <summary>
        /// When true, values above an axis's range are drawn on the outer ring instead of beyond
        /// it.
        /// </summary>
        bool FClampMax = true;
        /// <summary>
        /// When true, OnPaint widens each axis's range to cover every item's value before mapping.
        /// </summary>
        bool FAutoAdjust = false;
        /// <summary>
        /// Last mouse position in client coordinates, tested against legend entries while painting.
        /// </summary>
        Point FCurr = new Point();



        public bool ShowLegend
        {
            get { return FShowlegend; }
            set { FShowlegend = value; }
        }

        public bool ClampMax
        {
            get { return FClampMax; }
            set { FClampMax = value; }
        }

        public bool AutoAdjust
        {
            get { return FAutoAdjust; }
            set { FAutoAdjust = value; }
        }



        public RadarChart()
        {
            InitializeComponent();
            FDataList = new List<RadarData>()
            {
                new RadarData(){ DataName="attack",Caption="Attack",Min=0,Max=100 },
                new RadarData(){ DataName="defense",Caption="Defense",Min=0,Max=100 },
                new RadarData(){ DataName="speed",Caption="Speed",Min=0,Max=100 },
                new RadarData(){ DataName="crit",Caption="Critical chance",Min=0,Max=100 },
                new RadarData(){ DataName="health",Caption="HP",Min=0,Max=100 },

            };
            RadarItem itm = new RadarItem();
            itm.Name = "items";
            itm.Col = Color.Red;
            itm.Values["attack"] = 10;
            itm.Values["defense"] = 50;
            itm.Values["speed"] = 80;
            itm.Values["crit"] = 5;
            itm.Values["health"] = 140;
            FItems.Add(itm);

            itm = new RadarItem();
            itm.Name = "player";
            itm.Col = Color.Blue;
            itm.Values["attack"] = 30;
            itm.Values["defense"] = 60;
            itm.Values["speed"] = 12;
            itm.Values["crit"] = 15;
            itm.Values["health"] = 75;
            FItems.Add(itm);
        }

        public void Clear()
        {
            FDataList.Clear();
            FItems.Clear();
            Invalidate();
        }

        /// <summary>
        /// Neither AddData nor AddItem invalidates the control, so new data appears only at the
        /// next repaint.
        /// </summary>
        public void AddData(string dataname, string caption, double min, double max)
        {
            FDataList.Add(new RadarData { DataName = dataname, Caption = caption, Min = min, Max = max });
        }

        public void AddItem(RadarItem itm)
        {
            FItems.Add(itm);
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // The first pass measures the widest legend name and the widest axis caption, to
            // reserve room around the plot.
            float maxw = 0;
            foreach (RadarItem itm in FItems)
            {
                SizeF szf = e.Graphics.MeasureString(itm.Name, Font);
                if (szf.Width > maxw)
                    maxw = szf.Width;
            }

            float captionW = 0;

            foreach (RadarData dt in FDataList)
            {
                SizeF szf = e.Graphics.MeasureString(dt.Caption, Font);
                if (szf.Width > captionW)
                    captionW = szf.Width;

                // The auto range starts from the configured Min and Max and can only widen. An
                // item that lacks this axis counts as Min.
                if (AutoAdjust)
                {
                    double amax = dt.Max;
                    double amin = dt.Min;

                    foreach (RadarItem itm in FItems)
                    {
                        double val = dt.Min;
                        if (itm.Values.ContainsKey(dt.DataName))
                            val=itm.Values[dt.DataName];
                        if (val > amax)
                            amax = val;
                        if (val < amin)
                            amin = val;
                    }

                    dt.AutoMax = amax;
                    dt.AutoMin = amin;
                }
            }

            // Width 500 with a measured name width of 70 gives maxw 80 and captionW 60, so wx is
            // 300 and centerx is 210. At height 341, centery is 170.5 and radius = min(150, 140.5)
            // - 10 = 130.5.
            maxw += 10;
            float wx = Width - captionW * 2 - maxw;
            if (!ShowLegend)
                wx = Width - captionW * 2;
            float centerx = captionW + wx / 2;
            float centery = Height / 2f;
            float radius = Math.Min(centerx - captionW, centery - captionW / 2) - 10;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Draws six evenly spaced grid rings; the 0.001 slack keeps the outermost ring at
            // exactly radius despite float accumulation.
            float delta = (float)(radius) / 6;

            for (float r = delta; r <= radius + 0.001f; r += delta)
                e.Graphics.DrawEllipse(Pens.Gray, centerx - r, centery - r, r * 2, r * 2);

            StringFormat fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Center;
            fmt.LineAlignment = StringAlignment.Center;

            for (int i = 0; i < FDataList.Count; i++)
            {
                double angle = i * Math.PI * 2 / (FDataList.Count);
                double x = centerx + radius * Math.Cos(angle);
                double y = centery + radius * Math.Sin(angle);

                e.Graphics.DrawLine(Pens.Gray, centerx, centery, (float)x, (float)y);
                // Captions sit half a caption width beyond the outer ring and are centred on that
                // point through fmt.
                x = centerx + (radius + captionW / 2) * Math.Cos(angle);
                y = centery + (radius + captionW / 2) * Math.Sin(angle);

                e.Graphics.DrawString(FDataList[i].Caption, Font, Brushes.Blue, new PointF((float)x, (float)y), fmt);
            }
            float lx = 10;
            foreach (RadarItem itm in FItems)
            {
                List<PointF> pts = new List<PointF>();

                for (int i = 0; i < FDataList.Count; i++)
                {
                    RadarData dt = FDataList[i];
                    double val = dt.Min;

                    if (itm.Values.ContainsKey(dt.DataName))
                        val = itm.Values[dt.DataName];

                    // The value is mapped from the axis range onto 0..radius. Results below 0 are
                    // raised to the centre, and results above radius are cut back only when
                    // ClampMax is set.
                    double height = 0;
                    if (AutoAdjust)
                        height = ICEAPI.Map(val, dt.AutoMin, dt.AutoMax, 0, radius);
                    else
                        height = ICEAPI.Map(val, dt.Min, dt.Max, 0, radius);

                    if (height < 0)
                        height = 0;
                    if (height > radius && ClampMax)
                        height = radius;
                    double angle = i * Math.PI * 2 / (FDataList.Count);
                    double x = centerx + height * Math.Cos(angle);
                    double y = centery + height * Math.Sin(angle);

                    pts.Add(new PointF((float)x, (float)y));
                }
                // Repeats the first point so the closing edge is drawn. This needs at least one
                // axis whenever items exist, or pts is empty.
                pts.Add(pts[0]);
                GraphicsPath p = new GraphicsPath();
                p.AddLines(pts.ToArray());
                p.CloseFigure();

                Pen pn = new Pen(itm.Col, 2);
                pn.LineJoin = LineJoin.Round;


                // Alpha 10 gives a faint fill, so overlapping polygons stay visible; the outline
                // is drawn at full colour.
                e.Graphics.FillPath(new SolidBrush(Color.FromArgb(10, itm.Col)),p);
                e.Graphics.DrawPath(pn, p);

                if (ShowLegend)
                {
                    SizeF szf = e.Graphics.MeasureString(itm.Name, Font);
                    // Legend rows sit right of the plot, starting at y 10, with a square colour
                    // swatch just left of each name.
                    RectangleF rct = new RectangleF(centerx + radius + captionW + 15, lx, szf.Width, szf.Height);
                    RectangleF colr = new RectangleF(centerx + radius + captionW + 15 - szf.Height -3, lx, szf.Height,szf.Height);
                    e.Graphics.FillRectangle(new SolidBrush(itm.Col), colr);

                    // Only the name's rectangle is hit-tested. The hovered item gets a bold name
                    // and a near-opaque fill (alpha 200) drawn over its faint one.
                    if (rct.Contains(FCurr))
                    {
                        e.Graphics.DrawString(itm.Name, new Font(Font, FontStyle.Bold), Brushes.Black,
                            centerx + radius + captionW + 15, lx);
                        e.Graphics.FillPath(new SolidBrush(Color.FromArgb(200, itm.Col)), p);
                        e.Graphics.DrawPath(pn, p);
                    }
                    else
                    {
                        e.Graphics.DrawString(itm.Name, Font, Brushes.Black, centerx + radius + captionW + 15, lx);
                    }
                }

                // The row offset advances for every item, even when the legend is hidden.
                lx += Font.Height + 5;
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Every mouse move repaints the whole chart, so the hover highlight follows the cursor.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            FCurr = e.Location;
            Invalidate();
        }
    }

    public class RadarItem
    {
        public string Name = "";
        public Color Col = Color.Red;
        public Dictionary<string, double> Values = new Dictionary<string, double>();
    }

    public class RadarData
    {
        /// <summary>
        /// The key that RadarItem.Values uses for this axis's value.
        /// </summary>
        public string DataName;
        public string Caption;
        public double Min;
        public double Max;
        /// <summary>
        /// Written by OnPaint when AutoAdjust is on, and used instead of Min and Max for mapping.
        /// </summary>
        public double AutoMax, AutoMin;

        public RadarData()
        {

        }

        public RadarData(string dataname, string caption, double min, double max)
        {
            DataName = dataname;
            Caption = caption;
            Min = min;
            Max = max;
        }
    }
}
