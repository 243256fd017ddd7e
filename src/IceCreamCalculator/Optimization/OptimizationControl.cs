/*
 * Holds the numeric pieces an optimization works with: a named, identified parameter with a
 * current value and a bounded range, and a term that pairs a value with a coefficient and a
 * fixed-percent flag. A parameter's bounds are ordered at construction, but its value is clamped
 * only when Evaluate is called. Its Delta properties give the whole range and the room left on
 * each side of the value.
 */
using System;

namespace IceCreamCalculator.Optimization
{
    internal class OptimizationParameter
    {
        public int id;

        public string Name = ResourceStrings.ICECalculator;

        public double
            valuePos,
            valueMin,
            valueMax;

        public override string ToString()
        {
            return Name + ResourceStrings.ad
                + valuePos.ToString(ResourceStrings.DX) + ResourceStrings.space
                + valueMin.ToString(ResourceStrings.DX) + ResourceStrings.comma2
                + valueMax.ToString(ResourceStrings.DX) + ResourceStrings.br;
        }

        public OptimizationParameter(
            string name,
            int id,
            double value,
            double min,
            double max)
        {
            Name = name;
            valuePos = value;
            // Bounds given in reverse are swapped, e.g. min 5 and max 2 become [2, 5]; the value
            // itself is not clamped here.
            valueMin = Math.Min(min, max);
            valueMax = Math.Max(min, max);
            this.id = id;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"></param>
        public OptimizationParameter(OptimizationParameter other)
        {
            Name = other.Name;
            valuePos = other.valuePos;
            valueMin = other.valueMin;
            valueMax = other.valueMax;
            id = other.id;
        }

        /// <summary>
        /// Evaluates the <see cref="valuePos"/> value and fits it into [<see cref="valueMin"/>, <see cref="valueMax"/>]
        /// interval. Basically the similar to the value of X(j) = MIN(U(j), MAX(L(j), X(j)) statement
        /// for j from 1 to N.
        /// </summary>
        internal void Evaluate()
        {
            if(valuePos < valueMin)
            {
                valuePos = valueMin;
            }
            else
            if (valuePos > valueMax)
            {
                valuePos = valueMax;
            }
        }

        /// <summary>
        /// With range [2, 5] and value 4, Delta is 3, DeltaMax 1 and DeltaMin 2; the side values go
        /// negative if valuePos lies outside the range before Evaluate.
        /// </summary>
        public double Delta
        {
            get { return valueMax - valueMin; }
        }

        public double DeltaMax
        {
            get { return valueMax - valuePos; }
        }

        public double DeltaMin
        {
            get { return valuePos - valueMin; }
        }
    }
    internal class OptimizationTerm
    {
        public double value;
        public double coeff;
        public bool fixedPercent;
        public OptimizationTerm(
            double value,
            double coeff,
            bool fixedPercent = false)
        {
            this.value = value;
            this.coeff = coeff;
            this.fixedPercent = fixedPercent;
        }
    }
}
