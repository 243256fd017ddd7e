/*
 * Interpolates vectors of values sampled at scattered 2D points. AddSample stores a point and
 * clears the cached triangulation. The next Interpolate call with three or more samples then runs
 * Build, which triangulates the samples, indexes the kept triangles in a grid and records the
 * range of each value component. Interpolate asks FindTriangle for a triangle and blends its three
 * corner vectors by barycentric weights. It falls back to blending along the line through the
 * first two samples when no triangle exists. Zero samples throw, one is copied and two are blended
 * linearly; Set is the hash-based collection the grid returns its hits in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
    public class SampleInterpolator2d
    {
        /// <summary>
        /// Kept in insertion order; Build's triangle indices are positions in this list, and
        /// InterpolateAlongAxis uses entries 0 and 1 to define its axis.
        /// </summary>
        private List<Sample> samples = new List<Sample>();
        /// <summary>
        /// Null means the triangulation must be rebuilt; AddSample resets it and Interpolate checks
        /// it before building.
        /// </summary>
        private ExtentsGrid2d<Triangle2d> grid;
        /// <summary>
        /// Every kept triangle, scanned linearly when the grid finds no triangle covering the query
        /// point.
        /// </summary>
        private List<Triangle2d> triangles;
        /// <summary>
        /// Lowest value per component over all samples, filled by Build; entry i covers every
        /// sample that has at least i+1 values.
        /// </summary>
        private List<double> minValues;
        private List<double> maxValues;
        /// <summary>
        /// The value array is kept by reference, not copied, so later changes to an array passed in
        /// are seen by interpolation.
        /// </summary>
        public void AddSample(
            double x,
            double y,
            params double[] sampleValue)
        {
            this.samples.Add(new Sample(x, y, sampleValue));
            // Dropping both caches forces Build on the next Interpolate call that needs triangles,
            // so the new point joins the triangulation.
            grid = null;
            triangles = null;
        }
        public double[] Interpolate(
            double x,
            double y)
        {
            // With fewer than three samples no triangle can exist, so these cases are answered
            // without Build.
            if (samples.Count == 0)
            {
                throw new Exception("No samples added.");
            }
            if (samples.Count == 1)
            {
                return this.CopyArray(samples[0].Values);
            }
            if (samples.Count == 2)
            {
                return this.InterpolateLinear(x, y, samples[0], samples[1]);
            }
            // Building lazily means several AddSample calls in a row cost a single triangulation.
            if (grid == null)
            {
                this.Build();
            }
            Point2d point = new Point2d(x, y);
            Triangle2d triangle = this.FindTriangle(point);
            // Null when Build kept no triangle, for example when every Delaunay triangle had an
            // area of 0.001 or less.
            if (triangle == null)
            {
                return this.InterpolateAlongAxis(point);
            }
            double w1;
            double w2;
            double w3;
            triangle.GetBarycentricWeights(point, out w1, out w2, out w3);
            Sample s1 = triangle.P1 as Sample;
            Sample s2 = triangle.P2 as Sample;
            Sample s3 = triangle.P3 as Sample;
            double[] v1 = s1.Values;
            double[] v2 = s2.Values;
            double[] v3 = s3.Values;
            // Value vectors may differ in length; only the components all three corners share are
            // produced.
            int count = Math.Min(v1.Length, Math.Min(v2.Length, v3.Length));
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = v1[i] * w1 + v2[i] * w2 + v3[i] * w3;
                // Keeps each component within the range seen across all samples, which bounds the
                // result when the point lies outside the chosen triangle and the weights
                // extrapolate. Index i is valid because minValues is as long as the longest sample
                // vector.
                result[i] = Calc.Clamp(result[i], this.minValues[i], this.maxValues[i]);
            }
            return result;
        }
        /// <summary>
        /// Results are fresh copies, so callers cannot change the stored sample arrays through
        /// them.
        /// </summary>
        public double[] CopyArray(
            double[] inarr)
        {
            double[] array = new double[inarr.Length];
            Array.Copy(inarr, array, inarr.Length);
            return array;
        }
        /// <summary>
        /// Projects every sample onto the line through samples 0 and 1 and blends between the
        /// nearest projections on either side of the query. Example: neighbours at parameters 0.2
        /// and 0.6 with the query at 0.3 give f = (0.3 - 0.2) / (0.6 - 0.2) = 0.25.
        /// </summary>
        private double[] InterpolateAlongAxis(
            Point2d point)
        {
            Line2d axis = new Line2d(samples[0], samples[1]);
            double t = axis.Param(point);
            Sample below = null;
            Sample above = null;
            double tBelow = double.MinValue;
            double tAbove = double.MaxValue;
            foreach (Sample s in samples)
            {
                double ts = axis.Param(s);
                // Because the comparisons with tBelow and tAbove are strict, the first sample
                // found wins among samples with equal parameters.
                if (ts <= t && ts > tBelow) { tBelow = ts; below = s; }
                if (ts >= t && ts < tAbove) { tAbove = ts; above = s; }
            }
            // The query projects before every sample, so the lowest one's values are returned
            // without extrapolation.
            if (below == null)
                return this.CopyArray(above.Values);
            // The query projects past every sample or exactly onto one, so that sample's values
            // are returned unchanged.
            if (above == null || tAbove - tBelow <= 0.0)
                return this.CopyArray(below.Values);
            double f = (t - tBelow) / (tAbove - tBelow);
            int count = Math.Min(below.Values.Length, above.Values.Length);
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = Calc.Interpolate(below.Values[i], above.Values[i], f);
            }
            return result;
        }
        /// <summary>
        /// Returns a single grid hit directly and, among several hits, the one at the smallest
        /// Distance. With no hit it scans every triangle for the nearest, so points outside the
        /// triangulated area still get a triangle. Returns null only when triangles is empty or no
        /// Distance is below double.MaxValue.
        /// </summary>
        private Triangle2d FindTriangle(
            Point2d b)
        {
            Set<Triangle2d> value = grid.FindOverlapping(b);
            if (value.Count == 1)
            {
                return value.Any;
            }
            if (value.Count == 0)
            {
                double best = double.MaxValue;
                Triangle2d nearest = null;
                for (int i = 0; i < triangles.Count; i++)
                {
                    Triangle2d candidate = triangles[i];
                    double dist = candidate.Distance(b, true);
                    if (dist < best)
                    {
                        best = dist;
                        nearest = candidate;
                    }
                }
                return nearest;
            }
            double bestOverlap = double.MaxValue;
            Triangle2d nearestOverlap = null;
            foreach (Triangle2d item in value)
            {
                double dist = item.Distance(b, true);
                if (dist < bestOverlap)
                {
                    bestOverlap = dist;
                    nearestOverlap = item;
                }
            }
            return nearestOverlap;
        }
        private void Build()
        {
            // TriangleIndices holds consecutive triples, each naming three positions in samples.
            DelanuayIndices di = AlgoDelaunayTriangulation<Sample>.Calculate(samples);
            Extents2d ex = this.Extents;
            // The cell size is a twentieth of the larger side of the sample bounds: width 100 and
            // height 40 give cells of 5.
            grid = new ExtentsGrid2d<Triangle2d>(Math.Max(ex.Width / 20.0, ex.Height / 20.0));
            triangles = new List<Triangle2d>();
            for (int i = 0; i < di.TriangleIndices.Count; i += 3)
            {
                int index = di.TriangleIndices[i];
                int index2 = di.TriangleIndices[i + 1];
                int index3 = di.TriangleIndices[i + 2];
                Triangle2d tri = new Triangle2d(samples[index], samples[index2], samples[index3], false);
                // Triangles with an area of 0.001 or less are dropped, so near-degenerate slivers
                // never answer queries.
                if (tri.Area > 0.001)
                {
                    grid.Add(tri);
                    triangles.Add(tri);
                }
            }

            // The ranges grow to the longest value vector, seeded by the first sample that has
            // each component. Example: vectors [1,5], [3] and [0,2,7] give minValues [0,2,7] and
            // maxValues [3,5,7].
            minValues = new List<double>();
            maxValues = new List<double>();
            foreach (Sample item in samples)
            {
                while (minValues.Count < item.Values.Length)
                    minValues.Add(item.Values[minValues.Count]);
                while (maxValues.Count < item.Values.Length)
                    maxValues.Add(item.Values[maxValues.Count]);
                for (int i = 0; i < item.Values.Length; i++)
                {
                    double v = item.Values[i];
                    if (v < minValues[i])
                        minValues[i] = v;
                    if (v > maxValues[i])
                        maxValues[i] = v;
                }
            }
        }
        private Extents2d Extents
        {
            get
            {
                Extents2d extents2d = new Extents2d();
                // Each sample contributes only its coordinates to the bounds; its values play no
                // part.
                foreach (Point2d item in samples)
                {
                    extents2d.Append(item);
                }
                return extents2d;
            }
        }
        private double[] InterpolateLinear(
            double x,
            double y,
            Sample a,
            Sample b)
        {
            double t = new Line2d(a, b).Param(new Point2d(x, y));
            // Parameters at or below 0, or at or above 1, return the nearer end's values, so the
            // result never extrapolates beyond the two samples.
            if (t <= 0.0)
            {
                return this.CopyArray(samples[0].Values);
            }
            if (t >= 1.0)
            {
                return this.CopyArray(samples[1].Values);
            }
            int count = Math.Min(a.Values.Length, b.Values.Length);
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = Calc.Interpolate(a.Values[i], b.Values[i], t);
            }
            return result;
        }

        /// <summary>
        /// A sample point with its value vector; as a Point2d it serves directly as a triangle
        /// corner and a line end.
        /// </summary>
        private class Sample : Point2d
        {
            public double[] Values;

            public Sample(double x, double y, double[] values)
                : base(x, y)
            {
                Values = values;
            }
        }
    }
    /// <summary>
    /// An unordered collection of distinct elements, held as the keys of a Dictionary whose bool
    /// values mean nothing. Membership, equality and hashing all rest on T's own Equals and
    /// GetHashCode.
    /// </summary>
    public class Set<T> : IEnumerable<T>, IEnumerable
    {
        private Dictionary<T, bool> items;
        public Set()
        {
            items = new Dictionary<T, bool>();
        }
        public Set(
            params T[] elems)
        {
            items = new Dictionary<T, bool>();
            AddRange(elems);
        }
        public Set(
            IEnumerable<T> source)
        {
            items = new Dictionary<T, bool>();
            AddRange(source);
        }
        /// <summary>
        /// Two sets are equal when they have the same count and every element of the other is
        /// contained here; order plays no part.
        /// </summary>
        public override bool Equals(
            object obj)
        {
            if (this == obj)
            {
                return true;
            }
            Set<T> set = obj as Set<T>;
            if (set == null)
            {
                return false;
            }
            if (Count != set.Count)
            {
                return false;
            }
            foreach (T item in set)
            {
                if (!Contains(item))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Summing element hashes does not depend on enumeration order, so sets that Equals treats
        /// as equal get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int num = 0;
            foreach (T item in this)
            {
                num += item.GetHashCode();
            }
            return num;
        }
        public void Add(
            T element)
        {
            // Assigning through the indexer makes adding an element that is already present a
            // no-op rather than an error.
            items[element] = true;
        }
        public void AddRange(
            IEnumerable<T> range)
        {
            foreach (T item in range)
            {
                Add(item);
            }
        }
        public bool Contains(
            T element)
        {
            return items.ContainsKey(element);
        }
        public int Count
        {
            get
            {
                return items.Keys.Count;
            }
        }
        public override string ToString()
        {
            return "Count: " + Count + ".";
        }
        public void Clear()
        {
            items.Clear();
        }
        public void Remove(
            T element)
        {
            if (items.ContainsKey(element))
            {
                items.Remove(element);
            }
        }
        public void RemoveAll(Predicate<T> match)
        {
            // Iterates a snapshot from ToList, because removing keys from a Dictionary while
            // enumerating it throws.
            foreach (T item in ToList()) if (match(item)) items.Remove(item);
        }
        public IEnumerator<T> GetEnumerator()
        {
            return items.Keys.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.Keys.GetEnumerator();
        }
        public T[] ToArray()
        {
            return new List<T>(items.Keys).ToArray();
        }
        public List<T> ToList()
        {
            return new List<T>(items.Keys);
        }
        public void RemoveRange(
            IEnumerable<T> range)
        {
            foreach (T item in range)
            {
                Remove(item);
            }
        }
        /// <summary>
        /// Keeps only the elements of range that are already present; duplicates in range collapse,
        /// and an empty range empties the set.
        /// </summary>
        public void IntersectWithRange(
            IEnumerable<T> range)
        {
            Set<T> set = new Set<T>();
            foreach (T item in range)
            {
                if (Contains(item))
                {
                    set.Add(item);
                }
            }
            Clear();
            AddRange(set);
        }
        /// <summary>
        /// Walks the smaller set and probes the larger, so the cost follows the smaller count;
        /// neither input is changed.
        /// </summary>
        public static Set<T> Intersect(
            Set<T> set1,
            Set<T> set2)
        {
            Set<T> set = set1;
            Set<T> set2_ = set2;
            if (set.Count > set2_.Count)
            {
                Set<T> swap = set;
                set = set2_;
                set2_ = swap;
            }
            Set<T> set3 = new Set<T>();
            foreach (T item in set)
            {
                if (set2_.Contains(item))
                {
                    set3.Add(item);
                }
            }
            return set3;
        }
        /// <summary>
        /// Returns whichever key the Dictionary enumerates first, which is not a defined order, and
        /// throws on an empty set.
        /// </summary>
        public T Any
        {
            get
            {
                if (Count == 0)
                    throw new Exception("No elements in set");

                using (IEnumerator<T> e = GetEnumerator())
                {
                    while (e.MoveNext())
                    {
                        return e.Current;
                    }
                }
                return default(T);
            }
        }
        public bool Empty
        {
            get
            {
                return Count == 0;
            }
        }
    }
}
