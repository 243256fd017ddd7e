using System.Collections.Generic;

namespace DALVEREX.Telnora
{
  /// <summary>
  /// Edge. Represents edge with OpenCV Guibas and Stolfi structure support.
  /// Most of them is actually quatro-edge described by Guibas and Stolfi
  /// OpenCV seems to carelessly refer them as "Edge" and "Quad Edge",
  /// so we will have to deal with this.
  /// Basically Edge run 0 is reversed and calculated Edge, Edge run 1-4 is vornoi grape,
  /// arguably important part of a algorithm.
  /// Source: https://github.com/opencv/opencv/blob/master/modules/imgproc/src/subdivision2d.cpp
  /// Another important reading: Digital line drawing by Van Aken J.R.
  ///
  /// Note well: Many of these routine names end with suffixes which have the following meanings:
  ///    2d - returned value is 2D, i.e. z(Point2f) == 0.
  /// </summary>
  public class Edge
  {
    /// <summary>
    /// Conventional link to the containing edge.
    /// </summary>
    public QuadEdge qedge;

    /// <summary>
    /// This is basically a node - next link to the next edge in the Edge Ring in
    /// counter clockwise order.
    /// </summary>
    public Edge next;

    /// <summary>
    /// Reach a point from edge organization.
    /// </summary>
    public Point2d pt;

    /// <summary>
    /// Rotation index of this instance in its container.
    /// </summary>
    public int idx;

    /// <summary>
    /// Link to this instance lying inside the kernel list. Balanced tree + linked list
    /// like staff. Just node with data, but node can have siblings and parents.
    /// </summary>
    public LinkListNode<Edge> node;

    /// <summary>
    /// Rotate GS edge around clockwise. (rotate(x,1)).
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge Rot()
    {
      // idx runs 0 to 3, so this is (idx + 1) mod 4: 3 wraps to 0.
      int aa = idx;
      aa = (aa < 3) ? (aa + 1) : (aa - 3);
      return qedge.edges[aa];
    }

    /// <summary>
    /// Rotate GS edge around counterclockwise. (rotate(x,-1)).
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge InvRot()
    {
      int aa = idx;
      // (idx + 3) mod 4: 0 wraps to 3.
      aa = (aa > 0) ? (aa - 1) : (aa + 3);
      return qedge.edges[aa];
    }

    /// <summary>
    /// Symmetric part of the GS edge. Its like diagonal of the QuadEdge. Rotation of +2/-2
    /// does this. Same as: qedge.edges[(int)(this-qedge+2) &3].
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge Sym()
    {
      int aa = idx;
      // (idx + 2) mod 4: 1 and 3 swap, as do 0 and 2.
      aa = (aa < 2) ? (aa + 2) : (aa - 2);
      return qedge.edges[(int)(aa)];
    }

    /// <summary>
    /// Next edge in GS edge the direction is counterclockwise. Its next edges around origin
    /// if origin is defined. Same as Rot(Rot)(InvRot)Sym.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge ONext()
    {
      return next;
    }

    /// <summary>
    /// Previous edge in GS edge the direction is clockwise. It's around origin point
    /// if origin is defined. Same as Rot(Sym)Rot(InvRot).
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge OPrev()
    {
      return Rot().ONext().Rot();
    }

    /// <summary>
    /// Next edge counter clockwise around destination of this. Dest are defined as an
    /// Org of Sym instance... Oh hell.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge DNext()
    {
      return Sym().ONext().Sym();
    }

    /// <summary>
    /// Previous around Destination. Means next clockwise around destination. Dest is defined as
    /// an org of Sym... Stupid hell.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge DPrev()
    {
      return InvRot().ONext().InvRot();
    }

    /// <summary>
    /// Next edge around Left face.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge LNext()
    {
      return InvRot().ONext().Rot();
    }

    /// <summary>
    /// Previous edge around Left face.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge LPrev()
    {
      return ONext().Sym();
    }

    /// <summary>
    /// Next around Right face.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge RNext()
    {
      return Rot().ONext().InvRot();
    }

    /// <summary>
    /// Previous around Right face.
    /// </summary>
    /// <returns>Edge.</returns>
    public Edge RPrev()
    {
      return Sym().ONext();
    }

    /// <summary>
    /// Reach a dual Vornoi graph point coords (Origin aka Org).
    /// </summary>
    /// <returns>Instance.</returns>
    public Point2d Org()
    {
      return new Point2d(pt);
    }

    /// <summary>
    /// Reach a dual vornoi grape destination point coords (Destination); aka Dest.
    /// </summary>
    /// <returns>Instance.</returns>
    public Point2d Dest()
    {
      return Sym().Org();
    }

    /// <summary>
    /// Origin of the Vornoi Grape as a 2D point (z==0).
    /// </summary>
    /// <returns>Instance.</returns>
    public Point2d Org2d()
    {
      return pt;
    }

    /// <summary>
    /// Destination of the Vornoi Grape as 2D point.
    /// </summary>
    /// <returns>Instance.</returns>
    public Point2d Dest2d()
    {
      return Sym().Org2d();
    }

    /// <summary>
    /// Sets the Origin and destination point of this instance.
    /// </summary>
    /// <param name="or">Origin.</param>
    /// <param name="de">Destination.</param>
    public void EndPoints(Point2d or, Point2d de)
    {
      pt = or;
      // Only the edge and its Sym get points; the two dual edges keep whatever pt they had.
      Sym().pt = de;
    }

    /// <summary>
    /// Make egge.
    /// </summary>
    /// <returns></returns>
    public static Edge MakeEdge()
    {
      // Index 0 is the primal edge; the QuadEdge constructor sets up its rings.
      return new QuadEdge().edges[0];
    }

    /// <summary>
    /// Delete edge.
    /// </summary>
    public static void DeleteEdge(Edge e)
    {
      Splice(e, e.OPrev());
      Splice(e.Sym(), e.Sym().OPrev());
    }

    /// <summary>
    /// Splice two edge rings: exchanges the next links of both edges and of their
    /// rotated duals, joining separate rings or splitting a common one.
    /// </summary>
    /// <param name="a">Edge.</param>
    /// <param name="b">Edge.</param>
    public static void Splice(Edge a, Edge b)
    {
      // All four next links are read before any is written, since each write changes what ONext
      // returns for later reads.
      Edge aroa_next = (a.ONext().Rot());
      Edge broa_next = (b.ONext().Rot());
      Edge b_next = b.ONext();
      Edge a_next = a.ONext();
      Edge broa_next_next = (broa_next.ONext());
      Edge aroa_next_next = (aroa_next.ONext());

      a.next = b_next;
      b.next = a_next;
      aroa_next.next = broa_next_next;
      broa_next.next = aroa_next_next;
    }
  } // Edge

  /// <summary>
  /// GuibasStolfi.
  /// </summary>
  public class QuadEdge
  {
    /*
     * The above is actually two ring chains? Not sure... But they are both using
     * different points in QuadEdge.
     *
     * Notice the next pointers that could be on a QuadEdge and endpoints. A step
     * around the dual quadige is performed ny two rotations. So the mechanic is:
     * octoedge -> Rot(Rot(octo edge).next()).Sym().
     *
     * Quote A. Jain: Fundamentals of digital image processing:
     * The algorithm utilizes the geometric observation that the
     * perpendicular bisector of the line joining any pair of points passes
     * through this mid-point, a point on the voronoi edge separating two
     * voronoi cells also lies on the perpendicular bisector of the
     * line joining any pair of points in the two cells
     */
    /// <summary>
    /// As there are four int's in m_edges, there are four rotations. When edge is rotated through
    /// original edge loop, you get the next edge inside one separated by one. The four Edge ring and
    /// next of every edge in this ring represents Voronoi diagram.
    /// </summary>
    public Edge[] edges = new Edge[]
      {
        // The four edges in the quad
        new Edge(), new Edge(), new Edge(), new Edge()
      };

    /// <summary>
    /// Construct edge in the destructive mode with no quad edge provided.
    /// </summary>
    public QuadEdge()
    {
      for(int aa = 0; aa < 4; aa++)
      {
        edges[aa].qedge = this;
        edges[aa].idx = aa;
      }

      // For a fresh edge, each primal end is alone in its own ring. The two duals point at each
      // other because both sides lie in the same face.
      edges[0].next = edges[0];
      edges[1].next = edges[3];
      edges[2].next = edges[2];
      edges[3].next = edges[1];
    }
  }

  /// <summary>
  /// Alternate name of the Vornoi Grape. See Edgebased.cs for deatils.
  /// </summary>
  public class Vornoi2d
  {
    private Edge m_first;
    private Edge m_Q;
    private Edge m_Qi;
    private Edge m_T;
    /// <summary>
    /// Main container of Edges.
    /// </summary>
    public LinkList<Edge> edges = new LinkList<Edge>();

    /// <summary>
    /// Construct object use point list to contain it. Also calculate diagram and set references.
    /// </summary>
    /// <param name="pnts"></param>
    public Vornoi2d(System.Collections.Generic.List<Point2d> pnts)
    {
      Extents2d aa = new Extents2d();
      foreach(Point2d ab in pnts)
      {
        aa.Append(ab);
      }

      // Builds the outer triangle from the offset box: the base is extended by half the width on
      // each side and the apex sits at twice the height. Example: box (0,0)-(4,2) gives (-2,0),
      // (6,0), (2,4), and the sides then pass through the box's top corners.
      aa.Offset(1);
      double ac = aa.Height;
      double ad = aa.Width;

      Point2d ae = new Point2d(
        aa.BottomLeft.X - (ad * 0.5),
        aa.BottomLeft.Y);
      Point2d af = new Point2d(
        aa.BottomRight.X + (ad * 0.5),
        aa.BottomLeft.Y);
      Point2d ag = new Point2d(
        aa.Center.X,
        aa.BottomLeft.Y + (ac * 2));

      // setup the loop around a large outer triangle
      m_Q = Edge.MakeEdge();
      m_Q.node = edges.AddLast(m_Q);
      m_Q.EndPoints(ae, af);
      m_Qi = Edge.MakeEdge();
      m_Qi.node = edges.AddLast(m_Qi);
      // Each splice joins the end of one side to the start of the next, closing the three edges
      // into one triangle.
      Edge.Splice(m_Q.Sym(), m_Qi);
      m_Qi.EndPoints(af, ag);
      m_T = Edge.MakeEdge();
      m_T.node = edges.AddLast(m_T);
      Edge.Splice(m_Qi.Sym(), m_T);
      m_T.EndPoints(ag, ae);
      Edge.Splice(m_T.Sym(), m_Q);

      // remember for later
      m_first = m_Q;

      foreach(Point2d ah in pnts)
      {
        AddVornoi(ah);
      }
    }

    /// <summary>
    /// Returns the triangulation edges, or the Vornoi segments when requested.
    /// </summary>
    /// <returns>Lines.</returns>
    public List<Line2d> Lines(
      bool vornoi)
    {
      List<Line2d> aa = new List<Line2d>();

      // Iterate through edges
      foreach(Edge ab in edges)
      {
        Point2d ac = ab.Org2d();
        Point2d ad = ab.Dest2d();

        // m_Q, m_Qi and m_T start at the three outer vertices. Edges touching any of them, within
        // 1e-6, are left out.
        bool ae = ac.Equals(m_Q.Org2d(), 1e-06) ||
          ac.Equals(m_Qi.Org2d(), 1e-06) ||
          ac.Equals(m_T.Org2d(), 1e-06);
        bool af = ad.Equals(m_Q.Org2d(), 1e-06) ||
          ad.Equals(m_Qi.Org2d(), 1e-06) ||
          ad.Equals(m_T.Org2d(), 1e-06);

        if(!ae && !af)
        {
          if(vornoi)
          {
            // Rot, Sym and InvRot move idx by +1, +2 and -1, a net +2, so ag equals ab.Sym(). The
            // Voronoi segment joins the circumcentre of the triangle formed with ab's ONext to
            // that of the reversed edge.
            Edge ag = ab.Rot().Sym().InvRot();
            Point2d ah = ab.ONext().Dest2d();
            Point2d ai = Circle2d.CreateFrom3Points(ac, ad, ah).Center;

            Point2d aj = ag.Org2d();
            Point2d ak = ag.Dest2d();
            Point2d al = ag.ONext().Dest2d();
            Point2d am = Circle2d.CreateFrom3Points(aj, ak, al).Center;

            aa.Add(new Line2d(ai, am));
          }
          else
          {
            aa.Add(new Line2d(ac, ad));
          }
        }
      }

      return aa;
    }

    /// <summary>
    /// List of Circles returned.
    /// </summary>
    /// <returns>Circles.</returns>
    public System.Collections.Generic.List<Circle2d> Circles()
    {
      System.Collections.Generic.List<Circle2d> aa =
        new System.Collections.Generic.List<Circle2d>();

      // Iterate through edges in both directions
      foreach(Edge ab0 in edges)
      foreach(Edge ab in new Edge[] { ab0, ab0.Sym() })
      {
        Point2d ac = ab.Org2d();
        Point2d ad = ab.Dest2d();

        bool ae = ac.Equals(m_Q.Org2d(), 1e-06) ||
          ac.Equals(m_Qi.Org2d(), 1e-06) ||
          ac.Equals(m_T.Org2d(), 1e-06);
        bool af = ad.Equals(m_Q.Org2d(), 1e-06) ||
          ad.Equals(m_Qi.Org2d(), 1e-06) ||
          ad.Equals(m_T.Org2d(), 1e-06);

        Point2d ah = ab.ONext().Dest2d();
        bool ai = ah.Equals(m_Q.Org2d(), 1e-06) ||
          ah.Equals(m_Qi.Org2d(), 1e-06) ||
          ah.Equals(m_T.Org2d(), 1e-06);

        // Each triangle is seen once from every edge. Keeping only the visit whose origin precedes
        // the other two corners emits it once, and triangles touching an outer vertex are skipped.
        if(!ae && !af && !ai && Precedes(ac, ad) && Precedes(ac, ah))
        {
          aa.Add(Circle2d.CreateFrom3Points(ac, ad, ah));
        }
      }

      return aa;
    }

    /// <summary>
    /// Triangles. This is a version of lines, which are returned in the delaunay(default?) mode.
    /// </summary>
    /// <returns>Triangles.</returns>
    public System.Collections.Generic.List<Poly2d> Triangles()
    {
      System.Collections.Generic.List<Poly2d> aa = new System.Collections.Generic.List<Poly2d>();

      // Iterate through edges in both directions
      foreach(Edge ab0 in edges)
      foreach(Edge ab in new Edge[] { ab0, ab0.Sym() })
      {
        Point2d ac = ab.Org2d();
        Point2d ad = ab.Dest2d();
        Point2d ae = ab.ONext().Dest2d();

        bool af = ac.Equals(m_Q.Org2d(), 1e-06) ||
          ac.Equals(m_Qi.Org2d(), 1e-06) ||
          ac.Equals(m_T.Org2d(), 1e-06);
        bool ag = ad.Equals(m_Q.Org2d(), 1e-06) ||
          ad.Equals(m_Qi.Org2d(), 1e-06) ||
          ad.Equals(m_T.Org2d(), 1e-06);
        bool ah = ae.Equals(m_Q.Org2d(), 1e-06) ||
          ae.Equals(m_Qi.Org2d(), 1e-06) ||
          ae.Equals(m_T.Org2d(), 1e-06);

        // Same rule as in Circles: one visit per triangle, none touching the outer vertices.
        if(!af && !ag && !ah && Precedes(ac, ad) && Precedes(ac, ae))
        {
          Poly2d ai = new Poly2d();
          ai.Add(ac);
          ai.Add(ad);
          ai.Add(ae);
          ai.Closed = true;
          aa.Add(ai);
        }
      }

      return aa;
    }

    /// <summary>
    /// Cells. Another test code. This builds ccells from points provided.
    /// </summary>
    /// <returns>Cells.</returns>
    public System.Collections.Generic.List<Poly2d> Cells()
    {
      RegionBuilder aa = new RegionBuilder();

      foreach(Line2d ab in Lines(true))
      {
        Line2d ac = new DALVEREX.Telnora.Line2d(ab);
        ac.Reverse();
        aa.Add(ab);
        aa.Add(ac);
      }

      return aa.ToRegion().Polys;
    }

    private void AddVornoi(Point2d pnt)
    {
      // search for the triangle containing the point (or on which the point lies)
      Edge aa = LocateEdge(pnt);
      // The next search starts here, near the latest point.
      m_first = aa;

      // the point is already a vertex
      if(pnt.Equals(aa.Org2d(), 1e-06) || pnt.Equals(aa.Dest2d(), 1e-06))
      {
        // Duplicates within 1e-6 leave the diagram unchanged.
        return;
      }

      // connect the point to the vertices of the surrounding triangle
      Edge ab = Edge.MakeEdge();
      ab.node = edges.AddLast(ab);
      ab.EndPoints(aa.Org(), pnt);
      Edge.Splice(ab, aa);

      Edge ac = ab;
      // Connects pnt to every corner around it until the walk comes back to the first new edge ac.
      do
      {
        ab = ConnectAdjacent(aa, ab.Sym());
        aa = ab.OPrev();
      }
      while(aa.LNext() != ac);

      while(true)
      {
        Edge ad = aa.OPrev();

        // Flips aa when the far corner lies right of it and pnt falls inside the circle through
        // aa's ends and that corner.
        if(RightOf(ad.Dest2d(), aa) &&
          InCircle(aa.Org2d(), ad.Dest2d(), aa.Dest2d(), pnt))
        {
          // delete edge, move to prior edge and continue
          Swap(aa);
          aa = aa.OPrev();
        }
        else if(aa.ONext() == ac)
        {
          // done - no more edges to clean up
          return;
        }
        else
        {
          // move to the next triangle edge to continue up the flip chain
          aa = aa.ONext().LPrev();
        }
      }
    }

    /// <summary>
    /// Creates an edge from a.Dest to b.Org and splices it into the ring after a's left-next edge
    /// and into b's ring.
    /// </summary>
    private Edge ConnectAdjacent(Edge a, Edge b)
    {
      Edge aa = Edge.MakeEdge();
      aa.node = edges.AddLast(aa);

      Edge.Splice(aa, a.LNext());
      Edge.Splice(aa.Sym(), b);
      aa.EndPoints(a.Dest(), b.Org());

      return aa;
    }

    /// <summary>
    /// Flips e to the other diagonal of the quadrilateral formed by its two triangles. Both ends
    /// are detached, then reattached at the far corners aa.Dest and ab.Dest.
    /// </summary>
    private void Swap(Edge e)
    {
      Edge aa = e.OPrev();
      Edge ab = e.Sym().OPrev();

      Edge.Splice(e, aa);
      Edge.Splice(e.Sym(), ab);

      Edge.Splice(e, aa.LNext());
      Edge.Splice(e.Sym(), ab.LNext());

      e.EndPoints(aa.Dest(), ab.Dest());
    }

    /// <summary>
    /// Twice the signed area, positive when a, b, c turn counterclockwise. Example: (0,0), (1,0),
    /// (0,1) give 1.
    /// </summary>
    private double TriArea(Point2d a, Point2d b, Point2d c)
    {
      return ((b.x - a.x) * (c.y - a.y)) - ((b.y - a.y) * (c.x - a.x));
    }

    /// <summary>
    /// With a, b, c counterclockwise, the result is positive when d lies inside their circle.
    /// Example: a (1,0), b (0,1), c (-1,0), d (0,0) give 1 - 0 + 1 - 0 = 2.
    /// </summary>
    private bool InCircle(Point2d a, Point2d b, Point2d c, Point2d d)
    {
      return ((a.x * a.x) + (a.y * a.y)) * TriArea(b, c, d) -
        ((b.x * b.x) + (b.y * b.y)) * TriArea(a, c, d) +
        ((c.x * c.x) + (c.y * c.y)) * TriArea(a, b, d) -
        ((d.x * d.x) + (d.y * d.y)) * TriArea(a, b, c) > 0;
    }

    private static bool Precedes(Point2d a, Point2d b)
    {
      // Strict x-then-y order; equal points never precede each other.
      return a.x < b.x || (a.x == b.x && a.y < b.y);
    }

    private bool IsCounterClockwise(Point2d a, Point2d b, Point2d c)
    {
      return TriArea(a, b, c) > 0;
    }

    private bool RightOf(Point2d vt, Edge e)
    {
      // Strict test: points on the edge's line are neither right nor left.
      return IsCounterClockwise(vt, e.Dest2d(), e.Org2d());
    }

    private bool LeftOf(Point2d vt, Edge e)
    {
      return IsCounterClockwise(vt, e.Org2d(), e.Dest2d());
    }

    private bool OnEdge(Point2d vt, Edge e)
    {
      Line2d aa = new Line2d(e.Org2d(), e.Dest2d());
      double ab = aa.Distance(vt);
      return ab < 0.000001;
    }

    /// <summary>
    /// Walks from m_first toward vt and returns an edge with vt as an endpoint, or one whose
    /// triangle holds vt. A point to the right of the current edge makes the walk switch to its Sym
    /// first.
    /// </summary>
    private Edge LocateEdge(Point2d vt)
    {
      Edge aa = m_first;

      while(true)
      {
        if(vt.Equals(aa.Org2d(), 1e-06) || vt.Equals(aa.Dest2d(), 1e-06))
        {
          return aa;
        }
        else if(RightOf(vt, aa))
        {
          aa = aa.Sym();
        }
        else if(!RightOf(vt, aa.ONext()))
        {
          aa = aa.ONext();
        }
        else if(RightOf(vt, aa.DPrev()))
        {
          return aa;
        }
        else
        {
          aa = aa.DPrev();
        }
      }
    }
  }
}
