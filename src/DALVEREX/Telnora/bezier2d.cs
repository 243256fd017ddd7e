using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// 2d bezier curve with four control points.
    /// </summary>
    public class Bezier2d : Geometry2d
    {
        /// <summary>
        /// p0 and p3 are the curve's ends; p1 and p2 only shape it. Start and End read and write
        /// the same fields as P0 and P3.
        /// </summary>
        private Point2d p0;
        private Point2d p1;
        private Point2d p2;
        private Point2d p3;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Bezier2d()
        {
            p0 = Point2d.Origo;
            p1 = Point2d.Origo;
            p2 = Point2d.Origo;
            p3 = Point2d.Origo;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="bez">Bezier to copy.</param>
        public Bezier2d(Bezier2d bez)
        {
            // Points are copied so in-place transforms of one curve do not move another curve's
            // points.
            p0 = new Point2d(bez.p0);
            p1 = new Point2d(bez.p1);
            p2 = new Point2d(bez.p2);
            p3 = new Point2d(bez.p3);
        }

        /// <summary>
        /// Constructor taking four control points.
        /// </summary>
        /// <param name="p0">Control point.</param>
        /// <param name="p1">Control point.</param>
        /// <param name="p2">Control point.</param>
        /// <param name="p3">Control point.</param>
        public Bezier2d(Point2d p0, Point2d p1, Point2d p2, Point2d p3)
        {
            this.p0 = new Point2d(p0);
            this.p1 = new Point2d(p1);
            this.p2 = new Point2d(p2);
            this.p3 = new Point2d(p3);
        }

        /// <summary>
        /// Constructor taking four control points.
        /// </summary>
        /// <param name="x0">Control point.</param>
        /// <param name="y0">Control point.</param>
        /// <param name="x1">Control point.</param>
        /// <param name="y1">Control point.</param>
        /// <param name="x2">Control point.</param>
        /// <param name="y2">Control point.</param>
        /// <param name="x3">Control point.</param>
        /// <param name="y3">Control point.</param>
        public Bezier2d(double x0, double y0, double x1, double y1, double x2, double y2, double x3, double y3)
        {
            p0 = new Point2d(x0, y0);
            p1 = new Point2d(x1, y1);
            p2 = new Point2d(x2, y2);
            p3 = new Point2d(x3, y3);
        }

        /// <summary>
        /// First control point.
        /// </summary>
        public Point2d P0
        {
            get { return p0; }
            // Stores the given instance without copying; in-place transforms of this curve also
            // change it.
            set { p0 = value; }
        }

        /// <summary>
        /// Second control point.
        /// </summary>
        public Point2d P1
        {
            get { return p1; }
            set { p1 = value; }
        }

        /// <summary>
        /// Third control point.
        /// </summary>
        public Point2d P2
        {
            get { return p2; }
            set { p2 = value; }
        }

        /// <summary>
        /// Fourth control point.
        /// </summary>
        public Point2d P3
        {
            get { return p3; }
            set { p3 = value; }
        }

        /// <summary>
        /// First control point.
        /// </summary>
        public Point2d Start
        {
            get { return p0; }
            set { p0 = value; }
        }

        /// <summary>
        /// Fourth control point.
        /// </summary>
        public Point2d End
        {
            get { return p3; }
            set { p3 = value; }
        }

        /// <summary>
        /// Evaluate point on curve.
        /// </summary>
        /// <param name="t">Parameter.</param>
        /// <returns>Point.</returns>
        public Point2d Eval(double t)
        {
            double s = 1.0 - t;
            // Bernstein weights (1-t)³, 3t(1-t)², 3t²(1-t), t³ sum to 1; at t = 0.5 they are 1/8,
            // 3/8, 3/8, 1/8. t is not clamped, so values outside [0, 1] extrapolate.
            return (s * s * s) * p0 + 3 * t * s * s * p1 + 3 * t * t * s * p2 + t * t * t * p3;
        }

		/// <summary>
		/// Fit a bezier through the given points.
		/// </summary>
		public static Bezier2d FitCubic(List<Point2d> pts)
		{
			List<Point2d> results = new List<Point2d>();
			FitBezierCurves.FitCurve(pts.ToArray(), 0.000001, results);
		
			// pts[0] becomes the start; results supply the other three control points in order.
			return new Bezier2d(pts[0], results[0], results[1], results[2]);
		}

        /// <summary>
        /// Arcfit bezier using tolerance.
        /// </summary>
        /// <param name="tol">Fit tolerance.</param>
        /// <returns>Series of arcs fitted to bezier.</returns>
        public Poly2d ArcFit(double tol)
        {
            Poly2d poly = new Poly2d();
            LinkList<double> p = new LinkList<double>();
            p.AddLast(0.0);
            p.AddLast(1.0);
            // Starting from [0, 1], mid parameters are inserted until each span fits one arc. The
            // left half uses the new node as its end node and the right half keeps n, so each new
            // parameter lands between its neighbours and the list stays sorted.
            RecursiveArcFit(0.0, 1.0, tol, p, p.Last);
            LinkListNode<double> n = p.First;
            Point2d prevp = Eval(n.Data);
            double t0 = n.Data;
            n = n.Next;
            while (n != null)
            {
                Point2d pt = Eval(n.Data);
                // Each span becomes one arc through its two ends and the curve point at the mid
                // parameter, the same three points the fit tested.
                Point2d mp = Eval((t0 + n.Data) / 2.0);
                Arc2d arc = Arc2d.Create3p(prevp, mp, pt);
                poly.Add(arc);
                prevp = pt;
                t0 = n.Data;
                n = n.Next;
            }

            return poly;
        }

	
        /// <summary>
        /// Sub-curve of bezier curve.
        /// </summary>
        /// <param name="t1">Start parameter.</param>
        /// <param name="t2">End parameter.</param>
        /// <returns>Sub curve of bezier.</returns>
        public Bezier2d GetSubCurve(double t1, double t2)
        {
            Bezier2d b0, b1, b2;
            Split(t2, out b0, out b1);
            // The first half spans [0, t2] rescaled to [0, 1], so t1 maps to t1 / t2; for t1 = 0.2
            // and t2 = 0.8 that is 0.25. t2 must be non-zero and t1 <= t2.
            b0.Split(t1/t2, out b1, out b2);
            return b2;
        }

		/// <summary>
		/// Arcfit bezier using tolerance.
		/// </summary>
		/// <param name="tol">Fit tolerance.</param>
		/// <returns>Series of arcs fitted to bezier.</returns>
		public Poly2d ArcFitNew(double tol, Action<Arc2d, Arc2d> debug)
		{
			List<Bezier2d> befores = new List<Bezier2d>();
			var prms = GetInflectionParams();
			// Splitting at inflection parameters gives pieces that each bend one way, the shape
			// TryGetLines fits with two arcs. Pieces are added in parameter order.
			if (prms.Count == 0)
			{
				befores.Add(this);
			}
			else if(prms.Count == 1)
			{
				if (double.IsNaN(prms[0]))
				{
					GetInflectionParams();
				}

				Bezier2d b1, b2;

                Split(prms[0], out b1, out b2);

                befores.Add(b1);
				befores.Add(b2);
			}
			else
			{
				Bezier2d b1, b2, b3;
				Split(prms[0], out b1, out b2);
				Split(prms[1], out b2, out b3);
				b2 = GetSubCurve(prms[0], prms[1]);

				befores.Add(b1);
				befores.Add(b2);
				befores.Add(b3);
			}

			Poly2d poly = new Poly2d();

            foreach (Bezier2d b in befores)
            {
                RecursiveArcFit(b, poly, tol);
            }

			return poly;
		}

        private static bool TryGetLines(Bezier2d bezier, out Arc2d res1, out Arc2d res2)
		{
			res1 = res2 = null;

            // x follows the curve out of Start; y points back into the curve from End.
            Vector2d x = Vector2d.CreateFromAngle(bezier.Tangent(0.0)); //first Point
            Vector2d y = -Vector2d.CreateFromAngle(bezier.Tangent(1.0)); //last Point 
            Vector2d pt2pt1 = bezier.End - bezier.Start; //vector from first Point to last Point

            Vector2d b1 = x.GetBisector(pt2pt1); //from the start to the intersection at radius of curvature
            if (b1 == null)
            {
				// cannot solve the problem => probably fit poly
				return false;
            }
            
            Vector2d b2 = y.GetBisector(-pt2pt1);
            if (b2 == null)
            {
				// cannot solve the problem => probably the fit poly
				return false;
            }

			//create lines and find intersection -> which is center of arc to fit to bezier
			Line2d l1 = new Line2d(bezier.Start, bezier.Start + b1 * 100.0);
            Line2d l2 = new Line2d(bezier.End, bezier.End + b2 * 100.0);
            Point2d center;
            // Both arcs below are built from this one intersection point.
            if (!Intersect2d.LineLine(l1, l2, out center))
            {
				// the lines are parallel
				return false;
            }

            res1 = Arc2d.CreateSED(bezier.Start, center, x.Angle);
            res2 = Arc2d.CreateSED(bezier.End, center, y.Angle);
			// res2 is built from End along the reversed end tangent; after Reverse it is added
			// after res1, so the pair follows the curve from Start to End.
			res2.Reverse();

			return true;
        }

        /// <summary>
        /// A point counts as fitting when it is within tol of either arc, so the smaller of the two
        /// distances is used.
        /// </summary>
        private static double MaxDeviation(Point2d pt, Arc2d a1, Arc2d a2)
        {

            /*
			The max radial deviation of the curve from the arcs will occur along the radial
            line from the point of intersection of the arcs that is the common bisector of the
            arcs. However because the curve is so shallow the distance most curve points can
            travel along this bisector can exceed the chord deviation significantly and hence
            produce an unrealistic assessment of the radial deviation. Because of that we are
            using the distance of the curve points to the arcs, as this will produce a more
            realistic assessment of the deviation and thus provide predictable deviations
            */

			return Math.Min(a1.Distance(pt), a2.Distance(pt));
        }

        private static bool ApproximateCheck(Bezier2d bez, Arc2d a1, Arc2d a2, double tol)
        {
            // Samples at eighths: midpoint first, then quarters, then the rest, so a poor fit is
            // usually rejected after few evaluations.
            if (MaxDeviation(bez.Eval(0.5), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.25), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.75), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.125), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.375), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.625), a1, a2) > tol)
                return false;
            if (MaxDeviation(bez.Eval(0.875), a1, a2) > tol)
                return false;
            return true;
        }

        //principle: bezier is split in the middle until the arcfit is good enough
		// we need to estimate the deviation along the curve
        private static void RecursiveArcFit(Bezier2d bezier, Poly2d poly, double tol)
        {
            Arc2d a1, a2;

            // No arc pair can be built, so the piece is taken as its straight chord; a chord
            // shorter than 1e-6 adds nothing.
            if (!TryGetLines(bezier, out a1, out a2))
            {
	            // we must have a straight line...
                Line2d l = new Line2d(bezier.Start, bezier.End);
                if (l.Length > 1e-6)
	                poly.Add(l);
                return;
            }

            if (ApproximateCheck(bezier, a1, a2, tol))
            {
                poly.Add(a1);
                poly.Add(a2);
                return;
            }
            Bezier2d bz1, bz2;
            // Halves are fitted left before right, keeping poly in curve order; recursion ends
            // only when a piece fits or falls back to a line.
            bezier.Split(0.5, out bz1, out bz2);
            RecursiveArcFit(bz1, poly, tol);
            RecursiveArcFit(bz2, poly, tol);
        }

		/// <summary>
		/// Get inflection parameters for a bezier.
		/// </summary>
		/// <returns>List of parameter values.</returns>
		public List<double> GetInflectionParams()
		{
			List<double> value = new List<double>();
			// http://www.visgraf.impa.br/Courses/comp_graf02/inflection.txt

			// a = -P0 + 3P1 - 3P2 + P3
			// b =  3P0 - 6P1 + 3P2
			// c = -3P0 + 3P1
			// d =  P0

			double px0 = p0.X, py0 = p0.Y, px1 = p1.X, py1 = p1.Y, px2 = p2.X, py2 = p2.Y, px3 = p3.X, py3 = p3.Y;


			// Common coefficients

			double a = -px0 + px1 * 3 - 3 * px2 + px3;
			double ay = -py0 + py1 * 3 - 3 * py2 + py3;

			double b = 3 * px0 - 6 * px1 + 3 * px2;
			double by = 3 * py0 - 6 * py1 + 3 * py2;

			double c = -3 * px0 + 3 * px1;
			double cy = -3 * py0 + 3 * py1;

			// temporaries

			double QQQ = ay * b - a * by;
			double RRR = by * c - b * cy;
			double SSS = ay * c - a * cy;

			// Check for error condition

			if (Calc.IsZero(QQQ, 1e-6))
			{
				// QQQ is near zero here, so the equation is linear: 6·SSS·t + 2·RRR = 0, giving t
				// = -RRR / (3·SSS). With SSS also near zero no inflection is reported. Both tests
				// are absolute, so their meaning depends on the coordinate scale.
				if (Calc.IsZero(SSS, 1e-6))
				{
					// Case 2

					return value;
				}

				// Case 1

				value.Add(-RRR / (3.0 * SSS));
				return value;
			}

			// Case 3

			double halfPrime = -.5 * SSS / QQQ;

			// Dividing by 6·QQQ gives t² + (SSS/QQQ)·t + RRR/(3·QQQ) = 0; halfPrime is the vertex
			// and tprime the discriminant over four.
			double tprime = halfPrime * halfPrime - RRR / (3 * QQQ);



			if (tprime > 0) // Two roots
			{
				tprime = Math.Sqrt(tprime);

				double t1 = halfPrime - tprime;

				double t2 = halfPrime + tprime;

				// t1 <= t2 here; t1 is kept only above 0 and t2 only below 1.
				if (t1 > 0)
					value.Add(t1);

				if (t2 < 1)
					value.Add(t2);
			} else if (tprime == 0) // One root
			{
				value.Add(halfPrime);
			}
			// else no roots...

			return value;
		}

        /// <summary>
        /// Tests whether one arc through the span's ends and mid parameter stays within tol; if
        /// not, inserts the mid parameter before n and recurses on both halves.
        /// </summary>
        private void RecursiveArcFit(double startParam, double endParam, double tol, LinkList<double> pts, LinkListNode<double> n)
        {
            double mid = (startParam + endParam) / 2f;
            double mid2 = startParam + (endParam - startParam) * 0.25f;

			Point2d p0 = Eval(startParam);
			Point2d p2 = Eval(endParam);

			Point2d pMid = Eval(mid);
            Point2d pMid2 = Eval(mid2);

            Arc2d a1 = Arc2d.Create3p(p0, pMid, p2);

            if (a1.Linear)
            {
                // For a straight a1 the midpoint and the first quarter point are tested.
                if (a1.Distance(pMid) <= tol && a1.Distance(pMid2) <= tol)
                    return;
            }
            else
            {
                double mid3 = startParam + (endParam - startParam) * 0.75f;
                Point2d pMid3 = Eval(mid3);
                // pMid lies on a1 by construction, so the quarter and three-quarter points are the
                // ones tested.
                if (a1.Distance(pMid2) <= tol && a1.Distance(pMid3) <= tol)
                    return;
            }

            LinkListNode<double> n1 = pts.Insert(n, mid);
            RecursiveArcFit(startParam, mid, tol, pts, n1);
            RecursiveArcFit(mid, endParam, tol, pts, n);
        }

		/// <summary>
		/// Convert to poly with lines.
		/// </summary>
		/// <param name="tol">Tolerance.</param>
		/// <returns>Poly of lines.</returns>
		public Poly2d Flatten(double tol)
        {
            Poly2d poly = new Poly2d();
            LinkList<Point2d> points = new LinkList<Point2d>();
            // Both ends are added first; recursion only inserts interior points.
            points.AddLast(Eval(0));
            points.AddLast(Eval(1));
            RecursiveFlatten(0.0f, 1.0f, tol, points, points.Last);

            foreach (Point2d p in points)
                poly.Add(p);					
			
            return poly;
        }

        private void RecursiveFlatten(double startParam, double endParam, double tol, LinkList<Point2d> points, LinkListNode<Point2d> n)
        {
            double mid = (startParam + endParam) * 0.5f;

            Point2d p0 = Eval(startParam);
            Point2d p1 = Eval(endParam);
            Point2d pMid = Eval(mid);

            Point2d check = Eval(startParam + (endParam - startParam) * 0.25f);

            // A span stays one line when its mid and first-quarter points are within tol of the
            // chord; otherwise pMid is inserted before n and both halves are refined.
            if (new Line2d(p0, p1).Distance(pMid) <= tol && new Line2d(p0, p1).Distance(check) <= tol) return;

            LinkListNode<Point2d> n1 = points.Insert(n, pMid);
			
            RecursiveFlatten(startParam, mid, tol, points, n1);
            RecursiveFlatten(mid, endParam, tol, points, n);
        }

        /// <summary>
        /// Create from arc.
        /// </summary>
        /// <param name="a">Arc to create bezier from.</param>
        /// <returns>List of  beziers.</returns>
        public static List<Bezier2d> CreateFromArc(Arc2d a)
        {
            List<Bezier2d> list = new List<Bezier2d>();
            if (a.Linear)
            {
                // Control points at thirds of a straight segment give a straight curve with even
                // parameter speed.
                list.Add(new Bezier2d(a.Start, a.Eval(1.0 / 3.0), a.Eval(2.0 / 3.0), a.End));
                return list;
            }

            // The segment count is the sweep in quarter turns, rounded up, so no segment spans
            // more than 90°. A sweep of 3π/4 gives arc = 1.5 and two segments of 3π/8.
            double arc = (a.SweepAngle / Math.PI) * 2d;
            double arcs = Math.Ceiling(arc);

            // A zero or negative sweep yields an empty list; this also keeps incr, and so l below,
            // from being zero.
            if (arcs <= 0)
                return list;

            double incr = a.SweepAngle / arcs;
            if (a.Direction == Direction.CW)
                incr = -incr;

            double radius = a.Radius;
            double cx = a.Center.X;
            double cy = a.Center.Y;

            double alpha = 1 - Math.Cos(incr / 2);
            double tanAlpha = Math.Tan(incr / 2);

            // With θ = incr, l simplifies to sec(θ/2) - cos(θ/2).
            double l = Math.Sqrt(1 + tanAlpha * tanAlpha) - 1 + alpha;
            // This equals 4/3·tan(θ/4), the handle length per unit radius; for θ = π/2, h ≈
            // 0.5523. A negative incr (CW) makes h negative, so the handles point the other way
            // round the circle.
            double h = 4.0 / 3.0 * alpha * tanAlpha / l;

            double angle = a.StartAngle;

            for (int i = 0; i < arcs; i++)
            {
                double angle2 = angle + incr;
                double a1s = Math.Sin(angle);
                double a1c = Math.Cos(angle);

                Point2d p0 = new Point2d(a1c * radius + cx, a1s * radius + cy);

                // p1 steps from p0 along the tangent (-sin, cos) by h·radius; p2 steps back from
                // p3 the same way.
                Point2d p1 = new Point2d((a1c - h * a1s) * radius + cx,
                               (a1s + h * a1c) * radius + cy);

                double a2s = Math.Sin(angle2);
                double a2c = Math.Cos(angle2);

                Point2d p2 = new Point2d((a2c + h * a2s) * radius + cx,
                               (a2s - h * a2c) * radius + cy);
                Point2d p3 = new Point2d(a2c * radius + cx, a2s * radius + cy);

                angle = angle2;

                list.Add(new Bezier2d(p0, p1, p2, p3));
            }

            return list;
        }

        /// <summary>
        /// Split bezier curve in two at a parameter value.
        /// </summary>
        /// <param name="t">Parameter.</param>
        /// <param name="bez1">First curve.</param>
        /// <param name="bez2">Second curve.</param>
        public void Split(double t, out Bezier2d bez1, out Bezier2d bez2)
        {
            // A t outside [0, 1] is clamped, so t = 1.5 splits at the end and bez2 collapses to a
            // single point.
            t = Calc.Clamp(t, 0d, 1d);
            double x1 = p0.X, y1 = p0.Y, x2 = p1.X, y2 = p1.Y, x3 = p2.X, y3 = p2.Y, x4 = p3.X, y4 = p3.Y;
            // De Casteljau: each level interpolates the previous one at t, and the last point lies
            // on the curve and is shared by both halves. At t = 0.5 every point is a plain
            // midpoint.
            double x12 = x1 + (x2 - x1) * t, y12 = y1 + (y2 - y1) * t; // Internal points
            double x23 = x2 + (x3 - x2) * t, y23 = y2 + (y3 - y2) * t;
            double x34 = x3 + (x4 - x3) * t, y34 = y3 + (y4 - y3) * t;

            double x123 = x12 + (x23 - x12) * t, y123 = y12 + (y23 - y12) * t;
            double x234 = x23 + (x34 - x23) * t, y234 = y23 + (y34 - y23) * t;

            double x1234 = x123 + (x234 - x123) * t, y1234 = y123 + (y234 - y123) * t; // new Split point
            bez1 = new Bezier2d(x1, y1, x12, y12, x123, y123, x1234, y1234);
            bez2 = new Bezier2d(x1234, y1234, x234, y234, x34, y34, x4, y4);
        }

        private void FindExtrema(double v0, double v1, double v2, double v3, out double minVal, out double maxVal, bool isX)
        {
            double a, b, c;
            // Coefficients of the derivative of the cubic in Bernstein form. Its roots in [0, 1]
            // plus the two end values bound this coordinate; p1 and p2 can lie off the curve, so
            // they are not used directly.
            a = 9 * v1 - 9 * v2 + 3 * v3 - 3 * v0;
            b = 6 * v0 - 12 * v1 + 6 * v2;
            c = 3 * v1 - 3 * v0;
            List<double> values = new List<double>();
            List<double> params1 = new List<double>();
            Calc.SolveQuadric(a, b, c, params1, 1e-6);
            foreach (double d in params1)
            {
                if (d >= 0 && d <= 1)
                {
                    Point2d pt = Eval(d);
                    if (isX)
                        values.Add(pt.x);
                    else
                        values.Add(pt.y);
                }
            }
            if (isX)
            {
                values.Add(p0.x);
                values.Add(p3.x);
            }
            else
            {
                values.Add(p0.y);
                values.Add(p3.y);
            }
            double[] arr = values.ToArray();
            minVal =  Calc.Min(arr);
            maxVal =  Calc.Max(arr);
        }

        /// <summary>
        /// Extents of object in 2d.
        /// </summary>
        public override Extents2d Extents
        {
            get
            {
                double x1 = p0.x, y1 = p0.y, x2 = p1.x, y2 = p1.y, x3 = p2.x, y3 = p2.y, x4 = p3.x, y4 = p3.y;
                double minx, maxx;
                // The box comes from the curve itself, so it can be smaller than the box of the
                // control points.
                FindExtrema(x1, x2, x3, x4, out minx, out maxx, true);

                double miny, maxy;
                FindExtrema(y1, y2, y3, y4, out miny, out maxy, false);

                return new Extents2d(minx, miny, maxx, maxy);
            }
        }

        /// <summary>
        /// Transform object.
        /// </summary>
        /// <param name="matrix">2x3 transformation matrix.</param>
        public override void Transform(Matrix2d matrix)
        {
            // Transforming the four control points transforms the curve, since an affine map keeps
            // the Bernstein weights.
            p0.Transform(matrix);
            p1.Transform(matrix);
            p2.Transform(matrix);
            p3.Transform(matrix);
        }

        /// <summary>
        /// Translate object (move).
        /// </summary>
        /// <param name="dx">Amount to traslate in x direction.</param>
        /// <param name="dy">Amount to traslate in y direction.</param>
        public override void Translate(double dx, double dy)
        {
            p0.Translate(dx, dy);
            p1.Translate(dx, dy);
            p2.Translate(dx, dy);
            p3.Translate(dx, dy);
        }

        /// <summary>
        /// Mirror geometry.
        /// </summary>
        /// <param name="m1">First point in mirror plane.</param>
        /// <param name="m2">Second point in mirror plane.</param>
        public override void Mirror(Point2d m1, Point2d m2)
        {
            p0.Mirror(m1, m2);
            p1.Mirror(m1, m2);
            p2.Mirror(m1, m2);
            p3.Mirror(m1, m2);
        }

        /// <summary>
        /// Scale object around (0,0).
        /// </summary>
        /// <param name="fac">Scaling factor.</param>
        public override void Scale(double fac)
        {
            p0.Scale(fac);
            p1.Scale(fac);
            p2.Scale(fac);
            p3.Scale(fac);
        }

        /// <summary>
        /// Scale object around arbitrary point.
        /// </summary>
        /// <param name="fac">Scaling factor.</param>
        /// <param name="scale_center">Scaling center.</param>
        public override void Scale(double fac, Point2d scale_center)
        {
            p0.Scale(fac, scale_center);
            p1.Scale(fac, scale_center);
            p2.Scale(fac, scale_center);
            p3.Scale(fac, scale_center);
        }

        /// <summary>
        /// Rotate object around arbitrary point.
        /// </summary>
        /// <param name="angle">Rotation angle in degrees.</param>
        /// <param name="rot_center">Rotation center.</param>
        public override void Rotate(double angle, Point2d rot_center)
        {
            p0.Rotate(angle, rot_center);
            p1.Rotate(angle, rot_center);
            p2.Rotate(angle, rot_center);
            p3.Rotate(angle, rot_center);
        }

        /// <summary>
        /// Rotate object around (0,0).
        /// </summary>
        /// <param name="angle">Rotation angle in degrees.</param>
        public override void Rotate(double angle)
        {
            p0.Rotate(angle);
            p1.Rotate(angle);
            p2.Rotate(angle);
            p3.Rotate(angle);
        }

        /// <summary>
        /// Distance from object to input point.
        /// </summary>
        /// <param name="from">Input point.</param>
        /// <returns>Distance from input point.</returns>
        public override double Distance(Point2d from)
        {
            return from.Distance(ClosestPoint(from));
        }
		
        /// <summary>
        /// Convert to region.
        /// </summary>
        /// <param name="tol">Tolerance to use for conversion.</param>
        /// <returns>Region2d representation of the bezier.</returns>
        public override Region2d ToRegion(double tol)
        {
            Poly2d poly = ArcFit(tol);
            return new Region2d() { poly };
        }

        /// <summary>
        /// Closest point on bezier to input pointe.
        /// </summary>
        /// <param name="from">Input point.</param>
        /// <returns>Closest point to input point.</returns>
        public Point2d ClosestPoint(Point2d from)
        {
            // The y differences have the opposite sign to the x ones; this does not change the
            // squared distance.
            double P0x = p0.x - from.x;
            double P0y = from.y - p0.y;
            double P1x = p1.x - from.x;
            double P1y = from.y - p1.y;
            double P2x = p2.x - from.x;
            double P2y = from.y - p2.y;
            double P3x = p3.x - from.x;
            double P3y = from.y - p3.y;

            double AXval = P3x - P0x + 3 * P1x - 3 * P2x;
            double BXval = 3 * P2x - 6 * P1x + 3 * P0x;
            double CXval = 3 * P1x - 3 * P0x;
            double DXval = P0x;

            double AYval = P3y - P0y + 3 * P1y - 3 * P2y;
            double BYval = 3 * P2y - 6 * P1y + 3 * P0y;
            double CYval = 3 * P1y - 3 * P0y;
            double DYval = P0y;

            // Derivative of the squared distance |A·t³ + B·t² + C·t + D|², coefficients from t⁵
            // down to the constant; its roots are the stationary points of the distance.
            Polynomial poly3 = Polynomial.Create(new double[] {    6 * AXval * AXval +6*AYval*AYval,
                                                10 * AXval * BXval + 10*AYval*BYval,
                                                8*AXval*CXval+4*BXval*BXval+8*AYval*CYval+4*BYval*BYval,
                                                6 * AXval*DXval +6*BXval*CXval+6*AYval*DYval+6*BYval*CYval,
                                                4*BXval*DXval+2*CXval*CXval+4*BYval*DYval+2*CYval*CYval,
                                                2*CXval*DXval+2*CYval*DYval});
            poly3.Normalize();
            double[] realroots = poly3.RealRoots(1e-6, 50);
            Point2d mindistpt = null;

            foreach (double d in realroots)
            {
                if (d >= 0 && d <= 1)
                {
                    Point2d pt = Eval(d);
                    if (mindistpt == null || pt.SquaredDistance(from) < mindistpt.SquaredDistance(from))
                        mindistpt = pt;
                }
            }

            // Stationary points miss minima at the ends, so both ends are compared too; with no
            // root in [0, 1] the start point is the fallback.
            if (mindistpt == null)
                mindistpt = new Point2d(p0);
            else
            if (p0.SquaredDistance(from) < mindistpt.SquaredDistance(from))
                mindistpt = new Point2d(p0);
            if (p3.SquaredDistance(from) < mindistpt.SquaredDistance(from))
                mindistpt = new Point2d(p3);

            return mindistpt;
        }

        /// <summary>
        /// Parameter values for a point.
        /// </summary>
        /// <param name="pt">Point to use.</param>
        /// <param name="tol">Tolerance.</param>
        /// <returns>Parameter values.</returns>
        public List<double> ParamsAt(Point2d pt, double tol = 1e-6)
        {
            double B0, B1, B2, B3;

            //use the greatest difference between x and y coordinates to determine which one of the coordinates of the equations to use.. 
            if (Math.Abs(p3.X - p0.X) > Math.Abs(p3.Y - p0.Y))
            {
                B3 = p3.X - 3 * p2.X + 3 * p1.X - p0.X;
                B2 = 3 * p2.X - 6 * p1.X + 3 * p0.X;
                B1 = 3 * p1.X - 3 * p0.X;
                B0 = p0.X - pt.X;
            }
            else
            {
                B3 = p3.Y - 3 * p2.Y + 3 * p1.Y - p0.Y;
                B2 = 3 * p2.Y - 6 * p1.Y + 3 * p0.Y;
                B1 = 3 * p1.Y - 3 * p0.Y;
                B0 = p0.Y - pt.Y;
            }
            // B3..B0 are the chosen coordinate's cubic minus pt's coordinate, so roots are
            // parameters where that coordinate matches.
            Polynomial poly3 = Polynomial.Create(new double[] { B3, B2, B1, B0 });

            double[] realroots = poly3.RealRoots(1e-5, 1000);
            List<double> results = new List<double>();

            foreach (double param in realroots)
            {
                // Roots up to tol outside [0, 1] are still accepted.
                if (param >= 0 - tol && param <= 1 + tol)
                {
                    // A root fixes only one coordinate, so the full point is checked against tol
                    // before it is kept.
                    if (Eval(param).Distance(pt) < tol)
                        results.Add(param);
                }
            }
            return results;
        }

        /// <summary>
        /// Length of bezier.
        /// </summary>
        public double Length
        {
            get
            {
                // The derivative is BI3·t² + BI2·t + BI1, and likewise for y. For the straight
                // curve (0,0), (1,0), (2,0), (3,0) the speed is a constant 3 and the length 3.
                double BI3 = 3 * (p3.X - 3 * p2.X + 3 * p1.X - p0.X);
                double B3 = 3 * (p3.Y - 3 * p2.Y + 3 * p1.Y - p0.Y);

                double BI2 = 6 * (p2.X - 2 * p1.X + p0.X);
                double B2 = 6 * (p2.Y - 2 * p1.Y + p0.Y);

                double BI1 = 3 * (p1.X - p0.X);
                double B1 = 3 * (p1.Y - p0.Y);

                int iterations = 0;
                IntegrationFunction fn = delegate(double t) // anonymous function definition
                {
                    iterations++; // record number of iterations (for diagnostics only)
                    double Bpx = ((BI3 * t) + BI2) * t + BI1;
                    double Bpy = ((B3 * t) + B2) * t + B1;
                    return Math.Sqrt((Bpx * Bpx) + (Bpy * Bpy));
                };
                return Calc.IntegrateSimpson(fn, 0, 1, 1024, 1e-6);
            }
        }

        /// <summary>
        /// Tangent to bezier at parameter value.
        /// </summary>
        /// <param name="t">Parameter value.</param>
        /// <returns>Angle of tangent.</returns>
        public double Tangent(double t)
        {
            // De Casteljau at t: l4 joins the two second-level points, and its direction is the
            // curve tangent at t. Only its angle is returned.
            Point2d q1 = new Line2d(p1, p2).Eval(t);
            Line2d l2 = new Line2d(new Line2d(p0, p1).Eval(t), q1);
            Line2d l3 = new Line2d(q1, new Line2d(p2, p3).Eval(t));
            Line2d l4 = new Line2d(l2.Eval(t), l3.Eval(t));
            return l4.Angle;
        }

        /// <summary>
        /// Tangents at input point.
        /// </summary>
        /// <param name="pt">Input point.</param>
        /// <param name="tol">Tolerance.</param>
        /// <returns>List of tangents.</returns>
        public List<double> TangentsAt(Point2d pt, double tol)
        {
            // One angle per parameter found by ParamsAt, in the same order; empty when pt is not
            // on the curve within tol.
            List<double> params1 = ParamsAt(pt, tol);
            List<double> tangents = new List<double>();
            foreach (double t in params1)
            {
                tangents.Add(Tangent(t));
            }
            return tangents;
        }
    }
}
