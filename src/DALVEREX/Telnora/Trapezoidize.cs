using System;
using System.Collections.Generic;


namespace DALVEREX.Telnora {
    /// <summary>
    /// A trapezoid representation that is operated on by the Trapezoidize algorithm
    /// </summary>
    public class Trapezoid {
        /// <summary>
        /// YBottom is the lower level and YTop the higher one. A left x may equal its right x,
        /// which makes the trapezoid a triangle.
        /// </summary>
        public double XBotLeft;
        public double XBotRight;
        public double XTopLeft;
        public double XTopRight;
        public double YBottom;
        public double YTop;
        public bool AlreadyMerged;

        public Trapezoid(double xbot1, double xbot2, double ybot, double xtop1, double xtop2, double ytop) {
            XBotLeft = xbot1;
            XBotRight = xbot2;
            YBottom = ybot;
            XTopLeft = xtop1;
            XTopRight = xtop2;
            YTop = ytop;
        }

        /// <summary>
        /// The order bottom-left, bottom-right, top-right, top-left is counter-clockwise only while
        /// YTop is above YBottom and each left x is at most its right x. Direction is set here, not
        /// computed.
        /// </summary>
        public Poly2d ToCCWPoly() {
            Poly2d p = new Poly2d();
            p.Add(XBotLeft, YBottom);
            p.Add(XBotRight, YBottom);
            p.Add(XTopRight, YTop);
            p.Add(XTopLeft, YTop);
            p.Closed = true;
            p.Direction = Direction.CCW;

            return p;
        }
    }


    public class Trapezoidize {
        /// <summary>
        /// Incremented by every CreateTrapezoids call whose two levels coincide, including the
        /// final call of each Compute. Being static, it accumulates across all calls.
        /// </summary>
        private static int UnresolvedTRandomEdgeCount;

        /// <summary>
        /// Toggle whether you need to handle self intersecting regions.  If regions aren't going to be self-intersecting, this may provide a speedup.
        /// </summary>
        public static List<Trapezoid> Compute(Region2d region, bool handleSelfIntersections, double flattenTol = 0.001, double endpointTol = 0.001) {
            if (handleSelfIntersections)
                region = SplitAtIntersections(region);
            // Events come out in decreasing y, so the sweep runs from the top of the region
            // downward.
            List<EdgeEvent> ees = SortEdgeEvents(ToMonotoneEdges(region, flattenTol, endpointTol));

            LinkList<MonotoneEdge> edgeLinkList = new LinkList<MonotoneEdge>();
            List<Trapezoid> trapezoidList = new List<Trapezoid>();


            // Empty or fully degenerate input yields an empty list. The check also guards the
            // ees[0] read below.
            if (ees.Count < 1)
                return trapezoidList;

            double yval = ees[0].GetPoint().Y;

            double yvalprev = yval;
            int index = 0;


            int maxindex = ees.Count;
            while (index < maxindex) {
                // Consumes every event at yval and leaves index at the first event of the next
                // lower level.
                IterateEdgeEvents(edgeLinkList, ees, ref index, yval);

                yvalprev = yval;
                // After the last level, index equals ees.Count and yval is not advanced. The final
                // CreateTrapezoids call then gets two equal levels and adds nothing.
                if (index < ees.Count) {
                    yval = ees[index].GetPoint().Y;
                }

                // No events lie strictly between yvalprev and yval, so the edge set left after the
                // events at yvalprev spans this whole band.
                CreateTrapezoids(edgeLinkList, yvalprev, yval, trapezoidList);
            }


            // Pieces split only by an event level on some other edge are joined again when their
            // sides stay within 1e-6 of straight.
            return CanonicalizeTrapezoids(trapezoidList, 1e-6);
        }

        /// <summary>
        /// Gets all links between edges between two levels along the y-axis.  This creates Trapezoids.
        /// </summary>
        private static void CreateTrapezoids(LinkList<MonotoneEdge> edgeLinkList, double yTrapBot, double yTrapTop, List<Trapezoid> trapezoidList) {
            // Don't create trapezoids with areas that are zero
            if (yTrapBot == yTrapTop) {
                ++UnresolvedTRandomEdgeCount;
                return;
            }

            // Tracked edges are paired in left-to-right order, first with second and third with
            // fourth, and the interior is the span inside each pair. An unpaired last edge yields
            // nothing.
            LinkListNode<MonotoneEdge> current = edgeLinkList.First;
            while (current != null) {
                MonotoneEdge left = current.Data;
                current = current.Next;
                if (current != null) {
                    MonotoneEdge right = current.Data;
                    current = current.Next;
                    // yTrapBot is the earlier, higher level and yTrapTop the lower one, so each
                    // trapezoid takes yTrapTop as YBottom and yTrapBot as YTop.
                    double xbleft = left.GetX(yTrapBot);
                    double xtleft = left.GetX(yTrapTop);
                    double xbright = right.GetX(yTrapBot);
                    double xtright = right.GetX(yTrapTop);

                    // The edges cross at some point.  The intersetion is at pr
                    if ((xbleft - xbright) * (xtleft - xtright) < 0) {
                        Line2d l1 = new Line2d(xbleft, yTrapBot, xtleft, yTrapTop);
                        Line2d l2 = new Line2d(xbright, yTrapBot, xtright, yTrapTop);
                        // If no intersection point comes back, this pair adds nothing for the
                        // band.
                        if (Intersect2d.LineLine(l1, l2, out Point2d pr)) {
                            // The band splits into two triangles meeting at pr. Min and Max are
                            // needed because left and right trade places at the crossing.
                            Trapezoid t1 = new Trapezoid(pr.x, pr.x, pr.y, Math.Min(xbleft, xbright), Math.Max(xbleft, xbright), yTrapBot);
                            Trapezoid t2 = new Trapezoid(Math.Min(xtleft, xtright), Math.Max(xtleft, xtright), yTrapTop, pr.x, pr.x, pr.y);
                            trapezoidList.Add(t1);
                            trapezoidList.Add(t2);
                        }
                    } else {
                        Trapezoid t = new Trapezoid(xtleft, xtright, yTrapTop, xbleft, xbright, yTrapBot);
                        trapezoidList.Add(t);
                    }
                }
            }
        }


        /// <summary>
        /// Prepare the auxiliary data structure for a sweep of the trapezoids.  We will have a list of edges
        /// sorted in decreasing y value, and conceptually "collect" the edges.  For those encountered edges that are added
        /// for finding intersections, we add them to the proper place in the heap (list) of edges currently being tracked
        /// (the 'sweep').  When we encounter one that's not supposed to be added, i.e. that part is done with the region, we remove 
        /// that edge from the list of edges being tracked.  For for those of type 'adding', we should eventually encounter
        /// a matching 'removing' edge eventually.
        /// </summary>
        private static void IterateEdgeEvents(LinkList<MonotoneEdge> edgeLinkList, List<EdgeEvent> ees, ref int index, double yval) {
            int maxindex = ees.Count;
            // Levels are grouped by exact equality. This works because MonotoneEdge snaps
            // endpoints to a grid, so edges sharing a vertex have identical y there.
            while (index < maxindex && ees[index].GetPoint().Y == yval) {

                // If it's an edgeevent with left point, add it, otherwise remove it
                if (ees[index].AddToHeap) {
                    AddEdgeToDataStructure(edgeLinkList, ees[index]);
                    ++index;
                } else {
                    // ContainingLink was set by this edge's add event, which sorts ahead of this
                    // remove event.
                    edgeLinkList.Erase(ees[index].ContainedEdge.ContainingLink);
                    ++index;
                }
            }
        }

        /// <summary>
        /// Find the location in the linklist structure of the current set of points that define edges
        /// that we're tracking, in left to right order.  Add the new edge to the data structure in the proper
        /// place.
        /// </summary>
        private static void AddEdgeToDataStructure(LinkList<MonotoneEdge> edgeLinkList, EdgeEvent ee) {
            // Search for the place where the new edge crosses through this node
            LinkListNode<MonotoneEdge> cur = edgeLinkList.First;
            while (cur != null) {
                // The new edge goes before the first tracked edge it lies left of, keeping the
                // list ordered left to right. If there is no such edge, cur is null.
                if (ee.ContainedEdge.LessThan(cur.Data))
                    break;
                cur = cur.Next;
            }

            // The stored link lets the remove event erase the edge without a search.
            var newlink = edgeLinkList.Insert(cur, ee.ContainedEdge);
            ee.ContainedEdge.ContainingLink = newlink;
        }

        /// <summary>
        /// Sort the EdgeEvents such that they are in decreasing y order, and for points in the same y,
        /// sorted so that point that *adds* an edge to the current set of edges come first.
        /// </summary>
        private static List<EdgeEvent> SortEdgeEvents(List<MonotoneEdge> monoedges) {
            List<EdgeEvent> list = new List<EdgeEvent>();

            foreach (MonotoneEdge me in monoedges) {
                EdgeEvent ea = new EdgeEvent(me, true);
                EdgeEvent eb = new EdgeEvent(me, false);
                list.Add(ea);
                list.Add(eb);
            }

            // Putting adds first at a level matters for horizontal edges, whose two events share
            // one y. Each is added, and its ContainingLink set, before its removal. List.Sort is
            // unstable, so the order among events of the same kind at one level is not fixed.
            list.Sort((a, b) => {
                Point2d pa = a.GetPoint();
                Point2d pb = b.GetPoint();

                // Insert is first if points match
                if (pa.Y == pb.Y)
                    return -a.AddToHeap.CompareTo(b.AddToHeap);

                // Sort in decreasing y order
                return -pa.Y.CompareTo(pb.Y);
            });

            return list;
        }

        /// <summary>
        /// Flatten a poly into a list of monotone edges.  Horizontal edges are not considered to be monotone, as we don't
        /// want them to be removed from the sweep-line structure before they're parsed and removed as a trapezoid.  Split
        /// Horizontal edges into a separate list.  Sort edge endpoints in order of decreasing y, and if on the same
        /// horizontal level, left to right.  For edges with horizontal orientation, place the rightmost edge first, so the
        /// horizontal edge gets added before removed.
        /// </summary>
        /// <param name="region">The original region.</param>
        /// <param name="flattenTol">Tolerance for flattening curved polys.  Units of length.</param>
        /// <param name="endpointTol">Tolerance for comparing points.  Points within this tollerance are merged.  Units
        /// of length.</param>
        private static List<MonotoneEdge> ToMonotoneEdges(Region2d region, double flattenTol, double endpointTol) {
            List<MonotoneEdge> monotonePolygons = new List<MonotoneEdge>();

            foreach (Poly2d poly in region) {
                foreach (Arc2d arc in poly) {
                    // Linear just dumps a edge between start and end
                    if (arc.Linear) {
                        // An edge that collapses to a point after snapping is dropped, since it
                        // bounds no area.
                        MonotoneEdge e = new MonotoneEdge(arc.Start, arc.End, endpointTol);
                        if (e.IsZeroLength == false)
                            monotonePolygons.Add(e);
                    } else {
                        // A curve becomes straight pieces within flattenTol, and each piece is
                        // snapped and filtered like a linear arc.
                        List<Arc2d> flattens = arc.Flatten(flattenTol, FlattenMode.Inside);
                        foreach (Arc2d part in flattens) {
                            MonotoneEdge e = new MonotoneEdge(part.Start, part.End, endpointTol);

                            if (e.IsZeroLength == false)
                                monotonePolygons.Add(e);
                        }
                    }
                }
            }


            return monotonePolygons;
        }

        /// <summary>
        /// Merge together adjacent trapezoids that have sufficiently similar points.
        /// </summary>
        private static List<Trapezoid> CanonicalizeTrapezoids(List<Trapezoid> trapezoids, double tol) {
            // Determines whether a pair of points are 'close enough' to be combined.  This
            // checks to make sure the points aren't farther away than a specified tolerance.  Since
            // trapezoids are sorted by yvalue, the y values will match exactly so only a test for
            // the x values must be done.
            //
            // This takes the two trapezoids given, projects their respective sides to get points, and calculates
            // the respective matching distances.  If both distances are less than the squared tolerance for 
            // merging, the sides are "close enough".

            int i = 0;
            // Each input trapezoid ends up in exactly one output entry. AlreadyMerged is set on
            // the input objects, so the passed list is changed.
            int max = trapezoids.Count;

            // SquaredLinePointDistance returns squared values, so the tolerance is squared too:
            // tol 1e-6 allows 1e-12.
            double tolsquared = tol * tol;

            List<Trapezoid> trapMerged = new List<Trapezoid>();

            // For every trapezoid
            for (; i < max; i++)
            {
                // If i wasn't already handled
                if (trapezoids[i].AlreadyMerged == false)
                {

                    // Start merging by setting up two working trapezoids that will be replaced with resulting data.
                    Trapezoid outer0 = trapezoids[i];
                    // outer0 stays the first piece of the run while outer1 grows downward.
                    // Straightness is therefore always measured from the run's top corners, not
                    // from the latest joint.
                    Trapezoid outer1 = outer0;
                    trapezoids[i].AlreadyMerged = true;

                    for (var j = i + 1; j < max; j++)
                    {
                        // Only check trapezoids that are not merged yet
                        if (trapezoids[j].AlreadyMerged == false)
                        {
                            Trapezoid merge = trapezoids[j];

                            // If the trapezoid we're trying to merge lies entirely past the "current" one, we're done merging this
                            // particular set
                            if (merge.YTop < outer1.YBottom)
                                break;

                            // Candidate trapezoids will be the same yvalue (since they're sorted) so we just
                            // test to see if the trapezoids 'fit' together properly; i.e. on the same height and the x values match up
                            if (outer1.YBottom == merge.YTop &&
                                outer1.XBotLeft == merge.XTopLeft && outer1.XBotRight == merge.XTopRight &&
                                SquaredLinePointDistance(outer0.XTopLeft, outer0.YTop, merge.XBotLeft, merge.YBottom, outer0.XBotLeft, outer0.YBottom) <= tolsquared &&
                                SquaredLinePointDistance(outer0.XTopRight, outer0.YTop, merge.XBotRight, merge.YBottom, outer0.XBotRight, outer0.YBottom) <= tolsquared
                            ) {
                                // The merged piece takes merge's bottom and the run's top. The
                                // exact x test on the shared side holds for two pieces of one edge
                                // pair, because GetX gives equal results at the same y. The joint
                                // corner on each side must lie within tol of the line from
                                // outer0's top corner to merge's bottom corner.
                                outer1 = new Trapezoid(merge.XBotLeft, merge.XBotRight, merge.YBottom, outer1.XTopLeft, outer1.XTopRight, outer1.YTop);
                                trapezoids[j].AlreadyMerged = true;
                            }
                        }
                    }

                    trapMerged.Add(outer1);
                }
            }

            return trapMerged;
        }

        /// <summary>
        /// Gets the squared distance between a line and a point defined by startxy/endxy/fromxy
        /// </summary>
        public static double SquaredLinePointDistance(double startx, double starty, double endx, double endy, double fromx, double fromy) {
            // Measures against the infinite line through start and end, not the segment. Example:
            // start (0,0), end (2,0), from (1,1) gives the_len 4, val -0.5 and a result of 0.25*4
            // = 1.
            double the_x = endx - startx;
            double the_y = endy - starty;
            double the_len = the_x * the_x + the_y * the_y;

            // Line is tiny, return distance from point to start point
            if (the_len < 1e-6) {
                double xd = startx - fromx;
                double yd = starty - fromy;
                return xd * xd + yd * yd;
            }

            // val*the_len is the cross product, so val*val*the_len is the cross product squared
            // over the squared length. the_len is itself squared, so the tiny-line cutoff above is
            // a length of 1e-3.
            double val = ((starty-fromy)*(endx-startx)-(startx-fromx)*(endy-starty))/the_len; 

            return Math.Abs(val * val * the_len);
        }

        /// <summary>
        /// Split the polys of the region at their intersection points
        /// </summary>
        private static Region2d SplitAtIntersections(Region2d region) {
            // These parameters are read below as fractions of each poly's total length, one list
            // per poly in region order.
            List<List<double>> ints = PolyClip2d.FindIntersections(region.Polys);
           
            Region2d output = new Region2d();

            for (int i = 0; i < region.Count; i++)
            {
                List<double> split_pts = ints[i];
                // Ascending order lets a single forward pass over the arcs consume the points with
                // one index, ci. Sort reorders the list in place.
                split_pts.Sort();

                Poly2d orig = region[i];

                if (split_pts.Count == 0)
                {
                    output.AddRaw(orig);
                    continue;
                }

                double lenorig = orig.Length;
                // A near-zero total length would make every arc fraction a division by almost
                // zero, so such a poly is kept unsplit.
                if (lenorig < 1e-6)
                {
                    output.AddRaw(orig);
                    continue;
                }

                double t1 = 0;

                // index of the next split point to handle
                int ci = 0;

                Poly2d new_poly = new Poly2d();

               

                foreach (Arc2d arc in orig)
                {
                    // How much fraction of curve we're replacing
                    double arclen = arc.Length / lenorig;

                    // fraction of global t
                    double arc_frac = t1 + arclen;


                    // Example: on a poly of length 10, an arc of length 4 that starts at t1 0.2
                    // covers 0.2 to 0.6, so a split at 0.5 belongs to it. A point equal to
                    // arc_frac is taken by this arc, at its local end.
                    if (ci < split_pts.Count && split_pts[ci] <= arc_frac)
                    {
                        var bps = new List<double>();

                        // While the next break point is less than the current arc
                        for (; ci < split_pts.Count && split_pts[ci] <= arc_frac; ++ci)
                        {
                            // Remap global t onto local t
                            double new_t = Calc.Map(split_pts[ci], t1, arc_frac, 0.0, 1.0);
                            bps.Add(new_t);
                        }

                        var split_arcs = arc.Split(bps);

                        foreach (Arc2d carc in split_arcs)
                        {
                            new_poly.Add(carc);
                        }
                    }
                    else
                    {
                        new_poly.Add(arc);
                    }

                    t1 = arc_frac;
                }


                // Assume that the new polygons are closed, since this polygon was originally closed
                if (orig.Closed)
                {
                    new_poly.TryClose(1e-6);
                    new_poly.Closed = true;
                }
                

                output.AddRaw(new_poly);
            }
            return output;
        }


        /// <summary>
        /// A class to track monotone edges as they're processed. 
        /// </summary>
        private class MonotoneEdge : Line2d {

            /// <summary>
            /// Keep track of edge orientation (whether it's originally of CCW (1) or CW (-1) orientation
            /// </summary>
            public readonly int polyorientation;
            /// <summary>
            /// Keeps the start point as passed in, neither snapped nor swapped.
            /// </summary>
            public Point2d OriginalStart;
            /// <summary>
            /// This is used to store the link that contains the edge in the sweep-line data structure.
            /// This is used to speed up searching in the algorithm.
            /// </summary>
            public LinkListNode<MonotoneEdge> ContainingLink;

            private double Trunc(double x, double dividend) {
                // Truncation toward zero snaps to cells of size 1/dividend. With dividend 1000,
                // 1.23456 becomes 1.234 and -1.23456 becomes -1.234. Points merge only when they
                // fall in the same cell, so two points 1e-4 apart across a cell line stay
                // distinct.
                return Math.Truncate(x * dividend) / dividend;
            }

            public MonotoneEdge(Point2d start, Point2d end, double mergeThreshold) {

                // mergeThreshold must be nonzero; otherwise inv is infinite and the snapped
                // coordinates are not finite.
                var inv = 1 / mergeThreshold;

                // Merge segments.  This code isn't designed to handle collinear edges, since
                // it will omit the second edge.  Since we're merging points, there will still
                // be a good degree of overlap
                Point2d newstart = new Point2d(Trunc(start.X, inv), Trunc(start.Y, inv));
                Point2d newend = new Point2d(Trunc(end.X, inv), Trunc(end.Y, inv));


                // Assume that it is going clockwise, so order the start and nodes so that
                // the start point occurs with higher y than end point.  Later we'll need
                // to switch the order of the points to process things properly.  This is cached
                // with the 'polyorientation' variable.

                polyorientation = 1;
                // Afterwards Start is the higher end, or the left end of a horizontal edge, making
                // it the add point of the sweep. polyorientation -1 records that a swap happened.
                if (newstart.Y == newend.Y) {
                    if (newstart.X > newend.X) {
                        Calc.Swap(ref newstart, ref newend);
                        polyorientation = -1;
                    }
                } else if (newstart.Y < newend.Y) {
                    Calc.Swap(ref newstart, ref newend);
                    polyorientation = -1;
                }

                Start = newstart;
                End = newend;
                OriginalStart = start;
            }

            public bool IsZeroLength {
                get {
                    // Exact comparison is meaningful here because both ends are already snapped.
                    return Start.X == End.X && Start.Y == End.Y;
                }
            }





            public bool LessThan(MonotoneEdge e) {

                double y = Start.y;
                // e is evaluated at the level where this edge enters the sweep.
                double aval = e.GetX(y);
                double xdiff = Start.x - aval;

                // When both edges start at the same point, the sign of the cross product of their
                // directions decides which one leaves that point further left.
                if (Calc.IsZero(xdiff, 1E-9)) {
                    Vector2d origv = e.End - e.Start;
                    Vector2d newv = End - Start;

                    var val = origv.Cross(newv);
                    return val < 0;
                } else if (xdiff < 0) {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Represents the events that happen along the sweepline.  For every edge, one event indicates that
        /// the edge is when the edge should start being considered in testing for trapezoidation.  The second
        /// event indicates when the edge has been fully processed and can be removed.
        /// </summary>
        private class EdgeEvent {
            public MonotoneEdge ContainedEdge;
            public bool AddToHeap;

            public EdgeEvent(MonotoneEdge e, bool addToHeap) {
                AddToHeap = addToHeap;
                ContainedEdge = e;
            }

            public Point2d GetPoint() {
                // The add event sits at Start, the higher end, and the remove event at End.
                return AddToHeap ? ContainedEdge.Start : ContainedEdge.End;
            }

            public override string ToString() {
                return GetPoint().ToString() + (AddToHeap ? Strings.LeftBracket : Strings.RightCurlyBracket);
            }
        }
    }
}
