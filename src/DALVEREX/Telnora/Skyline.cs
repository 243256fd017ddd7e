/*
 * Computes the upper envelope of a set of 2D segments seen from a chosen direction. The segments
 * are rotated by an angle, the highest one over each X is kept, and the result is rotated back.
 * Skyline works on Line2d values with small tolerances and returns a Poly2d, while SkylineInt
 * works on integer Clipper points, rounding after each rotation, and returns a point list. Both
 * seed the envelope with a horizontal base line one unit below everything, sort the segments by
 * their left X and feed them to Insert. Insert walks the envelope list and splits pieces wherever
 * the new segment rises above them.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
    public class Skyline
    {
        /// <summary>
        /// Rotation applied to every added line; Compute applies its negative to the result.
        /// </summary>
        private double ang;
        /// <summary>
        /// Rotated, non-vertical lines, each oriented left to right.
        /// </summary>
        private List<Line2d> ldlist = new List<Line2d>();
        /// <summary>
        /// Bounds of the kept rotated lines; Compute builds the base line from its bottom corners.
        /// </summary>
        private Extents2d ex = new Extents2d();

        public Skyline(double ang)
        {
            this.ang = ang;
        }
        /// <summary>
        /// Each Arc2d of the polyline contributes only the straight chord from its Start to its
        /// End.
        /// </summary>
        public void Add(Poly2d pl)
        {
            foreach (Arc2d item in pl)
            {
                Add(new Line2d(item.Start, item.End));
            }
        }
        public void Add(Line2d l)
        {
            l.Rotate(ang);
            // Lines that are empty or vertical after rotation cover no X range and cannot shape
            // the envelope.
            if (l.Length <= 1e-06)
            {
                return;
            }
            if (l.Start.X == l.End.X)
            {
                return;
            }
            // Orienting every line left to right lets Compute sort by Start.X and lets Insert
            // treat Start as the left end.
            if (l.Start.X > l.End.X)
            {
                l.Reverse();
            }
            ex.Append(l.Extents);
            ldlist.Add(l);
        }
        public Poly2d Compute()
        {
            // Sorting by left end means each new line starts near the right of what is already
            // merged, so Insert's backward search from the last node stays short.
            ldlist.Sort((a2, b) => {
                return a2.Start.X.CompareTo(b.Start.X);
            });

            LinkList<Line2d> linkList = new LinkList<Line2d>();
            Point2d bottomLeft = new Point2d(ex.BottomLeft);
            Point2d bottomRight = new Point2d(ex.BottomRight);
            // The base runs one unit below the bounds across their full width, so every line lies
            // above it: a bounds bottom at y 5 puts the base at y 4.
            bottomLeft.y--;
            bottomRight.y--;
            linkList.AddLast(new Line2d(bottomLeft, bottomRight));
            foreach (Line2d item in ldlist)
            {
                // Also skips lines narrower than 1e-5 in X, which Add's exact comparison lets
                // through.
                if (!Calc.Equals(item.Start.X, item.End.X, 1e-05))
                {
                    Insert(item, linkList);
                }
            }
            Poly2d poly2d = new Poly2d();
            foreach (Line2d item2 in linkList)
            {
                // Keeps only pieces with both ends at least 0.1 above the base, which removes the
                // stretches of base no line covered; with the base at y 4, both ends need y 4.1 or
                // more.
                if (item2.Start.y >= bottomLeft.y + 0.1 && item2.End.y >= bottomLeft.y + 0.1 && !Calc.Equals(item2.Start.X, item2.End.X, 1e-05))
                    poly2d.Add(item2);
            }
            // Undoes the rotation so the result is in the input's coordinates.
            poly2d.Rotate(-ang);
            return poly2d;
        }

        /// <summary>
        /// Merges newLine into the envelope, a chain of pieces ordered by X that spans the base
        /// line's range. It first steps back from the last node to the last piece starting at or
        /// left of newLine, then walks right. Each step clips newLine to the current piece,
        /// compares their heights at the clipped ends, and then keeps the piece, replaces it or
        /// splits it at their crossing. The part of newLine beyond the piece is carried to the next
        /// step.
        /// </summary>
        private void Insert(
            Line2d newLine,
            LinkList<Line2d> lines)
        {
            LinkListNode<Line2d> linkListNode = lines.Last;
            // The search stops at First, so a line starting left of every piece is compared from
            // the first one.
            while (linkListNode != lines.First)
            {
                Line2d data = linkListNode.Data;
                if (newLine.Start.X >= data.Start.X)
                {
                    break;
                }
                linkListNode = linkListNode.Prev;
            }
            while (linkListNode != null)
            {
                // Stops once newLine is used up: null after its last clip, or shorter than 1e-6.
                if (newLine != null && newLine.Length > 1E-06)
                {
                    Line2d data2 = linkListNode.Data;
                    // A piece starting at or right of newLine's end cannot overlap it, so the loop
                    // ends at the break below.
                    if (data2.Start.X < newLine.End.X)
                    {
                        Line2d line2d = null;
                        // newLine reaches past this piece, so it is cut at the piece's end X and
                        // line2d keeps the right part. Example: newLine from x 2 to 8 over a piece
                        // ending at x 5 becomes 2 to 5, with 5 to 8 carried on.
                        if (newLine.End.X > data2.End.X)
                        {
                            Point2d point2d = new Point2d(data2.End.X, Calc.GetY(newLine.Start, newLine.End, data2.End.x));
                            line2d = new Line2d(point2d, newLine.End);
                            newLine.End = point2d;
                        }
                        // Points on the piece's line at newLine's two end X values; num and num2
                        // are how far newLine lies above them.
                        Point2d point2d2 = new Point2d(newLine.Start.x, Calc.GetY(data2.Start, data2.End, newLine.Start.x));
                        Point2d point2d3 = new Point2d(newLine.End.x, Calc.GetY(data2.Start, data2.End, newLine.End.x));
                        double num = newLine.Start.Y - point2d2.y;
                        double num2 = newLine.End.Y - point2d3.y;
                        // newLine is on or above the piece at both ends, within 1e-6. The piece is
                        // replaced by its part left of newLine, newLine itself and its part to the
                        // right, and any part shorter than 1e-6 is skipped.
                        if (num > -1E-06 && num2 > -1E-06)
                        {
                            Line2d line2d2 = new Line2d(data2.Start, point2d2);
                            Line2d element = new Line2d(newLine.Start, newLine.End);
                            Line2d element2 = new Line2d(point2d3, data2.End);
                            // Continues from the node Erase returns, which is then compared with
                            // the carried part of newLine.
                            linkListNode = lines.Erase(linkListNode);
                            if (line2d2.Length > 1E-06)
                                lines.Insert(linkListNode, line2d2);
                            if (element.Length > 1E-06)
                                lines.Insert(linkListNode, element);
                            if (element2.Length > 1E-06)
                                lines.Insert(linkListNode, element2);
                            newLine = line2d;
                        }
                        else  if (num < 1E-06 && num2 < 1E-06)
                        {
                            linkListNode = linkListNode.Next;
                            newLine = line2d;
                        }
                        else
                        {
                            Point2d crossing;
                            // The ends lie on opposite sides, so the side newLine starts on
                            // decides which half of it shows.
                            bool flag1 = Intersect2d.SegmentSegment(newLine, data2, out crossing);
                            // newLine starts above: the envelope becomes the piece up to newLine's
                            // start, newLine up to the crossing, then the piece from the crossing
                            // on.
                            if (flag1 && num > 0.0)
                            {
                                Line2d line = new Line2d(data2.Start, point2d2);
                                Line2d element3 = new Line2d(newLine.Start, crossing);
                                Line2d element4 = new Line2d(crossing, data2.End);
                                linkListNode = lines.Erase(linkListNode);
                                if (line.Length > 1E-06)
                                    lines.Insert(linkListNode, line);
                                if (element3.Length > 1E-06)
                                    lines.Insert(linkListNode, element3);
                                if (element4.Length > 1E-06)
                                    lines.Insert(linkListNode, element4);
                                newLine = line2d;
                            }
                            else if (flag1 && num <= 0.0)
                            {
                                Line2d line3 = new Line2d(data2.Start, crossing);
                                Line2d element5 = new Line2d(crossing, newLine.End);
                                Line2d element6 = new Line2d(point2d3, data2.End);
                                linkListNode = lines.Erase(linkListNode);
                                if (line3.Length > 1E-06)
                                    lines.Insert(linkListNode, line3);
                                if (element5.Length > 1E-06)
                                    lines.Insert(linkListNode, element5);
                                if (element6.Length > 1E-06)
                                    lines.Insert(linkListNode, element6);
                                newLine = line2d;
                            }
                            else
                            {
                                // No crossing was found, so the piece stays as it is.
                                linkListNode = linkListNode.Next;
                                newLine = line2d;
                            }
                        }
                        // Loops even when newLine has become null; the check at the top then ends
                        // the loop.
                        continue;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Integer counterpart of Skyline on Clipper.IntPoint values, where rounding takes the place of
    /// Skyline's tolerances and all comparisons are exact.
    /// </summary>
    public class SkylineInt
    {
        private double ang;

        private double cos;

        private double sin;

        /// <summary>
        /// cos and sin rotate inputs by ang; atc and ats rotate results back by -ang.
        /// </summary>
        private double atc;

        private double ats;

        /// <summary>
        /// Start at the extreme long values so the first added segment sets the bounds; only minY
        /// is tracked because the base line just has to sit below everything.
        /// </summary>
        private long minX = 9223372036854775807L;

        private long maxX = -9223372036854775808L;

        private long minY = 9223372036854775807L;

        private List<Pair<Clipper.IntPoint, Clipper.IntPoint>> lines = new List<Pair<Clipper.IntPoint, Clipper.IntPoint>>();

        public SkylineInt(double ang)
        {
            this.ang = ang;
            cos = Math.Cos(ang);
            sin = Math.Sin(ang);
            atc = Math.Cos(0.0 - ang);
            ats = Math.Sin(0.0 - ang);
        }

        /// <summary>
        /// Rotates p about the origin by ang in place, rounding each coordinate to the nearest
        /// integer.
        /// </summary>
        private void Rotp(ref Clipper.IntPoint p)
        {
            double num = (double)p.X * cos - (double)p.Y * sin;
            double num2 = (double)p.Y * cos + (double)p.X * sin;
            p.X = Dins(num);
            p.Y = Dins(num2);
        }

        /// <summary>
        /// Inverse of Rotp; both steps round, so a point rotated forward and back can differ from
        /// the original by rounding.
        /// </summary>
        private void Transforp(ref Clipper.IntPoint p)
        {
            double num = (double)p.X * atc - (double)p.Y * ats;
            double num2 = (double)p.Y * atc + (double)p.X * ats;
            p.X = Dins(num);
            p.Y = Dins(num2);
        }

        /// <summary>
        /// Rounds half away from zero, since the cast truncates toward zero: 2.5 gives 3 and -2.5
        /// gives -3.
        /// </summary>
        private long Dins(double a)
        {
            if (a >= 0.0)
            {
                return (long)(a + 0.5);
            }
            return (long)(a - 0.5);
        }

        public void Add(Clipper.IntPoint pa, Clipper.IntPoint pb)
        {
            // Rotates copies, so the caller's points keep their coordinates.
            Clipper.IntPoint intPoint = new Clipper.IntPoint(pa);
            Clipper.IntPoint intPoint2 = new Clipper.IntPoint(pb);
            Rotp(ref intPoint);
            Rotp(ref intPoint2);
            // A segment that is vertical after rotation and rounding has no X extent and is
            // skipped, as is a segment whose two points coincide.
            if (intPoint.X == intPoint2.X)
            {
                return;
            }
            Pair<Clipper.IntPoint, Clipper.IntPoint> item = new Pair<Clipper.IntPoint, Clipper.IntPoint>();
            // Stores the segment with First as its left end.
            if (intPoint.X > intPoint2.X)
            {
                item.First = intPoint2;
                item.Second = intPoint;
            }
            else
            {
                item.First = intPoint;
                item.Second = intPoint2;
            }
            if (intPoint.X < minX)
            {
                minX = intPoint.X;
            }
            if (intPoint2.X < minX)
            {
                minX = intPoint2.X;
            }
            if (intPoint.X > maxX)
            {
                maxX = intPoint.X;
            }
            if (intPoint2.X > maxX)
            {
                maxX = intPoint2.X;
            }
            if (intPoint.Y < minY)
            {
                minY = intPoint.Y;
            }
            if (intPoint2.Y < minY)
            {
                minY = intPoint2.Y;
            }
            lines.Add(item);
        }

        /// <summary>
        /// Returns an empty list when nothing was added. Otherwise the points form a polyline that
        /// runs left to right in rotated space, and stretches of base line that no segment covered
        /// stay in it, rotated back like the rest.
        /// </summary>
        public List<Clipper.IntPoint> Compute()
        {
            if (lines.Count <= 0)
            {
                return new List<Clipper.IntPoint>();
            }

            lines.Sort((a,b)=> {
                return a.First.X.CompareTo(b.First.X);
            });

            LinkList<Pair<Clipper.IntPoint, Clipper.IntPoint>> linkList = new LinkList<Pair<Clipper.IntPoint, Clipper.IntPoint>>();
            // The base segment runs one unit below the lowest rotated point from the smallest to
            // the largest X, so every segment inserted lies over it.
            linkList.AddLast(new Pair<Clipper.IntPoint, Clipper.IntPoint>(new Clipper.IntPoint(minX, minY - 1), new Clipper.IntPoint(maxX, minY - 1)));
            foreach (Pair<Clipper.IntPoint, Clipper.IntPoint> line in lines)
            {
                Insert(line.First, line.Second, linkList);
            }
            List<Clipper.IntPoint> list = new List<Clipper.IntPoint>();
            foreach (Pair<Clipper.IntPoint, Clipper.IntPoint> item in linkList)
            {
                Clipper.IntPoint intPoint = new Clipper.IntPoint(item.First);
                Clipper.IntPoint intPoint2 = new Clipper.IntPoint(item.Second);
                Transforp(ref intPoint);
                Transforp(ref intPoint2);
                // Neighbouring envelope pieces share endpoints, so a start point equal to the last
                // output point is not repeated; every end point is added.
                if (list.Count <= 0 || list[list.Count - 1].X != intPoint.X|| list[list.Count - 1].Y != intPoint.Y)
                    list.Add(intPoint);
                list.Add(intPoint2);
            }
            return list;
        }

        /// <summary>
        /// Gives the rounded Y of the line through a and b at x: (x - a.X) divided by the run per
        /// unit of rise, plus a.Y. Example: a (0,0), b (10,5) and x 4 give 4 / (10/5) = 2. A
        /// vertical or horizontal line returns a.Y.
        /// </summary>
        private long GetY(Clipper.IntPoint a, Clipper.IntPoint b, long x)
        {
            long num = b.X - a.X;
            long num2 = b.Y - a.Y;
            if (num == 0L)
            {
                return a.Y;
            }
            if (num2 != 0L)
            {
                return Dins((double)(x - a.X) / ((double)num / (double)num2)) + a.Y;
            }
            return a.Y;
        }

        /// <summary>
        /// Same merge as Skyline.Insert, on integer endpoints newP0 (left) and newP1 (right). Each
        /// step clips the new segment to the current piece, compares heights exactly and updates
        /// the list. The clipped-off right part, p to p2, is carried to the next step.
        /// </summary>
        private void Insert(Clipper.IntPoint newP0, Clipper.IntPoint newP1, LinkList<Pair<Clipper.IntPoint, Clipper.IntPoint>> lines)
        {
            LinkListNode<Pair<Clipper.IntPoint, Clipper.IntPoint>> linkListNode = lines.Last;
            while (linkListNode != lines.First)
            {
                Clipper.IntPoint first = linkListNode.Data.First;
                if (newP0.X >= first.X)
                {
                    break;
                }
                linkListNode = linkListNode.Prev;
            }
            while (linkListNode != null)
            {
                // A zero-width remainder ends the merge. When no clip happened, p and p2 both
                // equal newP1, so the carried part has zero width and the next pass stops here.
                if (newP0.X == newP1.X) break;
                Clipper.IntPoint first2 = linkListNode.Data.First;
                Clipper.IntPoint second = linkListNode.Data.Second;
                if (first2.X < newP1.X)
                {
                    Clipper.IntPoint p = new Clipper.IntPoint(newP1);
                    Clipper.IntPoint p2 = new Clipper.IntPoint(newP1);
                    // Clips at the piece's right end X, with p2 keeping the original end and p the
                    // cut point. Example: a segment from x 2 to 8 over a piece ending at x 5
                    // becomes 2 to 5, with 5 to 8 carried.
                    if (newP1.X > second.X)
                    {
                        p2 = new Clipper.IntPoint(newP1.X, newP1.Y);
                        newP1.Y = GetY(newP0, newP1, second.X);
                        newP1.X = second.X;
                        p = new Clipper.IntPoint(newP1.X, newP1.Y);
                    }
                    Clipper.IntPoint p3 = new Clipper.IntPoint(newP0.X, GetY(first2, second, newP0.X));
                    Clipper.IntPoint p4 = new Clipper.IntPoint(newP1.X, GetY(first2, second, newP1.X));
                    long num = newP0.Y - p3.Y;
                    long num2 = newP1.Y - p4.Y;
                    // On or above at both ends, ties included: the piece is replaced. The pieces
                    // go to Insert right to left, each anchored on the node the previous Insert
                    // returned: right remainder, new segment, left remainder, with zero-width ones
                    // skipped.
                    if (num >= 0 && num2 >= 0)
                    {
                        linkListNode = lines.Erase(linkListNode);
                        LinkListNode<Pair<Clipper.IntPoint, Clipper.IntPoint>> linkListNode2 = linkListNode;
                        if (p4.X != second.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(p4, second));
                        if (newP0.X != newP1.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(newP0, newP1));
                        if (first2.X != p3.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(first2, p3));
                        newP0 = p;
                        newP1 = p2;
                        // Resumes at the node Erase returned.
                        linkListNode = linkListNode2;
                        continue;
                    }
                    // On or below at both ends, and not above at both, so the piece stays and the
                    // walk moves right with the carried part.
                    if (num <= 0 && num2 <= 0)
                    {
                        linkListNode = linkListNode.Next;
                        newP0 = p;
                        newP1 = p2;
                        continue;
                    }
                    // The ends lie on opposite sides, so find where the new segment crosses the
                    // piece.
                    bool flag = Intersect2I(newP0, newP1, first2, second, out Clipper.IntPoint result);
                    // Starts above: the piece up to the new start, the new segment up to the
                    // crossing, then the piece from the crossing on.
                    if (flag && num > 0)
                    {
                        linkListNode = lines.Erase(linkListNode);
                        LinkListNode<Pair<Clipper.IntPoint, Clipper.IntPoint>> linkListNode3 = linkListNode;
                        if (result.X != second.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(result, second));
                        if (newP0.X != result.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(newP0, result));
                        if (first2.X != p3.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(first2, p3));
                        newP0 = p;
                        newP1 = p2;
                        linkListNode = linkListNode3;
                        continue;
                    }
                    // Starts below: the piece up to the crossing, the new segment from there to
                    // its end, then the piece right of the new end.
                    if (flag && num <= 0)
                    {
                        linkListNode = lines.Erase(linkListNode);
                        LinkListNode<Pair<Clipper.IntPoint, Clipper.IntPoint>> linkListNode4 = linkListNode;
                        if (p4.X != second.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(p4, second));
                        if (result.X != newP1.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(result, newP1));
                        if (first2.X != result.X)
                            linkListNode = lines.Insert(linkListNode, new Pair<Clipper.IntPoint, Clipper.IntPoint>(first2, result));
                        newP0 = p;
                        newP1 = p2;
                        linkListNode = linkListNode4;
                        continue;
                    }
                    linkListNode = linkListNode.Next;
                    newP0 = p;
                    newP1 = p2;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Intersects segment pa-pb with segment pc-pd. num is the denominator shared by both
        /// parameters and is zero for parallel lines. num2 is the position along pa-pb and num3
        /// along pc-pd, and both must lie between 0 and 1, ends included. The point is rebuilt from
        /// pa by rounding.
        /// </summary>
        private bool Intersect2I(Clipper.IntPoint pa, Clipper.IntPoint pb, Clipper.IntPoint pc, Clipper.IntPoint pd, out Clipper.IntPoint result)
        {
            result = default(Clipper.IntPoint);
            long num = pa.X * (pd.Y - pc.Y) + pb.X * (pc.Y - pd.Y) + pd.X * (pb.Y - pa.Y) + pc.X * (pa.Y - pb.Y);
            if (Math.Abs(num) <= 0)
            {
                return false;
            }
            double num2 = (double)(pa.X * (pd.Y - pc.Y) + pc.X * (pa.Y - pd.Y) + pd.X * (pc.Y - pa.Y)) / (double)num;
            if (num2 < 0.0 || num2 > 1.0)
            {
                return false;
            }
            double num3 = (double)(-(pa.X * (pc.Y - pb.Y) + pb.X * (pa.Y - pc.Y) + pc.X * (pb.Y - pa.Y))) / (double)num;
            if (num3 < 0.0 || num3 > 1.0)
            {
                return false;
            }
            result = new Clipper.IntPoint(pa.X + Dins(num2 * (double)(pb.X - pa.X)), pa.Y + Dins(num2 * (double)(pb.Y - pa.Y)));
            return true;
        }
    }

}
