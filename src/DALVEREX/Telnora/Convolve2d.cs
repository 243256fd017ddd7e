/*
 * Computes the convolution of two closed polygons: the second polygon is rotated 180 degrees about
 * the origin, both are cut into y-monotone pieces, and each pair of pieces yields one traced
 * polygon. For a pair, the edges of both pieces are merged into one list sorted by direction
 * angle. Each non-reflex vertex of one piece is paired with the other piece's edges whose angles
 * fall between that vertex's incoming and outgoing edges, and those edges are placed translated by
 * the vertex. The placed segments are split at their mutual crossings found by a plane sweep. They
 * are then stitched into a graph with coincident endpoints merged, and walked from the first
 * vertex in sorted order to produce the closed output.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// Has no fields, and every call to Compute builds fresh lists, a fresh sweep and a fresh
    /// graph, so nothing carries over between calls.
    /// </summary>
    public class Convolve2d
    {
        /// <summary>
        /// Compares the turn at node i (edges into and out of it) with the turn at node i+1, with
        /// indices wrapped by Calc.Mod so node 0 uses the last node as its predecessor. Returns
        /// true when the two turn signs are opposite, and also when both are zero, because 0 equals
        /// -0 for integers.
        /// </summary>
        private bool IsReflex(Poly2d p, int i)
        {
            Vector2d v1 = (Point2d)p[i] - (Point2d)p[Calc.Mod(i - 1, p.NodeCount)];
            Vector2d v2 = (Point2d)p[Calc.Mod(i + 1, p.NodeCount)] - (Point2d)p[i];
            Vector2d v3 = (Point2d)p[Calc.Mod(i + 2, p.NodeCount)] - (Point2d)p[Calc.Mod(i + 1, p.NodeCount)];

            int isRightTurn1 = Math.Sign(v1.DifferentialAngle(v2));
            int isRightTurn2 = Math.Sign(v2.DifferentialAngle(v3));

            if (isRightTurn1 == -isRightTurn2)
                return true;
            return false;
        }

        /// <summary>
        /// Negating both coordinates is a 180-degree rotation about the origin, which keeps the
        /// winding order, so point order and each bulge value are copied unchanged. The result is
        /// always marked closed.
        /// </summary>
        private Poly2d Reflect(Poly2d p)
        {
            Poly2d reflected = new Poly2d();
            foreach (var node in p.Points)
            {
                reflected.Add(-node.x, -node.y, node.Bulge);
            }
            reflected.Closed = true;
            return reflected;
        }

        /// <summary>
        /// Returns one polygon per pair of pieces: 2 pieces of A and 3 of B give 6 polygons, not a
        /// single merged outline. Because B is reflected first, each result is the convolution of A
        /// with -B rather than with B.
        /// </summary>
        public List<Poly2d> Compute(Poly2d A, Poly2d B)
        {
            List<Poly2d> pieces1 = new();
            List<Poly2d> pieces2 = new();
            List<Poly2d> convolutions = new();

            // Reassigns only the local parameter, since Reflect builds a new polygon and the
            // caller's B is not modified.
            B = Reflect(B);

            Decompose(A, B, pieces1, pieces2);
            List<Poly2d> CBs = new();
            foreach (var piece1 in pieces1)
            {
                foreach (var piece2 in pieces2)
                {
                    var CB = ComputeConvolution(piece1, piece2);
                    CBs.Add(CB);
                }
                
            }
            return CBs;
        }

        /// <summary>
        /// Reuses one Decompose2d and one Region2d for both inputs. The region is cleared in
        /// between so that B's pieces don't include A.
        /// </summary>
        private static void Decompose(Poly2d A, Poly2d B, List<Poly2d> pieces1, List<Poly2d> pieces2)
        {
            Decompose2d d = new Decompose2d();
            Region2d r = new Region2d();
            r.Add(A);
            var rr = d.YMonotonePieces(r);
            pieces1.AddRange(rr.Polys);

            r.Clear();
            r.Add(B);
            rr = d.YMonotonePieces(r);
            pieces2.AddRange(rr.Polys);
        }

        /// <summary>
        /// One edge in the merged angle-sorted list. It records which input it came from, its index
        /// within that piece, its direction angle from start to end, and its direction vector (x,
        /// y) as end minus start.
        /// </summary>
        class CrossSectionNode
        {
            public bool FromFirst;
            public double CrossSectionAngle;
            public double x;
            public double y;

            public int PolySegIndex;
            public override string ToString()
            {
                string str;
                if (FromFirst)
                    str = "first segment ";
                else
                    str = "second segment ";
                str += PolySegIndex.ToString();
                str += " - angle : " + CrossSectionAngle.ToString();
                return str;
            }
        }

        /// <summary>
        /// Edges of both pieces are interleaved in one list ordered by ascending direction angle.
        /// Indices restart at 0 for the second piece, so FromFirst is needed to tell entries apart.
        /// Equal angles have no defined order, since List.Sort is not stable.
        /// </summary>
        private List<CrossSectionNode> GetCrossSectionAngles(Poly2d poly1, Poly2d poly2)
        {
            List<CrossSectionNode> dataList = new();
            int i = 0;
            foreach (Arc2d n in poly1)
            {
                CrossSectionNode node = new CrossSectionNode();
                node.CrossSectionAngle = n.Start.Angle(n.End);

                node.FromFirst = true;
                node.PolySegIndex = i++;
                node.x = n.End.x - n.Start.x;
                node.y = n.End.y - n.Start.y;
                dataList.Add(node);
            }
            i = 0;
            foreach (Arc2d n in poly2)
            {
                CrossSectionNode node = new CrossSectionNode();
                node.CrossSectionAngle = n.Start.Angle(n.End);
                node.FromFirst = false;
                node.PolySegIndex = i++;
                node.x = n.End.x - n.Start.x;
                node.y = n.End.y - n.Start.y;
                dataList.Add(node);
            }
            dataList.Sort((a, b) => a.CrossSectionAngle.CompareTo(b.CrossSectionAngle));
            return dataList;
        }

        /// <summary>
        /// Splits every placed segment at its crossings with the others, so pieces meet only at
        /// endpoints. It then builds a graph from those pieces and traces one closed tour through
        /// it.
        /// </summary>
        private Poly2d ComputeConvolution(Poly2d poly1, Poly2d poly2)
        {
            List<CrossSectionNode> dataList = GetCrossSectionAngles(poly1, poly2);

            PlaneSweep2d sweepLine = new PlaneSweep2d();
            List<Line2d> coverSegments = new();
            // segID starts at 0 and rises once per segment added to both the sweep and
            // coverSegments. A sweep ID is therefore also that segment's index in coverSegments,
            // which the sort and split below rely on.
            int segID = 0;
            _ = DateTime.Now.Ticks;

            // Called once with each piece as the reference: first the second piece's edges are
            // placed at the first piece's vertices, then the reverse.
            AddSegmentsToPlaneSweep(poly1, poly2, dataList, true, sweepLine, coverSegments, ref segID);
            AddSegmentsToPlaneSweep(poly2, poly1, dataList, false, sweepLine, coverSegments, ref segID);

            // Split pieces shorter than this are dropped, but the next piece still starts from the
            // crossing point, so the pieces stay connected.
            double epsilon = 1.0e-6;

            List<PlaneSweepIntersection> intersections = new List<PlaneSweepIntersection>();

            List<Line2d> crossingLines = new();

            sweepLine.Sweep(PlaneSweepIntersect, ref intersections);

            // Orders by owning segment, then by position along it as given by Param, so the loop
            // below meets each segment's crossings from Start to End. Example: crossings at Param
            // 0.7 and 0.2 on one segment are taken 0.2 first.
            intersections.Sort((a, b) =>
            {
                if (a.ID1 != b.ID1)
                    return a.ID1.CompareTo(b.ID1);
                return coverSegments[a.ID1].Param(a.Point).CompareTo(coverSegments[b.ID1].Param(b.Point));
            });

            int m = coverSegments.Count;
            int c = 0;
            // A single cursor c advances through the sorted intersections, which are grouped by
            // ID1 in increasing order, so each segment consumes just its own run. Example: a
            // segment from (0,0) to (4,0) crossed at (1,0) and (3,0) becomes three pieces.
            for (int i = 0; i < m; i++)
            {
                Line2d segment = coverSegments[i];
                Point2d prev = segment.Start;
                while (c < intersections.Count && intersections[c].ID1 == i)
                {
                    if (prev.Distance(intersections[c].Point) > epsilon)
                    {
                        crossingLines.Add(new Line2d(prev, intersections[c].Point));
                    }
                    prev = intersections[c].Point;
                    ++c;
                }
                if (prev.Distance(segment.End) > epsilon)
                {
                    crossingLines.Add(new Line2d(prev, segment.End));
                }
            }

            LinkList<GraphVertex> Vertices = this.ConstructGraphFromSegments(crossingLines);

            // The start vertex is whichever vertex comes first after the graph sorts its vertices
            // with Point.CompareTo.
            GraphVertex startVertex = Vertices.First.Data;

            GraphVertex initialVertex = startVertex;
            Poly2d minkowski = new();
            Region2d r = new Region2d();

            // Picks the outgoing segment with the smallest line angle at the start vertex. If the
            // vertex has only incoming segments, no tour can begin and an exception is thrown.
            Convolve2d.DirectedSegment startSegment = null;
            foreach (var iter in startVertex.Segments)
            {
                if (iter.IsOutSegment(startVertex))
                {
                    if (startSegment == null)
                    {
                        startSegment = iter;
                    }
                    else if (iter.Line.Angle < startSegment.Line.Angle)
                    {
                        startSegment = iter;
                    }
                }
            }
            if (startSegment == null)
            {
                throw new Exception(baa.bgt.Bv());
            }

            Poly2d p = ExtractTour(Vertices, initialVertex, startSegment);

            return p;
        }

        /// <summary>
        /// Takes the side of the node relative to its two neighbours with zero tolerance. Any
        /// result other than Right, including collinear, counts as reflex.
        /// </summary>
        private bool IsReflexBySide(Poly2d vertexList, int node_index)
        {
            Side side = vertexList[node_index].Side(
               vertexList[node_index - 1],
               vertexList[node_index + 1],
               0.0
           );

            return side != Side.Right;
        }
        /// <summary>
        /// For each reference edge, taken in angle order, looks at the node where that edge ends.
        /// If that node is not reflex, it walks the sorted list forward, wrapping past the end,
        /// until it reaches the reference edge that leaves that node. Every other-curve edge passed
        /// on the way lies in angle between the two reference edges and is added translated to the
        /// node. Reference entries met during the walk are skipped.
        /// </summary>
        private void AddSegmentsToPlaneSweep(Poly2d referenceCurve, Poly2d otherCurve, List<CrossSectionNode> sortedList, bool fromFirst, PlaneSweep2d sweepLine, List<Line2d> coverSegments, ref int segID)
        {
            for (int i = 0; i < sortedList.Count; ++i)
            {
                CrossSectionNode dataNode = sortedList[i];
                if (dataNode.FromFirst == fromFirst)
                {

                    // Edge k ends at node k+1, wrapped: on a 4-node curve, edge 3 ends at node 0.
                    int referenceIndex = (dataNode.PolySegIndex + 1) % referenceCurve.NodeCount;



                    if (!IsReflexBySide(referenceCurve, referenceIndex))
                    {

                        int j = i;
                        Point2d offset = referenceCurve.Points[referenceIndex];
                        while (sortedList[j].FromFirst != fromFirst || sortedList[j].PolySegIndex != referenceIndex)
                        {
                            CrossSectionNode dataCoverNode = sortedList[j];
                            if (dataCoverNode.FromFirst == fromFirst)
                            {
                                j = (j + 1) % sortedList.Count;
                                continue;
                            }

                            Point2d otherPoint = otherCurve.Points[dataCoverNode.PolySegIndex];

                            // Start is the node plus the other edge's start point, and end adds
                            // that edge's direction vector. Example: node (1,2) and an other edge
                            // starting at (3,0) with vector (0,1) give a segment from (4,2) to
                            // (4,3).
                            Line2d segment = new Line2d(offset.x + otherPoint.x, offset.y + otherPoint.y, offset.x + otherPoint.x + dataCoverNode.x, offset.y + otherPoint.y + dataCoverNode.y);

                            sweepLine.Add(segment, segID++);

                            coverSegments.Add(segment);

                            j = (j + 1) % sortedList.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callback run by the sweep for each candidate pair. A real crossing is stored twice with
        /// the IDs swapped, so each segment gets its own entry keyed by ID1.
        /// </summary>
        internal PlaneSweepResult PlaneSweepIntersect(IExtents2d e1, IExtents2d e2, int ID1, int ID2, ref List<PlaneSweepIntersection> intersections)
        {
            Line2d line1 = e1 as Line2d;
            Line2d line2 = e2 as Line2d;

            // Chained edges touch where one ends and the next starts, and that contact must not
            // split them. This uses exact floating-point equality.
            if ((line1.Y2 == line2.Y1 && line1.X2 == line2.X1) || (line2.Y2 == line1.Y1 && line2.X2 == line1.X1))
            {
                return PlaneSweepResult.NoIntersectionsFound;
            }

            if (Intersect2d.SegmentSegment(line1, line2, out Point2d p))
            {
                intersections.Add(new PlaneSweepIntersection(p, ID1, ID2));
                intersections.Add(new PlaneSweepIntersection(p, ID2, ID1));
                return PlaneSweepResult.IntersectionsFound;
            }
            return PlaneSweepResult.NoIntersectionsFound;
        }

        /// <summary>
        /// A graph node holding its point and every segment touching it, both incoming and
        /// outgoing.
        /// </summary>
        internal class GraphVertex
        {
            public Point2d Point;

            public LinkList<Convolve2d.DirectedSegment> Segments = new LinkList<Convolve2d.DirectedSegment>();

            public override string ToString()
            {
                return Point.ToString() + baa.bgt.KI() + Segments.Count.ToString() + baa.bgt.aL();
            }
        }

        internal class DirectedSegment
        {
            public Line2d Line;
            public Convolve2d.GraphVertex Origin;
            public Convolve2d.GraphVertex Target;

            /// <summary>
            /// Compares by reference, so the result follows merges that repoint Origin to the
            /// surviving vertex.
            /// </summary>
            public bool IsOutSegment(Convolve2d.GraphVertex vertex)
            {
                return vertex == Origin;
            }
        }

        /// <summary>
        /// First creates a separate vertex for each end of each segment, then merges vertices that
        /// coincide.
        /// </summary>
        private LinkList<GraphVertex> ConstructGraphFromSegments(List<Line2d> coverSegments)
        {
            LinkList<GraphVertex> vertices = new LinkList<GraphVertex>();
            double epsilon;
            foreach (var segment in coverSegments)
            {
                Convolve2d.GraphVertex vertexOrigin = new Convolve2d.GraphVertex();
                Convolve2d.GraphVertex vertexTarget = new Convolve2d.GraphVertex();
                Convolve2d.DirectedSegment directedSegment = new Convolve2d.DirectedSegment();
                directedSegment.Target = vertexTarget;
                directedSegment.Origin = vertexOrigin;
                directedSegment.Line = segment;
                vertexOrigin.Segments.AddLast(directedSegment);
                vertexTarget.Segments.AddLast(directedSegment);
                vertexOrigin.Point = segment.Start;
                vertexTarget.Point = segment.End;
                vertices.AddLast(vertexOrigin);
                vertices.AddLast(vertexTarget);
            }
            // After sorting, coincident points are searched only in the run of following vertices
            // whose y is below the current y plus 1e-9. The run ends at the first vertex at or
            // above that bound.
            vertices.Sort((a, b) => a.Point.CompareTo(b.Point));
            epsilon = 1.0e-9;
            LinkListNode<Convolve2d.GraphVertex> current_vertex = vertices.First;
            while (current_vertex != null)
            {
                double yUpperBound = current_vertex.Data.Point.y + epsilon;
                LinkListNode<Convolve2d.GraphVertex> next_vertex = current_vertex.Next;
                while (next_vertex != null && next_vertex.Data.Point.y < yUpperBound)
                {
                    // Points closer than 1e-6 (squared 1e-12) are merged. Each segment of the
                    // duplicate is repointed, at the end it was attached by, to the kept vertex
                    // and added to that vertex's list. The duplicate is then erased, and Erase
                    // yields the node after it.
                    if (next_vertex.Data.Point.SquaredDistance(current_vertex.Data.Point) < 1.0e-12)
                    {
                        foreach (var segment in next_vertex.Data.Segments)
                        {
                            if (segment.IsOutSegment(next_vertex.Data))
                            {
                                segment.Origin = current_vertex.Data;
                            }
                            else
                            {
                                segment.Target = current_vertex.Data;
                            }
                            current_vertex.Data.Segments.AddLast(segment);
                        }
                        next_vertex = vertices.Erase(next_vertex);
                    }
                    else
                    {
                        next_vertex = next_vertex.Next;
                    }
                }
                current_vertex = current_vertex.Next;
            }

            current_vertex = vertices.First;
            while (current_vertex != null)
            {
                // With two or fewer segments, stepping to the next entry gives the same result in
                // either order, so only busier vertices are sorted. Angles point away from the
                // vertex: an outgoing line's own angle, or for an incoming line the angle from its
                // end back to its start.
                if (current_vertex.Data.Segments.Count > 2)
                {
                    var anchor = current_vertex;
                    current_vertex.Data.Segments.Sort((a, b) =>
                    {
                        double angle_a;
                        if (a.IsOutSegment(anchor.Data))
                        {
                            angle_a = a.Line.Angle;
                        }
                        else
                        {
                            angle_a = a.Line.End.Angle(a.Line.Start);
                        }
                        double angle_b;
                        if (b.IsOutSegment(anchor.Data))
                        {
                            angle_b = b.Line.Angle;
                        }
                        else
                        {
                            angle_b = b.Line.End.Angle(b.Line.Start);
                        }

                        return angle_a.CompareTo(angle_b);
                    });
                }
                current_vertex = current_vertex.Next;
            }
            return vertices;
        }

        /// <summary>
        /// At each vertex reached, finds the arriving segment in that vertex's list and steps
        /// forward cyclically, wrapping to the first entry, until an outgoing segment turns up.
        /// That segment becomes the next edge. Throws if the arriving segment is missing or if a
        /// full circle finds no outgoing segment. Stops when a segment's target is the start
        /// vertex.
        /// </summary>
        private Poly2d ExtractTour(LinkList<GraphVertex> vertexList, GraphVertex initialVertex, Convolve2d.DirectedSegment initialSegment)
        {
            Poly2d convolutionPoly = new Poly2d();
            convolutionPoly.Add(initialSegment.Line);
            do
            {
                Convolve2d.GraphVertex currentVertex = initialSegment.Target;
                LinkListNode<Convolve2d.DirectedSegment> initialSegNode = currentVertex.Segments.Find(initialSegment);
                LinkListNode<Convolve2d.DirectedSegment> nextSegment = initialSegNode;

                if (initialSegNode == null)
                {
                    throw new Exception(baa.bgt.BW());
                }

                do
                {
                    nextSegment = nextSegment.Next;
                    if (nextSegment == null)
                    {
                        nextSegment = currentVertex.Segments.First;
                    }

                    if (nextSegment == initialSegNode)
                    {
                        throw new Exception(baa.bgt.Bw());
                    }
                } while (!nextSegment.Data.IsOutSegment(currentVertex));
                initialSegment = nextSegment.Data;
                convolutionPoly.Add(initialSegment.Line);
            } while (initialSegment.Target != initialVertex);
            // Pop drops the last added entry, and the polygon is then marked closed.
            convolutionPoly.Pop();
            convolutionPoly.Closed = true;
            return convolutionPoly;
        }
    }
}
