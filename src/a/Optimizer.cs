using System;
using System.Collections.Generic;

namespace a
{
    // a variable of the Optimizer: Index = its index (the row of the recipe), Value = its value, Min..Max = its bounds
    internal class OptimizerVariable
    {
        public int Index;
        public double Value;
        public double Min;
        public double Max;
    }

    // the recipe wizard's optimizer: bounded variables, searched so that a score function gets as low as it can
    internal class Optimizer
    {
        public delegate double ScoreFunction(List<OptimizerVariable> values, bool mapped);

        public List<OptimizerVariable> Variables = new List<OptimizerVariable>();
        /// <summary>
        /// total sums all start values. scale is 1 before the first Minimize, so the first run
        /// starts from the values as they are.
        /// </summary>
        double total, scale = 1;

        public void AddVariable(string name, double value, double min, double max)
        {
            Variables.Add(new OptimizerVariable { Index = Variables.Count, Value = value, Min = min, Max = max });
            // Example: start values 30 and 70 give a total of 100 and shares 0.3 and 0.7. If every
            // start value is zero, the share is NaN.
            total += value;
        }

        // the start value of variable i as its share of all start values (the bounds are shares)
        public void StartAsShare(int i)
        {
            Variables[i].Value /= total;
        }

        // random search on the shares, one variable at a time, with steps narrowing to the end, keeping only a step that
        // scores better (what no target weighs stays as it started);
        // the score function last sees the best values, back on the scale of the start values (grams)
        public void Minimize(ScoreFunction score, int iterations, bool mapped)
        {
            // A later call divides by the total, turning the values of an earlier run back into
            // shares.
            Variables.ForEach(v => v.Value /= scale);
            Random rnd = new Random();
            double best = score(Variables, mapped);
            for (int k = 0; k < iterations; k++)
            {
                // With no variables, rnd.Next(0) gives 0 and the index then throws.
                OptimizerVariable v = Variables[rnd.Next(Variables.Count)];
                double old = v.Value;
                // The step shrinks linearly from a fifth of the range towards zero. Example: range
                // 0..1 with 100 iterations gives a step of 0.1 at k = 50.
                double step = (v.Max - v.Min) * 0.2 * (1.0 - (double)k / iterations);
                v.Value = Math.Min(v.Max, Math.Max(v.Min, old + (2 * rnd.NextDouble() - 1) * step));
                double s = score(Variables, mapped);
                // Only a strictly lower score keeps the step. A tie restores the old value.
                if (s < best)
                    best = s;
                else
                    v.Value = old;
            }
            scale = total;
            Variables.ForEach(v => v.Value *= scale);
            // This call runs only so the score function sees the scaled best values, and its
            // result is ignored.
            score(Variables, mapped);
        }
    }
}
