/*
 * Computes the smallest gap, measured along the direction given by an angle, between a set of
 * moving polygons and a set of stationary ones, capped at a maximum distance. Distance rotates
 * both sets by minus the angle so that direction becomes the x axis and records each set's
 * extents. DistanceSlow limits work to the y band both sets share, collects candidate vertices and
 * rising or falling edges, and calls S twice. S sweeps events in ascending y and measures each
 * vertex against the edges active at its height. The optional draw callback is held in a static
 * field, so every call shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// A class that computes the bump distance between 2 collections of 2D objects.
    /// </summary>
    public class BumpDistance
    {
        /// <summary>
        /// A delegate function to draw arcs that represent line segments.
        /// </summary>
        public delegate void DrawArcDelegate(Point2d p1, Point2d p2, int colorindex);

        /// <summary>
        /// The delegate function to draw line segments as arcs.
        /// </summary>
        public static DrawArcDelegate draw = null;

        /// <summary>
        /// Rotates a polygon and grows the extents by its rotated nodes.
        /// </summary>
        private static void RotatePolygon(Poly2d p, double cos, double sin, ref Extents2d extents)
        {
            for (int i = 0; i < p.NodeCount; ++i)
            {
                double newx = p[i].x * cos - p[i].y * sin;
                // The new y must be computed from the old x, so x is only overwritten afterwards
                // from newx. With cos 0 and sin -1 (angle π/2), (0,1) becomes (1,0).
                p[i].y = p[i].y * cos + p[i].x * sin;
                p[i].x = newx;
                extents.Append(p[i]);
            }
        }

        public static double Distance(List<Poly2d> moving, List<Poly2d> stationary, double angle, double maxdist, DrawArcDelegate drawarc = null)
        {
            // Replaces any delegate set by an earlier call, including with null; DistanceSlow and
            // S read this field.
            draw = drawarc;
            Extents2d extentsm = new Extents2d();
            Extents2d extents = new Extents2d();
            List<Poly2d> mov = new List<Poly2d>();
            List<Poly2d> stat = new List<Poly2d>();
            // Values of minus the angle, passed to RotatePolygon cosine first, so the direction at
            // the given angle is turned onto the positive x axis.
            double sin = Math.Cos(-angle);
            double cos = Math.Sin(-angle);
            foreach (Poly2d p in moving)
            {
                Poly2d np = new Poly2d(p);
                RotatePolygon(np, sin, cos, ref extentsm);
                mov.Add(np);
            }
            foreach (Poly2d p in stationary)
            {
                Poly2d np = new Poly2d(p);
                RotatePolygon(np, sin, cos, ref extents);
                stat.Add(np);
            }
            // The 1e-6 margin means a result equal to maxdist plus 1e-6 signals that nothing
            // closer was found.
            return DistanceSlow(mov, stat, maxdist + 1e-6, extentsm, extents);
        }

        private static double DistanceSlow(List<Poly2d> moving, List<Poly2d> stationary, double mindist, Extents2d movingextents, Extents2d stationaryextents)
        {
            List<Point2d> upley = new List<Point2d>();
            List<Point2d> downpy = new List<Point2d>();

            List<Line2d> uplinesy = new List<Line2d>();
            List<Line2d> downlinesy = new List<Line2d>();

            // Moving vertices left of xleft and stationary vertices right of xright are too far
            // apart to beat mindist.
            double xleft = stationaryextents.Left - mindist;
            double xright = movingextents.Right + mindist;
            // Overlap of the two y ranges, widened by 1e-6; only features inside it can face each
            // other horizontally.
            double toplimit = Math.Min(movingextents.Top, stationaryextents.Top) + 1e-6;
            double bottomlimit = Math.Max(movingextents.Bottom, stationaryextents.Bottom) - 1e-6;

            // The sets share no height, so no gap is measured and the starting limit is returned.
            if (toplimit < bottomlimit)
            {
                return mindist;
            }

            for (int i = 0; i < moving.Count; ++i)
            {
                var p = moving[i];                
                int n = p.NodeCount;
                
                for (int j = 0; j < n; ++j)
                {
                    Point2d cur = p[j];

                    Point2d prev = p[j - 1];
                    Point2d next = p[j + 1];

                    if (draw != null) draw(cur, next, 7);

                    // Moving edges that rise from cur to next, reach past xleft and overlap the
                    // band; stored with the lower end as Start.
                    if (Math.Max(cur.X,next.X) > xleft && next.Y > cur.Y && next.Y > bottomlimit && cur.Y < toplimit)
                    {
                        if (draw != null) draw(cur, next, 6);

                        uplinesy.Add(new Line2d(cur, next));
                    }
                    if (cur.X < xleft) continue;
                    // Skips vertices where y does not rise from prev to cur nor from cur to next,
                    // within 1e-6.
                    if (IsLocalMinimumDown(prev, cur, next)) continue;
                    if (cur.Y < bottomlimit) continue;
                    if (cur.Y > toplimit) continue;
                    // A vertex is kept only when next lies on the Left side of prev to cur, within
                    // 1e-6.
                    if (next.Side(prev, cur, 1e-6) != Side.Left) continue;

                    if (draw != null) draw(cur, cur, 2);

                    upley.Add(cur);                    
                }
            }

            for (int i = 0; i < stationary.Count; ++i)
            {
                var p = stationary[i];
                int n = p.NodeCount;
                for (int j = 0; j < n; ++j)
                {
                    Point2d cur = p[j];

                    Point2d prev = p[j - 1];
                    Point2d next = p[j + 1];

                    if (draw != null) draw(cur, next, 7);

                    // Stationary edges that fall from cur to next, stored reversed so Start is
                    // again the lower end, which GetX and S rely on.
                    if (Math.Min(cur.X, next.X) < xright && next.Y < cur.Y && next.Y < toplimit && cur.Y > bottomlimit)
                    {
                        if (draw != null) draw(cur, next, 5);

                        downlinesy.Add(new Line2d(next, cur));
                    }
                    if (cur.X > xright) continue;
                    if (IsLocalMinimumUp(prev, cur, next)) continue;
                    if (cur.Y < bottomlimit) continue;
                    if (cur.Y > toplimit) continue;
                    if (next.Side(prev, cur, 1e-6) != Side.Left) continue;

                    if (draw != null) draw(cur, cur, 3);

                    downpy.Add(cur);
                }
            }

            upley.Sort();
            downpy.Sort();
            uplinesy.Sort((x, y) => x.Start.CompareTo(y.Start));
            downlinesy.Sort((x, y) => x.Start.CompareTo(y.Start));

            // Moving vertices against stationary edges; a gap of zero or less means contact, so
            // the second pass is skipped.
            mindist = S(upley, downlinesy, mindist);
            if (mindist <= 0)
            {
                return mindist;
            }

            // Stationary vertices against moving edges, starting from the gap already found.
            mindist = S(downpy, uplinesy, mindist);

            return mindist;
        }

        private static bool IsLocalMinimumUp(Point2d prev, Point2d cur, Point2d next)
        {
            // True when y does not drop from prev to cur nor from cur to next, within 1e-6.
            bool rightverticalno = Calc.Equals(prev.Y, cur.Y, 1e-6);
            bool leftverticalno = Calc.Equals(next.Y, cur.Y, 1e-6);

            return (prev.Y < cur.Y || rightverticalno) && (next.Y > cur.Y || leftverticalno);
        }

        private static bool IsLocalMinimumDown(Point2d prev, Point2d cur, Point2d next)
        {
            bool rightverticalno = Calc.Equals(prev.Y, cur.Y, 1e-6);
            bool leftverticalno = Calc.Equals(next.Y, cur.Y, 1e-6);

            return (prev.Y > cur.Y || rightverticalno) && (next.Y < cur.Y || leftverticalno);
        }

        /// <summary>
        /// A sweep event: hoan 0 is a vertex, 1 an edge's lower end, 2 its upper end; Pair lets a
        /// start event hand its list node to the matching end event.
        /// </summary>
        class BumpStripStartEnd : IComparable
        {
            public Point2d a;
            public Line2d h;
            public int hoan;
            public LinkListNode<Line2d> LinkNode;
            public BumpStripStartEnd Pair;
            public BumpStripStartEnd(Point2d a, Line2d h, int hoan)
            {
                this.a = a;
                this.h = h;
                this.hoan = hoan;
            }
            public int CompareTo(object obj)
            {
                BumpStripStartEnd x = (BumpStripStartEnd)obj;
                // At equal y (within 1e-6) the order is starts, then vertices, then ends, so an
                // edge is still active for a vertex level with either endpoint.
                if (Calc.Equals(this.a.y, x.a.y, 1e-6))
                {
                    if (hoan == x.hoan)
                    {
                        return 0;
                    }
                    if (hoan == 1)
                    {
                        return -1;
                    }
                    if (hoan == 2)
                    {
                        return 1;
                    }
                    if (hoan == 0 && x.hoan == 2)
                    {
                        return -1;
                    }
                }
                else
                {
                    if (this.a.y < x.a.y) return -1;
                    if (this.a.y > x.a.y) return 1;
                }
                // Also reached for a vertex compared with a start at the same y, which puts the
                // vertex after the start.
                return 1;
            }
        }

        private static double S(List<Point2d> points, List<Line2d> lines, double mindist)
        {
            List<BumpStripStartEnd> ll = new List<BumpStripStartEnd>();

            for (int i = 0; i < points.Count; ++i)
            {
                ll.Add(new BumpStripStartEnd(points[i], null,0));
            }

            for (int i = 0; i < lines.Count; ++i)
            {
                // Edges shorter than 0.0001 add no events.
                if (lines[i].Length < 0.0001) continue;

                BumpStripStartEnd lb = new BumpStripStartEnd(lines[i].End, lines[i],2);
                ll.Add(lb);

                BumpStripStartEnd lb1 = new BumpStripStartEnd(lines[i].Start, lines[i], 1);
                lb1.Pair = lb;
                ll.Add(lb1);
            }

            // Events are now in ascending y, as the sweep below requires.
            ll.Sort();
            LinkList<Line2d> currentLines = new LinkList<Line2d>();

            foreach (var v in ll)
            {
                if (v.hoan == 0)
                {                    
                    foreach (var h in currentLines)
                    {
                        // Horizontal gap at the vertex's height; for an edge from (0,0) to (2,4),
                        // a vertex at (3,1) gives 3 - 0.5 = 2.5.
                        double d = Math.Abs(v.a.X - GetX(h, v.a.Y));
                        if (d<mindist)
                        {
                            if (draw != null) draw(v.a, v.a, 1);
                            if (draw != null) draw(h.Start, h.End, 1);
                            mindist = d;
                        }

                        if (mindist <= 0) return mindist;
                    }
                    continue;
                }
                if (v.hoan == 1)
                {
                    //add
                    var node = currentLines.AddFirst(v.h);
                    // The end event receives this node so it can erase exactly this edge later.
                    v.Pair.LinkNode = node;
                    continue;
                }
                else
                {
                    //remove
                    try {                        
                        // Any exception from Erase is caught and ignored, so the sweep goes on.
                        currentLines.Erase(v.LinkNode);
                    }
                    catch
                    {
                        // do nothing
                    }                   
                }
            }
            return mindist;
        }

        private static double GetX(Line2d v, double y)
        {
            double dx = v.End.x - v.Start.x;
            double dy = v.End.y - v.Start.y;

            // Heights outside the edge clamp to its nearer endpoint; this assumes Start is the
            // lower end.
            if (y >= v.End.Y) return v.End.X;
            if (y <= v.Start.Y) return v.Start.X;

            return dx / dy * (y - v.Start.y) + v.Start.x;            
        }
    }
}
