/*
 * Provides the affine matrix, point and circle types that the other geometry builds on.
 * Transformable2d turns every translate, mirror, scale and rotate call into a single Transform
 * call, using a matrix from Matrix2d's factories. Point2d, PolyPoint2d and Circle2d then apply
 * that matrix to their own mutable coordinates in place, so callers use the copying constructors
 * to avoid sharing.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>Affine 2D transform: x' = m00*x + m01*y + m02, y' = m10*x + m11*y + m12.</summary>
	public class Matrix2d
	{
		/// <summary>
		/// The field defaults make a new matrix the identity transform.
		/// </summary>
		public double m00 = 1, m01, m02, m10, m11 = 1, m12;

		public Matrix2d() { }
		public Matrix2d(double m00, double m01, double m02, double m10, double m11, double m12)
		{
			this.m00 = m00; this.m01 = m01; this.m02 = m02; this.m10 = m10; this.m11 = m11; this.m12 = m12;
		}

		public double Determinant => m00 * m11 - m01 * m10;

		public static Matrix2d Translation(double dx, double dy) => new Matrix2d(1, 0, dx, 0, 1, dy);
		/// <summary>
		/// The translation part keeps c fixed. With f = 2 and c = (1,1), the point (2,1) maps to
		/// (2*2 + 1*(1-2), 1*2 + 1*(1-2)) = (3,1).
		/// </summary>
		public static Matrix2d Scaling(double f, Point2d c) => new Matrix2d(f, 0, c.x * (1 - f), 0, f, c.y * (1 - f));

		public static Matrix2d Rotation(double a, Point2d c)
		{
			double co = Math.Cos(a), si = Math.Sin(a);
			// This rotates counterclockwise by a radians, and the last column maps c to itself.
			// With c at the origin and a = PI/2, (1,0) goes to (0,1).
			return new Matrix2d(co, -si, c.x - co * c.x + si * c.y, si, co, c.y - si * c.x - co * c.y);
		}

		public static Matrix2d Mirroring(Point2d p1, Point2d p2)
		{
			// Reflecting across a line at angle θ uses cos and sin of 2θ, and the offsets keep p1
			// fixed. For p1 (0,0) and p2 (1,0) it maps (x,y) to (x,-y). The determinant is -1,
			// which Poly2d.Transform uses to flip bulges.
			double a = 2 * Math.Atan2(p2.y - p1.y, p2.x - p1.x), co = Math.Cos(a), si = Math.Sin(a);
			return new Matrix2d(co, si, p1.x - co * p1.x - si * p1.y, si, -co, p1.y - si * p1.x + co * p1.y);
		}
	}

	/// <summary>
	/// A 2D geometry that is moved by mapping it through a matrix; all movements go through Transform.
	/// </summary>
	public abstract class Transformable2d : Geometry2d
	{
		public Transformable2d() { }
		public Transformable2d(Geometry2d g) : base(g) { }
		public override void Translate(double dx, double dy) => Transform(Matrix2d.Translation(dx, dy));
		public override void Mirror(Point2d p1, Point2d p2) => Transform(Matrix2d.Mirroring(p1, p2));
		public override void Scale(double fac) => Transform(Matrix2d.Scaling(fac, Point2d.Origo));
		public override void Scale(double fac, Point2d scale_center) => Transform(Matrix2d.Scaling(fac, scale_center));
		public override void Rotate(double angle, Point2d rot_center) => Transform(Matrix2d.Rotation(angle, rot_center));
		public override void Rotate(double angle) => Transform(Matrix2d.Rotation(angle, Point2d.Origo));
	}

	public class Point2d : Transformable2d, IPosition2d, IComparable, IComparable<Point2d>
	{
		public double x, y;

		public Point2d() { }
		public Point2d(double x, double y) { this.x = x; this.y = y; }
		public Point2d(Point2d p) : base(p) { x = p.x; y = p.y; }

		public double X { get => x; set => x = value; }
		public double Y { get => y; set => y = value; }

		public static Point2d Origo => new Point2d(0, 0);

		/// <summary>
		/// Comparing squared values against tol*tol avoids a square root.
		/// </summary>
		public bool Equals(Point2d p, double tol) => SquaredDistance(p) <= tol * tol;
		public double SquaredDistance(Point2d p) => (p.x - x) * (p.x - x) + (p.y - y) * (p.y - y);
		public override double Distance(Point2d p) => Math.Sqrt(SquaredDistance(p));

		/// <summary>Angle of the direction from this point to p, in [0, 2PI).</summary>
		public double Angle(Point2d p) => Calc.NormalizeAngle(Math.Atan2(p.y - y, p.x - x));

		public Point2d Polar(double angle, double dist) => new Point2d(x + Math.Cos(angle) * dist, y + Math.Sin(angle) * dist);

		/// <summary>Side of this point relative to the directed line a->b; tol is a distance.</summary>
		public Side Side(Point2d a, Point2d b, double tol = 0)
		{
			double len = a.Distance(b);
			// A zero-length a->b has no direction, so every point counts as On.
			if (len <= 0) return Telnora.Side.On;
			// The cross product divided by len is the signed distance from the line, positive to
			// the left. Example: a (0,0), b (1,0) and this point (0,2) give d = 2, so the result
			// is Left for any tol below 2.
			double d = ((b.x - a.x) * (y - a.y) - (b.y - a.y) * (x - a.x)) / len;
			return d > tol ? Telnora.Side.Left : d < -tol ? Telnora.Side.Right : Telnora.Side.On;
		}

		/// <summary>Sort by y, then by x.</summary>
		public int CompareTo(Point2d p) => y < p.y ? -1 : y > p.y ? 1 : x.CompareTo(p.x);
		/// <summary>
		/// The cast throws for an object that is not a Point2d.
		/// </summary>
		public int CompareTo(object o) => CompareTo((Point2d)o);

		public override Extents2d Extents => new Extents2d(this, this);

		public override void Transform(Matrix2d m)
		{
			// The new x is held aside because the y formula still needs the old x.
			double nx = m.m00 * x + m.m01 * y + m.m02;
			y = m.m10 * x + m.m11 * y + m.m12;
			x = nx;
		}

		public override Region2d ToRegion(double tol)
		{
			var p = new Poly2d();
			p.Add(this);
			return new Region2d { p };
		}

		public override string ToString() => InvariantFormat.Format(this);

		public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.x - b.x, a.y - b.y);
		public static Point2d operator +(Point2d a, Vector2d v) => new Point2d(a.x + v.x, a.y + v.y);
		public static Point2d operator -(Point2d a, Vector2d v) => new Point2d(a.x - v.x, a.y - v.y);
		public static Point2d operator +(Point2d a, Point2d b) => new Point2d(a.x + b.x, a.y + b.y);
		public static Point2d operator *(double f, Point2d a) => new Point2d(a.x * f, a.y * f);
		public static Point2d operator *(Point2d a, double f) => new Point2d(a.x * f, a.y * f);
		public static bool operator <(Point2d a, Point2d b) => a.CompareTo(b) < 0;
		public static bool operator >(Point2d a, Point2d b) => a.CompareTo(b) > 0;
	}

	/// <summary>Vertex of a Poly2d; Bulge = tan(sweep/4) of the edge that starts here (positive = counterclockwise).</summary>
	public class PolyPoint2d : Point2d
	{
		public double Bulge;
		public PolyPoint2d(double x, double y, double bulge = 0) : base(x, y) { Bulge = bulge; }
		public PolyPoint2d(Point2d p, double bulge = 0) : base(p) { Bulge = bulge; }
		public PolyPoint2d(PolyPoint2d p) : base(p) { Bulge = p.Bulge; }
	}

	public class Circle2d : Transformable2d, ICircular2d
	{
		public Point2d Center { get; set; }
		public double Radius { get; set; }

		public Circle2d() : this(0, 0, 0) { }
		public Circle2d(Point2d center, double radius) { Center = new Point2d(center); Radius = radius; }
		public Circle2d(double x, double y, double radius) { Center = new Point2d(x, y); Radius = radius; }

		/// <summary>Circle through three points; throws if they are (nearly) collinear.</summary>
		public static Circle2d CreateFrom3Points(Point2d a, Point2d b, Point2d c)
		{
			// Working relative to a turns the center into the solution of a 2x2 system. Both d and
			// the sum grow with the square of the size, so the collinearity test gives the same
			// answer at any scale.
			double bx = b.x - a.x, by = b.y - a.y, cx = c.x - a.x, cy = c.y - a.y;
			double d = 2 * (bx * cy - by * cx);
			if (Math.Abs(d) <= 1e-12 * (bx * bx + by * by + cx * cx + cy * cy))
				throw new ArgumentException("Points are collinear");
			double b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
			// Example: a (0,0), b (2,0) and c (0,2) give d = 8 and b2 = c2 = 4, so the center is
			// (1,1) and the radius is sqrt 2.
			var cen = new Point2d(a.x + (cy * b2 - by * c2) / d, a.y + (bx * c2 - cx * b2) / d);
			return new Circle2d(cen, cen.Distance(a));
		}

		public bool Contains(Point2d p) => Center.Distance(p) <= Radius;

		public override Extents2d Extents => new Extents2d(Center.x - Radius, Center.y - Radius, Center.x + Radius, Center.y + Radius);
		/// <summary>
		/// sqrt|det| is the length factor of rotations, mirrors and uniform scaling; Scaling(f) has
		/// determinant f*f and so gives |f|.
		/// </summary>
		public override void Transform(Matrix2d m) { Center.Transform(m); Radius *= Math.Sqrt(Math.Abs(m.Determinant)); }
		/// <summary>
		/// This measures to the circumference, so the center is Radius away and points on the
		/// circle give 0.
		/// </summary>
		public override double Distance(Point2d p) => Math.Abs(Center.Distance(p) - Radius);

		public override Region2d ToRegion(double tol)
		{
			var p = new Poly2d();
			// Bulge 1 is tan(PI/4), a half turn, so two counterclockwise half circles between the
			// right and left points close the circle.
			p.Add(Center.x + Radius, Center.y, 1);
			p.Add(Center.x - Radius, Center.y, 1);
			p.Closed = true;
			return new Region2d { p };
		}
	}
}
