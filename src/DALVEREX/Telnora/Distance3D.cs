/*
 * Computes shortest 3D distances between triangles, lines and segments. TriangleSegment measures
 * the pair returned by ClosestPair3d. LineSegment and SegmentSegment use the ClosestParams
 * solution when it lies on the segments and otherwise fall back to endpoint distances.
 * TriangleLine returns zero when the line hits the face, and otherwise the smallest line-to-edge
 * distance from LineSegment.
 */
using System;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// 3D distance computation functions.
    /// </summary>
    public static class Distance3d
    {
        /// <summary>
        /// Distance between triangle and segment.
        /// </summary>
        public static double TriangleSegment(Triangle3d tri, Line3d seg)
        {
            Tuple<Point3d, Point3d> pair =
                ClosestPair3d.TriangleSegment(tri, seg);
            return pair.Item1.Distance(pair.Item2);
        }

        /// <summary>
        /// Distance between a line and a segment.
        /// </summary>
        public static double LineSegment(Line3d lin, Line3d seg)
        {
            double lin_s;
            double seg_s;
            // The unconstrained closest points count only if the segment parameter lies in [0,1];
            // otherwise the nearest point is an endpoint.
            if (lin.ClosestParams(seg, out lin_s, out seg_s)
                && seg_s >= 0.0 && seg_s <= 1.0)
            {
                return lin.Eval(lin_s).Distance(seg.Eval(seg_s));
            }

            return Math.Min(
                PointToLine(lin, seg.Start),
                PointToLine(lin, seg.End));
        }

        private static double PointToLine(Line3d lin, Point3d p)
        {
            Point3d a = lin.Eval(0.0);
            Point3d b = lin.Eval(1.0);
            double len = a.Distance(b);
            // Coincident defining points leave no direction, so the point-to-point distance is
            // used.
            if (len == 0.0)
                return a.Distance(p);
            double da = a.Distance(p);
            double db = b.Distance(p);
            // The law of cosines gives p's projection as a fraction of a→b: with a=(0,0,0),
            // b=(2,0,0) and p=(1,1,0), t=(2-2+4)/8=0.5, which lands on (1,0,0) at distance 1.
            double t = (da * da - db * db + len * len) / (2.0 * len * len);
            return lin.Eval(t).Distance(p);
        }

        /// <summary>
        /// Distance between a triangle and a line.
        /// </summary>
        public static double TriangleLine(Triangle3d tri, Line3d lin)
        {
            // the line crosses the face
            if (tri.Plane.Intersect(lin, out Point3d hit) && tri.ContainsPoint(hit))
                return 0.0;
            // Each edge is passed as a segment, so the distances stay within the triangle's
            // boundary.
            double d1 = Distance3d.LineSegment(lin, new Line3d(tri.p1, tri.p2));
            double d2 = Distance3d.LineSegment(lin, new Line3d(tri.p2, tri.p3));
            double d3 = Distance3d.LineSegment(lin, new Line3d(tri.p3, tri.p1));
            // Minimum
            return Math.Min(d1, Math.Min(d2, d3));
        }

        /// <summary>
        /// Distance between two segments.
        /// </summary>
        public static double SegmentSegment(Line3d seg1, Line3d seg2)
        {
            double temp1, temp2;
            // Both parameters must lie in [0,1]; otherwise the minimum of the four
            // endpoint-to-segment distances is taken.
            if (seg1.ClosestParams(seg2, out temp1, out temp2)
                && temp1 >= 0.0 && temp1 <= 1.0
                && temp2 >= 0.0 && temp2 <= 1.0)
            {
                return seg1.Eval(temp1).Distance(seg2.Eval(temp2));
            }

            return Calc.Min(
                seg1.Distance(seg2.Start),
                seg1.Distance(seg2.End),
                seg2.Distance(seg1.Start),
                seg2.Distance(seg1.End));
        }

    }
}
