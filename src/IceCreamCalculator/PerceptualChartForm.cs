/*
 * Plots each recipe as a labelled dot on a scatter chart whose two axes are data values chosen in
 * the combo boxes. The constructor calculates every recipe once and stores its name with a
 * name-to-value dictionary. Choosing an axis or resizing only invalidates the panel, and
 * ChartPaint rescales all points from those stored values on each paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // the recipes as points on a map of two of their values (sweetness and serving temperature at first)
  public class PerceptualChartForm : Form
  {
    List<KeyValuePair<string, Dictionary<string, double>>> data = new List<KeyValuePair<string, Dictionary<string, double>>>();
    ComboBox xBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 8), Width = 200 };
    ComboBox yBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(224, 8), Width = 200 };
    Panel chart = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

    public PerceptualChartForm(List<Recipe> recipes)
    {
      Text = LTF.Sweetness + " / " + LTF.Hardness;
      MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(640, 520);
      foreach (Recipe r in recipes)
      {
        r.Calc();
        // Only the .V of each data entry is kept, so later paints never recalculate the recipes.
        data.Add(new KeyValuePair<string, Dictionary<string, double>>(r.Name, r.GetDataDict(true).ToDictionary(p => p.Key, p => p.Value.V)));
      }
      // The axis choices are the data names of the first recipe; at paint time a recipe lacking
      // either chosen name is left out of the plot.
      foreach (string n in data[0].Value.Keys)
      {
        xBox.Items.Add(n);
        yBox.Items.Add(n);
      }
      xBox.SelectedItem = baa.bgt.Hk();
      yBox.SelectedItem = baa.bgt.JB();
      xBox.SelectedIndexChanged += (s, e) => chart.Invalidate();
      yBox.SelectedIndexChanged += (s, e) => chart.Invalidate();
      chart.Paint += ChartPaint;
      chart.Resize += (s, e) => chart.Invalidate();
      Panel top = new Panel { Dock = DockStyle.Top, Height = 36 };
      top.Controls.AddRange(new Control[] { xBox, yBox });
      Controls.Add(chart);
      Controls.Add(top);
    }

    public static void Apply(List<Recipe> recipes)
    {
      using (var f = new PerceptualChartForm(recipes)) f.ShowDialog();
    }

    void ChartPaint(object sender, PaintEventArgs e)
    {
      string xn = xBox.SelectedItem as string, yn = yBox.SelectedItem as string;
      // Nothing is drawn while either box has no selection.
      if (xn == null || yn == null) return;
      var pts = data.Where(d => d.Value.ContainsKey(xn) && d.Value.ContainsKey(yn)).Select(d => new { d.Key, X = d.Value[xn], Y = d.Value[yn] }).ToList();
      if (pts.Count == 0) return;
      double x0 = pts.Min(p => p.X), x1 = pts.Max(p => p.X), y0 = pts.Min(p => p.Y), y1 = pts.Max(p => p.Y);
      // A zero span is widened by 1 on each side, so equal values (all 5) give the range 4..6 and
      // the dots sit in the middle instead of dividing by zero.
      if (x1 - x0 < 1e-9) { x0 -= 1; x1 += 1; }
      if (y1 - y0 < 1e-9) { y0 -= 1; y1 += 1; }
      // The margins leave room for the Y caption above, the X caption below and the recipe names
      // to the right of the dots.
      Rectangle a = new Rectangle(60, 20, chart.Width - 140, chart.Height - 70);
      Graphics g = e.Graphics;
      g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      g.DrawRectangle(Pens.Gray, a);
      g.DrawString(xn + "  " + x0.ToString("0.##", CultureInfo.InvariantCulture) + " - " + x1.ToString("0.##", CultureInfo.InvariantCulture), Font, Brushes.Black, a.Left, a.Bottom + 8);
      g.DrawString(yn + "  " + y0.ToString("0.##", CultureInfo.InvariantCulture) + " - " + y1.ToString("0.##", CultureInfo.InvariantCulture), Font, Brushes.Black, 4, 2);
      ColorSmooth cs = new ColorSmooth(0.1, 0.9, 0.8);
      foreach (var p in pts)
      {
        // Y is flipped because screen Y grows downward; with y0 = 0, y1 = 10 and an area 400
        // pixels high, the value 10 lands on a.Top and 0 on a.Bottom.
        float px = a.Left + (float)((p.X - x0) / (x1 - x0) * a.Width), py = a.Bottom - (float)((p.Y - y0) / (y1 - y0) * a.Height);
        using (var b = new SolidBrush(cs.GetNextColor())) g.FillEllipse(b, px - 5, py - 5, 10, 10);
        g.DrawString(p.Key, Font, Brushes.Black, px + 7, py - 7);
      }
    }
  }
}
