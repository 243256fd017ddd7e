/*
 * Holds a triangle as three corner points and answers geometric queries on it: area, bounding
 * extents, barycentric weights, containment and distance from a point. Distance uses the per-edge
 * helper for all three edges and, when asked, lets the containment test turn a point inside into
 * zero.
 */
using System;

namespace DALVEREX.Telnora
{
    public class Triangle2d : IExtents2d
    {
        public Point2d P1;
        public Point2d P2;
        public Point2d P3;

        /// <summary>
        /// With copyPoints false the given point objects are stored as they are, without going
        /// through the Point2d constructor.
        /// </summary>
        public Triangle2d(Point2d pt1, Point2d pt2, Point2d pt3, bool copyPoints = true)
        {
            if (copyPoints) {
                P1 = new Point2d(pt1);
                P2 = new Point2d(pt2);
                P3 = new Point2d(pt3);
            } else {
                P1 = pt1;
                P2 = pt2;
                P3 = pt3;
            }
        }

        public void GetBarycentricWeights(Point2d pos, out double u, out double v, out double w) {
            Calc.GetBarycentricWeights(pos, P1, P2, P3, out u, out v, out w);
        }

        public double Area
        {
            get {
                // Half the absolute cross product of two edge vectors, so winding order does not
                // matter; for (0,0),(2,0),(0,2) it gives |0 - (-2)(2)| * 0.5 = 2.
                return Math.Abs((P2.x - P3.x) * (P2.y - P1.y) - (P2.y - P3.y) * (P2.x - P1.x)) * 0.5;
            }
        }

        public Extents2d Extents
        {
            get {
                Extents2d extent = new Extents2d(P1, P2);
                extent.Append(P3);
                return extent;
            }
        }

        private double HelperLineToPointDistance(Point2d p1, Point2d p2, Point2d fromPt) {
            double squaredDist = p1.SquaredDistance(p2);
            // If degenerate, treat disance as being to vertex instead
            if (squaredDist < 1e-12)
                return fromPt.Distance(p1);

            // r is where fromPt projects onto p1→p2, as a fraction of the segment; below 0 or
            // above 1 the nearest point is an endpoint.
            double r = ((p1.y - fromPt.y) * (p1.y - p2.y) - (p1.x - fromPt.x) * (p2.x - p1.x)) / squaredDist;

            if (r < 0)
                return fromPt.Distance(p1);
            if (r > 1)
                return fromPt.Distance(p2);

            // The cross product divided by the segment length gives the perpendicular distance to
            // the line.
            return Math.Abs(((p1.y - fromPt.y) * (p2.x - p1.x) - (p1.x - fromPt.x) * (p2.y - p1.y)) / squaredDist * Math.Sqrt(squaredDist));
        }

        public double Distance(Point2d from, bool insideIsZero)
        {
            double first = HelperLineToPointDistance(P1, P2, from);
            double c1 = HelperLineToPointDistance(P2, P3, from);
            double c2 = HelperLineToPointDistance(P3, P1, from);

            // The edge distances are already computed, but a point inside or on the triangle
            // returns 0 when insideIsZero is set.
            if (insideIsZero && Contains(from))
                return 0;

            return Math.Min(Math.Abs(first), Math.Min(Math.Abs(c1), Math.Abs(c2)));
        }
        
        /// <summary>
        /// Test whether the point in question is within the triangle
        /// </summary>
        /// Function from : https://math.stackexchange.com/questions/51326/determining-if-an-arbitrary-point-lies-inside-a-triangle-defined-by-three-points
        /// Returns true if the point is inside or on the triangle
        public bool Contains(Point2d pt)
        {
            double s = (pt.x - P1.x) * (P3.y - P1.y) - (P3.x - P1.x) * (pt.y - P1.y);
            double t = (pt.x - P2.x) * (P1.y - P2.y) - (P1.x - P2.x) * (pt.y - P2.y);
            double u = (pt.x - P3.x) * (P2.y - P3.y) - (P2.x - P3.x) * (pt.y - P3.y);

            // s, t and u are cross products that say which side of each edge the point lies on.
            // Matching signs on all three mean inside for either winding, and a zero means on an
            // edge. For (0,0),(2,0),(0,2) and the point (0.5,0.5) they are 1, 1 and 2.
            return (s >= 0 && t >= 0 && u >= 0) || (s <= 0 && t <= 0 && u <= 0);
        }
    }
}
