/*
 * Tracks how much of one ingredient's weight has been taken out in portions, with the total split
 * evenly over a number of containers and each removal logged.
 */
using System.Collections.Generic;
using System.Text;

namespace IceCreamCalculator
{
    public class ProcRow
    {
        public Ingredient i;
        public int containers;
        public double Weight;
        public double CWeight;
        public double Added;
        public double Remains;
        public bool done;
        public bool addin;
        public List<double> log = new List<double>();

        public ProcRow(Ingredient i, int containers, bool addin = false)
        {
            this.addin = addin;
            this.i = i;
            this.containers = containers;
            Weight = i.Weight;
            CWeight = Weight / containers;
            Added = 0;
            Remains = Weight;
            done = false;
        }

        public string LogString
        {
            get
            {
                var b = new StringBuilder();
                foreach (var d in log)
                    b.AppendLine(d.ToString("f3", System.Globalization.CultureInfo.InvariantCulture));
                return b.ToString();
            }
        }

        /// <summary>
        /// Clamps the request to what remains, so Added never exceeds Weight. For example, with
        /// Weight 2.0 and Remains 0.5, Remove(0.8) logs 0.5 and sets done. The 0.001 tolerance
        /// absorbs floating-point leftovers.
        /// </summary>
        public void Remove(double w)
        {
            if (w > Remains)
                w = Remains;
            Added += w;
            Remains -= w;

            log.Add(w);
            done = Remains <= 0.001;
        }

    }
}
