/*
 * Builds closed polygons out of a set of directed lines. Add stores each line as a Segment with
 * its own start and end Node, and each node lists that segment. ToRegion is called once, after
 * every Add. It first merges nodes that lie within 1e-6 of each other, so touching segments share
 * one node. It then walks the unused segments, at each node taking the outgoing segment with the
 * smallest clockwise turn from the way back. Only walks that return to their starting point become
 * polygons in the result.
 */
using System;

namespace DALVEREX.Telnora
{
  internal class RegionBuilder
  {
    /// <summary>
    /// Add a line to the set.
    /// </summary>
    public void Add(DALVEREX.Telnora.Line2d line)
    {
      // Lines of zero length are skipped, so no segment starts and ends at the same node.
      if(line.Length <= 0)
      {
        return;
      }

      Segment segment = new Segment(line);
      Node start = new Node();
      Node end = new Node();

      // Each node begins with only this segment in its lines list. MergeNodes later pools the
      // lists of coincident nodes.
      start.Set(segment, true);
      end.Set(segment, false);

      segment.start = start;
      segment.end = end;

      m_lines.Insert(null, segment);
      m_nodes.Insert(null, start);
      m_nodes.Insert(null, end);
    }

    /// <summary>
    /// Convert to regions.
    /// When this is called, don't add any more elements to the set.
    /// </summary>
    /// <returns>Result.</returns>
    public DALVEREX.Telnora.Region2d ToRegion()
    {
      MergeNodes();

      while(m_lines.Count > 0)
      {
        Segment segment = m_lines.First.Data;
        // The segment is removed before tracing, so segments already used by an earlier trace are
        // simply discarded here.
        m_lines.Erase(m_lines.First);
        if(!segment.used)
        {
          TracePoly(segment);
        }
      }

      return m_res;
    }

    private void TracePoly(Segment segment)
    {
      DALVEREX.Telnora.Poly2d poly = new DALVEREX.Telnora.Poly2d();

      // NextSegment returns null when no unused outgoing segment is left, and that ends an open
      // walk.
      for(; segment != null; segment = NextSegment(segment))
      {
        poly.Add(segment.line);
        segment.used = true;

        if(poly.Start.Distance(poly.End) <= 1e-06)
        {
          poly.Closed = true;
          break;
        }
      }

      // An open walk is dropped, but its segments stay marked used, so they cannot start or join
      // another polygon.
      if(poly.EdgeCount > 0 && poly.Closed)
      {
        m_res.Add(poly);
      }
    }

    private Segment NextSegment(Segment segment)
    {
      /* From the current line's end point, look around until we find the
      most right hand one, turn 180 degrees back, then look for point with
      least difference, which will be a right turn.
      */
      double back = DALVEREX.Telnora.Calc.NormalizeAngle(segment.line.Angle + Math.PI);
      Segment best = null;
      double bestDiff = 0;

      foreach(Segment candidate in segment.end.lines)
      {
        // The segment that runs exactly back along the current one is never taken, so a pair of
        // opposite lines does not form a two-edge loop.
        if(candidate.start != segment.end || candidate.end != segment.start)
        {
          // Only unused segments leaving this end node qualify. Segments that merely arrive here
          // are skipped.
          if(!candidate.used && candidate.start == segment.end)
          {
            double angle = candidate.line.Angle;
            double diff = DALVEREX.Telnora.Calc.AngularDifferance(back, angle, DALVEREX.Telnora.Direction.CW);

            if(best == null || diff < bestDiff)
            {
              bestDiff = diff;
              best = candidate;
            }
          }
        }
      }

      return best;
    }

    private void MergeNodes()
    {
      m_nodes.Sort();
      DALVEREX.Telnora.LinkListNode<Node> current = m_nodes.First;
      while(current != null)
      {
        DALVEREX.Telnora.LinkListNode<Node> next = current.Next;
        if(next == null)
        {
          break;
        }

        // After sorting, only neighbouring nodes are compared. Current is not advanced after a
        // merge, so a run of several close nodes collapses into one.
        if(next.Data.point.Distance(current.Data.point) < 1e-06)
        {
          foreach(Segment segment in next.Data.lines)
          {
            // Each moved segment is repointed at the surviving node, so later walks reach the same
            // node from either side.
            if(segment.start == next.Data)
            {
              segment.start = current.Data;
            }
            else if(segment.end == next.Data)
            {
              segment.end = current.Data;
            }

            current.Data.lines.Insert(null, segment);
          }

          m_nodes.Erase(next);
        }
        else
        {
          current = current.Next;
        }
      }
    }

    private DALVEREX.Telnora.LinkList<Segment> m_lines = new DALVEREX.Telnora.LinkList<Segment>();
    private DALVEREX.Telnora.LinkList<Node> m_nodes = new DALVEREX.Telnora.LinkList<Node>();
    private DALVEREX.Telnora.Region2d m_res = new DALVEREX.Telnora.Region2d();

    // ------------------------------------------------------------------------
    internal class Node:IComparable
    {
      public DALVEREX.Telnora.Point2d point;
      public DALVEREX.Telnora.LinkList<Segment> lines = new DALVEREX.Telnora.LinkList<Segment>();

      public Node()
      {

      }

      public Node(Node other)
      {
        point = other.point;
        // The copy shares the other node's lines list instead of getting its own.
        lines = other.lines;
      }

      public void Set(Segment segment, bool atStart)
      {
        point = new DALVEREX.Telnora.Point2d(atStart ? segment.line.Start : segment.line.End);
        lines.Insert(null, segment);
      }

      public int CompareTo(object obj)
      {
        Node other = obj as Node;

        // Points within 1e-6 compare as equal, so the sort treats coincident nodes as ties.
        if(point.Distance(other.point) < 1e-06)
        {
          return 0;
        }

        return point.CompareTo(other.point);
      }
    } // Node
    // ------------------------------------------------------------------------
    internal class Segment
    {
      public DALVEREX.Telnora.Line2d line;
      public Node start;
      public Node end;
      public bool used;

      public Segment(DALVEREX.Telnora.Line2d source)
      {
        line = new DALVEREX.Telnora.Line2d(source);
      }

      public Segment(Segment other)
      {
        line = new DALVEREX.Telnora.Line2d(other.line);
        start = new Node(other.start);
        end = new Node(other.end);
        used = other.used;
      }
    } // Segment
  }
}
