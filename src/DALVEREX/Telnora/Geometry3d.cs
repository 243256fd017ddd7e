/*
 * 3D points, vectors, segments and polylines with a 4x4 row-vector matrix, plus plane cuts and
 * closest-point queries built on them. Points and vectors share Matrix3d.Apply: points pass w = 1
 * so the last row translates them, while directions pass w = 0 so it does not. Intersect3d cuts
 * segments and triangles with a plane. ClosestPair3d finds the nearest pair between a triangle and
 * a segment by trying a plane hit, then the segment's ends, then each triangle edge, and keeps the
 * closest.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>4x4 matrix for row vectors: p' = [x y z 1] * M (the translation is the last row).</summary>
	public class Matrix3d
	{
		/// <summary>
		/// Indexed [row, column]; row 3 holds the translation.
		/// </summary>
		public readonly double[,] m = new double[4, 4];

		public Matrix3d(double m00, double m01, double m02, double m03, double m10, double m11, double m12, double m13,
			double m20, double m21, double m22, double m23, double m30, double m31, double m32, double m33)
		{
			// Arguments are taken row by row, so m03 lands in row 0, column 3.
			double[] v = { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
			for (int i = 0; i < 16; i++) m[i / 4, i % 4] = v[i];
		}

		/// <summary>
		/// Leaves all entries zero; Inverse fills in the identity itself.
		/// </summary>
		Matrix3d() { }

		/// <summary>Inverse by Gauss-Jordan elimination; null if singular.</summary>
		public Matrix3d Inverse
		{
			get
			{
				// Row operations are applied to a copy and to r, which starts as the identity and
				// ends as the inverse.
				var a = (double[,])m.Clone();
				var r = new Matrix3d();
				for (int i = 0; i < 4; i++) r.m[i, i] = 1;
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					// Partial pivoting: the row with the largest magnitude in this column is used.
					for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
					// The singularity threshold is absolute, so a matrix with very small entries
					// can count as singular.
					if (Math.Abs(a[p, c]) < 1e-15) return null;
					for (int j = 0; j < 4; j++) { Calc.Swap(ref a[c, j], ref a[p, j]); Calc.Swap(ref r.m[c, j], ref r.m[p, j]); }
					double d = a[c, c];
					for (int j = 0; j < 4; j++) { a[c, j] /= d; r.m[c, j] /= d; }
					for (int i = 0; i < 4; i++)
					{
						// Rows already zero in this column need no elimination.
						if (i == c || a[i, c] == 0) continue;
						double f = a[i, c];
						for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r.m[i, j] -= f * r.m[c, j]; }
					}
				}
				return r;
			}
		}

		internal void Apply(ref double x, ref double y, ref double z, double w)
		{
			// Row vector times matrix; w scales the translation row. The fourth column is not
			// read, so there is no perspective division. nx and ny are held because x and y are
			// still needed for z.
			double nx = x * m[0, 0] + y * m[1, 0] + z * m[2, 0] + w * m[3, 0];
			double ny = x * m[0, 1] + y * m[1, 1] + z * m[2, 1] + w * m[3, 1];
			z = x * m[0, 2] + y * m[1, 2] + z * m[2, 2] + w * m[3, 2];
			x = nx; y = ny;
		}
	}

	public class Point3d : IComparable
	{
		public double x, y, z;

		public Point3d() { }
		public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
		public Point3d(Point3d p) : this(p.x, p.y, p.z) { }

		public double X { get => x; set => x = value; }
		public double Y { get => y; set => y = value; }
		public double Z { get => z; set => z = value; }
		public static Point3d Origo => new Point3d(0, 0, 0);

		public double SquaredDistance(Point3d p) => (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y) + (p.z - z) * (p.z - z);
		public double Distance(Point3d p) => Math.Sqrt(SquaredDistance(p));
		public Vector3d ToVector() => new Vector3d(x, y, z);
		public void Transform(Matrix3d m) => m.Apply(ref x, ref y, ref z, 1);

		/// <summary>Sort by z, then y, then x.</summary>
		public int CompareTo(object o)
		{
			// The cast throws for anything that is not a Point3d. For example, (5, 0, 1) sorts
			// before (0, 0, 2) because z is compared first.
			var p = (Point3d)o;
			return z != p.z ? z.CompareTo(p.z) : y != p.y ? y.CompareTo(p.y) : x.CompareTo(p.x);
		}

		public override string ToString() => InvariantFormat.Format(this);

		public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Point3d operator +(Point3d a, Vector3d v) => new Point3d(a.x + v.x, a.y + v.y, a.z + v.z);
		public static Point3d operator -(Point3d a, Vector3d v) => new Point3d(a.x - v.x, a.y - v.y, a.z - v.z);
	}

	public class Vector3d
	{
		public double x, y, z;

		public Vector3d() { }
		public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
		public Vector3d(Vector3d v) : this(v.x, v.y, v.z) { }
		public Vector3d(Point3d from, Point3d to) : this(to.x - from.x, to.y - from.y, to.z - from.z) { }

		public static Vector3d XAxis => new Vector3d(1, 0, 0);
		public static Vector3d YAxis => new Vector3d(0, 1, 0);
		public static Vector3d ZAxis => new Vector3d(0, 0, 1);

		public double this[int i]
		{
			// Any index other than 0 or 1 reads or writes z.
			get => i == 0 ? x : i == 1 ? y : z;
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}

		public double SquaredLength => x * x + y * y + z * z;
		public double Length => Math.Sqrt(SquaredLength);
		public double Dot(Vector3d v) => x * v.x + y * v.y + z * v.z;
		public Vector3d Cross(Vector3d v) => new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);

		public void Normalize()
		{
			double l = Length;
			// A zero vector is left unchanged.
			if (l > 0) { x /= l; y /= l; z /= l; }
		}

		/// <summary>Angle between the vectors, in [0, PI].</summary>
		public double Angle(Vector3d v)
		{
			double l = Length * v.Length;
			// Clamping keeps rounding just past ±1 from making Acos return NaN; a zero vector
			// gives 0.
			return l <= 0 ? 0 : Math.Acos(Calc.Clamp(Dot(v) / l, -1.0, 1.0));
		}

		/// <summary>True if the vectors point the same or the opposite way.</summary>
		public bool ParallelWith(Vector3d v, double tol = 1e-6)
		{
			double l = Length * v.Length;
			// |a × b| = |a||b| sin θ, so tol bounds the sine of the angle; a zero vector is never
			// parallel.
			return l > 0 && Cross(v).Length <= tol * l;
		}

		/// <summary>The vector mapped by the matrix as a direction (without translation).</summary>
		public Vector3d Transformed(Matrix3d m)
		{
			var r = new Vector3d(this);
			// w = 0 leaves out the translation row.
			m.Apply(ref r.x, ref r.y, ref r.z, 0);
			return r;
		}

		public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3d operator -(Vector3d a) => new Vector3d(-a.x, -a.y, -a.z);
		public static Vector3d operator *(Vector3d a, double f) => new Vector3d(a.x * f, a.y * f, a.z * f);
		public static Vector3d operator *(double f, Vector3d a) => a * f;
	}

	public class Line3d : IExtents3d
	{
		public Point3d Start, End;

		public Line3d(Point3d p, Point3d q) { Start = new Point3d(p); End = new Point3d(q); }
		public Line3d(double x1, double y1, double z1, double x2, double y2, double z2) : this(new Point3d(x1, y1, z1), new Point3d(x2, y2, z2)) { }

		public Extents3d Extents => new Extents3d(Start, End);
		/// <summary>
		/// t is not clamped, so values outside [0, 1] extend past the ends.
		/// </summary>
		public Point3d Eval(double t) => Start + (End - Start) * t;

		/// <summary>Distance from a point to the segment.</summary>
		public double Distance(Point3d p)
		{
			Vector3d d = End - Start;
			// The projection is clamped to the segment; a zero-length segment measures from Start.
			double l2 = d.SquaredLength, t = l2 <= 0 ? 0 : Calc.Clamp((p - Start).Dot(d) / l2, 0.0, 1.0);
			return Eval(t).Distance(p);
		}

		/// <summary>Parameters of the closest points of the two infinite lines; false if they are parallel.</summary>
		public bool ClosestParams(Line3d o, out double s, out double t)
		{
			// s is the parameter on this line and t the parameter on o, both in units of their own
			// Start-to-End vectors.
			Vector3d d1 = End - Start, d2 = o.End - o.Start, r = Start - o.Start;
			double a = d1.Dot(d1), b = d1.Dot(d2), c = d2.Dot(d2), d = d1.Dot(r), e = d2.Dot(r), den = a * c - b * b;
			s = t = 0;
			// den is |d1|^2 |d2|^2 sin^2 of the angle between them, so the test is relative; a
			// zero-length line also gives false.
			if (den <= 1e-12 * a * c) return false;
			s = (b * e - c * d) / den;
			t = (a * e - b * d) / den;
			return true;
		}
	}

	public class Poly3d
	{
		public List<Point3d> Points = new List<Point3d>();
		public bool Closed;
		public void Add(Point3d p) => Points.Add(new Point3d(p));
	}

	public static class Intersect3d
	{
		/// <summary>Where the infinite line crosses the plane.</summary>
		public static bool PlaneLine(Plane3d plane, Line3d line, out Point3d res) => plane.Intersect(line, out res);

		/// <summary>Where the segment crosses the plane (within tol of its ends); res is null otherwise.</summary>
		public static bool PlaneSegment(Plane3d plane, Line3d seg, out Point3d res, double tol)
		{
			res = null;
			// The crossing is accepted up to tol beyond either end, so res can lie slightly
			// outside the segment.
			if (!plane.ParametricIntersect(seg.Start, seg.End, out double t) || t < -tol || t > 1 + tol) return false;
			res = seg.Eval(t);
			return true;
		}

		/// <summary>The segment where the plane cuts the triangle.</summary>
		public static bool PlaneTriangle(Triangle3d tri, Plane3d plane, out Line3d res, double tol)
		{
			res = null;
			var pts = new List<Point3d>();
			// A vertex lying on the plane is found by both edges that meet there; the distance
			// check keeps it only once.
			for (int i = 0; i < 3; i++)
				if (PlaneSegment(plane, new Line3d(tri[i], tri[i + 1]), out Point3d p, tol) && !pts.Exists(q => q.Distance(p) <= tol))
					pts.Add(p);
			// Fewer than two distinct points means the plane misses the triangle or only touches
			// one vertex.
			if (pts.Count < 2) return false;
			res = new Line3d(pts[0], pts[1]);
			return true;
		}
	}

	public static class ClosestPair3d
	{
		/// <summary>Closest points of a triangle (first) and a segment (second).</summary>
		public static Tuple<Point3d, Point3d> TriangleSegment(Triangle3d tri, Line3d seg)
		{
			// The infinite line's hit counts only if it lies on the segment and inside the
			// triangle; the pair then has distance zero.
			if (tri.Plane.Intersect(seg, out Point3d hit) && seg.Distance(hit) <= 1e-9 && tri.ContainsPoint(hit))
				return Tuple.Create(hit, new Point3d(hit));
			// The starting candidate is whichever segment end is nearer to the triangle.
			Point3d a = tri.ClosestPoint(seg.Start), b = tri.ClosestPoint(seg.End);
			var best = a.Distance(seg.Start) <= b.Distance(seg.End) ? Tuple.Create(a, new Point3d(seg.Start)) : Tuple.Create(b, new Point3d(seg.End));
			// Each triangle edge is then compared against the segment, keeping the closer pair.
			for (int i = 0; i < 3; i++)
			{
				var pair = SegmentSegment(new Line3d(tri[i], tri[i + 1]), seg);
				if (pair.Item1.Distance(pair.Item2) < best.Item1.Distance(best.Item2)) best = pair;
			}
			return best;
		}

		static Tuple<Point3d, Point3d> SegmentSegment(Line3d s1, Line3d s2)
		{
			// Parallel lines, or closest points outside either segment, fall through to the
			// endpoint candidates.
			if (s1.ClosestParams(s2, out double s, out double t) && s >= 0 && s <= 1 && t >= 0 && t <= 1)
				return Tuple.Create(s1.Eval(s), s2.Eval(t));
			// The four candidates each pair one segment's endpoint with its projection onto the
			// other segment.
			var c = new List<Tuple<Point3d, Point3d>>();
			foreach (var p in new[] { s2.Start, s2.End }) c.Add(Tuple.Create(Closest(s1, p), new Point3d(p)));
			foreach (var p in new[] { s1.Start, s1.End }) c.Add(Tuple.Create(new Point3d(p), Closest(s2, p)));
			// Sorted by distance, so c[0] is the nearest candidate.
			c.Sort((u, v) => u.Item1.Distance(u.Item2).CompareTo(v.Item1.Distance(v.Item2)));
			return c[0];
		}

		static Point3d Closest(Line3d l, Point3d p)
		{
			Vector3d d = l.End - l.Start;
			double l2 = d.SquaredLength;
			return l.Eval(l2 <= 0 ? 0 : Calc.Clamp((p - l.Start).Dot(d) / l2, 0.0, 1.0));
		}
	}
}
