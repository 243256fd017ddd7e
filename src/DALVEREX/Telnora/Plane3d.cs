namespace DALVEREX.Telnora
{
    using System;

  /// <summary>
  /// A class used to represent a plane in 3D, along with projections of points into the plane,
  /// mostly used to make operations in 3D easier to formulate, by reducing them to operations in 2D.
  /// </summary>
  public class Plane3d
  {
    /// <summary>
    /// Construct a default plane, origin at (0, 0, 0) and normal in the (0, 0, -1) direction.
    /// </summary>
    public Plane3d()
    {
      _origo = new Point3d(0, 0, 0);
      _normal = new Vector3d(0, 0, -1);
    }

    /// <summary>
    /// Construct a plane with the given origo and normal.
    /// </summary>
    /// <param name="_origo">Origin.</param>
    /// <param name="_normal">The normal.</param>
    public Plane3d(Point3d _origo, Vector3d _normal)
    {
      this._origo = new Point3d(_origo);
      this._normal = new Vector3d(_normal);
    }

    /// <summary>
    /// Static plane with origin at world origin and normal pointing in +z.
    /// </summary>
    public static readonly Plane3d XY = new Plane3d(Point3d.Origo, Vector3d.ZAxis);

    /// <summary>
    /// A static plane with origin at the world origin and normal pointing in +y.
    /// </summary>
    public static readonly Plane3d XZ = new Plane3d(Point3d.Origo, Vector3d.YAxis);

    /// <summary>
    /// A static plane with origin at world origin and normal pointing in +x.
    /// </summary>
    public static readonly Plane3d YZ = new Plane3d(Point3d.Origo, Vector3d.XAxis);

    /// <summary>
    /// Transformation matrix to a plane aligned coordinate frame.
    /// </summary>
    public Matrix3d Matrix;

    /// <summary>
    /// Inverse transform of <see cref="Matrix"/>.
    /// </summary>
    public Matrix3d MatrixInv;

    /// <summary>
    /// Origo of plane.
    /// </summary>
    private Point3d _origo;

    /// <summary>
    /// Normal of plane (may not be a unit normal).
    /// </summary>
    private Vector3d _normal;

    /// <summary>
    /// Intersect a line with the <see cref="Plane3d"/>.
    /// </summary>
    /// <param name="p0">Start of the line.</param>
    /// <param name="p1">End of the line.</param>
    /// <param name="res">
    /// If there was an intersection, the result, otherwise
    /// meaningless.
    /// </param>
    /// <returns>True if there was an intersection, otherwise false.</returns>
    public bool ParametricIntersect(Point3d p0, Point3d p1, out double res)
    {
      Vector3d lineDir = p1 - p0;
      Vector3d diff = p0 - _origo;

      // The result is the parameter from p0 to p1, 0 at p0 and 1 at p1, and is not clamped to the
      // segment. E.g. normal (0,0,1), origo (0,0,2), p0 at z=0 and p1 at z=4 give 0.5.
      double a = _normal.Dot(lineDir);
      double diffDotNormal = -(_normal.Dot(diff));
      // The parallel test uses the unnormalized normal and line direction, so its threshold scales
      // with both lengths.
      if (Math.Abs(a) < 1e-6)
      {
        // Plane and line are parallel.
        res = 0;
        return false;
      }

      res = diffDotNormal / a;
      return true;
    }

    /// <summary>
    /// Intersect a <see cref="Line3d"/> and a <see cref="Plane3d"/> and get the intersection as a
    /// <see cref="Point3d"/> value <paramref name="res"/> if there was an intersection.
    /// </summary>
    /// <param name="line">Line to intersect.</param>
    /// <param name="res">Result.</param>
    /// <returns>True if there was an intersection, otherwise false.</returns>
    public bool Intersect(Line3d line, out Point3d res)
    {
      Point3d p0 = line.Start;
      Point3d p1 = line.End;
      double prm;
      // res stays null when the line is parallel to the plane.
      res = null;
      if (!ParametricIntersect(p0, p1, out prm))
      {
        return false;
      }

      res = p0 + ((p1 - p0) * prm);
      return true;
    }

    /// <summary>
    /// Checks whether <paramref name="point"/> lies in the plane, that is if its distance to the plane
    /// (by dot product) has absolute value less than <paramref name="tol"/>.
    /// </summary>
    /// <param name="point">Point to check.</param>
    /// <param name="tol">Tolerance.</param>
    /// <returns>True if <paramref name="point"/> is close enough to the plane, otherwise false.</returns>
    public bool PointInPlane(Point3d point, double tol)
    {
      // With a non-unit normal this is the distance times the normal's length, so tol is scaled
      // the same way.
      double angle = (point - _origo).Dot(_normal);
      return Math.Abs(angle) < tol;
    }

    /// <summary>
    /// Gets the origin of the plane.
    /// </summary>
    public Point3d Origo
    {
      get
      {
        return new Point3d(_origo);
      }
    }

    /// <summary>
    /// Gets the normal to the plane.
    /// </summary>
    public Vector3d Normal
    {
      get
      {
        return new Vector3d(_normal);
      }
    }

    /// <summary>
    /// Get which <see cref="DALVEREX.Telnora.Side"/> of the plane a point lies on. By tolerance,
    /// we mean dot product with normal.
    /// </summary>
    /// <param name="pt">Point to check.</param>
    /// <param name="tol">Tolerance.</param>
    /// <returns>Side.</returns>
    public Side Side(Point3d pt, double tol)
    {
      // Points within 1e-6 of the origin count as On. Otherwise the direction is normalized, so
      // tol bounds a dot product with Normal, not a distance.
      Vector3d dir = pt - Origo;
      if (dir.Length < 1e-6)
      {
        return DALVEREX.Telnora.Side.On;
      }

      dir.Normalize();
      double d = dir.Dot(Normal);
      // Left is the side opposite to the normal, Right the side it points to.
      if (d < -tol)
      {
        return DALVEREX.Telnora.Side.Left;
      }
      else if (d > tol)
      {
        return DALVEREX.Telnora.Side.Right;
      }
      else
      {
        return DALVEREX.Telnora.Side.On;
      }
    }

    /// <summary>
    /// Get the point on the plane that is closest to a given point.
    /// </summary>
    /// <param name="point">Input point not assumed to be inside the
    /// plane.</param>
    /// <returns>The point in the plane nearest to the input point.</returns>
    public Point3d ClosestPoint(Point3d point)
    {
      // The line runs along the normal through the point, so its plane intersection is the
      // perpendicular foot.
      Line3d line = new Line3d(point, point + _normal);

      Point3d res;
      Intersect3d.PlaneLine(this, line, out res);
      return res;
    }

    /// <summary>
    /// Gets the constant d of the plane equation ax + by + cz = d, where (a, b, c) is
    /// <see cref="Normal"/>.
    /// </summary>
    public double D
    {
      get
      {
        // E.g. normal (0,0,2) and origin (1,1,3) give D = 6.
        return _normal.Dot(new Vector3d(_origo.x, _origo.y, _origo.z));
      }
    }

    /// <summary>
    /// Get the signed angle between the vector parameter and the plane,
    /// in radians.
    /// </summary>
    /// <param name="v">Vector to compute angle to.</param>
    /// <returns>The angle, somewhere between -pi/2, pi/2.</returns>
    public double SignedAngle(Vector3d v)
    {
      // Positive when v points to the normal's side: pi/2 along the normal and 0 within the plane.
      return (Math.PI / 2) - (_normal.Angle(v));
    }

    /// <summary>
    /// Compute the unsigned angle to the plane.
    /// </summary>
    /// <param name="v">Vector.</param>
    /// <returns>Unsigned angle in radians.</returns>
    public double Angle(Vector3d v)
    {
      return Math.Abs(SignedAngle(v));
    }

    /// <summary>
    /// Makes <see cref="Matrix"/> a transformation matrix with details allowing it
    /// to be used to project later.
    /// </summary>
    public void CreateMatrix()
    {
      // Points one unit along world x and y are projected into the plane, and the longer
      // projection becomes the u axis, so a normal near x or y cannot give a zero axis. E.g. a
      // normal along x projects origin+x onto the origin, so the y projection is used.
      Point3d udir1 = new Point3d(Origo);
      Point3d vdir1 = new Point3d(Origo);
      udir1.x = udir1.x + 1;
      vdir1.y = vdir1.y + 1;
      Point3d proj3d_0 = ClosestPoint(udir1);
      Point3d proj3d_1 = ClosestPoint(vdir1);

      // Use the projection that lies farther from the origo.
      Vector3d uv = new Vector3d(Origo, proj3d_0);
      if (proj3d_0.SquaredDistance(Origo) < proj3d_1.SquaredDistance(Origo))
      {
        uv = new Vector3d(Origo, proj3d_1);
      }

      uv.Normalize();

      Vector3d n = new Vector3d(Normal);
      n.Normalize();
      // v is the normal crossed with u, completing a right-handed orthonormal frame with the
      // normal as third axis and the origin as translation.
      Vector3d vv = n.Cross(uv);

      Matrix = new Matrix3d(
          uv.x, uv.y, uv.z, 0,
          vv.x, vv.y, vv.z, 0,
          n.x, n.y, n.z, 0,
          Origo.x, Origo.y, Origo.z, 1);
      MatrixInv = Matrix.Inverse;
    }

    /// <summary>
    /// Project a 3D point into 2D given an implicit transformation, lazily computing
    /// <see cref="Matrix"/> first if necessary.
    /// </summary>
    /// <param name="pointinplane">3D point to projec into the plane.</param>
    /// <returns>2D projected point.</returns>
    public Point2d Project(Point3d pointinplane)
    {
      if (Matrix == null)
      {
        CreateMatrix();
      }

      Point3d pnt = new Point3d(pointinplane);
      // The inverse maps world points into the plane frame, and the third coordinate, the height
      // over the plane, is dropped.
      pnt.Transform(MatrixInv);
      return new Point2d(pnt.x, pnt.y);
    }

    /// <summary>
    /// Compute a 3D point given a 2D point in the <see cref="Plane3d"/>, by transforming
    /// back via <see cref="Matrix"/>, lazily computing the <see cref="Matrix"/>
    /// first if necessary.
    /// </summary>
    /// <param name="parampoint">Input 2D point.</param>
    /// <returns>3D point transformed via a transform matrix.</returns>
    public Point3d PointAt(Point2d parampoint)
    {
      if (Matrix == null)
      {
        CreateMatrix();
      }

      // The 2D point is placed at height 0 in the plane frame before mapping back.
      Point3d pInplane = new Point3d(parampoint.x, parampoint.y, 0);
      pInplane.Transform(Matrix);
      return pInplane;
    }

    /// <summary>
    /// Transform the <see cref="Plane3d"/> any way we want. Updates the orthonormal bases
    /// for projection into the plane.
    /// </summary>
    /// <param name="m">Transformation matrix.</param>
    internal void Transform(Matrix3d m)
    {
      // A plane doesn't have a general transformation, since there could be shears, reflections or
      // scale involved. Invalidate the Transform matrices to make them be recomputed later
      // during projections.
      Matrix = null;
      MatrixInv = null;

      // Transform points and matrix by the matrix m.
      _origo.Transform(m);
      _normal = _normal.Transformed(m);
    }

    /// <summary>
    /// Compute whether an extent box intersects this plane.
    /// </summary>
    /// <param name="e">Extents box to collide with.</param>
    /// <returns>True if <paramref name="e"/> intersects the plane, otherwise false.</returns>
    public bool Intersects(Extents3d e)
    {
      Point3d c = e.Center;
      Vector3d h = e.MaxPoint - c;
      // r is the box half-extent projected on the normal. The box meets the plane when the
      // centre's distance, scaled the same way, is within r. E.g. centre at the origin, half-size
      // 1, normal (0,0,1) and D 0.5 give 0.5 <= 1.
      double r = h[0] * Math.Abs(_normal[0])
                    + h[1] * Math.Abs(_normal[1])
                    + h[2] * Math.Abs(_normal[2]);
      return Math.Abs(_normal.Dot(c.ToVector()) - D) <= r;
    }
  }
}
