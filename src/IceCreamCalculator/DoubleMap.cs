/*
 * A piecewise-linear function stored as x→y points sorted by x; Get interpolates between them, and
 * Invert swaps the axes.
 */
using System.Collections.Generic;

namespace IceCreamCalculator
{
  // a curve y(x) from points, read by linear interpolation (held at the end values outside)
  public class DoubleMap
  {
    public SortedList<double, double> Items = new SortedList<double, double>();

    public void Add(double x, double y)
    {
      // A repeated x replaces its y; in Invert, a repeated y keeps the last x.
      Items[x] = y;
    }
    public double Get(double x)
    {
      int n = Items.Count;
      if (n == 0) return 0;
      IList<double> k = Items.Keys, v = Items.Values;
      if (n == 1 || x <= k[0]) return v[0];
      if (x >= k[n - 1]) return v[n - 1];
      int i = 1;
      while (i < n - 1 && k[i] < x) i++;
      // For example, with points (0,0) and (10,20), x = 5 gives 0 + 20·5/10 = 10.
      return v[i - 1] + (v[i] - v[i - 1]) * (x - k[i - 1]) / (k[i] - k[i - 1]);
    }
    public DoubleMap Invert()
    {
      DoubleMap r = new DoubleMap();
      foreach (var kv in Items) r.Add(kv.Value, kv.Key);
      return r;
    }
  }
}
