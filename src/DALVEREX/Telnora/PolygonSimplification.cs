/*
 * Reduces closed polygons to fewer vertices by greedy removal, using Vertex records held both in a
 * linked list in polygon order (wrapped by hand at the ends) and in a skip list ordered by removal
 * cost. Calculate drops vertices or merges them into their successor, rejects changes whose new
 * segments cross edges stored in a grid, then refits each remaining edge against the original
 * vertices it replaced. Simplify removes vertices by triangle area alone, with no crossing checks
 * or refitting. After each removal, the affected neighbours are re-costed and re-inserted into the
 * skip list.
 */
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public class PolygonSimplification
	{
		/// <summary>
		/// Simplifies each polygon of the region on its own with the same settings and adds the
		/// results, in the same order, to a new region.
		/// </summary>
		public static Region2d Calculate(Region2d r, int cnt, double amount, bool onlyreflex)
		{
			Region2d region2d = new Region2d();
			for (int i = 0; i < r.Polys.Count; i++)
			{
				region2d.Add(PolygonSimplification.Calculate(r[i], cnt, amount, onlyreflex));
			}
			return region2d;
		}

		/// <summary>
		/// cnt is the target vertex count; values below 3 are raised to 3. amount is a fraction of
		/// the polygon's area that may be given up in total: area 200 with amount 0.02 gives
		/// maxArea 4, and amount 0 disables the limit.
		/// </summary>
		public static Poly2d Calculate(Poly2d pl, int cnt, double amount, bool onlyreflex)
		{
			if (cnt<3) cnt = 3;
			LinkList<Vertex> linkList = new LinkList<Vertex>();
			double maxArea = pl.Area * amount;
			for (int i = 0; i < pl.NodeCount; i++)
			{
				// StartIndex and EndIndex both start at the original index; FitEdge later walks
				// the original polygon from a vertex's StartIndex to its successor's EndIndex.
				Vertex vertex = new Vertex(pl[i], i);
				// The list node is kept on the vertex so that a skip-list hit can reach its
				// neighbours and erase itself directly.
				vertex.ListNode = linkList.AddLast(vertex);
                pl.Arc(i);
			}

            // Grid of the current edges over the original extents in 50 by 50 cells, queried by
            // SegmentIsFree. Each removal appends new segments but leaves replaced ones in place,
            // so the grid is rebuilt every 500 removals.
            GeometryGrid2d<Line2d> geometryGrid2d = PolygonSimplification.BuildGrid(linkList, pl.Extents, 50, 50);
            foreach (Vertex vertex in linkList)
            {
                // Costs read the neighbours, so they are computed only after the whole ring is
                // linked.
                PolygonSimplification.UpdateCost(linkList, vertex.ListNode);
            }

            // Entries are inserted after costing because the skip list orders by Vertex.CompareTo;
            // an entry whose cost changes must be erased and added again.
            SkipList<Vertex> skipList = new SkipList<Vertex>();
            foreach (Vertex vertex in linkList)
            {
                vertex.SkipNode = skipList.Add(vertex);
            }

            bool done = false;
            double removedArea = 0.0;
            int removals = 0;
            // Each pass scans candidates from the cheapest upward and makes at most one removal
            // before restarting. The loop ends at the target count, at a MaxValue or over-budget
            // candidate, or after a pass that removes nothing.
            while (!done && linkList.Count > cnt)
            {
                bool removed = false;
                foreach (Vertex candidate in skipList)
                {
                    // UpdateCost leaves MaxValue on vertices it cannot remove. Reaching one ends
                    // the simplification.
                    if (candidate.Cost >= double.MaxValue)
                    {
                        done = true;
                        break;
                    }

                    // With onlyreflex set, only vertices flagged IsConvex are considered.
                    if (!onlyreflex || candidate.IsConvex)
                    {
                        LinkListNode<Vertex> prevNode = candidate.ListNode.Prev;
                        LinkListNode<Vertex> nextNode = candidate.ListNode.Next;

                        // A missing neighbour wraps to the other end of the list.
                        if (prevNode == null) prevNode = linkList.Last;
                        if (nextNode == null) nextNode = linkList.First;

                        LinkListNode<Vertex> nextNextNode = nextNode.Data.ListNode.Next;
                        if (nextNextNode == null) nextNextNode = linkList.First;

                        LinkListNode<Vertex> prevPrevNode = prevNode.Data.ListNode.Prev;
                        if (prevPrevNode == null) prevPrevNode = linkList.Last;

                        Point2d prevPoint = prevNode.Data.Point;
                        Point2d point = candidate.Point;
                        Point2d nextPoint = nextNode.Data.Point;
                        Point2d nextNextPoint = nextNextNode.Data.Point;

                        // Area budget: with maxArea 4 and 3.5 already removed, a candidate of cost
                        // 0.6 reaches 4.1 and stops the simplification.
                        if (maxArea > 0.0 && candidate.Cost + removedArea > maxArea)
                        {
                            done = true;
                            break;
                        }
                        // For a non-convex candidate, the merge point must lie no farther from the
                        // edge point→next than that edge is long; an edge of length 2 rejects a
                        // displacement of 2.5.
                        if (candidate.IsConvex || !(candidate.Displacement > point.Distance(nextPoint)))
                        {
                            // Dropping a vertex replaces it by the chord prev→next, which must
                            // cross no other grid edge.
                            if (!candidate.IsConvex || PolygonSimplification.SegmentIsFree(prevPoint, nextPoint, geometryGrid2d))
                            {
                                // A merge adds segments from the merge point to point and to next,
                                // and both must be free.
                                if (candidate.IsConvex || PolygonSimplification.SegmentIsFree(candidate.MergePoint, point, geometryGrid2d) && PolygonSimplification.SegmentIsFree(candidate.MergePoint, nextPoint, geometryGrid2d))
                                {
                                    removedArea += candidate.Cost;
                                    if (candidate.IsConvex)
                                    {
                                        // The two edges replaced by the chord stay in the grid
                                        // until the next rebuild.
                                        geometryGrid2d.Add(new Line2d(prevPoint, nextPoint));
                                        skipList.Erase(candidate.SkipNode);
                                        linkList.Erase(candidate.ListNode);
                                        // A vertex's cost reads its previous, next and
                                        // next-but-one vertices. After the drop, prev, next and
                                        // prevPrev (whose next-but-one was the candidate) hold
                                        // stale costs.
                                        PolygonSimplification.UpdateCost(linkList, prevNode);
                                        PolygonSimplification.UpdateCost(linkList, nextNode);
                                        PolygonSimplification.UpdateCost(linkList, prevPrevNode);
                                        // Changed costs change the ordering, so each entry is
                                        // erased and re-inserted, and SkipNode is replaced with
                                        // the new entry.
                                        skipList.Erase(prevNode.Data.SkipNode);
                                        skipList.Erase(nextNode.Data.SkipNode);
                                        skipList.Erase(prevPrevNode.Data.SkipNode);
                                        prevNode.Data.SkipNode = skipList.Add(prevNode.Data);
                                        nextNode.Data.SkipNode = skipList.Add(nextNode.Data);
                                        prevPrevNode.Data.SkipNode = skipList.Add(prevPrevNode.Data);
                                    }
                                    else
                                    {
                                        // Moving next to the merge point makes the outline prev,
                                        // merge point, nextNext. The new edges extend prev→point
                                        // and nextNext→next, so only the extensions are added to
                                        // the grid.
                                        geometryGrid2d.Add(new Line2d(point, candidate.MergePoint));
                                        geometryGrid2d.Add(new Line2d(nextPoint, candidate.MergePoint));
                                        nextNode.Data.Point = new Point2d(candidate.MergePoint);
                                        // next takes over the candidate's StartIndex, so its span
                                        // of original vertices now begins where the candidate's
                                        // did; FitEdge relies on this.
                                        nextNode.Data.StartIndex = candidate.StartIndex;
                                        skipList.Erase(candidate.SkipNode);
                                        linkList.Erase(candidate.ListNode);
                                        // next's point moved, so prev (whose successor changed),
                                        // next, and nextNext (whose predecessor moved) are
                                        // re-costed.
                                        PolygonSimplification.UpdateCost(linkList, prevNode);
                                        PolygonSimplification.UpdateCost(linkList, nextNode);
                                        PolygonSimplification.UpdateCost(linkList, nextNextNode);
                                        skipList.Erase(prevNode.Data.SkipNode);
                                        skipList.Erase(nextNode.Data.SkipNode);
                                        skipList.Erase(nextNextNode.Data.SkipNode);
                                        prevNode.Data.SkipNode = skipList.Add(prevNode.Data);
                                        nextNode.Data.SkipNode = skipList.Add(nextNode.Data);
                                        nextNextNode.Data.SkipNode = skipList.Add(nextNextNode.Data);
                                    }
                                    removals++;
                                    // The rebuild uses only current edges, dropping replaced
                                    // segments that SegmentIsFree would otherwise still test
                                    // against.
                                    if (removals % 500 == 0)
                                    {
                                        geometryGrid2d = PolygonSimplification.BuildGrid(linkList, pl.Extents, 50, 50);
                                    }
                                    removed = true;
                                    // Break restarts the scan from the cheapest entry, since the
                                    // skip list changed during this enumeration.
                                    break;
                                }
                            }
                        }
                    }
                }

                // A pass with no removal would repeat unchanged, so the loop stops.
                if (!removed)
                {
                    break;
                }
            }

            Poly2d poly2d = new Poly2d();
            // FitEdge moves both endpoints of an edge. A vertex can therefore be moved by its own
            // edge and again by the edge before it, including the first vertex when the last edge
            // is fitted.
            foreach (Vertex vertex in linkList)
            {
                PolygonSimplification.FitEdge(vertex, pl, linkList);
            }

            foreach (Vertex vertex in linkList)
            {
                poly2d.Add(vertex.Point);
            }
            poly2d.Closed = true;
            poly2d.Clean();
            return poly2d;
        }

        /// <summary>
        /// Greedy area reduction: removes the cheapest vertex until cnt remain or the summed
        /// triangle areas exceed amount times the area. A polygon already at or below cnt is
        /// returned as a copy.
        /// </summary>
        public static Poly2d Simplify(Poly2d pl, int cnt, double amount = 0.0)
        {
            double length = pl.Length;
            if (cnt < 3)
            {
                cnt = 3;
            }

            if (pl.NodeCount <= cnt)
            {
                return new Poly2d(pl);
            }

            // Area 50 with amount 0.1 allows 5 units of removed area; amount 0 gives no limit.
            double maxArea = pl.Area * amount;
            LinkList<PolygonSimplification.Vertex> linkList = new LinkList<PolygonSimplification.Vertex>();
            for (int i = 0; i < pl.NodeCount; i++)
            {
                PolygonSimplification.Vertex vertex = new PolygonSimplification.Vertex(pl[i], i);
                vertex.ListNode = linkList.AddLast(vertex);
            }

            foreach (PolygonSimplification.Vertex vertex in linkList)
            {
                // Convex-flagged vertices cost their triangle area and others cost twice that, so
                // for equal area non-convex vertices are removed later.
                PolygonSimplification.UpdateAreaCost(linkList, vertex.ListNode, length);
            }

            SkipList<PolygonSimplification.Vertex> skipList = new SkipList<PolygonSimplification.Vertex>();
            foreach (PolygonSimplification.Vertex vertex in linkList)
            {
                vertex.SkipNode = skipList.Add(vertex);
            }

            // delta sums plain triangle areas, not the doubled costs.
            double delta = 0.0;
            while (linkList.Count > cnt)
            {
                PolygonSimplification.Vertex data = skipList.First.Data;
                LinkListNode<PolygonSimplification.Vertex> prevNode = data.ListNode.Prev;
                LinkListNode<PolygonSimplification.Vertex> nextNode = data.ListNode.Next;

                if (prevNode == null) prevNode = linkList.Last;
                if (nextNode == null) nextNode = linkList.First;

                Point2d prevPoint = prevNode.Data.Point;
                Point2d point = data.Point;
                Point2d nextPoint = nextNode.Data.Point;
                // The area is added before the limit test, so the vertex that passes the limit is
                // counted but left in place.
                delta += Calc.TriangleArea(prevPoint, point, nextPoint);
                if (maxArea > 0.0 && delta > maxArea)
                {
                    break;
                }

                skipList.Erase(data.SkipNode);
                linkList.Erase(data.ListNode);
                // Removing B between A and C replaces AB and BC by AC: with AB 3, BC 4 and AC 5,
                // the length drops by 2.
                double removedLength = data.Point.Distance(prevNode.Data.Point) + data.Point.Distance(nextNode.Data.Point);
                double bridgeLength = prevNode.Data.Point.Distance(nextNode.Data.Point);
                length -= removedLength - bridgeLength;
                // An area cost depends only on the vertex and its two direct neighbours, so only
                // prev and next are re-costed.
                skipList.Erase(prevNode.Data.SkipNode);
                skipList.Erase(nextNode.Data.SkipNode);
                PolygonSimplification.UpdateAreaCost(linkList, prevNode, length);
                PolygonSimplification.UpdateAreaCost(linkList, nextNode, length);
                prevNode.Data.SkipNode = skipList.Add(prevNode.Data);
                nextNode.Data.SkipNode = skipList.Add(nextNode.Data);
            }

            Poly2d poly2d = new Poly2d();
            foreach (PolygonSimplification.Vertex vertex in linkList)
            {
                poly2d.Add(vertex.Point);
            }

            poly2d.Closed = true;
            return poly2d;
        }

        /// <summary>
        /// Adds every edge of the current ring to a new grid, including the closing edge from the
        /// last vertex to the first.
        /// </summary>
        private static GeometryGrid2d<Line2d> BuildGrid(LinkList<Vertex> vertices, Extents2d extents, int columns, int rows)
        {
            GeometryGrid2d<Line2d> geometryGrid2d = new GeometryGrid2d<Line2d>(extents, columns, rows);
            for (LinkListNode<Vertex> node = vertices.First; node != null; node = node.Next)
            {
                LinkListNode<Vertex> next = node.Next;
                if (next == null)
                {
                    next = vertices.First;
                }
                geometryGrid2d.Add(new Line2d(node.Data.Point, next.Data.Point));
            }
            return geometryGrid2d;
        }

        /// <summary>
        /// Refits the edge vertex→next against the original vertices it stands for, plus the outer
        /// neighbours prev and nextNext. If none lies on the edge's infinite line, the line is
        /// shifted by the smallest such distance, and both endpoints move to where it meets the
        /// adjacent edges' lines. Then, if exactly one endpoint matches its original vertex, the
        /// other is moved onto a line swung through the original vertices.
        /// </summary>
        private static void FitEdge(Vertex vertex, Poly2d original, LinkList<Vertex> vertices)
        {
            LinkListNode<Vertex> next = vertex.ListNode.Next;
            if (next == null)
            {
                next = vertices.First;
            }
            LinkListNode<Vertex> prev = vertex.ListNode.Prev;
            LinkListNode<Vertex> nextNext = next.Next;
            if (prev == null)
            {
                prev = vertices.Last;
            }
            if (nextNext == null)
            {
                nextNext = vertices.First;
            }

            // The walk advances modulo the original count. StartIndex 8 and EndIndex 1 on a
            // 10-vertex polygon visit 8, 9, 0, 1.
            int index = vertex.StartIndex;
            int endIndex = next.Data.EndIndex;
            Line2d edge = new Line2d(vertex.Point, next.Data.Point);
            double minDistance = double.MaxValue;
            List<Point2d> points = new List<Point2d>();
            points.Add(new Point2d(prev.Data.Point));
            for (; ; )
            {
                Point2d point2d = new Point2d(original[index]);
                points.Add(point2d);

                if (index == endIndex) break;

                index = (index + 1) % original.NodeCount;
            }
            points.Add(new Point2d(nextNext.Data.Point));

            foreach (Point2d p in points)
            {
                double distance = edge.DistanceInfinite(p);
                if (distance < minDistance)
                {
                    minDistance = distance;
                }

                // A distance within 1E-06 means a point already lies on the line, so no shift is
                // made.
                if (minDistance <= 1E-06)
                {
                    break;
                }
            }

            if (minDistance > 1E-06)
            {
                // Adding π/2 to the edge angle moves the start minDistance perpendicular to the
                // left of the edge direction; the whole edge is translated by that offset.
                Point2d offsetStart = edge.Start.Polar(edge.Angle + 1.5707963267948966, minDistance);

                edge.Translate(offsetStart.x - edge.Start.x, offsetStart.y - edge.Start.y);

                Line2d prevEdge = new Line2d(vertex.Point, prev.Data.Point);
                Line2d nextEdge = new Line2d(next.Data.Point, nextNext.Data.Point);

                Point2d intersection;
                // Where LineLine reports no intersection, that endpoint keeps its point.
                if (Intersect2d.LineLine(edge, prevEdge, out intersection))
                {
                    vertex.Point = intersection;
                }
                if (Intersect2d.LineLine(edge, nextEdge, out intersection))
                {
                    next.Data.Point = intersection;
                }
            }
            // points[1] and points[points.Count - 2] are the original vertices at StartIndex and
            // EndIndex, matching the edge's two endpoints.
            double startGap = vertex.Point.Distance(points[1]);
            double endGap = next.Data.Point.Distance(points[points.Count - 2]);
            // The start matches its original vertex but the end does not. A line from the first
            // two original vertices has its end moved to each later original vertex found on its
            // right, and next is moved to where that line meets next→nextNext.
            if (startGap <= 1E-06 && endGap > 1E-06)
            {
                Line2d hull = new Line2d(new Point2d(points[1]), new Point2d(points[2]));
                for (int i = 3; i < points.Count - 1; i++)
                {
                    if (hull.Side(points[i], 1E-06) == Side.Right)
                    {
                        hull.End = points[i];
                    }
                }
                Line2d followingEdge = new Line2d(next.Data.Point, nextNext.Data.Point);
                Point2d endIntersection;
                // A near-zero-length following edge defines no line, so it is skipped.
                if (followingEdge.Length > 1E-06 && Intersect2d.LineLine(hull, followingEdge, out endIntersection))
                {
                    next.Data.Point = endIntersection;
                    return;
                }
            }
            else if (endGap <= 1E-06 && startGap > 1E-06)
            {
                // Mirror case: after reversing, points[1] is the original vertex at EndIndex, the
                // line swings to points on its left, and vertex is moved onto the preceding edge.
                points.Reverse();
                Line2d hull = new Line2d(new Point2d(points[1]), new Point2d(points[2]));
                for (int i = 3; i < points.Count - 1; i++)
                {
                    if (hull.Side(points[i], 1E-06) == Side.Left)
                    {
                        hull.End = points[i];
                    }
                }
                Line2d precedingEdge = new Line2d(vertex.Point, prev.Data.Point);
                Point2d startIntersection;
                if (precedingEdge.Length > 1E-06 && Intersect2d.LineLine(hull, precedingEdge, out startIntersection))
                {
                    vertex.Point = startIntersection;
                }
            }
        }

        /// <summary>
        /// Compares coordinates with Calc.Equals rather than exact equality.
        /// </summary>
        private static bool SamePoint(Point2d first, Point2d second)
        {
            return Calc.Equals(first.x, second.x) && Calc.Equals(first.y, second.y);
        }

        /// <summary>
        /// Tests the segment against grid lines collected for its bounding box. Lines sharing an
        /// endpoint with it are ignored, so edges already attached at start or end do not count as
        /// crossings.
        /// </summary>
        private static bool SegmentIsFree(Point2d start, Point2d end, GeometryGrid2d<Line2d> grid)
        {
            Extents2d extents2d = new Extents2d();
            extents2d.Append(start);
            extents2d.Append(end);
            Line2d segment = new Line2d(start, end);
            foreach (Line2d line2d in grid.Collect(extents2d))
            {
                if (!PolygonSimplification.SamePoint(segment.Start, line2d.Start) && !PolygonSimplification.SamePoint(segment.Start, line2d.End) && !PolygonSimplification.SamePoint(segment.End, line2d.Start) && !PolygonSimplification.SamePoint(segment.End, line2d.End) && Intersect2d.SegmentSegment(line2d, segment).Count > 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A vertex not on the right of chord prev→next is flagged IsConvex and costs its triangle
        /// area. Otherwise it can only merge: prev and nextNext must not be right of point→next,
        /// and lines prev→point and nextNext→next must meet beyond point and next. Cost is then
        /// triangle point, next, merge point, and Displacement is that point's distance from the
        /// edge.
        /// </summary>
        private static void UpdateCost(LinkList<Vertex> vertices, LinkListNode<Vertex> node)
        {
            LinkListNode<Vertex> prev = node.Prev;
            LinkListNode<Vertex> next = node.Next;
            if (prev == null)
            {
                prev = vertices.Last;
            }
            if (next == null)
            {
                next = vertices.First;
            }
            LinkListNode<Vertex> nextNext = next.Next;
            if (nextNext == null)
            {
                nextNext = vertices.First;
            }
            Point2d prevPoint = prev.Data.Point;
            Point2d point = node.Data.Point;
            Point2d nextPoint = next.Data.Point;
            // Reset first, so a vertex matching neither case stays unremovable.
            node.Data.Cost = double.MaxValue;
            node.Data.IsConvex = false;
            if (point.Side(prevPoint, nextPoint, 1E-06) != Side.Right)
            {
                node.Data.Cost = Calc.TriangleArea(prevPoint, point, nextPoint);
                node.Data.IsConvex = true;
                node.Data.Displacement = 0.0;
                return;
            }
            Point2d nextNextPoint = nextNext.Data.Point;
            Point2d mergePoint;
            if (prevPoint.Side(point, nextPoint, 1E-06) != Side.Right && nextNextPoint.Side(point, nextPoint, 1E-06) != Side.Right && PolygonSimplification.ExtendedIntersection(prevPoint, point, nextNextPoint, nextPoint, out mergePoint))
            {
                Line2d line2d = new Line2d(point, nextPoint);
                node.Data.MergePoint = mergePoint;
                node.Data.Displacement = line2d.Distance(mergePoint);
                node.Data.Cost = Calc.TriangleArea(point, nextPoint, mergePoint);
            }
        }
        /// <summary>
        /// Cost for Simplify: the triangle area with both neighbours, doubled when the vertex is
        /// right of chord prev→next; an area of 1.5 then costs 3.
        /// </summary>
        private static void UpdateAreaCost(LinkList<PolygonSimplification.Vertex> vertices, LinkListNode<PolygonSimplification.Vertex> node, double length)
        {
            LinkListNode<PolygonSimplification.Vertex> prev = node.Prev;
            LinkListNode<PolygonSimplification.Vertex> next = node.Next;
            if (prev == null)
            {
                prev = vertices.Last;
            }
            if (next == null)
            {
                next = vertices.First;
            }
            Point2d prevPoint = prev.Data.Point;
            Point2d point = node.Data.Point;
            Point2d nextPoint = next.Data.Point;
            if (point.Side(prevPoint, nextPoint, 1E-06) != Side.Right)
            {
                node.Data.IsConvex = true;
                node.Data.Cost = Calc.TriangleArea(prevPoint, point, nextPoint);
                return;
            }
            node.Data.IsConvex = false;
            node.Data.Cost = Calc.TriangleArea(prevPoint, point, nextPoint) * 2.0;
        }
        /// <summary>
        /// Accepts the crossing of the two infinite lines only when both returned parameters exceed
        /// 1; the point is evaluated on the first line. On rejection, intersection is a new default
        /// Point2d.
        /// </summary>
        private static bool ExtendedIntersection(Point2d firstStart, Point2d firstEnd, Point2d secondStart, Point2d secondEnd, out Point2d intersection)
        {
            Line2d first = new Line2d(firstStart, firstEnd);
            Line2d second = new Line2d(secondStart, secondEnd);
            intersection = new Point2d();
            double firstParam;
            double secondParam;
            if (Intersect2d.LineLineParametric(first, second, out firstParam, out secondParam, 1E-06) && firstParam > 1.0 && secondParam > 1.0)
            {
                intersection = first.Eval(firstParam);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Per-vertex state: current point, removal cost and merge data, back-references into the
        /// linked list and skip list, and the range StartIndex..EndIndex of original indices it
        /// stands for.
        /// </summary>
        internal class Vertex : System.IComparable
        {
            public double Cost;
            public double Displacement;
            public bool IsConvex = true;
            public Point2d Point;
            public Point2d MergePoint;
            public SkipListNode<Vertex> SkipNode;
            public LinkListNode<Vertex> ListNode;
            public int EndIndex = -1;
            public int StartIndex = -1;
            public Vertex(Point2d point, int index)
            {
                Point = point;
                Cost = double.MaxValue;
                SkipNode = null;
                ListNode = null;
                EndIndex = index;
                StartIndex = index;
            }

            /// <summary>
            /// Key is Cost plus Displacement squared: cost 2 with displacement 3 gives 11, behind
            /// cost 10 with none. Simplify never sets Displacement, so its key is Cost alone.
            /// </summary>
            public int CompareTo(object obj)
            {
                Vertex other = obj as Vertex;
                double cost = Cost + Displacement * Displacement;
                double otherCost = other.Cost + other.Displacement * other.Displacement;
                return cost.CompareTo(otherCost);
            }
        }
    }
}
