/*
 * Computes Boolean operations on 2D regions whose polygon edges may be straight lines or arcs: the
 * union of a set of polygons, and the intersection of two regions. Both follow one pipeline.
 * FindIntersections records every crossing as a fraction of each polygon's length, and each
 * polygon is split at those fractions. Each piece is cleaned and made y-monotone, and its edges go
 * into an EdgeTree. One representative edge per piece is then classified by a winding count taken
 * along a horizontal scan line, and Sew chains the kept pieces end to start into the result. Union
 * can first rotate copies of its inputs to an orientation chosen by Optimize, classify in
 * parallel, and rotate the result back.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;



namespace DALVEREX.Telnora
{
    public class PolyClip2d
    {
        /// <summary>
        /// The polygons of r1 come first in the combined list and those of r2 follow, so a piece's
        /// position tells which region it came from. Pieces from r2 are tagged region 1, and
        /// IsIntersectionBoundary keeps only the pieces that lie on the boundary of the overlap.
        /// </summary>
        public static Region2d Intersect(Region2d r1, Region2d r2)
        {
            List<Poly2d> polys = new List<Poly2d>();
            foreach (Poly2d pl in r1) { polys.Add(pl); }
            // Index of the first r2 polygon in polys.
            int polyedge = polys.Count;

            foreach (Poly2d pl in r2) { polys.Add(pl); }

            // first build a list of all intersections between the two regions 
            List<List<double>> intersections = FindIntersections(polys);   

            // then loop through the polys building a new list of polys
            // editing thenm to fit the intersection marks

            List<Poly2d> intpolys = new List<Poly2d>();
            int startpl2 = 0;
            for (int i = 0; i < polys.Count; i++)
            {
                // Each polygon splits into a varying number of pieces, so the r2 boundary has to
                // be found again in intpolys. For example, if the two r1 polygons split into 3 and
                // 2 pieces, startpl2 becomes 5.
                if(i == polyedge) { startpl2 = intpolys.Count; }
                intpolys.AddRange(polys[i].Split(intersections[i]));
            }

            EdgeTree tree = new EdgeTree();
            List<EdgeTree.TreeArc> arcs = new List<EdgeTree.TreeArc>();
            int nn = 0;
            List<Poly2d> finalintpolys = new List<Poly2d>();
            for (int i = 0; i < intpolys.Count; i++)
            {
                int reg = i >= startpl2 ? 1:0;

                Poly2d pl = intpolys[i];
                // quick clean to remove noise
                pl.Clean();

                // Drops pieces whose ends meet within 1e-6 but that enclose almost no area, and,
                // on the next line, pieces whose total length is under 1e-6.
                if (pl.Start.Distance(pl.End)<0.000001 && pl.Area<0.0001) { continue; }
                if (!pl.IsLongerThan(0.000001)) { continue; }

                // finalintpolys and arcs grow together, so index i in both always refers to the
                // same piece.
                finalintpolys.Add(pl);

                // The edges of the y-monotone copy go into the tree and the longest of them
                // becomes the piece's representative, but the unmodified piece pl is what gets
                // kept.
                Poly2d pl2 = pl.MakeYMonotone();
                EdgeTree.TreeArc entry = null;
                double ep = double.MinValue;
                for (int j = 0; j < pl2.EdgeCount; j++)
                {
                    // nn gives every edge in the tree a distinct, increasing index across all
                    // pieces; Entry.CompareTo uses it as the last tie breaker.
                    EdgeTree.TreeArc b = tree.Add(pl2.Arc(j),nn++,reg);
                    double len = b.Length;
                    if (len > ep) {  entry = b; ep = len; }

                }
                arcs.Add(entry);

            }

            // Classification runs only after every piece has been inserted, because each query
            // counts the crossings of all other pieces' edges.
            for (int i = 0; i < finalintpolys.Count; i++)
            {
                finalintpolys[i].Tag = tree.IsIntersectionBoundary(arcs[i]) ? 1 : 0;
            }

            Region2d r3 = new Region2d();
            for (int i = 0; i < finalintpolys.Count; i++)
            {
                if ((int)finalintpolys[i].Tag == 1)
                {
                    r3.AddRaw(finalintpolys[i]);
                }
            }

            // Sew consumes r3.Polys and joins the surviving open pieces into polygons.
            r3 = Sew(r3.Polys);

            return r3;
        }

        /// <summary>
        /// Wraps the single polygon in a list and runs the list overload.
        /// </summary>
        public static Region2d Union(Poly2d poly, bool optimize = false, bool nonzero = false)
        {
            return Union(new List<Poly2d>() { poly }, optimize, nonzero);
        }
        public static Region2d Union(Region2d reg, bool optimize = false, bool nonzero = false)
        {
            return Union(reg.Polys, optimize, nonzero);
        }
        /// <summary>
        /// Optional drawing hook; DrawPoly returns at once when it is unset.
        /// </summary>
        public static DrawArcDelegate DrawArc;
        public static DrawPointDelegate DrawPoint;
        /// <summary>
        /// Sends each edge to DrawArc with halt false, except the last edge, which gets halt true.
        /// </summary>
        public static void DrawPoly(Poly2d pl, int col, bool halt)
        {
            if (DrawArc == null) { return; }
           
            for (int i = 0; i < pl.EdgeCount; i++)
            {
                if (i == pl.EdgeCount - 1)
                {
                    DrawArc(pl.Arc(i),col,true);
                    continue;
                }
                DrawArc(pl.Arc(i),col,false);
                continue;
                
            }        
        }
        public delegate void DrawArcDelegate(Arc2d a, int colorindex, bool halt);
        public delegate void DrawPointDelegate(Point2d pt, int colorindex, bool halt);
        /// <summary>
        /// Treats all input polygons as one collection. Each split piece is kept when its
        /// representative edge separates covered from uncovered area under the rule chosen by
        /// nonzero: false uses Entry.IsBoundary, true uses Entry.xor. Without optimize,
        /// FindIntersections calls Clean directly on the caller's polygons.
        /// </summary>
        public static Region2d Union(List<Poly2d> polys,  bool optimize = false, bool nonzero = false)
        {
            
            double startang = 0;

            // rotate all of the polys to the same
            // orientation for performance sake
            if (optimize)
            {
                // Optimize rotates each polygon in place, so the list is rebuilt from new Poly2d
                // objects first and the caller's list entries are not the ones rotated.
                polys = polys.ConvertAll(p => new Poly2d(p));
                startang = Optimize(polys, startang);
            }

            // first build a list of all intersections between the two regions 
            List<List<double>> intersections = FindIntersections(polys);

            // then loop through the polys building a new list of polys
            // editing thenm to fit the intersection marks

            List<Poly2d> intpolys = new List<Poly2d>();
            for (int i = 0; i < polys.Count; i++)
            {

                intpolys.AddRange(polys[i].Split(intersections[i]));
            }

           

            EdgeTree tree = new EdgeTree();
            List<EdgeTree.TreeArc> arcs = new List<EdgeTree.TreeArc>();
            int nn = 0;
            List<Poly2d> finalintpolys = new List<Poly2d>();
            foreach (Poly2d pl in intpolys)
            {
                // quick clean to remove noise
                pl.Clean();

                if (pl.Start.Distance(pl.End) < 0.000001 && pl.Area < 0.0001) { continue; }
                if (!pl.IsLongerThan(0.000001)) { continue; }

                finalintpolys.Add(pl);

                // The representative edge is the one with the greatest vertical extent, and among
                // equal heights the longest. For example, with heights 2 and 2 and lengths 3 and
                // 5, the second edge wins.
                Poly2d pl2 = pl.MakeYMonotone();
                EdgeTree.TreeArc entry = null;
                double ep = double.MinValue;
                double eh = double.MinValue;
                for (int j = 0; j < pl2.EdgeCount; j++)
                {
                    EdgeTree.TreeArc b = tree.Add(pl2.Arc(j), nn++);
                    double len = b.Length;
                    double h = Math.Abs(b.Y1 - b.Y2);

                    if (h > eh || (Calc.Equals(h, eh) && len > ep))
                    {
                        entry = b; ep = len; eh = h;
                    }

                }
                arcs.Add(entry);

            }
            if (optimize)
            {
                // Builds the interval tree before the parallel queries. Each iteration writes only
                // the Tag of its own piece.
                tree.Construct();
                Parallel.For(0, finalintpolys.Count, (int i) => {
                    finalintpolys[i].Tag = tree.IsBoundary(arcs[i], nonzero) ? 1 : 0;
                });
            }
            else
            {
                for (int i = 0; i < finalintpolys.Count; i++)
                {

                    finalintpolys[i].Tag = tree.IsBoundary(arcs[i], nonzero) ? 1 : 0;
                }
            }

            Region2d r3 = new Region2d();

            for (int i = 0; i < finalintpolys.Count; i++)
            {
                if ((int)finalintpolys[i].Tag == 1)
                {
                    r3.AddRaw(finalintpolys[i]);
                }
            }

            r3 = Sew(r3.Polys);

            if (optimize)
            {
                // Undoes the rotation Optimize applied, returning the result to the caller's
                // orientation.
                r3.Rotate(-startang);
            }
            return r3;
        }

        /// <summary>
        /// Greedy chaining that empties the list it is given. It takes the first remaining piece
        /// and keeps appending the piece whose start is nearest its current end, while that squared
        /// distance is under 0.001 and no greater than the distance back to its own start. Example:
        /// with the end at (0,0), its own start at (0,0.1) (squared 0.01) and a candidate start at
        /// (0.01,0) (squared 0.0001), the candidate is appended.
        /// </summary>
        private static Region2d Sew(List<Poly2d> polys)
        {

            Region2d reg = new Region2d();


            while (polys.Count > 0)
            {

                Poly2d pl = polys[0];
                polys.RemoveAt(0);



                while (true)
                {
                    // Squared distance from the chain's end back to its own start, compared
                    // against the best candidate below.
                    double firstlen = pl.End.SquaredDistance(pl.Start);
                    // With nothing left to attach, the chain is closed within 0.001 if possible
                    // and kept only if it has more than one edge and is longer than 1e-6.
                    if (polys.Count <= 0)
                    {
                        // if we get here, then
                        // try to close the poly
                        // if we can and keep it

                        if (pl.EdgeCount > 1)
                        {
                            pl.TryClose(0.001);
                            if (pl.IsLongerThan(0.000001))
                            {
                                reg.Add(pl);
                            }
                        }

                        break;
                    }

                    // A threshold of 0 makes Nearest stop early only on an exact coincidence;
                    // otherwise it scans the whole list.
                    int found = Nearest(pl.End, 0, polys);
                    double foundlen = pl.End.SquaredDistance(polys[found].Start);


                    // Returning to its own start is nearer than any other piece, so the chain is
                    // treated as finished.
                    if (firstlen < (foundlen))
                    {
                        // the first length is shorter
                        // close the polygon if you can
                        // and end the while loop
                        if (pl.EdgeCount > 1)
                        {
                            pl.TryClose(0.001);
                            if (pl.IsLongerThan(0.000001))
                            {
                                reg.Add(pl);
                            }
                        }
                        break;
                    }
                    else if (foundlen < 0.001)
                    {
                        // if it doesn't trip the limit,
                        // and it isn't shorter, add it
                        // to the list and loop
                        pl.Add(polys[found], true);
                        // The appended piece leaves the pool so it cannot be chained twice.
                        polys.RemoveAt(found);

                        continue;
                    }
                    // The nearest candidate is too far away (squared distance 0.001 or more), so
                    // the chain is kept as it stands, without TryClose.
                    if (pl.IsLongerThan(0.000001) && pl.EdgeCount > 1)
                    {
                        reg.Add(pl);
                    }

                    break;
                }
            }

            return reg;
        }




        /// <summary>
        /// Linear search for the polygon whose Start is nearest pt by squared distance. It stops
        /// once the best so far is within thresh. It reads polys2[0] unconditionally, so the list
        /// must not be empty. Because the comparison is strict, ties keep the lower index.
        /// </summary>
        private static int Nearest(Point2d pt, double thresh, List<Poly2d> polys2)
        {

            int index = 0;
            double ml = pt.SquaredDistance(polys2[index].Start);

            for (int i = 1; i < polys2.Count; i++)
            {
                if (ml <= thresh) { return index; }
                Poly2d pl2 = polys2[i];
                double d = pt.SquaredDistance(pl2.Start);
                if (d < ml)
                {
                    index = i;
                    ml = d;
                }
            }

            return index;
        }


        /// <summary>
        /// Gathers every vertex, gets a polygon from RotatingCalipers, and rotates so that
        /// polygon's first edge has zero start tangent. If the polygon is then wider than tall, it
        /// adds a quarter turn so the long side runs vertically. Finally it adds 0.01 radians, so
        /// edges aligned with that polygon are not exactly horizontal, and applies the total angle
        /// to every input polygon in place. The returned angle is what Union negates afterwards.
        /// </summary>
        private static double Optimize(List<Poly2d> polys, double startang)
        {

            List<Point2d> allpoints = new List<Point2d>();

            foreach (Poly2d pl in polys)
            {
                for (int i = 0; i < pl.NodeCount; i++)
                {
                    allpoints.Add((Point2d)pl.Points[i]);
                }
            }

            Poly2d startpoly = Calc.RotatingCalipers(allpoints);
            startang = -startpoly.Arc(0).StartTangent;
            startpoly.Rotate(startang);
            Extents2d startExt = startpoly.Extents;
            if (startExt.Width > startExt.Height)
            {
                startang += (Math.PI / 2.0);
                startpoly.Rotate(Math.PI / 2.0);
            }

            startang += 0.01;
            foreach (Poly2d pl in polys)
            {
                pl.Rotate(startang);
            }


            return startang;
        }

        /// <summary>
        /// Returns one list per polygon, in input order, holding the crossing positions as
        /// fractions of that polygon's total length. Each edge is wrapped with its start and end
        /// fraction. For example, edges of length 1 and 3 give a total of 4, so edge 0 spans 0–0.25
        /// and edge 1 spans 0.25–1. OverScan2d pairs edges whose bounds overlap within 1e-6, and
        /// the callback returns false for every pair.
        /// </summary>
        public static List<List<double>> FindIntersections(List<Poly2d> polys)
        {
            List<List<double>> intersections = new List<List<double>>();


            // each poly gets an entry in the intersections list
            OverScan2d<ParametricPolyArc> overscan2d = new OverScan2d<ParametricPolyArc>();
            intersections = new List<List<double>>();
            int nn = 0;
            for (int i = 0; i < polys.Count; i++)
            {
                // Clean mutates the input polygon before its lengths are measured.
                polys[i].Clean();
                intersections.Add(new List<double>());
                double length = 0;
                double polylen = polys[i].Length;
                bool closed = polys[i].Closed;
                int numseg = polys[i].EdgeCount;

                for (int j = 0; j < polys[i].EdgeCount; j++)
                {
                    Arc2d arc = polys[i].Arc(j);

                    double param1 = length / polylen;
                    length += arc.Length;
                    double param2 = length / polylen;
                    overscan2d.Add(new ParametricPolyArc(arc,param1,param2,j,i,closed,numseg), nn++, 0.000001);
                    
                }
            }

            // do the overscan and search for intersections
            overscan2d.FindOverlaps((ParametricPolyArc a, ParametricPolyArc b) => {

                // For two edges of the same polygon, orders the pair so a comes before b in
                // traversal. The closing pair is ordered as (last, first). The adjacency check
                // further down relies on this order.
                if (a.PolyIndex == b.PolyIndex) // on the same polygon
                {
                    // if one is the first edge and the other is the last edge
                    // we need to force a order switch because the logic for
                    // the closed edge is not the same
                    bool closed = a.closed;
                    int numseg = a.numseg;
                    bool force = false;
                    // For example, on a closed 4-edge polygon with a as edge 0 and b as edge 3,
                    // the pair is swapped so a becomes edge 3, the one that precedes edge 0.
                    if (closed && a.EdgeIndex == 0 && b.EdgeIndex == numseg - 1)
                    {
                        force = true;
                    }
                    else
                    if (closed && b.EdgeIndex == 0 && a.EdgeIndex == numseg-1 )
                    {
                        force = false;
                    }else
                    if (a.EdgeIndex > b.EdgeIndex)
                    {
                        force = true;
                    }
                    if (force)
                    {
                        ParametricPolyArc temp = a;
                        a = b;
                        b = temp;
                    }
                }
             
                // find all intersections between the
                // two arcs
                List<Point2d> intersectpoints = Intersect2d.ArcArc(a, b);

                // if there are no intersections
                // then we need to do an endpoint
                // search
                if (intersectpoints.Count <= 0)
                {
                    // With no true crossing found, an endpoint lying within 1e-6 of the other arc
                    // still counts as a touch point.
                    if (a.Distance(b.Start) < 0.000001)
                    {
                        intersectpoints.Add(b.Start);
                    }
                    if (a.Distance(b.End) < 0.000001)
                    {
                        intersectpoints.Add(b.End);
                    }
                    if (b.Distance(a.Start) < 0.000001)
                    {
                        intersectpoints.Add(a.Start);
                    }
                    if (b.Distance(a.End) < 0.000001)
                    {
                        intersectpoints.Add(a.End);
                    }

                }

                // loop over every interection found
                foreach (Point2d pt in intersectpoints)
                {
                    // find the arc parametric param of the intersect on the edge
                    double param1 = Param(a, pt);
                    // Param gives the point's fraction along each arc, which is then mapped into
                    // the polygon's range. For example, if a spans 0.25–1 and the point lies
                    // halfway along a, the result is 0.25 + 0.75 × 0.5 = 0.625.
                    double param2 = Param(b, pt);

                    // find the polygon length parametric param
                    double param1inpoly = a.StartParamInPoly + ((a.EndParamInPoly - a.StartParamInPoly) * param1);
                    double param2inpoly = b.StartParamInPoly + ((b.EndParamInPoly - b.StartParamInPoly) * param2);


                    // we don't want to include endpoint intersections from connecting arcs 
                    // on the same poly.
                    if (a.Equals(b) && Calc.Equals(param1inpoly, a.EndParamInPoly))
                    {
                        // When b directly follows a on the same polygon, a hit at a's end is just
                        // their shared vertex, so neither list records it.
                        continue;
                    }

                    // add to the specific poly
                    intersections[a.PolyIndex].Add(param1inpoly);
                    // Every hit is recorded on both polygons. A self-crossing adds both of its
                    // fractions to the same list.
                    intersections[b.PolyIndex].Add(param2inpoly);

                }

                // dont' add to the tree
                return false;
            });

           
            return intersections;
        }

        /// <summary>
        /// Straight edges use Arc2d.Param directly. For curved edges, a copy is cut off at pt and
        /// the ratio of lengths is returned; for example, a copy of length 2 on an arc of length 8
        /// gives 0.25.
        /// </summary>
        private static double Param(Arc2d arc, Point2d pt)
        {
            if(arc.Linear) { return arc.Param(pt); }
            Arc2d tempArc = new Arc2d(arc);
            tempArc.SetEnd(pt);
            return tempArc.Length / arc.Length;
        }

        /// <summary>
        /// An edge carrying its position within its polygon: the start and end fractions of the
        /// polygon's length, its edge index and polygon index, and whether that polygon is closed
        /// along with its edge count.
        /// </summary>
        public class ParametricPolyArc : Arc2d
        {
            public double StartParamInPoly;
            public double EndParamInPoly;
            public int EdgeIndex;
            public int PolyIndex;
            public bool closed;
            public int numseg;
           

            public ParametricPolyArc(Arc2d arc,double par1, double par2, int index, int polyindex, bool closed,int numseg) : base(arc)
            {
                this.StartParamInPoly = par1;
                this.EndParamInPoly = par2;
                this.EdgeIndex = index;
                this.PolyIndex = polyindex;
                this.closed = closed;
                this.numseg = numseg;
            }
            /// <summary>
            /// An adjacency test rather than equality. It returns true only when other is on the
            /// same polygon and is the edge right after this one, including the wrap from the last
            /// edge to edge 0 on a closed polygon.
            /// </summary>
            internal bool Equals(ParametricPolyArc other)
            {

                if (other.PolyIndex != this.PolyIndex)
                {
                    return false;
                }
                if (other.EdgeIndex == this.EdgeIndex + 1) { return true; }
                if (closed && EdgeIndex == numseg - 1 && other.EdgeIndex == 0) { return true; }
                return false;
            }

        }

        /// <summary>
        /// Compares two length fractions within Calc tolerance. On a closed polygon, fractions that
        /// differ by 1 (0 and 1) also count as equal, since both name the start point.
        /// </summary>
        private static bool Equals(double a, double b, bool closed)
        {

            if (Calc.Equals(a, b)) { return true; }
            if (closed)
            {
                if (Calc.Equals(Math.Abs(b - a), 1)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Holds every edge of the split pieces in an interval tree keyed by y range, so each query
        /// retrieves only the edges whose range covers a given scan line y.
        /// </summary>
        internal class EdgeTree
        {
            IntervalTree<TreeArc> tree = new IntervalTree<TreeArc>();

            public EdgeTree()
            {
                
            }
            public void Construct()
            {
                tree.Construct();
            }

            public TreeArc Add(Arc2d arc, int nn = -1, int region = 0)
            {
                TreeArc b = new TreeArc(arc, nn, region);
                Extents2d ext = b.Extents;

                // The y range is padded by 1e-5 on each side, so edges that end exactly at a
                // queried y are still returned.
                tree.Add(b, ext.Bottom - 0.00001, ext.Top + 0.00001);
                
                return b;
            }

            /// <summary>
            /// Even-odd crossing test of pt against all stored edges that span pt.y. A point within
            /// 1e-6 of any edge returns On.
            /// </summary>
            public Contain Contains(Point2d pt)
            {
                List<TreeArc> bis = tree.Find(pt.y);

                bool c = false;

                for (int i = 0; i < bis.Count; i++)
                {

                    if (bis[i].Distance(pt) < 0.000001) { return Contain.On; }

                    Direction tempdir;
                    Arc2d arc = bis[i];
                    // The edge's orientation is set by its y order: upward edges, or rightward
                    // horizontal ones, count as CCW; all others count as CW.
                    if (arc.Y2 > arc.Y1 || (arc.Y1 == arc.Y2 && arc.X2 > arc.X1))
                    {

                        tempdir = Direction.CCW;
                    }
                    else
                    {
                        tempdir = Direction.CW;
                    }
                    Side entrySide = pt.Side(arc.Start, arc.End);

                    if (arc.Linear)
                    {
                        // A straight edge toggles parity when pt lies on the matching side and
                        // pt.y falls in the half-open range from the lower to the upper endpoint.
                        // The half-open range keeps a vertex shared by two edges from being
                        // counted twice.
                        if ((int)entrySide == (int)tempdir && ((pt.y >= arc.Y1 && pt.y < arc.Y2) || (pt.y >= arc.Y2 && pt.y < arc.Y1)))
                        {
                            c = !c;
                        }
                        continue;
                    }

                    // Horizontal arcs toggle when SegmentContains(pt) holds, or when pt lies
                    // strictly between their x ends at the same y and the arc turns against
                    // tempdir.
                    if (arc.Y1 == arc.Y2)
                    {
                        if (arc.SegmentContains(pt))
                        {
                            c = !c;
                        }else if (arc.Direction != tempdir && ((arc.X1 < pt.x && pt.x < arc.X2) || (arc.X2 < pt.x && pt.x < arc.X1)) && arc.Y1 == pt.y)
                        {
                            c = !c;
                        }
                        continue;
                    }
                    if (entrySide == (Side)Direction.Colinear)
                    {
                        if (arc.Direction == tempdir && (pt - arc.Start).DirectionalWith(-(pt - arc.End), 0.000001))
                        {
                            c = !c;
                        }
                    }
                    else if ((int)entrySide == (int)tempdir)
                    {
                        // Within the edge's half-open y span, a point on the matching side toggles
                        // unless SegmentContains(pt) holds; outside that span, it toggles only
                        // when SegmentContains(pt) holds.
                        if ((pt.y >= arc.Y1 && pt.y < arc.Y2) || (pt.y >= arc.Y2 && pt.y < arc.Y1))
                        {
                            if (!arc.SegmentContains(pt))
                            {
                                c = !c;
                            }
                        }else
                        {
                            if (arc.SegmentContains(pt))
                            {
                                c = !c;
                            }
                        }
                    }
                    else
                    {
                        if (arc.SegmentContains(pt))
                        {
                            c = !c;
                        }

                    }
                }


                if (!c)
                {
                    return Contain.Outside;
                }

                return Contain.Inside;

            }
            /// <summary>
            /// Decides whether a piece lies on the union's boundary. It samples a point on its
            /// representative edge and counts signed crossings of other edges that sort at or
            /// before it along the scan line at that point's y: +1 for each entry edge and -1 for
            /// each exit edge.
            /// </summary>
            public bool IsBoundary(TreeArc edge, bool nonintersection = false)
            {
                Point2d pt = edge.Eval(0.52384957238497);

                // A horizontal queried edge is the only case in which other horizontal edges are
                // counted.
                bool samey = Calc.Equals(edge.Y1, edge.Y2,0.00001);

                List<TreeArc> poss = tree.Find(pt.y);

                // alwaysInclude forces an entry for the edge itself even when the sampled y sits
                // on an endpoint, and pt.x is snapped to that entry's X, so later comparisons use
                // the same x.
                Entry entry = Entry.Create(edge, pt, edge.Index,true);
                pt.x = entry.X;

                Entry compEntry;
                int wind = 0;
                for (int i = 0; i < poss.Count; i++)
                {
                    if (poss[i] == edge)
                    {
                        continue;
                    }
                    // we have already checked it on this side
                    if (poss[i].Box.Left > pt.x + 0.0001)
                    {
                        // Edges whose box begins more than 1e-4 to the right of the point cannot
                        // cross to its left.
                        continue;
                    }
                    if (Calc.Equals(poss[i].Y1, poss[i].Y2,0.00001))
                    {

                        // A horizontal edge counts only when the queried edge is horizontal too
                        // and the other edge's box strictly spans pt.x.
                        if (samey && poss[i].Box.Left < pt.x && poss[i].Box.Right > pt.x)
                        {
                            compEntry = Entry.Create(poss[i], pt, poss[i].Index);
                            if (entry.CompareTo(compEntry) >= 0)
                            {
                                if (compEntry.isentry)
                                {
                                    wind++;
                                }
                                else
                                {
                                    wind--;
                                }
                            }
                        }
                    }
                    else
                    {
                        compEntry = Entry.Create(poss[i], pt, poss[i].Index);
                        // Create returns null for non-horizontal edges that only touch the scan
                        // line at their upper end; those, and crossings right of pt.x + 1e-4, are
                        // not counted.
                        if (compEntry != null && compEntry.X <= pt.x+0.0001)
                        {

                            if (entry.CompareTo(compEntry) >= 0)
                            {
                                if (compEntry.isentry)
                                {
                                    wind++;
                                }
                                else
                                {
                                    wind--;
                                }

                            }
                        }
                    }
                }

                if (!nonintersection)
                {
                    // Example: a left (entry) edge of square B lying inside square A sees A's
                    // entry edge to its left, so wind is 1 and the piece is not on the boundary.
                    return entry.IsBoundary(wind);
                }
                // When nonzero is true in Union, the xor rule decides instead.
                return entry.xor(wind);

            }

            /// <summary>
            /// Same scan as IsBoundary, but taken at the edge's midpoint and with crossings counted
            /// separately by region. wind holds crossings from region 0 (r1) and nodd holds those
            /// from region 1 (r2); Entry.IsIntersectionBoundary combines them with the piece's own
            /// region.
            /// </summary>
            public bool IsIntersectionBoundary(TreeArc edge)
            {
                Point2d pt = edge.MidPoint;

                bool samey = Calc.Equals(edge.Y1, edge.Y2);

                List<TreeArc> poss = tree.Find(pt.y);

                Entry entry = Entry.Create(edge, pt, edge.Index, true);
                pt.x = entry.X;

                Entry compEntry;
                int wind = 0;
                int nodd = 0;
                for (int i = 0; i < poss.Count; i++)
                {
                    if (poss[i] == edge)
                    {
                        continue;
                    }
                    // we have already checked it on this side
                    if (poss[i].Box.Left > pt.x + 0.0001)
                    {
                        continue;
                    }
                    if (Calc.Equals(poss[i].Y1, poss[i].Y2))
                    {

                        if (samey && poss[i].Box.Left < pt.x && poss[i].Box.Right > pt.x)
                        {
                            compEntry = Entry.Create(poss[i], pt, poss[i].Index);
                            
                            if (entry.CompareTo(compEntry) >= 0)
                            {
                                if(compEntry.Region == 0)
                                {
                                    if (compEntry.isentry)
                                    {
                                        wind++;
                                    }
                                    else
                                    {
                                        wind--;
                                    }
                                }
                                else
                                {
                                    if (compEntry.isentry)
                                    {
                                        nodd++;
                                    }
                                    else
                                    {
                                        nodd--;
                                    }
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        compEntry = Entry.Create(poss[i], pt, poss[i].Index);
                        if (compEntry != null && compEntry.X <= pt.x + 0.0001)
                        {

                            if (entry.CompareTo(compEntry) >= 0)
                            {
                                if (compEntry.Region == 0)
                                {
                                    if (compEntry.isentry)
                                    {
                                        wind++;
                                    }
                                    else
                                    {
                                        wind--;
                                    }
                                }
                                else
                                {
                                    if (compEntry.isentry)
                                    {
                                        nodd++;
                                    }
                                    else
                                    {
                                        nodd--;
                                    }
                                }

                            }
                        }
                    }
                }

                return entry.IsIntersectionBoundary(wind,nodd);

            }
            /// <summary>
            /// An edge with its bounding box cached at construction, its unique index and its
            /// region (0 for r1 or union input, 1 for r2).
            /// </summary>
            public class TreeArc : Arc2d
            {
                public Extents2d Box;
                public int Index;
                public int Region;

                public TreeArc(Arc2d arc, int index, int region = 0):base(arc)
                {
                    this.Box = base.Extents;
                    this.Index = index;
                    this.Region = region;
                }

            }

            /// <summary>
            /// One edge's crossing of a scan line. isentry marks an edge running downward (Y2 &lt;
            /// Y1), which the winding rules treat as entering covered area. Angle is a sort key for
            /// crossings at the same X, and index is the final tie breaker.
            /// </summary>
            class Entry : IComparable
            {
                public double X;
                public double Angle;
                public bool isentry;
                private int index;
                public int Region;
                public Entry(double xval, bool isEntry, int index,  double len, int region = 0)
                {
                    this.X = xval;
                    
                    this.isentry = isEntry;
                    this.index = index;
                    this.Angle = len;
                    this.Region = region;
                }

                /// <summary>
                /// Builds the scan-line crossing of arc at height p.y, or returns null when the arc
                /// should not be counted. The horizontal branch never returns null.
                /// </summary>
                public static Entry Create(TreeArc arc, Point2d p, int nn, bool alwaysInclude = false)
                {
                    double y = p.y;
                    // x is nudged 1e-6 left of the sample point before being compared with the
                    // edge's box.
                    double x = p.x - 0.000001;

                    // Horizontal edges (y ends within 1e-5) use the midpoint of their x ends. They
                    // are entries when they run leftward, with angle π for those and 0 otherwise.
                    if (Calc.Equals(arc.Y1, arc.Y2, 0.00001))
                    {
                        bool dir = arc.X2 < arc.X1;
                        return new Entry((arc.X1 + arc.X2) * 0.5, dir, nn, dir ? Math.PI : 0, arc.Region);

                    }
                    else
                    {
                        bool include = false;

                        // At an endpoint, the edge is counted only if that endpoint is its lower
                        // one. For example, an edge from y=0 to y=2 counts at y=0 (0 < 2) but not
                        // at y=2, so a vertex shared by two edges is counted once.
                        if (Calc.Equals(y, arc.Y1, 0.00001))
                        {
                            include = y < arc.Y2;
                        }
                        else
                        if (Calc.Equals(y, arc.Y2, 0.00001))
                        {
                            include = y < arc.Y1;
                        }
                        else
                        {
                            include = true;
                        }

                        if (alwaysInclude || include)
                        {
                            // When the edge's box lies wholly left of x, Box.Left stands in for
                            // the exact crossing; otherwise GetX gives the crossing at y.
                            double xint = arc.Box.Right < x ? arc.Box.Left :  arc.GetX(y);
                            double al = arc.Start.Angle(arc.End);
                            // Folds the start-to-end angle down by π when it exceeds π.
                            if (al > Math.PI) { al -= Math.PI; }
                            return new Entry(xint, arc.Y2 < arc.Y1, nn, al, arc.Region);
                        }


                    }

                    return null;
                }
                /// <summary>
                /// Crossings whose X values are within 1e-4 count as level. Among those, entries
                /// come before exits, then the larger Angle comes first, then the lower index.
                /// Otherwise the smaller X comes first. For example, X values 1.00005 and 1.0 are
                /// level, and an entry then sorts before an exit.
                /// </summary>
                public int CompareTo(object obj)
                {
                    double thresh = 0.0001;

                    Entry entry = obj as Entry;

                    if (Calc.Equals(X, entry.X, thresh))
                    {

                        if (isentry && !entry.isentry) { return -1; }
                        if (!isentry && entry.isentry) { return 1; }

                        if (Angle < entry.Angle) { return 1; }
                        if (Angle > entry.Angle) { return -1; }
                        return index.CompareTo(entry.index);
                    }
                    if (X < entry.X)
                    {
                        return -1;
                    }
                    return 1;
                }

                /// <summary>
                /// Union rule: an entry edge is on the boundary when nothing covers its left (wind
                /// 0), and an exit edge is on the boundary when exactly one region covers its left
                /// (wind 1).
                /// </summary>
                public bool IsBoundary(int wind)
                {

                    if (isentry && wind == 0)
                    {
                        return true;
                    }
                    if (!isentry && wind == 1)
                    {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// Rule used when Union is called with nonzero true: kept when wind is 0, when an
                /// entry edge has wind -1, or when an exit edge has wind 1.
                /// </summary>
                public bool xor(int wind)
                {

                    if (wind == 0) { return true; }
                    if (isentry && wind == -1) { return true; }
                    if (!isentry && wind == 1) { return true; }
                    return false;
                }

                /// <summary>
                /// A region 0 piece is kept when region 1 covers the point (odd &gt; 0) and its own
                /// region's count is 0 for an entry edge or 1 for an exit edge. A region 1 piece is
                /// kept when region 0 covers the point (wind &gt; 0) and its own count is 0 for an
                /// entry edge or 1 for an exit edge.
                /// </summary>
                public bool IsIntersectionBoundary(int wind, int odd)
                {
                    if (Region == 0 && isentry && wind == 0 && odd > 0)
                    {
                        return true;
                    }
                    if (Region == 1 && isentry && wind > 0 && odd == 0)
                    {
                        return true;
                    }
                    if (Region == 0 && !isentry && wind == 1 && odd > 0)
                    {
                        return true;
                    }
                    if (Region == 1 && !isentry && wind > 0 && odd == 1)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

    }
}
