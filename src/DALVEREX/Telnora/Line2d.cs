/*
 * Models a directed segment whose points come from Eval, linear in t with 0 at Start and 1 at End,
 * so projection, distances and offsets are all worked out through Eval and Param. The constructors
 * copy the points they are given, while Transform and Reverse change the line in place.
 */
using System;

namespace DALVEREX.Telnora
{
	public class Line2d : Transformable2d
	{
		public Point2d Start { get; set; }
		public Point2d End { get; set; }

		public Line2d() : this(0, 0, 0, 0) { }
		public Line2d(Point2d p1, Point2d p2) { Start = new Point2d(p1); End = new Point2d(p2); }
		public Line2d(double x1, double y1, double x2, double y2) { Start = new Point2d(x1, y1); End = new Point2d(x2, y2); }
		public Line2d(Line2d l) : base(l) { Start = new Point2d(l.Start); End = new Point2d(l.End); }

		public double X1 => Start.x;
		public double Y1 => Start.y;
		public double X2 => End.x;
		public double Y2 => End.y;
		public double Length => Start.Distance(End);
		/// <summary>Direction angle from Start to End, in [0, 2PI).</summary>
		public double Angle => Start.Angle(End);
		public Point2d MidPoint => Eval(0.5);

		public Point2d Eval(double t) => new Point2d(X1 + (X2 - X1) * t, Y1 + (Y2 - Y1) * t);

		/// <summary>Parameter of the projection of p on the infinite line (0 at Start, 1 at End).</summary>
		public double Param(Point2d p)
		{
			double dx = X2 - X1, dy = Y2 - Y1, l2 = dx * dx + dy * dy;
			// A zero-length line returns 0, so every point projects onto Start. Example: Start
			// (0,0), End (2,0) and p (1,5) give dx 2, l2 4 and (1*2 + 5*0)/4 = 0.5.
			return l2 <= 0 ? 0 : ((p.x - X1) * dx + (p.y - Y1) * dy) / l2;
		}

		/// <summary>
		/// Clamping keeps the result on the segment; DistanceInfinite below skips the clamp and
		/// measures to the whole line.
		/// </summary>
		public Point2d ClosestPoint(Point2d p) => Eval(Calc.Clamp(Param(p), 0.0, 1.0));
		public override double Distance(Point2d p) => p.Distance(ClosestPoint(p));
		public double DistanceInfinite(Point2d p) => p.Distance(Eval(Param(p)));
		public Side Side(Point2d p, double tol = 0) => p.Side(Start, End, tol);

		/// <summary>Parallel copy; a positive distance moves it to the right of its direction.</summary>
		public Line2d Offset(double dist)
		{
			double len = Length;
			if (len <= 0) return new Line2d(this);
			// The unit normal (dy, -dx)/len points to the right, so (0,0)-(1,0) with dist 1 gives
			// a copy along y = -1.
			double ox = (Y2 - Y1) / len * dist, oy = -(X2 - X1) / len * dist;
			return new Line2d(X1 + ox, Y1 + oy, X2 + ox, Y2 + oy) { Tag = Tag };
		}

		public double GetX(double y) => Y1 == Y2 ? (X1 + X2) / 2 : X1 + (X2 - X1) * (y - Y1) / (Y2 - Y1);

		public void Reverse() { var t = Start; Start = End; End = t; }

		public override Extents2d Extents => new Extents2d(Start, End);
		public override void Transform(Matrix2d m) { Start.Transform(m); End.Transform(m); }

		public override Region2d ToRegion(double tol)
		{
			var p = new Poly2d();
			p.Add(this);
			return new Region2d { p };
		}
	}
}
