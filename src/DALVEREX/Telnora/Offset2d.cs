namespace DALVEREX.Telnora
{
    using System;
    using System.Collections.Generic;

  /// <summary>
  /// Provides methods to offset <see cref="Poly2d"/> and similar objects.
  /// </summary>
  public class Offset2d
  {
    /// <summary>
    /// Compute a counterclockwise offset of this boundary and return the trimmed result, in which
    /// self-intersections and overshoots are removed.
    /// </summary>
    /// <param name="pline">Polyline to offset</param>
    /// <param name="signedDist">
    /// Signed distance to offset. If the counterclockwise side of the polyline is considered
    /// to be the "inside", then a positive distance parameter offsets <i>inward</i>, and a
    /// negative distance offsets <i>outward</i>.
    /// </param>
    /// <param name="maxDist">
    /// When offsetting over a non-tangential arc-edge transition, an extension edge is constructed
    /// that joins the two edges. The extension is always tangential to the arc-edge. So that the
    /// extension never become too long, the extension edge is limited to gap length at this parameter.
    /// </param>
    /// <param name="type">Controls the behavior at sharp joins between non-tangential edges.</param>
    public static Region2d GetTrimmed(Poly2d pline, double signedDist, double maxDist, OffsetGapType type)
    {
      Region2d res = new Region2d();
      int id = 0;
      int untrimmedSourceEdgeCount;
      // The first polyline returned begins with the untrimmed offset, so the first
      // untrimmedSourceEdgeCount tags assigned below belong to its edges.
      List<Poly2d> untrimmed = _getTrimmed_GetUntrimmedTrimmingPolys(pline, signedDist, maxDist, type, out untrimmedSourceEdgeCount);

      // Tag all arcs.
      foreach (Poly2d p in untrimmed)
      {
        // Tags run on across all polylines, so each edge gets a distinct integer; e.g. an
        // untrimmed offset with 5 edges gets 0..4 and the trimming boundary continues from 5.
        for (int i = 0; i < p.NodeCount; i++)
        {
          p[i].Tag = id++;
        }
      }

      // Union all untrimmed polylines.
      Region2d regionUnion = PolyClip2d.Union(untrimmed, false, true);

      // Keep only arcs that stem from the untrimmed offset.
      List<Arc2d> arcPool = new List<Arc2d>();
      // The union is expected to carry the edge tags through, so each surviving piece can be
      // traced back to the edge it came from.
      foreach (Poly2d p in regionUnion)
      {
        foreach (Arc2d arc in p)
        {
          // Pieces tagged at or above the count come from the opposite offset or the end caps,
          // which only cut away overshoots, and are dropped.
          if ((int)arc.Tag < untrimmedSourceEdgeCount)
          {
            arcPool.Add(arc);
          }
        }
      }

      // The kept pieces need not form one chain any more, so they are regrouped by matching end
      // points.
      Region2d ret = ConstructPolys(arcPool);

      return ret;
    }

    /// <summary>
    /// Given a set of edges, 
    /// put them into one or more polylines with linear tolerance 1e-6.
    /// </summary>
    /// <param name="arcs">List of edges to put in polylines.</param>
    /// <returns>Polylines.</returns>
    private static Region2d ConstructPolys(List<Arc2d> arcs)
    {
      Region2d res = new Region2d();
      foreach (Arc2d arc in arcs)
      {
        bool handled = false;
        // Chaining is greedy and order dependent: an edge is appended to the first polyline whose
        // end lies within 1e-6 of its start (squared 1e-12). Edges are never prepended, and chains
        // are not merged later.
        foreach (Poly2d p in res.Polys)
        {
          if (p.End.SquaredDistance(arc.Start) < 1e-12)
          {
            p.Add(arc);
            handled = true;
            break;
          }
        }

        if (!handled)
        {
          // No polyline ends at this edge's start, so it opens a new chain.
          Poly2d p = new Poly2d();
          p.Add(arc);
          res.AddRaw(p);
        }
      }

      foreach (Poly2d p in res)
      {
        // Each chain is offered closure with tolerance 1e-6, the same tolerance used for chaining.
        p.TryClose(1e-6);
      }

      return res;
    }

    /// <summary>
    /// Get the trimming polylines for building a trimmed offset.
    /// </summary>
    /// <param name="pline">Polyline being offset.</param>
    /// <param name="signedDist">Signed distance of offset.</param>
    /// <param name="maxDist">
    /// Distance limit for bridging gap between non-tangential edges. Passed to
    /// _getUntrimmed to build an offset of pline. The returned polyline becomes
    /// the first trimming boundary, the second trimming boundary is simply the
    /// negative offset of pline.
    /// </param>
    /// <param name="type">Determines how gaps between non-tangential edges are filled.</param>
    /// <param name="untrimmedSourceEdgeCount">Number of edges in the untrimmed result, which determines which
    /// edges can actually be used in the trimmed output.</param>
    /// <returns>List of closed polyline boundaries that prevent the polyline pline from self-intersecting
    /// when offsetting by the distance signedDist</returns>
    private static List<Poly2d> _getTrimmed_GetUntrimmedTrimmingPolys(
      Poly2d pline, double signedDist, double maxDist, OffsetGapType type, 
      out int untrimmedSourceEdgeCount)
    {
      List<Poly2d> res = new List<Poly2d>();
      if (pline.Closed)
      {
        // Closed polyline, offset and negative offset are mutual trimming polylines.
        Direction dir = pline.Direction;

        // The untrimmed offset is added first; GetTrimmed relies on that order, because only the
        // first untrimmedSourceEdgeCount tags are kept.
        Poly2d plNeg = Offset2d.GetUntrimmed(pline, signedDist, maxDist, type);
        untrimmedSourceEdgeCount = plNeg.EdgeCount;
        res.Add(plNeg);

        // The round offset on the opposite side is reversed, so it runs against the first boundary
        // when both are unioned.
        plNeg = Offset2d.GetRawOffsetRound(pline, -signedDist);
        plNeg.Reverse();
        res.Add(plNeg);
      }
      else
      {
        // Open polyline, the offset and the reversed negative offset are joined by arcs
        // around the end points to make a closed boundary.
        Poly2d plNeg = Offset2d.GetUntrimmed(pline, signedDist, maxDist, type);
        // As in the closed case, the untrimmed offset leads the loop, so its edges take the first
        // tags.
        untrimmedSourceEdgeCount = plNeg.EdgeCount;
        Poly2d pl2 = Offset2d.GetRawOffsetRound(pline, -signedDist);
        Point2d s1 = pline.Start;
        Point2d e1 = pline.End;
        // Reversed so the loop runs along the offset, around the end cap, back along the opposite
        // side and around the start cap.
        pl2.Reverse();
        Poly2d pl3 = new Poly2d();
        pl3.Add(plNeg, false);
        // Cap about the end point e1, from the offset's end to the reversed opposite offset's
        // start; its turning direction follows the sign of signedDist.
        pl3.Add(Arc2d.CreateCSE(e1, pl3.End, pl2.Start, signedDist < 0 ? Direction.CW : Direction.CCW));
        pl3.Add(pl2, false);
        // The start cap about s1 returns to the first point of the offset and closes the loop.
        pl3.Add(Arc2d.CreateCSE(s1, pl2.End, pl3.Start, signedDist < 0 ? Direction.CW : Direction.CCW));
        pl3.TryClose(1e-6);
        res.Add(pl3);
      }

      return res;
    }

    /// <summary>
    /// Compute a polyline offset, possibly with self-intersections.
    /// </summary>
    /// <param name="pl">The polyline to offset.</param>
    /// <param name="signedDist">Signed distance to offset. If the counterclockwise side of the polyline is
    /// considered the "inside", then positive distance offsets <i>inward</i>, and a negative distance
    /// offsets <i>outward</i>.</param>
    /// <param name="maxDist">When offsetting over a non-tangential arc-edge transition, an extension edge
    /// is constructed that joins the two edges. The extension is always tangential to the arc-edge. So
    /// that the extension never become too long, the extension edge is limited to gap length at this 
    /// parameter.</param>
    /// <param name="type">How to fill in gaps between non-tangential edges.</param>
    /// <returns>Offset polyline.</returns>
    public static Poly2d GetUntrimmed(Poly2d pl, double signedDist, double maxDist, OffsetGapType type)
    {
      switch (type)
      {
        case OffsetGapType.Extend:
          // Only the Extend gap type uses maxDist; Round ignores it.
          return GetRawOffsetExtend(pl, signedDist, maxDist);
        case OffsetGapType.Round:
          return GetRawOffsetRound(pl, signedDist);
        default:
          // Any other OffsetGapType value throws.
          throw new Exception("Unknown command");
      }
    }

    /// <summary>
    /// Raw untrimmed offset of pline, having fillets between edges.
    /// </summary>
    /// <param name="pl">Polyline.</param>
    /// <param name="off">Signed offset distance.</param>
    /// <returns>Offset of pline.</returns>
    public static Poly2d GetRawOffsetRound(Poly2d pl, double off)
    {
      bool closed = pl.Closed;
      List<Arc2d> offsetted = new List<Arc2d>(pl.EdgeCount);
      List<Arc2d> offsettedFrom = new List<Arc2d>(pl.EdgeCount);
      foreach (Arc2d orig in pl)
      {
        // Edges shorter than 1e-3 are skipped. offsettedFrom stays index-aligned with offsetted,
        // so the original vertex of each corner can be found.
        if (orig.Length >= 1e-3)
        {
          Arc2d es = _getOffsettedEdge(orig, off);
          offsetted.Add(es);
          offsettedFrom.Add(orig);
        }
      }

      // Corner rounding.
      Poly2d resPoly = new Poly2d();
      if (offsetted.Count > 0)
      {
        bool replacedEnd = false;
        for (int i = 0; i < offsetted.Count; i++)
        {
          // j wraps to 0, so the last edge is also paired with the first; on an open polyline that
          // pair must not trim the last edge's end.
          int j = (i + 1) % offsetted.Count;

          // True only on the last pass, where the pairing is the wrap-around one.
          bool lastEdgeInZeroLengthButInterpolated = i == offsetted.Count - 1;

          // Work on copies of the adjacent arcs.
          Arc2d arc1 = new Arc2d(offsetted[i]);
          Arc2d arc2 = new Arc2d(offsetted[j]);
          // The first test compares a squared distance, so it means a gap over 1e-3. The second is
          // a plain distance over 1e-6. Intersection trimming is only tried when both gaps are
          // present.
          bool notConnected = arc1.End.SquaredDistance(arc2.Start) > 1e-6 && arc1.Start.Distance(arc2.End) > 1e-6;

          // Do their intersections with each other.
          Point2d intersect, sometimesNull;
          if (notConnected && Intersect2d.ArcArc(arc1, arc2, out intersect, out sometimesNull) > 0)
          {
            if (sometimesNull != null)
            {
              // With two intersections, the one earlier along the next edge is kept, so the next
              // edge loses as little as possible from its start.
              double prm = offsetted[j].Param(intersect);
              double prmSometimesNull = offsetted[j].Param(sometimesNull);
              if (prm > prmSometimesNull)
              {
                intersect = sometimesNull;
              }
            }
            // Trim and add the intersection.
            if (closed || !lastEdgeInZeroLengthButInterpolated)
            {
              offsetted[i].SetEnd(intersect);
            }

            offsetted[j].SetStart(intersect);
            resPoly.Add(offsetted[i]);
            // Set when the closing pair moved the start of edge 0 after edge 0 was already added;
            // node 0 is rebuilt after the loop.
            replacedEnd = ((i == offsetted.Count - 1) && closed);
          }
          else if (arc1.Distance(arc2.Start) < 1e-3)
          {
            // if they are nearly connected
            if (closed || !lastEdgeInZeroLengthButInterpolated)
            {
              // The next edge already starts within 1e-3 of this edge, so this edge's end is
              // snapped to that start.
              offsetted[i].SetEnd(arc2.Start);
            }

            resPoly.Add(offsetted[i]);
            replacedEnd = ((i == offsetted.Count - 1) && closed);
          }
          else if (arc2.Distance(arc1.End) < 1e-3)
          {
            if (closed || !lastEdgeInZeroLengthButInterpolated)
            {
              // This edge ends within 1e-3 of the next edge, so the next edge's start is snapped
              // to that end.
              offsetted[j].SetStart(arc1.End);
            }

            resPoly.Add(offsetted[i]);
            replacedEnd = ((i == offsetted.Count - 1) && closed);
          }
          else
          {
            // No usable intersection: the gap is bridged by a fillet centred on the original
            // vertex, from this edge's end to the next edge's start. Its turning direction follows
            // the offset sign.
            Arc2d fillet = Arc2d.CreateCSE(offsettedFrom[i].End, arc1.End, arc2.Start, off > 0 ? Direction.CCW : Direction.CW);
            // A fillet whose sweep exceeds this limit is replaced by its complement, so the corner
            // is bridged by the other part of the same circle.
            if (fillet.SweepAngle > 3.1415936535897933)
            {
              fillet = fillet.Complement();
            }

            // The fillet inherits the edge tag so GetTrimmed keeps it together with the edge it
            // follows.
            fillet.Tag = arc1.Tag;

            // Trim and add the fillet.
            arc1.SetEnd(fillet.MidPoint);
            arc2.SetStart(fillet.MidPoint);
            // The copies are trimmed to the fillet midpoint. If the fillet's ends and quarter
            // points all lie within 1e-3 of the copies, the fillet adds nothing beyond the edges,
            // and the edges are simply joined at its midpoint.
            Point2d midA = fillet.Eval(0.25);
            Point2d midB = fillet.Eval(0.75);
            if (arc1.Distance(fillet.Start) < 1e-3
              && arc2.Distance(fillet.End) < 1e-3
              && arc1.Distance(midA) < 1e-3
              && arc2.Distance(midB) < 1e-3)
            {
              if (closed || !lastEdgeInZeroLengthButInterpolated)
              {
                offsetted[i].SetEnd(fillet.MidPoint);
                offsetted[j].SetStart(fillet.MidPoint);
                resPoly.Add(offsetted[i]);
                replacedEnd = ((i == offsetted.Count - 1) && closed);
              }
              else
              {
                resPoly.Add(offsetted[i]);
              }
            }
            else
            {
              resPoly.Add(offsetted[i]);
              // On an open polyline no fillet follows the last edge.
              if (closed || i < offsetted.Count - 1)
              {
                resPoly.Add(fillet);
              }
            }
          }
        }

        if (replacedEnd)
        {
          // Nodes hold a start point and a bulge, so node 0 is rewritten from edge 0 with its new
          // start, keeping the original tag.
          Arc2d closure = resPoly.Arc(0);
          closure.SetStart(offsetted[offsetted.Count - 1].End);
          PolyPoint2d closurePoint = new PolyPoint2d(closure.X1, closure.Y1, closure.Bulge);
          closurePoint.Tag = resPoly[0].Tag;
          resPoly[0] = closurePoint;
        }

        if (closed)
        {
          resPoly.TryClose(1e-6);
        }
      }

      return resPoly;
    }

    private static Poly2d _getOffsettedRound(Poly2d pl, double off)
    {
      bool closed = pl.Closed;
      List<Arc2d> offsetted = new List<Arc2d>();
      List<Arc2d> offsettedFrom = new List<Arc2d>();
      foreach (Arc2d orig in pl)
      {
        if (orig.Length >= 1e-6)
        {
          Arc2d es = orig.Offset2(off);
          offsetted.Add(es);
          offsettedFrom.Add(orig);
        }
      }

      // Corner rounding.
      Poly2d resPoly = new Poly2d();
      bool replacedEnd = false;
      for (int i = 0; i < offsetted.Count; i++)
      {
        Arc2d arc1 = new Arc2d(offsetted[i]);
        Arc2d arc2 = new Arc2d(offsetted[(i + 1) % offsetted.Count]);

        // Do their intersections with each other.
        Point2d intersect, sometimesNull;
        if (Intersect2d.ArcArc(arc1, arc2, out intersect, out sometimesNull) > 0)
        {
          if (sometimesNull != null)
          {
            double prm = offsetted[(i + 1) % offsetted.Count].Param(intersect);
            double prmSometimesNull = offsetted[(i + 1) % offsetted.Count].Param(sometimesNull);
            if (prm > prmSometimesNull)
            {
              intersect = sometimesNull;
            }
          }
          // Trim and add the intersection.
          offsetted[i].SetEnd(intersect);
          offsetted[(i + 1) % offsetted.Count].SetStart(intersect);
          resPoly.Add(offsetted[i]);
          replacedEnd = (i == offsetted.Count - 1);
        }
        else if (arc1.Distance(arc2.Start) < 1e-3)
        {
          // if they are nearly connected
          offsetted[i].SetEnd(arc2.Start);
          resPoly.Add(offsetted[i]);
          replacedEnd = (i == offsetted.Count - 1);
        }
        else if (arc2.Distance(arc1.End) < 1e-3)
        {
          offsetted[(i + 1) % offsetted.Count].SetStart(arc1.End);
          resPoly.Add(offsetted[i]);
          replacedEnd = (i == offsetted.Count - 1);
        }
        else
        {
          Arc2d cornerRounding = Arc2d.CreateCSE(offsettedFrom[i].End, arc1.End, arc2.Start, off > 0 ? Direction.CCW : Direction.CW);
          if (cornerRounding.SweepAngle > 3.1415936535897933)
          {
            cornerRounding = cornerRounding.Complement();
          }

          cornerRounding.Tag = arc1.Tag;

          // Trim and add the rounding.
          arc1.SetEnd(cornerRounding.MidPoint);
          arc2.SetStart(cornerRounding.MidPoint);
          Point2d midA = cornerRounding.Eval(0.25);
          Point2d midB = cornerRounding.Eval(0.75);
          if (arc1.Distance(cornerRounding.Start) < 1e-3
            && arc2.Distance(cornerRounding.End) < 1e-3
            && arc1.Distance(midA) < 1e-3
            && arc2.Distance(midB) < 1e-3)
          {
            offsetted[i].SetEnd(cornerRounding.MidPoint);
            offsetted[(i + 1) % offsetted.Count].SetStart(cornerRounding.MidPoint);
            resPoly.Add(offsetted[i]);
            replacedEnd = (i == offsetted.Count - 1);
          }
          else
          {
            resPoly.Add(offsetted[i]);
            if (closed || i < offsetted.Count - 1)
            {
              resPoly.Add(cornerRounding);
            }
          }
        }
      }

      if (replacedEnd)
      {
        Arc2d closure = resPoly.Arc(0);
        closure.SetStart(offsetted[offsetted.Count - 1].End);
        object tag = closure.Tag;
        resPoly[0] = new PolyPoint2d(closure.X1, closure.Y1, closure.Bulge);
        resPoly[0].Tag = tag;
      }

      if (closed)
      {
        resPoly.TryClose(1e-6);
      }

      return resPoly;
    }

    /// <summary>
    /// Get the edge straightforwardly given by offsetting geometry of a polyline edge.
    /// </summary>
    /// <param name="arc1">Edge.</param>
    /// <param name="signedDist">Signed offset distance.</param>
    /// <returns>Offset of edge.</returns>
    private static Arc2d _getOffsettedEdge(Arc2d arc1, double signedDist)
    {
      if (arc1.Linear)
      {
        return arc1.Offset(signedDist);
      }
      else
      {
        // The offset side flips for arcs with negative bulge.
        if (arc1.Bulge < 0)
        {
          // After this flip a positive distance always enlarges the radius; e.g. radius 5 and
          // distance 2 give 7 for a positive bulge, but 3 for a negative one.
          signedDist = -signedDist;
        }

        Point2d cen = arc1.Center;
        double rad = arc1.Radius;
        double rnew = rad + signedDist;
        Arc2d res;
        if (rnew < 0)
        {
          // Must become a circle in the opposite direction, since the offset distance is larger than
          // the radius of the offset arc. This only makes sense if the start and the end point are near each other.
          Point2d mid = new Point2d((arc1.X1 + arc1.X2) * 0.5, (arc1.Y1 + arc1.Y2) * 0.5);
          // dh is half the chord. The point is placed on the chord's perpendicular bisector at dx
          // from the chord midpoint, so it lies |signedDist| from both arc ends. The result is a
          // zero-length edge at that point.
          double dh = mid.Distance(arc1.Start);
          double dx = Math.Sqrt(signedDist * signedDist - dh * dh);
          double ang = arc1.Start.Angle(arc1.End);
          if (arc1.Direction == Direction.CCW)
          {
            ang += Math.PI / 2;
          }
          else
          {
            ang -= Math.PI / 2;
          }

          Point2d cp = mid.Polar(ang, dx);
          res = new Arc2d(cp, cp, 0);
        }
        else if (rnew < 1e-6)
        {
          // A new radius below 1e-6 collapses the arc to a zero-length edge at its centre.
          res = new Arc2d(cen, cen, 0);
        }
        else
        {
          Vector2d vs = arc1.Start - cen;
          Vector2d ve = arc1.End - cen;
          // Both radial vectors are rescaled to the new radius. The bulge is reused, which keeps
          // the sweep angle unchanged.
          vs.Length = rad + signedDist;
          ve.Length = rad + signedDist;
          res = new Arc2d(cen + vs, cen + ve, arc1.Bulge);
        }

        // The tag is carried over so that offset pieces can be traced back to their source edge.
        res.Tag = arc1.Tag;
        return res;
      }
    }

    /// <summary>
    /// Construct an offset polyline, in which corners are extended tangentially to an intersection if
    /// possible, otherwise given a maximum extension length.
    /// </summary>
    /// <param name="pl">Input polyline.</param>
    /// <param name="signedDist">Offset distance.</param>
    /// <param name="maxDist">Maximum extension distance at corners.</param>
    /// <returns>Offset polyline.</returns>
    public static Poly2d GetRawOffsetExtend(Poly2d pl, List<double> signedDist, double maxDist)
    {
      bool closed = pl.Closed;
      List<Arc2d> offsetted = new List<Arc2d>();
      List<Arc2d> offsettedFrom = new List<Arc2d>();
      List<Arc2d> extended = new List<Arc2d>();
      pl = new Poly2d(pl);

      // offset all edges
      for (int j = 0; j < pl.EdgeCount; j++)
      {
        Arc2d orig = pl.Arc(j);

        // signedDist holds one distance per edge, indexed like pl.Arc(j); the wrap-around corner
        // of a closed polyline uses signedDist[0].
        Arc2d xx = _getOffsettedEdge(orig, signedDist[j]);
        offsetted.Add(xx);
        offsettedFrom.Add(orig);
      }

      for (int i = 0; i < offsetted.Count; i++)
      {
        int i1 = (i + 1) % offsetted.Count;

        // The last edge has no successor on this pass, so its slot holds null; a closed polyline's
        // wrap-around corner is handled after the loop.
        bool lastEmptyInterpolated = i == offsetted.Count - 1;
        Arc2d offsExt = null;
        if (!lastEmptyInterpolated)
        {
          // _extendEdge moves the shared end points of both offset edges in place, so the edges
          // are already trimmed when the result is assembled.
          _extendEdge(offsetted[i], offsettedFrom[i], offsetted[i1], offsettedFrom[i1],
                signedDist[i], maxDist, out offsExt);
        }
        else
        {
          offsExt = null;
        }

        extended.Add(offsExt);
      }

      if (closed)
      {
        Arc2d offsExt;
        _extendEdge(offsetted[offsetted.Count - 1], offsettedFrom[offsetted.Count - 1],
            offsetted[0], offsettedFrom[0], signedDist[0], maxDist, out offsExt);
        // The wrap extension goes into an extra slot at index offsetted.Count, one past the last
        // edge.
        extended.Add(offsExt);
      }

      Poly2d res = new Poly2d();
      // Edges and their following extensions are interleaved; extended[offsetted.Count - 1] is
      // always null here.
      for (int i = 0; i < offsetted.Count; i++)
      {
        res.Add(offsetted[i]);
        if (extended[i] != null)
        {
          res.Add(extended[i]);
        }
      }

      if (closed)
      {
        // For a closed polyline this is the extra wrap slot, appended after the last edge.
        int li1 = extended.Count - 1;
        if (extended[li1] != null)
        {
          res.Add(extended[li1]);
        }

        res.TryClose(1e-6);
      }

      return res;
    }

    /// <summary>
    /// Construct an offset polyline, in which corners are extended tangentially to an intersection if
    /// possible, otherwise given a maximum extension length.
    /// </summary>
    /// <param name="pl">Input polyline.</param>
    /// <param name="off">Offset distance.</param>
    /// <param name="maxDist">Maximum extension distance at corners.</param>
    /// <returns>Offset polyline.</returns>
    private static Poly2d GetRawOffsetExtend(Poly2d pl, double off, double maxDist)
    {
      // Same assembly as the overload taking per-edge distances, but the copy is cleaned with
      // tolerance 1e-3 first, and a single distance serves every corner.
      bool closed = pl.Closed;
      List<Arc2d> offsetted = new List<Arc2d>();
      List<Arc2d> offsettedFrom = new List<Arc2d>();
      List<Arc2d> extended = new List<Arc2d>();
      pl = new Poly2d(pl);
      pl.Clean(1e-3);

      // offset all edges
      foreach (Arc2d orig in pl)
      {
        Arc2d xx = _getOffsettedEdge(orig, off);
        offsetted.Add(xx);
        offsettedFrom.Add(orig);
      }

      for (int i = 0; i < offsetted.Count; i++)
      {
        int i1 = (i + 1) % offsetted.Count;

        bool lastEmptyInterpolated = i == offsetted.Count - 1;
        Arc2d offsExt = null;
        if (!lastEmptyInterpolated)
        {
          _extendEdge(offsetted[i], offsettedFrom[i], offsetted[i1], offsettedFrom[i1],
                off, maxDist, out offsExt);
        }
        else
        {
          offsExt = null;
        }

        extended.Add(offsExt);
      }

      if (closed)
      {
        Arc2d offsExt;
        _extendEdge(offsetted[offsetted.Count - 1], offsettedFrom[offsetted.Count - 1],
            offsetted[0], offsettedFrom[0], off, maxDist, out offsExt);
        extended.Add(offsExt);
      }

      Poly2d res = new Poly2d();
      for (int i = 0; i < offsetted.Count; i++)
      {
        res.Add(offsetted[i]);
        if (extended[i] != null)
        {
          res.Add(extended[i]);
        }
      }

      if (closed)
      {
        int li1 = extended.Count - 1;
        if (extended[li1] != null)
        {
          res.Add(extended[li1]);
        }

        res.TryClose(1e-6);
      }

      return res;
    }

    /// <summary>
    /// Extends edges in a raw polyline offset, producing an offset that does not include the
    /// areas between non-tangential edges.
    /// </summary>
    /// <param name="arc1">For computing offset gaps, the current edge of the raw offset.</param>
    /// <param name="arc1From">For computing offset gaps, the current edge of the polyline being offset.</param>
    /// <param name="arc2">For computing offset gaps, the next edge of the raw offset.</param>
    /// <param name="arc2From">For computing offset gaps, the next edge of the polyline being offset.</param>
    /// <param name="signedDist">Offset distance.</param>
    /// <param name="maxDist">Corners having larger gaps than this limit produce an acute extension
    /// edge.</param>
    /// <param name="extend">Output extension edge.</param>
    private static void _extendEdge(Arc2d arc1, Arc2d arc1From, Arc2d arc2, Arc2d arc2From,
            double signedDist, double maxDist, out Arc2d extend)
    {
      Point2d intersectFirst = null;
      Point2d intersectSecond = null;
      extend = null;

      // The tangents come from the original edges at their shared vertex, not from the offset
      // edges.
      Vector2d endTangent = Vector2d.CreateFromAngle(arc1From.EndTangent);
      Vector2d startTangent = Vector2d.CreateFromAngle(arc2From.StartTangent);
      bool positiveExtend = _extendShouldBePositive(arc1From, endTangent, arc2From, startTangent,
          signedDist);

      // Nearly parallel tangents pointing the same way (|cross| < 1e-4) mean a smooth joint. Both
      // edges then meet at one point offset from the vertex along the summed normals, and no
      // extension edge is made.
      if (Math.Abs(endTangent.Cross(startTangent)) < 1e-4 && endTangent.DotProduct(startTangent) > 0)
      {
        endTangent.Rotate270();
        startTangent.Rotate270();
        Point2d mid = _computeExtension(endTangent, startTangent, arc1From.End, signedDist);
        arc1.SetEnd(mid);
        arc2.SetStart(mid);
        return;
      }

      // Intersects the full circles or lines through both offset edges, picking a point by the
      // rules of _arcArcForExtension.
      Point2d sometimesNull = _arcArcForExtension(arc1, arc2, positiveExtend);

      // Accept the intersection if the extension is positive, or if it lies on both arcs.
      if (sometimesNull != null && (positiveExtend || arc1.IsCirclePointOnArc(sometimesNull) && arc2.IsCirclePointOnArc(sometimesNull)))
      {
        intersectFirst = sometimesNull;
        intersectSecond = sometimesNull;
      }

      // If the intersection is far away from the end point of the offsetted polyline, replace
      // it with a straight cut at the extension length.

      if (intersectFirst != null && intersectFirst.Distance(arc1From.End) > maxDist + 1e-6
          && positiveExtend)
      {
        // The cut line is perpendicular to endTangent - startTangent and lies maxDist from the
        // vertex. Both edges are extended to it and joined by a straight segment.
        Vector2d vec = endTangent - startTangent;
        vec.Length = maxDist;
        Point2d pt1 = arc1From.End + vec;
        vec.Rotate90();
        Point2d pt2 = pt1 + vec;
        Line2d lcut = new Line2d(pt1, pt2);
        Point2d hint = pt1;
        pt1 = _arcLineForExtension(arc1, lcut, hint);
        // If either edge misses the cut line, the far intersection is kept as it is.
        if (pt1 != null)
        {
          pt2 = _arcLineForExtension(arc2, lcut, hint);
          if (pt2 != null)
          {
            intersectFirst = pt1;
            intersectSecond = pt2;
            extend = new Arc2d(pt1, pt2, 0);
          }
        }
      }

      if (intersectFirst == null)
      {
        // No intersection was accepted, so the gap is bridged by an arc about the vertex, from
        // arc1's end to arc2's start, turning by the offset sign.
        extend = Arc2d.CreateCSE(arc1From.End, arc1.End, arc2.Start, signedDist > 0 ? Direction.CCW : Direction.CW);
        intersectFirst = arc1.End;
        intersectSecond = arc2.Start;
        if (extend.SweepAngle > 3.1415936535897933)
        {
          extend = extend.Complement();
        }
      }

      // An extension shorter than 1e-3 is dropped, and the edges meet at the point offset from the
      // vertex along the summed normals, as for a smooth joint.
      if (extend != null && extend.Length < 1e-3)
      {
        endTangent.Rotate270();
        startTangent.Rotate270();
        intersectFirst = intersectSecond = _computeExtension(endTangent, startTangent, arc1From.End, signedDist);
        extend = null;
      }

      // Both offset edges are modified in place; callers read the trimmed edges afterwards.
      arc1.SetEnd(intersectFirst);
      arc2.SetStart(intersectSecond);
    }

    /// <summary>
    /// Compares the turn sign at the vertex with the distance sign, after negating the start
    /// tangent. E.g. a cross of 0.5 with distance 2 gives equal signs and so false.
    /// </summary>
    private static bool _extendShouldBePositive(Arc2d arc1From, Vector2d endTangent, Arc2d arc2From,
            Vector2d startTangent, double signedDist)
    {
      startTangent = -startTangent;
      // Reversed collinear tangents give no turn sign, so the tangent of whichever edge is curved
      // is turned by 0.1 radian and its curvature decides. Two straight edges give false.
      if (Calc.IsZero(endTangent.Cross(startTangent), 1e-6))
      {
        if (arc1From.Direction == Direction.CCW)
        {
          endTangent.Rotate(-0.1);
        }
        else if (arc1From.Direction == Direction.CW)
        {
          endTangent.Rotate(0.1);
        }
        else if (arc2From.Direction == Direction.CCW)
        {
          startTangent.Rotate(-0.1);
        }
        else if (arc2From.Direction == Direction.CW)
        {
          startTangent.Rotate(0.1);
        }
        else
        {
          return false;
        }

        endTangent.Cross(startTangent);
      }

      // Math.Sign(0) is 0, so a zero distance gives true for any nonzero turn.
      return Math.Sign(endTangent.Cross(startTangent)) != Math.Sign(signedDist);
    }

    private static Point2d _arcLineForExtension(Arc2d arc, Line2d line, Point2d near)
    {
      return _arcArcForExtension(arc, new Arc2d(line.Start, line.End, 0), near);
    }

    /// <summary>
    /// Returns the intersection of the infinite extensions nearest to near, or null when they do
    /// not meet.
    /// </summary>
    private static Point2d _arcArcForExtension(Arc2d arc1, Arc2d arc2, Point2d near)
    {
      List<Point2d> points = Intersect2d.ArcArcInfiniteInfinite(arc1, arc2);
      if (points != null && points.Count > 0)
      {
        if (points.Count == 1)
        {
          return points[0];
        }
        else if (near.SquaredDistance(points[0]) < near.SquaredDistance(points[1]))
        {
          return points[0];
        }
        else
        {
          return points[1];
        }
      }
      else
      {
        return null;
      }
    }

    private static Point2d _arcArcForExtension(Arc2d arc1, Arc2d arc2, bool positiveExtend)
    {
      List<Point2d> points = Intersect2d.ArcArcInfiniteInfinite(arc1, arc2);
      if (points != null && points.Count > 0)
      {
        if (points.Count == 1)
        {
          return points[0];
        }
        else
        {
          // Candidates are ranked by their parameter along arc2; values above 1 are remapped by
          // ReinterpretParameter first.
          double c1a = arc2.Param(points[0]);
          double c1b = arc2.Param(points[1]);
          if (c1a > 1)
          {
            c1a = arc2.ReinterpretParameter(c1a);
          }

          if (c1b > 1)
          {
            c1b = arc2.ReinterpretParameter(c1b);
          }

          if (positiveExtend)
          {
            // A positive extension prefers points at or before arc2's start (parameter below
            // 1e-4), taking the one nearest the start. Otherwise it takes the smallest parameter.
            if (c1a < 1e-4)
            {
              if (c1b < 1e-4)
              {
                return c1a > c1b ? points[0] : points[1];
              }
              else
              {
                return points[0];
              }
            }
            else if (c1b < 1e-4)
            {
              return points[1];
            }
            else
            {
              return c1a < c1b ? points[0] : points[1];
            }
          }
          else
          {
            // Negative extend is different, because it chooses intersections on the
            // full circle if required to get an intersection.
            if (c1a > -1e-5)
            {
              // A negative extension prefers points at or after arc2's start (parameter above
              // -1e-5), taking the smallest. If both lie before the start, it takes the one
              // nearest to it.
              if (c1b > -1e-5)
              {
                return c1a < c1b ? points[0] : points[1];
              }
              else
              {
                return points[0];
              }
            }
            else if (c1b > -1e-5)
            {
              return points[1];
            }
            else
            {
              return c1a > c1b ? points[0] : points[1];
            }
          }
        }
      }
      else
      {
        return null;
      }
    }

    private static Point2d _computeExtension(Vector2d endTangent, Vector2d startTangent, Point2d center,
            double distance)
    {
      // The sum of the two normals points along the corner bisector and is rescaled to distance;
      // e.g. normals (0,1) and (0,1) with distance 2 give center + (0,2).
      Vector2d vec = endTangent + startTangent;
      vec.Length = distance;
      return center + vec;
    }
  }
}
