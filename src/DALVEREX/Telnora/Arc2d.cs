using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>
	/// Edge of a bulge polyline: a circular arc from Start to End with Bulge = tan(sweep/4)
	/// (positive counterclockwise), or a straight segment when the bulge is 0.
	/// </summary>
	public class Arc2d : Transformable2d, ICircular2d
	{
		public Point2d Start { get; set; }
		public Point2d End { get; set; }
		public double Bulge { get; set; }

		public Arc2d() : this(0, 0, 0, 0, 0) { }
		public Arc2d(Point2d start, Point2d end, double bulge) { Start = new Point2d(start); End = new Point2d(end); Bulge = bulge; }
		public Arc2d(double x1, double y1, double x2, double y2, double bulge) { Start = new Point2d(x1, y1); End = new Point2d(x2, y2); Bulge = bulge; }
		public Arc2d(Arc2d a) : base(a) { Start = new Point2d(a.Start); End = new Point2d(a.End); Bulge = a.Bulge; }

		public double X1 => Start.x;
		public double Y1 => Start.y;
		public double X2 => End.x;
		public double Y2 => End.y;

		public bool Linear => Math.Abs(Bulge) < 1e-10;
		public Direction Direction => Linear ? Direction.NONE : Bulge > 0 ? Direction.CCW : Direction.CW;
		/// <summary>Signed sweep angle (positive counterclockwise).</summary>
		double Sweep => 4 * Math.Atan(Bulge);
		public double SweepAngle => Math.Abs(Sweep);
		double Chord => Start.Distance(End);

		/// <summary>
		/// A half circle has bulge 1, so a chord of 2 gives radius 2 * (1 + 1) / 4 = 1.
		/// </summary>
		public double Radius => Linear ? 0 : Chord * (1 + Bulge * Bulge) / (4 * Math.Abs(Bulge));

		public Point2d Center
		{
			get
			{
				double c = Chord;
				// With a zero chord the circle is undefined, so the chord midpoint (the shared end
				// point) stands in for the center.
				if (Linear || c <= 0) return MidPointOfChord;
				// d is the center's offset from the chord midpoint along the chord turned left,
				// measured in chord lengths. Bulge 1 gives d = 0, so a half circle is centered on
				// the chord midpoint.
				double d = (1 - Bulge * Bulge) / (4 * Bulge);
				return new Point2d((X1 + X2) / 2 - (Y2 - Y1) * d, (Y1 + Y2) / 2 + (X2 - X1) * d);
			}
		}

		Point2d MidPointOfChord => new Point2d((X1 + X2) / 2, (Y1 + Y2) / 2);

		public double Length => Linear ? Chord : Radius * SweepAngle;
		public double StartAngle => Linear ? Start.Angle(End) : Center.Angle(Start);
		public double EndAngle => Linear ? Start.Angle(End) : Center.Angle(End);
		/// <summary>Direction of travel at the start, as an angle.</summary>
		public double StartTangent => Linear ? Start.Angle(End) : Calc.NormalizeAngle(StartAngle + (Bulge > 0 ? 1 : -1) * Math.PI / 2);
		public double EndTangent => Linear ? Start.Angle(End) : Calc.NormalizeAngle(EndAngle + (Bulge > 0 ? 1 : -1) * Math.PI / 2);
		public Point2d MidPoint => Eval(0.5);

		/// <summary>Point at fraction t of the arc (t outside [0,1] continues along the circle or line).</summary>
		public Point2d Eval(double t)
		{
			// Exact copies at t = 0 and t = 1 keep rounding from the polar evaluation off the end
			// points.
			if (t == 0) return new Point2d(Start);
			if (t == 1) return new Point2d(End);
			if (Linear) return new Point2d(X1 + (X2 - X1) * t, Y1 + (Y2 - Y1) * t);
			Point2d c = Center;
			return c.Polar(c.Angle(Start) + Sweep * t, Radius);
		}

		/// <summary>Inverse of Eval: fraction of the arc at the point (for arcs in [0, 2PI/sweep)).</summary>
		public double Param(Point2d p)
		{
			if (Linear) return new Line2d(Start, End).Param(p);
			Point2d c = Center;
			// A point past the end gives a value above 1, up to 2PI/sweep.
			return Calc.AngularDifferance(c.Angle(Start), c.Angle(p), Direction) / SweepAngle;
		}

		/// <summary>A parameter past the end of the arc, read as lying before its start.</summary>
		public double ReinterpretParameter(double prm) => Linear ? prm : prm - 2 * Math.PI / SweepAngle;

		/// <summary>True if a point of the circle (or line) lies within the arc's span.</summary>
		public bool IsCirclePointOnArc(Point2d p)
		{
			if (Linear) { double t = Param(p), tol = 1e-8 / Math.Max(Chord, 1e-12); return t >= -tol && t <= 1 + tol; }
			// eps turns a 1e-8 distance into an angle. A value near 2PI is a point just before the
			// start.
			double a = Param(p) * SweepAngle, eps = 1e-8 / Math.Max(Radius, 1e-12);
			return a <= SweepAngle + eps || a >= 2 * Math.PI - eps;
		}

		public Point2d ClosestPoint(Point2d p)
		{
			if (Linear) return Eval(Calc.Clamp(Param(p), 0.0, 1.0));
			Point2d c = Center;
			// From the center every circle point is equally near, so the nearer end point is used
			// instead.
			if (c.SquaredDistance(p) > 0)
			{
				Point2d q = c.Polar(c.Angle(p), Radius);
				if (IsCirclePointOnArc(q)) return q;
			}
			return new Point2d(p.SquaredDistance(Start) <= p.SquaredDistance(End) ? Start : End);
		}

		public override double Distance(Point2d p) => p.Distance(ClosestPoint(p));

		/// <summary>x of the arc at height y (for y-monotone arcs).</summary>
		public double GetX(double y)
		{
			if (Linear) return new Line2d(Start, End).GetX(y);
			Point2d c = Center;
			double r = Radius, dy = y - c.y;
			// Outside the circle's height range, this falls back to the center x.
			if (Math.Abs(dy) >= r) return c.x;
			double h = Math.Sqrt(r * r - dy * dy);
			bool left = IsCirclePointOnArc(new Point2d(c.x - h, y)), right = IsCirclePointOnArc(new Point2d(c.x + h, y));
			if (left != right) return left ? c.x - h : c.x + h;
			// If both crossings lie on the arc, or neither does, the one nearer the chord midpoint
			// in x wins.
			double mx = (X1 + X2) / 2;
			return Math.Abs(c.x - h - mx) < Math.Abs(c.x + h - mx) ? c.x - h : c.x + h;
		}

		/// <summary>True if p lies strictly inside the circular segment between the chord and the arc.</summary>
		public bool SegmentContains(Point2d p)
		{
			if (Linear || Center.Distance(p) >= Radius) return false;
			Side s = p.Side(Start, End);
			// A counterclockwise arc has its center left of the chord and bulges to its right, so
			// the segment lies on that side.
			return s == (Bulge > 0 ? Side.Right : Side.Left);
		}

		/// <summary>Part of the arc between the fractions t0 and t1.</summary>
		public Arc2d SubArc(double t0, double t1) => new Arc2d(Eval(t0), Eval(t1), Linear ? 0 : Math.Tan(Sweep * (t1 - t0) / 4)) { Tag = Tag };

		public void Split(double t, out Arc2d first, out Arc2d second)
		{
			first = SubArc(0, t);
			second = SubArc(t, 1);
		}

		public List<Arc2d> Split(List<double> prms)
		{
			var ts = new List<double>(prms);
			ts.Sort();
			var res = new List<Arc2d>();
			double prev = 0;
			foreach (double t in ts)
				if (t > prev + 1e-9 && t < 1 - 1e-9) { res.Add(SubArc(prev, t)); prev = t; }
			res.Add(SubArc(prev, 1));
			return res;
		}

		/// <summary>Move the start (keeping center and direction).</summary>
		public void SetStart(Point2d p) => SetEnds(p, End);
		/// <summary>Move the end (keeping center and direction).</summary>
		public void SetEnd(Point2d p) => SetEnds(Start, p);

		void SetEnds(Point2d s, Point2d e)
		{
			if (!Linear)
			{
				Point2d c = Center;
				// The center is taken before Start and End change, and the bulge keeps its sign.
				Bulge = Math.Sign(Bulge) * Math.Tan(Calc.AngularDifferance(c.Angle(s), c.Angle(e), Direction) / 4);
			}
			Start = new Point2d(s);
			End = new Point2d(e);
		}

		/// <summary>The rest of the circle, from Start to End the other way round.</summary>
		public Arc2d Complement() => new Arc2d(this) { Bulge = Linear ? 0 : -1 / Bulge };

		public void Reverse()
		{
			var t = Start; Start = End; End = t;
			// Running the other way turns the opposite way.
			Bulge = -Bulge;
		}

		/// <summary>Parallel arc; a positive distance moves it to the right of its direction. A radius below zero collapses to the center.</summary>
		public Arc2d Offset(double dist) => Offset(dist, true);
		/// <summary>Like Offset, but a radius below zero passes through the center to the other side.</summary>
		public Arc2d Offset2(double dist) => Offset(dist, false);

		Arc2d Offset(double dist, bool clamp)
		{
			if (Linear)
			{
				var l = new Line2d(Start, End).Offset(dist);
				return new Arc2d(l.Start, l.End, 0) { Tag = Tag };
			}
			Point2d c = Center;
			// On a counterclockwise arc the right side is away from the center, so a positive
			// distance grows the radius. With r = 10 and dist = -15, f = -0.5.
			double r = Radius, f = (r + (Bulge > 0 ? dist : -dist)) / r;
			if (clamp && f < 1e-12) f = 0;
			// A collapsed arc is a point at the center and is made straight.
			return new Arc2d(c + (Start - c) * f, c + (End - c) * f, f == 0 ? 0 : Bulge) { Tag = Tag };
		}

		/// <summary>Straight pieces that follow the arc within tol (Inside: vertices on the arc; Optimal: error split on both sides).</summary>
		public List<Arc2d> Flatten(double tol, FlattenMode mode = FlattenMode.Inside)
		{
			var res = new List<Arc2d>();
			if (Linear || Length <= tol) { res.Add(new Arc2d(Start, End, 0) { Tag = Tag }); return res; }
			double r = Radius, t = mode == FlattenMode.Optimal ? 2 * tol : tol;
			// A chord spanning angle step lies r(1 - cos(step/2)) from the arc. Setting that to t
			// gives the step, which is capped at PI/2 when t reaches the radius.
			double step = t >= r ? Math.PI / 2 : 2 * Math.Acos(1 - t / r);
			int n = Math.Max(1, (int)Math.Ceiling(SweepAngle / step));
			// Optimal uses a doubled tolerance, then moves inner vertices out by half the sagitta,
			// so the error lies half inside and half outside the circle.
			double grow = mode == FlattenMode.Optimal ? r * (1 - Math.Cos(SweepAngle / n / 2)) / 2 : 0;
			Point2d c = Center, prev = Start;
			for (int i = 1; i <= n; i++)
			{
				// The last vertex is End itself, and the two end points are never moved outward.
				Point2d p = i == n ? End : Eval((double)i / n);
				if (i < n && grow > 0) p = c.Polar(c.Angle(p), r + grow);
				res.Add(new Arc2d(prev, p, 0) { Tag = Tag });
				prev = p;
			}
			return res;
		}

		/// <summary>Arc from a through m to b (a line if they are collinear).</summary>
		public static Arc2d Create3p(Point2d a, Point2d m, Point2d b)
		{
			double cross = (m.x - a.x) * (b.y - m.y) - (m.y - a.y) * (b.x - m.x);
			// The collinearity test is scaled by the squared span, so it does not depend on the
			// drawing's units.
			if (Math.Abs(cross) <= 1e-12 * Math.Max(a.SquaredDistance(b), 1e-12)) return new Arc2d(a, b, 0);
			return CreateCSE(Circle2d.CreateFrom3Points(a, m, b).Center, a, b, cross > 0 ? Direction.CCW : Direction.CW);
		}

		/// <summary>Arc about center from start to end, turning in the given direction.</summary>
		public static Arc2d CreateCSE(Point2d center, Point2d start, Point2d end, Direction dir)
		{
			// Colinear and NONE give a straight segment.
			if (dir != Direction.CW && dir != Direction.CCW) return new Arc2d(start, end, 0);
			double sweep = Calc.AngularDifferance(center.Angle(start), center.Angle(end), dir);
			return new Arc2d(start, end, (dir == Direction.CW ? -1 : 1) * Math.Tan(sweep / 4));
		}

		/// <summary>Arc from start to end that leaves start in the direction of the angle.</summary>
		public static Arc2d CreateSED(Point2d start, Point2d end, double startTangent)
		{
			double tx = Math.Cos(startTangent), ty = Math.Sin(startTangent), vx = end.x - start.x, vy = end.y - start.y;
			// The angle between the start tangent and the chord is half the sweep, so its half is
			// sweep/4. A tangent along the chord gives bulge 0.
			return new Arc2d(start, end, Math.Tan(Math.Atan2(tx * vy - ty * vx, tx * vx + ty * vy) / 2));
		}

		public override Extents2d Extents
		{
			get
			{
				var e = new Extents2d(Start, End);
				if (!Linear)
				{
					Point2d c = Center;
					double r = Radius;
					// Besides the end points, the only extremes a circle can have are its four
					// quadrant points.
					for (int i = 0; i < 4; i++)
					{
						var p = c.Polar(i * Math.PI / 2, r);
						if (IsCirclePointOnArc(p)) e.Append(p);
					}
				}
				return e;
			}
		}

		public override void Transform(Matrix2d m)
		{
			Start.Transform(m);
			End.Transform(m);
			// A mirroring matrix reverses the turning direction.
			if (m.Determinant < 0) Bulge = -Bulge;
		}

		public override Region2d ToRegion(double tol)
		{
			var p = new Poly2d();
			p.Add(this);
			return new Region2d { p };
		}
	}
}
