/*
 * Stateless numeric helpers for the geometry types: tolerance comparisons, angle normalization,
 * triangle areas, quadratic roots, Simpson integration, Liang-Barsky clipping, barycentric
 * weights, a shuffle and a minimum-area enclosing rectangle. RotatingCalipers walks the
 * counterclockwise hull that ConvexHull2d.GrahamScan builds. Polynomial.RealRoots recurses through
 * its derivative, whose roots split the axis into monotone pieces that each hold at most one root.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public static class Calc
	{
		public static T Clamp<T>(T v, T min, T max) where T : IComparable<T> => v.CompareTo(min) < 0 ? min : v.CompareTo(max) > 0 ? max : v;
		public static bool Equals(double a, double b) => Equals(a, b, 1e-6);
		public static bool Equals(double a, double b, double tol) => Math.Abs(a - b) <= tol;
		public static bool IsZero(double a, double tol) => Math.Abs(a) <= tol;
		public static bool IsFinite(double a) => !double.IsNaN(a) && !double.IsInfinity(a);
		public static void Swap<T>(ref T a, ref T b) { T t = a; a = b; b = t; }
		/// <summary>
		/// C# % keeps the dividend's sign, hence the extra + n: Mod(-1, 5) = ((-1 % 5) + 5) % 5 =
		/// 4.
		/// </summary>
		public static int Mod(int a, int n) => ((a % n) + n) % n;
		/// <summary>
		/// At least one value is needed, since v[0] is read first.
		/// </summary>
		public static double Min(params double[] v) { double m = v[0]; foreach (var d in v) m = Math.Min(m, d); return m; }
		public static double Max(params double[] v) { double m = v[0]; foreach (var d in v) m = Math.Max(m, d); return m; }
		public static double Hypot(double x, double y) => Math.Sqrt(x * x + y * y);
		public static double Interpolate(double a, double b, double t) => a + (b - a) * t;
		public static double Map(double v, double from1, double to1, double from2, double to2) => from2 + (v - from1) * (to2 - from2) / (to1 - from1);

		/// <summary>Angle in [0, 2PI).</summary>
		public static double NormalizeAngle(double a)
		{
			// % keeps the sign, so -PI/2 becomes -PI/2 + 2PI = 3PI/2 on the next line.
			a %= 2 * Math.PI;
			if (a < 0) a += 2 * Math.PI;
			// Adding 2PI to a tiny negative value can round to exactly 2PI, which is mapped to 0
			// to keep the range half-open.
			return a >= 2 * Math.PI ? 0 : a;
		}

		/// <summary>How far to turn from angle a1 to angle a2 going in direction dir, in [0, 2PI).</summary>
		public static double AngularDifferance(double a1, double a2, Direction dir) => NormalizeAngle(dir == Direction.CW ? a1 - a2 : a2 - a1);

		/// <summary>Area of the triangle (always positive).</summary>
		public static double TriangleArea(Point2d a, Point2d b, Point2d c) => Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;

		/// <summary>Area of a triangle from its side lengths (Heron).</summary>
		public static double TriangleArea(double a, double b, double c)
		{
			double s = (a + b + c) / 2;
			// Rounding can make the product slightly negative for a flat triangle; clamping to 0
			// keeps Sqrt from returning NaN.
			return Math.Sqrt(Math.Max(0, s * (s - a) * (s - b) * (s - c)));
		}

		/// <summary>y at x on the line through a and b.</summary>
		public static double GetY(Point2d a, Point2d b, double x) => a.x == b.x ? a.y : a.y + (b.y - a.y) * (x - a.x) / (b.x - a.x);

		/// <summary>Real roots of a*x^2+b*x+c added to sol; returns their number.</summary>
		public static int SolveQuadric(double a, double b, double c, List<double> sol, double tol)
		{
			// A near-zero a leaves the linear equation b*x + c = 0; with b also near zero, no root
			// is reported, even when c is 0.
			if (Math.Abs(a) <= 1e-12)
			{
				if (Math.Abs(b) <= 1e-12) return 0;
				sol.Add(-c / b);
				return 1;
			}
			double d = b * b - 4 * a * c;
			// A discriminant that is near zero relative to b^2 counts as one double root.
			if (Math.Abs(d) <= tol * Math.Max(1, b * b)) { sol.Add(-b / (2 * a)); return 1; }
			if (d < 0) return 0;
			// This form avoids cancellation between b and the square root; the roots are q/a and
			// c/q. For x^2 - 3x + 2: d = 1, q = -(-3 - 1)/2 = 2, giving 2 and 1.
			double q = -(b + Math.Sign(b == 0 ? 1 : b) * Math.Sqrt(d)) / 2;
			sol.Add(q / a);
			sol.Add(c / q);
			return 2;
		}

		/// <summary>Simpson integration, doubling the intervals until the change is below tol.</summary>
		public static double IntegrateSimpson(IntegrationFunction f, double a, double b, int maxSteps, double tol)
		{
			// NaN makes the first comparison false, so at least two estimates are compared unless
			// maxSteps is already reached.
			double prev = double.NaN;
			for (int n = 2; ; n *= 2)
			{
				double h = (b - a) / n, s = f(a) + f(b);
				// Interior samples get Simpson weights 4 at odd indices and 2 at even ones.
				for (int i = 1; i < n; i++) s += f(a + i * h) * (i % 2 == 1 ? 4 : 2);
				s *= h / 3;
				// The loop ends on convergence or once n reaches maxSteps, so maxSteps bounds the
				// work.
				if (Math.Abs(s - prev) <= tol || n >= maxSteps) return s;
				prev = s;
			}
		}

		/// <summary>Clip a segment to a rectangle (Liang-Barsky); false if nothing is left.</summary>
		public static bool ClipLine(ref double x0, ref double y0, ref double x1, ref double y1, double xmin, double ymin, double xmax, double ymax)
		{
			double t0 = 0, t1 = 1, dx = x1 - x0, dy = y1 - y0;
			// p and q pair up with the left, right, bottom and top edges; q[i] < 0 means the start
			// lies outside that edge.
			double[] p = { -dx, dx, -dy, dy }, q = { x0 - xmin, xmax - x0, y0 - ymin, ymax - y0 };
			for (int i = 0; i < 4; i++)
			{
				// A segment parallel to an edge is rejected if it lies outside it, and otherwise
				// that edge does not limit it.
				if (p[i] == 0) { if (q[i] < 0) return false; continue; }
				double r = q[i] / p[i];
				// Entering crossings raise t0 and leaving crossings lower t1; once they cross,
				// nothing remains inside.
				if (p[i] < 0) { if (r > t1) return false; t0 = Math.Max(t0, r); }
				else { if (r < t0) return false; t1 = Math.Min(t1, r); }
			}
			// The original start is kept because x0 and y0 are overwritten before the new end is
			// computed.
			double ox = x0, oy = y0;
			x0 = ox + t0 * dx; y0 = oy + t0 * dy;
			x1 = ox + t1 * dx; y1 = oy + t1 * dy;
			return true;
		}

		public static void GetBarycentricWeights(Point2d p, Point2d a, Point2d b, Point2d c, out double u, out double v, out double w)
		{
			// d is twice the signed area of a, b, c and must not be zero, so the points must not
			// be collinear; u, v and w weight a, b and c.
			double d = (b.y - c.y) * (a.x - c.x) + (c.x - b.x) * (a.y - c.y);
			u = ((b.y - c.y) * (p.x - c.x) + (c.x - b.x) * (p.y - c.y)) / d;
			v = ((c.y - a.y) * (p.x - c.x) + (a.x - c.x) * (p.y - c.y)) / d;
			w = 1 - u - v;
		}

		/// <summary>Smallest-area rectangle around the points; its first edge lies on an edge of their convex hull.</summary>
		public static Poly2d RotatingCalipers(List<Point2d> pts)
		{
			// The hull is counterclockwise, so every hull point lies on the left of each edge (v
			// >= 0) and the rectangle's lower side is the edge line itself.
			var hull = ConvexHull2d.GrahamScan(pts);
			Poly2d best = null;
			double bestArea = double.MaxValue;
			for (int i = 0; i < hull.Count; i++)
			{
				Point2d a = hull[i], b = hull[(i + 1) % hull.Count];
				double len = a.Distance(b);
				if (len <= 0) continue;
				// u runs along the edge from a and v to its left; the extremes start at 0 because
				// a itself has u = v = 0.
				double ux = (b.x - a.x) / len, uy = (b.y - a.y) / len, minU = 0, maxU = 0, maxV = 0;
				foreach (var p in hull)
				{
					double u = (p.x - a.x) * ux + (p.y - a.y) * uy, v = -(p.x - a.x) * uy + (p.y - a.y) * ux;
					minU = Math.Min(minU, u); maxU = Math.Max(maxU, u); maxV = Math.Max(maxV, v);
				}
				// Only a strictly smaller area replaces the best, so the earliest edge wins ties;
				// a hull of fewer than two distinct points leaves best null.
				if ((maxU - minU) * maxV >= bestArea) continue;
				bestArea = (maxU - minU) * maxV;
				best = new Poly2d { Closed = true };
				// Corners run along the edge and then back, giving a counterclockwise rectangle.
				foreach (var (u, v) in new[] { (minU, 0.0), (maxU, 0.0), (maxU, maxV), (minU, maxV) })
					best.Add(a.x + u * ux - v * uy, a.y + u * uy + v * ux);
			}
			return best;
		}

		public static void RandomShuffle<T>(List<T> list, Random rnd)
		{
			// Fisher-Yates: j is drawn from [0, i], so each permutation is equally likely.
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = rnd.Next(i + 1);
				T t = list[i]; list[i] = list[j]; list[j] = t;
			}
		}
	}

	public static class ConvexHull2d
	{
		/// <summary>Convex hull, counterclockwise, without collinear points (monotone chain variant of the Graham scan).</summary>
		public static List<Point2d> GrahamScan(List<Point2d> input)
		{
			var pts = new List<Point2d>(input);
			// Sorting by x, then y, gives the lower chain on the first pass and, after reversing,
			// the upper chain on the second.
			pts.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));
			var h = new List<Point2d>();
			for (int pass = 0; pass < 2; pass++)
			{
				// start marks where this pass's chain begins, so popping never removes points of
				// the previous chain.
				int start = h.Count;
				// Points that are not a strict left turn (cross <= 0) are popped, which drops
				// collinear points.
				foreach (var p in pts)
				{
					while (h.Count >= start + 2 && Cross(h[h.Count - 2], h[h.Count - 1], p) <= 0) h.RemoveAt(h.Count - 1);
					h.Add(p);
				}
				// Each chain's last point is the first point of the next chain, so it is removed
				// to avoid duplicates.
				h.RemoveAt(h.Count - 1);
				pts.Reverse();
			}
			// Coinciding input points can leave two equal hull points; only one is kept.
			if (h.Count == 2 && h[0].SquaredDistance(h[1]) == 0) h.RemoveAt(1);
			// A single input point is popped by both passes and is restored here; empty input
			// returns an empty list.
			if (h.Count == 0 && pts.Count > 0) h.Add(pts[0]);
			return h;
		}

		static double Cross(Point2d o, Point2d a, Point2d b) => (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
	}

	/// <summary>Polynomial with real coefficients, highest power first.</summary>
	public class Polynomial
	{
		double[] c;

		/// <summary>
		/// The array is cloned, so later changes by the caller do not affect the polynomial.
		/// </summary>
		public static Polynomial Create(double[] coefficients) => new Polynomial { c = (double[])coefficients.Clone() };

		public int Degree => c.Length - 1;

		/// <summary>
		/// Horner evaluation from the highest power down.
		/// </summary>
		public double Eval(double x) { double v = 0; foreach (var k in c) v = v * x + k; return v; }

		/// <summary>Drop leading zero coefficients and make the polynomial monic.</summary>
		public void Normalize()
		{
			int i = 0;
			while (i < c.Length - 1 && c[i] == 0) i++;
			var n = new double[c.Length - i];
			// At least one coefficient is kept; [0, 2, 4] becomes [1, 2], and an all-zero
			// polynomial stays zero because the divisor falls back to 1.
			for (int k = 0; k < n.Length; k++) n[k] = c[i + k] / (c[i] == 0 ? 1 : c[i]);
			c = n;
		}

		Polynomial Derivative()
		{
			// A constant's derivative is the single coefficient 0, not an empty array.
			var d = new double[Math.Max(1, c.Length - 1)];
			for (int i = 0; i < c.Length - 1; i++) d[i] = c[i] * (c.Length - 1 - i);
			return new Polynomial { c = d };
		}

		/// <summary>Real roots in ascending order, each found by bisection between the roots of the derivative.</summary>
		public double[] RealRoots(double tol, int maxIter)
		{
			// The roots are found on a normalized copy, so this polynomial is left unchanged.
			var p = Create(c);
			p.Normalize();
			var res = new List<double>();
			if (p.Degree < 1) return res.ToArray();
			if (p.Degree == 1) return new[] { -p.c[1] / p.c[0] };
			double bound = 1;
			// Every real root of a monic polynomial lies within 1 + max|c_i|; for x^2 - 3x + 2 the
			// bound is 4.
			for (int i = 1; i < p.c.Length; i++) bound = Math.Max(bound, 1 + Math.Abs(p.c[i] / p.c[0]));
			var stops = new List<double> { -bound };
			// The stops are -bound, the derivative's roots in ascending order, then bound. For x^2
			// - 3x + 2 they are -4, 1.5 and 4; p(1.5) = -0.25, so each interval changes sign and
			// bisection finds 1 and 2.
			foreach (double r in p.Derivative().RealRoots(tol, maxIter)) if (r > -bound && r < bound) stops.Add(r);
			stops.Add(bound);
			for (int i = 0; i + 1 < stops.Count; i++)
			{
				double a = stops[i], b = stops[i + 1], fa = p.Eval(a), fb = p.Eval(b);
				// A root at the left stop is added unless it repeats the previous root within tol.
				if (Math.Abs(fa) <= tol) { if (res.Count == 0 || Math.Abs(res[res.Count - 1] - a) > tol) res.Add(a); continue; }
				// p is monotone between stops, so equal signs at both ends mean no root.
				if (Math.Sign(fa) == Math.Sign(fb)) continue;
				// Bisection halves the interval until it is relatively tiny or 4 * maxIter
				// halvings are done.
				for (int it = 0; it < maxIter * 4 && b - a > 1e-15 * Math.Max(1, Math.Abs(a)); it++)
				{
					double m = (a + b) / 2, fm = p.Eval(m);
					if (Math.Sign(fm) == Math.Sign(fa)) { a = m; fa = fm; } else b = m;
				}
				res.Add((a + b) / 2);
			}
			// The last stop is checked separately, because the loop only tests left ends.
			double last = stops[stops.Count - 1];
			if (Math.Abs(p.Eval(last)) <= tol && (res.Count == 0 || Math.Abs(res[res.Count - 1] - last) > tol)) res.Add(last);
			return res.ToArray();
		}
	}
}
