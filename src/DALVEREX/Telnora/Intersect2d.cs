using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public static class Intersect2d
	{
		/// <summary>Parameters of the crossing of two infinite lines; false if they are parallel (tol is the sine of the angle).</summary>
		public static bool LineLineParametric(Line2d l1, Line2d l2, out double t1, out double t2, double tol = 1e-12)
		{
			double dx1 = l1.X2 - l1.X1, dy1 = l1.Y2 - l1.Y1, dx2 = l2.X2 - l2.X1, dy2 = l2.Y2 - l2.Y1;
			// den = |d1||d2|·sin θ.
			double den = dx1 * dy2 - dy1 * dx2, ex = l2.X1 - l1.X1, ey = l2.Y1 - l1.Y1;
			t1 = t2 = 0;
			// A zero-length line makes den 0 and returns false.
			if (Math.Abs(den) <= tol * l1.Length * l2.Length || den == 0) return false;
			// t1 is measured along l1 and t2 along l2; both in [0, 1] means the crossing is on
			// both segments.
			t1 = (ex * dy2 - ey * dx2) / den;
			t2 = (ex * dy1 - ey * dx1) / den;
			return true;
		}

		/// <summary>Crossing of two infinite lines.</summary>
		public static bool LineLine(Line2d l1, Line2d l2, out Point2d p)
		{
			p = LineLineParametric(l1, l2, out double t1, out _) ? l1.Eval(t1) : null;
			return p != null;
		}

		const double Eps = 1e-9;

		/// <summary>Crossing of two segments (collinear overlaps give false).</summary>
		public static bool SegmentSegment(Line2d l1, Line2d l2, out Point2d p)
		{
			// Eps slack is in parameter units, so the allowed distance past an end grows with
			// segment length.
			p = LineLineParametric(l1, l2, out double t1, out double t2) && t1 >= -Eps && t1 <= 1 + Eps && t2 >= -Eps && t2 <= 1 + Eps ? l1.Eval(t1) : null;
			return p != null;
		}

		/// <summary>Common points of two segments: their crossing, or the ends of a collinear overlap.</summary>
		public static List<Point2d> SegmentSegment(Line2d l1, Line2d l2)
		{
			var res = new List<Point2d>();
			// Collinear candidates are the four endpoints that lie on both segments, minus
			// duplicates; end-to-end contact gives one point.
			if (SegmentSegment(l1, l2, out Point2d p)) res.Add(p);
			else if (l1.DistanceInfinite(l2.Start) <= Eps && l1.DistanceInfinite(l2.End) <= Eps)
				foreach (var q in new[] { l1.Start, l1.End, l2.Start, l2.End })
					if (l1.Distance(q) <= Eps && l2.Distance(q) <= Eps && !res.Exists(r => r.Equals(q, Eps))) res.Add(new Point2d(q));
			return res;
		}

		/// <summary>Points where a circle meets an infinite line, in the line's direction.</summary>
		public static List<Point2d> CircleLine(Circle2d c, Line2d l) => CircleLine(c.Center, c.Radius, l);

		/// <summary>Points where a circle meets a segment, from its start to its end.</summary>
		public static List<Point2d> CircleSegment(Circle2d c, Line2d l) => CircleLine(c, l).FindAll(p => l.Distance(p) <= Eps);

		static List<Point2d> CircleLine(Point2d c, double r, Line2d l)
		{
			var res = new List<Point2d>();
			double len = l.Length;
			// A zero-length line gives no points.
			if (len <= 0) return res;
			Point2d foot = l.Eval(l.Param(c));
			double d = foot.Distance(c), h2 = r * r - d * d;
			if (d > r + Eps) return res;
			// Half the chord, divided by len to become a parameter offset. Example: r = 5, d = 3,
			// len = 2 give a half chord of 4, h = 2, and points at t ∓ 2.
			double h = Math.Sqrt(Math.Max(0, h2)) / len, t = l.Param(c);
			// A distance in (r, r + Eps] makes h2 negative; Max turns it into a tangent and
			// returns the single foot point.
			if (h * len <= Eps) res.Add(foot);
			else { res.Add(l.Eval(t - h)); res.Add(l.Eval(t + h)); }
			return res;
		}

		static List<Point2d> CircleCircle(Point2d c1, double r1, Point2d c2, double r2)
		{
			var res = new List<Point2d>();
			double d = c1.Distance(c2);
			// Concentric circles, identical ones included, give no points.
			if (d <= 0 || d > r1 + r2 + Eps || d < Math.Abs(r1 - r2) - Eps) return res;
			// a is the distance from c1 to the chord midpoint along the centre line. Example: r1 =
			// r2 = 5, d = 8 give a = 4, h = 3.
			double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d), h = Math.Sqrt(Math.Max(0, r1 * r1 - a * a));
			double ux = (c2.x - c1.x) / d, uy = (c2.y - c1.y) / d, mx = c1.x + a * ux, my = c1.y + a * uy;
			if (h <= Eps) res.Add(new Point2d(mx, my));
			else { res.Add(new Point2d(mx - h * uy, my + h * ux)); res.Add(new Point2d(mx + h * uy, my - h * ux)); }
			return res;
		}

		/// <summary>Intersections of the full circles (or infinite lines) that carry two arcs.</summary>
		public static List<Point2d> ArcArcInfiniteInfinite(Arc2d a1, Arc2d a2)
		{
			if (a1.Linear && a2.Linear)
			{
				var res = new List<Point2d>();
				if (LineLine(new Line2d(a1.Start, a1.End), new Line2d(a2.Start, a2.End), out Point2d p)) res.Add(p);
				return res;
			}
			if (a1.Linear) return CircleLine(a2.Center, a2.Radius, new Line2d(a1.Start, a1.End));
			if (a2.Linear) return CircleLine(a1.Center, a1.Radius, new Line2d(a2.Start, a2.End));
			return CircleCircle(a1.Center, a1.Radius, a2.Center, a2.Radius);
		}

		/// <summary>Intersections of two arcs or segments (overlaps give none).</summary>
		public static List<Point2d> ArcArc(Arc2d a1, Arc2d a2) => ArcArcInfiniteInfinite(a1, a2).FindAll(p => a1.IsCirclePointOnArc(p) && a2.IsCirclePointOnArc(p));

		/// <summary>
		/// Returns how many points were found; p1 and p2 are null where none was found.
		/// </summary>
		public static int ArcArc(Arc2d a1, Arc2d a2, out Point2d p1, out Point2d p2)
		{
			var res = ArcArc(a1, a2);
			p1 = res.Count > 0 ? res[0] : null;
			p2 = res.Count > 1 ? res[1] : null;
			return res.Count;
		}
	}
}
