using System;
using System.Collections.Generic;

namespace a
{
    // a variable of the optimizer D: gdy = its index (the row of the recipe), gdz = its value, gea..geb = its bounds
    internal class C
    {
        public int gdy;
        public double gdz;
        public double gea;
        public double geb;
    }

    // the recipe wizard's optimizer: bounded variables, searched so that a score function gets as low as it can
    internal class D
    {
        public delegate double bfi(List<C> values, bool mapped);

        public List<C> ged = new List<C>();
        double total, scale = 1;

        public void A(string name, double value, double min, double max)
        {
            ged.Add(new C { gdy = ged.Count, gdz = value, gea = min, geb = max });
            total += value;
        }

        // the start value of variable i as its share of all start values (the bounds are shares)
        public void A(int i)
        {
            ged[i].gdz /= total;
        }

        // random search on the shares, one variable at a time, with steps narrowing to the end, keeping only a step that
        // scores better (what no target weighs stays as it started);
        // the score function last sees the best values, back on the scale of the start values (grams)
        public void A(bfi score, int iterations, bool mapped)
        {
            ged.ForEach(v => v.gdz /= scale);
            Random rnd = new Random();
            double best = score(ged, mapped);
            for (int k = 0; k < iterations; k++)
            {
                C v = ged[rnd.Next(ged.Count)];
                double old = v.gdz;
                double step = (v.geb - v.gea) * 0.2 * (1.0 - (double)k / iterations);
                v.gdz = Math.Min(v.geb, Math.Max(v.gea, old + (2 * rnd.NextDouble() - 1) * step));
                double s = score(ged, mapped);
                if (s < best)
                    best = s;
                else
                    v.gdz = old;
            }
            scale = total;
            ged.ForEach(v => v.gdz *= scale);
            score(ged, mapped);
        }
    }
}
