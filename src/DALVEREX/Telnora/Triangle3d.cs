using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
  /// <summary>
  /// Triangle 3d class
  /// </summary>
  public class Triangle3d: IExtents3d
  {
      /// <summary>
      /// Triangle vertices
      /// </summary>
      public Point3d p1;
      public Point3d p2;
      public Point3d p3;

      /// <summary>
      /// Create a triangle from 3 vertices
      /// </summary>
      /// <param name="p1"></param>
      /// <param name="p2"></param>
      /// <param name="p3"></param>
      public Triangle3d(Point3d p1, Point3d p2, Point3d p3)
      {
        this.p1 = new Point3d(p1);
        this.p2 = new Point3d(p2);
        this.p3 = new Point3d(p3);
      }

      /// <summary>
      /// Copy constructor
      /// </summary>
      /// <param name="tocopy"></param>
      public Triangle3d(Triangle3d tocopy)
      {
          p1 = new Point3d(tocopy.p1);
          p2 = new Point3d(tocopy.p2);
          p3 = new Point3d(tocopy.p3);
      }

      /// <summary>
      /// Backing field for Tag.
      /// </summary>
      private object cfx;
      /// <summary>
      /// Save/restore mesh index
      /// </summary>
      public object Tag
      {
          get
          {
              return cfx;
          }
          set
          {
              cfx = value;
          }
      }
      
      /// <summary>
      /// Triangle normal, sign depends on vertex winding order (normal vector is
      /// oriented clockwise with respect to vertex winding order)
      /// </summary>
      public Vector3d Normal
      {
          get
          {
              // The cross order is (p3-p1)×(p2-p1). Example: p1=(0,0,0), p2=(1,0,0), p3=(0,1,0),
              // counter-clockwise seen from +z, give (0,0,-1). A near-degenerate triangle returns
              // its tiny raw vector unnormalized.
              Vector3d n = (p3 - p1).Cross(p2 - p1);
              if (n.SquaredLength > 1e-12) {
                  n.Normalize();
              }
              return n;
          }
      }

      /// <summary>
      /// Triangle plane, sense is outwards winding order
      /// </summary>
      public Plane3d Plane
      {
          get
          {
              Vector3d n = this.Normal;
              return new Plane3d(p1, n);
          }
      }

      /// <summary>
      /// Triangle area
      /// </summary>
      public double Area
      {
          get
          {
              return Calc.TriangleArea(
                  p1.Distance(p2),
                  p2.Distance(p3),
                  p3.Distance(p1));
          }
      }

      /// <summary>
      /// Total length of sides
      /// </summary>
      public double Length
      {
          get {
              return p1.Distance(p2) + p2.Distance(p3) + p3.Distance(p1);
          }
      }

      /// <summary>
      /// Length of the shortest side
      /// </summary>
      public double ShortestSide
      {
          get {
              return Math.Min(p1.Distance(p2), 
                  Math.Min(p2.Distance(p3), p3.Distance(p1))
              );
          }
      }

      /// <summary>
      /// Return string representatin of this object
      /// </summary>
      /// <returns>
      /// String
      /// </returns>
      public override string ToString()
      {
        return p1.ToString() + Settings.Point3dDelimiter
              + p2.ToString() + Settings.Point3dDelimiter
              + p3.ToString();
      }

      /// <summary>
      /// Triangle centroid
      /// </summary>
      public Point3d Centroid
      {
          get
          {
              return new Point3d(
                  (p1.x + p2.x + p3.x) / 3.0,
                  (p1.y + p2.y + p3.y) / 3.0,
                  (p1.z + p2.z + p3.z) / 3.0
                  );
          }
      }

      /// <summary>
      /// Move triangle.
      /// </summary>
      /// <param name="x">X offset</param>
      /// <param name="y">Y offset</param>
      /// <param name="z">Z offset</param>
      public void Translate(double x, double y, double z)
      {
          p1.x += x;
          p1.y += y;
          p1.z += z;

          p2.x += x;
          p2.y += y;
          p2.z += z;

          p3.x += x;
          p3.y += y;
          p3.z += z;
      }

      /// <summary>
      /// Move triangle
      /// </summary>
      /// <param name="v">Move vector</param>
      public void Translate(Vector3d v)
      {
          this.Translate(v.x, v.y, v.z);
      }

      /// <summary>
      /// Transform triangle using a matrix
      /// </summary>
      /// <param name="mat">Matrix</param>
      public void Transform(Matrix3d mat)
      {
          p1.Transform(mat);
          p2.Transform(mat);
          p3.Transform(mat);
      }

      /// <summary>
      /// Create an equivalent poly3d (closed)
      /// </summary>
      /// <returns>
      /// Poly3d
      /// </returns>
      public Poly3d ToPoly()
      {
          Poly3d poly=new Poly3d();
          poly.Closed = true;
          poly.Add(p1);
          poly.Add(p2);
          poly.Add(p3);
          return poly;
      }

      /// <summary>
      /// Return bounding box/extents, which is the min and max over
      /// the vertices (x,y,z)
      /// </summary>
      public Extents3d Extents
      {
          get {
              Extents3d e = new Extents3d(p1, p2);
              e.Append(p3);
              return e;
          }
      }
      /// <summary>
      /// Return a point of the triangle using a cyclical index range (wraps round around range [0,3])
      /// </summary>
      public Point3d this[int idx]
      {
          get
          {
              // Wraps the index into 0..2 so callers can step past either end cyclically.
              idx = Calc.Mod(idx, 3);
              if (idx == 0) {
                  return p1;
              }
              else if (idx == 1) {
                  return p2;
              }
              else {
                  return p3;
              }
          }
      }

      /// <summary>
      /// Split the triangle by a plane into front and back triangles
      /// </summary>
      /// <param name="plane">Splitting plane</param>
      /// <param name="front">Triangles in front of the plane, or null</param>
      /// <param name="back">Triangles behind the plane, or null</param>
      /// <param name="flags">Split options</param>
      public void Split(Plane3d plane, 
          out List<Triangle3d> front, out List<Triangle3d> back, 
          TriangleSplitFlags flags = TriangleSplitFlags.None)
      {
          // Either list stays null when nothing lands on that side, so callers must null-check
          // both.
          front = back = null;
          // A triangle parallel to the plane goes whole to one side, judged by p1 alone. A
          // triangle lying in the plane is not Left, so it goes to front.
          if ( plane.Normal.ParallelWith(this.Normal) ) {
              bool behind = plane.Side(p1, 1e-6) == Side.Left;
              if (!behind && !flags.HasFlag(TriangleSplitFlags.DiscardFrontTriangles)) {
                  front = new List<Triangle3d>();
                  front.Add(new Triangle3d(this));
              } else if (behind && !flags.HasFlag(TriangleSplitFlags.DiscardBackTriangles)) {
                  back = new List<Triangle3d>();
                  back.Add(new Triangle3d(this));
              }
              return;
          }

          bool singleTris = flags.HasFlag(TriangleSplitFlags.PrimaryTrianglesOnly);
          bool discardBacks = flags.HasFlag(TriangleSplitFlags.DiscardBackTriangles);
          bool discardFronts = flags.HasFlag(TriangleSplitFlags.DiscardFrontTriangles);

          Point3d E_01, E_12, E_20;
          // An E_ point stays null when its edge does not cross the plane.
          Intersect3d.PlaneSegment(plane, new Line3d(p1, p2), out E_01, 0.0);
          Intersect3d.PlaneSegment(plane, new Line3d(p2, p3), out E_12, 0.0);
          Intersect3d.PlaneSegment(plane, new Line3d(p3, p1), out E_20, 0.0);

          Triangle3d t0 = null, t1 = null, t2 = null;
          // Pairs of crossed edges pick the fan of pieces. With PrimaryTrianglesOnly this case
          // keeps two pieces, the next case one and the third case two.
          if (E_01 != null && E_12 != null) {
              t0 = new Triangle3d(p1, E_01, E_12);
              t1 = new Triangle3d(E_01, p2, E_12);
              if (!singleTris) {
                  t2 = new Triangle3d(E_12, p3, p1);
              }
          } else if (E_12 != null && E_20 != null) {
              t0 = new Triangle3d(p1, p2, E_12);
              if (!singleTris) {
                  t1 = new Triangle3d(E_12, E_20, p1);
                  t2 = new Triangle3d(E_12, p3, E_20);
              }
          } else if (E_01 != null && E_20 != null) {
              t0 = new Triangle3d(p1, E_01, E_20);
              t1 = new Triangle3d(E_01, p2, E_20);
              if (!singleTris) {
                  t2 = new Triangle3d(p2, p3, E_20);
              }
          } else {
              // Fewer than two crossings, such as the plane touching only a vertex, keep the
              // triangle whole.
              t0 = new Triangle3d(p1, p2, p3);
          }


          Add(t0, plane, ref front, ref back, discardBacks, discardFronts);
          Add(t1, plane, ref front, ref back, discardBacks, discardFronts);
          Add(t2, plane, ref front, ref back, discardBacks, discardFronts);
      }

      // add t into front/back lists
      private void Add(Triangle3d t, Plane3d plane, 
          ref List<Triangle3d> front, ref List<Triangle3d> back,
          bool discardBacks, bool discardFronts)
      {
          // Drops null slots and slivers of area 1e-6 or less, such as pieces cut off at a vertex.
          if (t == null || t.Area <= 1e-6)
              return;
          Side s0 = plane.Side(t.p1, 1e-6);
          Side s1 = plane.Side(t.p2, 1e-6);
          Side s2 = plane.Side(t.p3, 1e-6);

          // Any vertex on the Left sends the whole triangle to back, even if others are Right.
          // With backs discarded, such a triangle can go to front instead. A triangle with every
          // vertex on the plane is added to neither list.
          if (discardBacks == false) {
              if (s0 == Side.Left || s1 == Side.Left || s2 == Side.Left) {
                  if (back == null)
                      back = new List<Triangle3d>();
                  back.Add(t);
                  return;
              }
          }

          if (discardFronts == false) {
              if (s0 == Side.Right || s1 == Side.Right || s2 == Side.Right) {
                  if (front == null)
                      front = new List<Triangle3d>();
                  front.Add(t);
              }
          }
      }


      /// <summary>
      /// Compute closest point on triangle to given query point p.
      /// Inspired from Eberly GeometricTools, but using Vector3d algebra
      /// instead of repeated dots.
      /// </summary>
      /// <param name="p">Query point</param>
      /// <returns>
      /// Closest point on triangle
      /// </returns>
      public Point3d ClosestPoint(Point3d p)
      {
          // Region tests in fixed order: vertex p1, vertex p2, edge p1-p2, vertex p3, edge p1-p3,
          // edge p2-p3, then the interior. Each test relies on the earlier ones having failed, so
          // the order must not change.
          Point3d T_B = this.p1;
          Point3d T_E0 = this.p2;
          Point3d T_E1 = this.p3;

          var E0 = T_E0 - T_B;
          var E1 = T_E1 - T_B;
          var D = p - T_B;
          double eDotD = E0.Dot(D);
          double fDotD = E1.Dot(D);
          if (eDotD <= 0.0 && fDotD <= 0.0) {
              return new Point3d(T_B);
          }
          var D2 = p - T_E0;
          double eDotD2 = E0.Dot(D2);
          double fDotD2 = E1.Dot(D2);
          if (eDotD2 >= 0.0 && fDotD2 <= eDotD2) {
              return new Point3d(T_E0);
          }

          double a01 = eDotD * fDotD2 - eDotD2 * fDotD;
          if (a01 <= 0.0 && eDotD >= 0.0 && eDotD2 <= 0.0) {
              // eDotD - eDotD2 equals E0·E0, so t lies in [0,1] under the guard above.
              double t = (eDotD) / (eDotD - eDotD2);
              return (T_B + t * E0);
          }
          var D3 = p - T_E1;
          double eDotD3 = E0.Dot(D3);
          double fDotD3 = E1.Dot(D3);
          if (fDotD3 >= 0.0 && eDotD3 <= fDotD3) {
              return new Point3d(T_E1);
          }

          double a20 = eDotD3 * fDotD - eDotD * fDotD3;
          if (a20 <= 0.0 && fDotD >= 0.0 && fDotD3 <= 0.0) {
              // fDotD - fDotD3 equals E1·E1, so t lies in [0,1] under the guard above.
              double t = (fDotD) / (fDotD - fDotD3);
              return (T_B + t * E1);
          }
          double a12 = eDotD2 * fDotD3 - eDotD3 * fDotD2;
          if (a12 <= 0.0 && (fDotD2 - eDotD2) >= 0.0
                         && (eDotD3 - fDotD3) >= 0.0) {
              double t = (fDotD2 - eDotD2) / ((fDotD2 - eDotD2) +
                                               (eDotD3 - fDotD3));
              return (T_E0 + t * (T_E1 - T_E0));
          }

          // The a terms are sub-areas, so tAlpha and tBeta are the barycentric weights of p2 and
          // p3 for the interior point.
          double quot = 1.0 / (a12 + a20 + a01);
          double tAlpha = a20 * quot;
          double tBeta = a01 * quot;

          var result = T_B + E0 * tAlpha + E1 * tBeta;
          return result;
      }

      /// <summary>
      /// Compute distance from triangle to a point
      /// </summary>
      /// <param name="p">Query point</param>
      /// <returns>
      /// Distance
      /// </returns>
      public double Distance(Point3d p)
      {
          Point3d cp = this.ClosestPoint(p);
          return cp.Distance(p);
      }

      /// <summary>
      /// Create a copy of this triangle that has been offset along the normal
      /// direction
      /// </summary>
      /// <param name="signedDistance">Offset distance (can be negative)</param>
      /// <returns>
      /// New Triangle3d
      /// </returns>
      public Triangle3d Offset(double signedDistance)
      {
          Vector3d offs = this.Normal * signedDistance;
          return new Triangle3d(p1 + offs, p2 + offs, p3 + offs);
      }

      /// <summary>
      /// Project a line onto triangle along a direction
      /// </summary>
      /// <param name="l">Line to project</param>
      /// <param name="v">Projection direction</param>
      /// <returns>
      /// Projected segment on the triangle, or null
      /// </returns>
      public Line3d Project(Line3d l, Vector3d v)
      {
          // Intersects the triangle with the plane that holds the line and the direction v, then
          // clips that segment to the band between the lines cast along v from l's two ends.
          // Returns null if v is parallel to l.
          var l2 = new Vector3d(l.Start, l.End);
          var n = v.Cross(l2);
          if (n.Length < 1e-9)
              return null;
          var plane = new Plane3d(l.Start, n);
          Line3d ps;
          if (Intersect3d.PlaneTriangle(this, plane, out ps, 1e-9) == false) {
              return null;
          }
          var l1 = new Line3d(l.Start, l.Start + v);
          var l2_2 = new Line3d(l.End, l.End + v);

          double u0, u0b;
          ps.ClosestParams(l1, out u0, out u0b);

          double u1, u1b;
          ps.ClosestParams(l2_2, out u1, out u1b);

          // Sorting makes the result independent of l's direction, so it may run opposite to l.
          if (u0 > u1)
              Calc.Swap(ref u0, ref u1);

          if (u0 <= 0 && u1 <= 0)
              return null;
          if (u0 >= 1 && u1 >= 1)
              return null;
          if (u0 <= 0 && u1 >= 1) {
              return ps;
          } else if (u0 <= 0 && u1 <= 1) {
              return new Line3d(ps.Start, ps.Eval(u1));
          } else if (u0 >= 0 && u1 >= 1) {
              return new Line3d(ps.Eval(u0), ps.End);
          } else if (u0 >= 0 && u1 <= 1) {
              return new Line3d(ps.Eval(u0), ps.Eval(u1));
          } else {
              return null;
          }
      }

      internal bool ContainsPoint(Point3d point)
      {
          // A point passes if it lies on the inner side of every edge, as judged against the
          // triangle's own cross product. Points on an edge count as inside, and the distance to
          // the plane is not checked.
          var cross1 = (p2 - p1).Cross(p3 - p1);

          var dott1 = cross1.Dot((p2 - p1).Cross(point - p1));
          if (dott1 < 0.0)
              return false;
          var dott2 = cross1.Dot((p3 - p2).Cross(point - p2));
          if (dott2 < 0.0)
              return false;
          var dott3 = cross1.Dot((p1 - p3).Cross(point - p3));
          if (dott3 < 0.0)
              return false;

          return true;
      }

      /// <summary>
      /// Compute intersection between triangle and extents using separating axis
      /// tests (triangle-box overlap)
      /// </summary>
      /// <param name="b"></param>
      /// <returns>
      /// Returns True/False
      /// </returns>
      public bool Intersects(Extents3d b)
      {
          // Translate the triangle so that the box is centered at the origin.
          // This allows simple min/max tests later on.
          Point3d boxCenter = b.Center;
          // Half extents of the box on each axis.
          double BE0 = b.DX * 0.5;
          double BE1 = b.DY * 0.5;
          double BE2 = b.DZ * 0.5;

          Vector3d V0 = p1 - boxCenter;
          Vector3d V1 = p2 - boxCenter;
          Vector3d V2 = p3 - boxCenter;

          var A0 = new Vector3d(1.0, 0, 0);
          var A1 = new Vector3d(0, 1.0, 0);
          var A2 = new Vector3d(0, 0, 1.0);

          var E0 = V1 - V0;
          var E1 = V2 - V1;
          var E2 = V0 - V2;

          // First the nine separating axes formed by crossing each box axis with each triangle
          // edge.
          if (this.TestAxis(A0, E0, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A0, E1, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A0, E2, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A1, E0, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A1, E1, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A1, E2, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A2, E0, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A2, E1, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;
          if (this.TestAxis(A2, E2, A0, A1, A2, BE0, BE1, BE2, V0, V1, V2) == false)
              return false;

          // Exit if...
          // ... [-extent.x, extent.x] and [min(v0.x,v1.x,v2.x),
          // max(v0.x,v1.x,v2.x)] do not overlap
          if (Calc.Max(V0.x, V1.x, V2.x) < -BE0 ||
              Calc.Min(V0.x, V1.x, V2.x) > BE0)
          {
              return false;
          }

          // ... [-extent.y, extent.y] and [min(v0.y,v1.y,v2.y),
          // max(v0.y,v1.y,v2.y)] do not overlap
          if (Calc.Max(V0.y, V1.y, V2.y) < -BE1 ||
              Calc.Min(V0.y, V1.y, V2.y) > BE1)
          {
              return false;
          }

          // ... [-extent.z, extent.z] and [min(v0.z,v1.z,v2.z),
          // max(v0.z,v1.z,v2.z)] do not overlap
          if (Calc.Max(V0.z, V1.z, V2.z) < -BE2 ||
              Calc.Min(V0.z, V1.z, V2.z) > BE2)
          {
              return false;
          }

          // Test if the box intersects the plane of the triangle
          return this.Plane.Intersects(b);
      }
      // Test the specified axis for overlap
      private bool TestAxis(Vector3d A0, Vector3d A1, Vector3d L0, Vector3d L1, Vector3d L2, double BE0, double BE1, double BE2, Vector3d V0, Vector3d V1, Vector3d V2)
      {
          // For each axis L, we need to test if the projection
          // of the box and the triangle onto L are overlapping
          Vector3d L = A0.Cross(A1);
          var rad = BE0 * Math.Abs(L0.Dot(L)) +
                             BE1 * Math.Abs(L1.Dot(L)) +
                             BE2 * Math.Abs(L2.Dot(L));

          var p0 = V0.Dot(L);
          var p1 = V1.Dot(L);
          var p2 = V2.Dot(L);

          // t is positive only when the triangle's projected interval misses 0, and it is then the
          // gap to 0. Example: projections 3, 4 and 5 give t = max(-5, 3) = 3, which separates
          // against rad 2.
          var t = Math.Max(-Calc.Max(p0, p1, p2), Calc.Min(p0, p1, p2));

          if (t > rad)
              return false;

          // Axis is not a separating axis
          return true;
      }

  }
}
