namespace DALVEREX.Telnora
{
  using System;

  /// <summary>
  /// 2D vector.
  /// </summary>
  public class Vector2d
  {
    /// <summary>
    /// vector x component
    /// </summary>
    public double x;

    /// <summary>
    /// vector y component
    /// </summary>
    public double y;

    /// <summary>
    /// Create unit X axis vector (1,0)
    /// </summary>
    /// <returns></returns>
    public static Vector2d XAxis
    {
      // A new instance is returned on each call, so mutating the result never changes later calls.
      get
      {
        return new Vector2d(1.0, 0.0);
      }
    }

    /// <summary>
    /// Create unit Y axis vector (0,1)
    /// </summary>
    /// <returns></returns>
    public static Vector2d YAxis
    {
      get
      {
        return new Vector2d(0,1.0);
      }
    }


    /// <summary>
    /// Default constructor, set to (0,0)
    /// </summary>
    public Vector2d()
    {
      x = y = 0.0;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public Vector2d(Vector2d v)
    {
      x = v.x;
      y = v.y;
    }

    /// <summary>
    /// Cast to Point2d
    /// </summary>
    public Point2d ToPoint()
    {
      return new Point2d(x,y);
    }

    /// <summary>
    /// create from x,y
    /// </summary>
    /// <param name="x">X component</param>
    /// <param name="y">Y component</param>
    public Vector2d(double x, double y) 
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>
    /// create from only Point2d (Cast)
    /// </summary>
    /// <param name="pt"></param>
    public Vector2d(Point2d pt)
    {
      x = pt.x;
      y = pt.y;
    }



    /// <summary>
    /// create from from to to point
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    public Vector2d(Point2d from, Point2d to)
    {
      x = to.x - from.x;
      y = to.y - from.y;
    }

    /// <summary>
    /// Check for 'equal' with tolerance
    /// </summary>
    /// <param name="v">Vector to test</param>
    /// <returns>
    /// Returns True if the vectors are equal within given tolerance
    /// </returns>
    public bool Equals(Vector2d v, double tol)
    {
        double dx = this.x - v.x;
        double dy = this.y - v.y;

        // Strict less-than on squared distance: with tol 0 no pair compares equal.
        return ((dx * dx + dy * dy) < (tol*tol));
    }

    /// <summary>
    /// Check if this vector is directionally with vector v within tolerance
    /// </summary>
    /// <param name="v"></param>
    /// <returns>
    /// Returns True if the vectors are equal within given tolerance
    /// </returns>
    public bool DirectionalWith(Vector2d v, double tol)
    {
        Vector2d vt = new Vector2d(this);
        Vector2d t2 = new Vector2d(v);
        // A zero-length vector has no direction, so it never counts as directional with anything.
        if (vt.Length <= 0 || t2.Length <= 0)
            return false;
        vt.Normalize();
        t2.Normalize();
        // tol is a distance between unit vectors, so tolerances above 2 accept any direction.
        return vt.Equals(t2, tol);
    }

    /// <summary>
    /// Return true if the vector v can be made equal to this via
    /// multiplication by a scalar to either the + or - part.
    /// Check for 'equal' with tolerance
    /// </summary>
    /// <param name="v">Vector to test</param>
    /// <returns>
    /// Returns True if the vectors are equal within given tolerance (either + or - side)
    /// </returns>
    public bool ParallelWith(Vector2d v, double tol)
    {
        Vector2d vt = new Vector2d(this);
        Vector2d t2 = new Vector2d(v);
        // There is no zero-length check here. Normalize leaves a zero vector unchanged, so it is
        // parallel only to another zero vector, or when tol exceeds 1.
        vt.Normalize();
        t2.Normalize();
        return vt.Equals(t2, tol) || vt.Equals(-t2, tol);
    }


    /// <summary>
    /// this = this.Cross(k) where k is the unit z-axis
    /// </summary>
    public void Rotate90()
    {
      double tmp = x;
      // Counter-clockwise quarter turn: (1,0) becomes (0,1).
      x = -y;
      y = tmp;
    }

    /// <summary>
    /// this = k.Cross(this) where k is the unit z-axis
    /// </summary>
    public void Rotate270()
    {
      double tmp = x;
      // Clockwise quarter turn: (1,0) becomes (0,-1).
      x = y;
      y = -tmp;
    }

    /// <summary>
    /// Rotate about Z axis by angle (in radians)
    /// </summary>
    /// <param name="angle">Angle in radians</param>
    public void Rotate(double angle)
    {
      double fCos = Math.Cos(angle);
      double fSin = Math.Sin(angle);
      // The old x must be kept, since the new y still needs the unrotated x.
      double xTemp = x * fCos - y * fSin;
      y = y * fCos + x * fSin;
      x = xTemp;
    }

    /// <summary>
    /// Normalize vector (divide by length), unchanged if length zero.
    /// </summary>
    public void Normalize()
    {
      double len = this.Length;
      if( len != 0.0 ) {
        x /= len;
        y /= len;
      }
    }

    /// <summary>
    /// Length of vector, setting it scales the vector
    /// </summary>
    public double Length
    {
      get {
        return Calc.Hypot(x, y);
      }
      set {
          double l = Length;
          // A zero-length vector has no direction, so it is set along the X axis: (value,0). A
          // negative value reverses the direction.
          if ( l < 1e-12 ) {
              x = value;
              y = 0;
              return;
          }
          double r = value / l;
          x *= r;
          y *= r;
      }
    }

    /// <summary>
    /// Return the squared length of the vector. We do this because
    /// sometimes you can get to the solution without taking square roots.
    /// </summary>
    /// <returns></returns>
    public double SquaredLength
    {
      get {
        return (x*x + y*y);
      }
    }

    /// <summary>
    /// Dot product with another vector
    /// </summary>
    public double DotProduct(Vector2d v)
    {
      return x * v.x + y * v.y;
    }

    /// <summary>
    /// Cross operator this.Cross(v) 
    /// </summary>
    public double Cross(Vector2d v)
    {
      // Z component of the 3D cross product: positive when v lies counter-clockwise from this. It
      // is identical to PerpendicularDotProduct.
      return x * v.y - y * v.x;
    }

    /// <summary>
    /// PerpendicularDotProduct
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public double PerpendicularDotProduct(Vector2d v)
    {
      return x * v.y - y * v.x;
    }

    /// <summary>
    /// the angle (in radians) of this vector with respect to positive X-axis, in range [0,2PI] 
    /// </summary>
    public double Angle
    {
      get {
        double ang = Math.Atan2(y, x);
        // Atan2 returns (-PI,PI]. Negative angles are shifted up, so (0,-1) gives 3PI/2 instead of
        // -PI/2.
        if ( ang < 0 ) ang += 2*Math.PI;
        return ang;
      }
    }

    /// <summary>
    /// construct vector v such that triangle(UnitX, this, v) is a counter-clockwise triangle
    /// </summary>
    public Vector2d LeftNormal
    {
      get {
        return new Vector2d(-y,x);
      }
    }

    /// <summary>
    /// construct vector v such that triangle(UnitX, this, v) is a clockwise triangle 
    /// </summary>
    public Vector2d RightNormal
    {
      get {
        return new Vector2d(y,-x);
      }
    }

    /// <summary>
    /// the smallest between this vector and v, in radians [0, PI].
    /// careful: this is a symmetic angle, ie axb = bxa
    /// </summary>
    public double SmallestAngle(Vector2d v)
    {
      double dLen = Length * v.Length;
      // Returns 0 when either vector has zero length.
      if (dLen <= 0)
        return 0;
      double dCos = DotProduct(v)/dLen;
      // Rounding can push the cosine slightly past ±1, where Acos would return NaN.
      if (dCos > 1) dCos = 1;
      else if (dCos < -1) dCos = -1;
      return Math.Acos(dCos);
    }

    /// <summary>
    /// the differential angular distance between this and v using
    /// the sign to indicate the sense, this angle is not symmetric, 
    /// ie axb =/= bxa, and it is in the range [-PI, PI].
    /// </summary>
    public double DifferentialAngle(Vector2d v)
    {
      if ( PerpendicularDotProduct(v) < 0 )
        return -SmallestAngle(v);
      else
        return SmallestAngle(v);
    }

    /// <summary>
    /// Angle between this and v, expressed as counter-clockwise 
    /// angle, in radians [0, 2PI], ie axb =/= bxa.
    /// </summary>
    public double AngleCCW(Vector2d v)
    {
      // Exact same and opposite directions are settled first. With tolerance 1e-20 only
      // near-identical unit vectors match.
      if (DirectionalWith(v, 1e-20))
        return 0;
      if (ParallelWith(v, 1e-20))
        return Math.PI;

      double dDot = PerpendicularDotProduct(v);
      double dAngle = SmallestAngle(v);
      if ( dDot < 0 )
        return 2*Math.PI - dAngle;
      else 
        return dAngle;
    }

    /// <summary>
    /// Angle between this and v, expressed as clockwise 
    /// angle, in radians [0, 2PI], ie axb =/= bxa
    /// </summary>
    public double AngleCW(Vector2d v)
    {
      double dAngle = 2*Math.PI - AngleCCW(v);
      // When CCW is 0, the result 2PI is wrapped to 0. Otherwise CCW PI/2 gives 3PI/2.
      if ( dAngle >= 2*Math.PI )
       dAngle -= 2*Math.PI;
      return dAngle;
    }


    ////////////////////////////////////////////////////////////////////////////
    // implemented operators
    /// <summary>
    /// return a + b
    /// </summary>
    public static Vector2d operator+(Vector2d a, Vector2d b)
    {
      return new Vector2d(a.x+b.x,a.y+b.y);
    }

    /// <summary>
    /// return a - b
    /// </summary>
    public static Vector2d operator-(Vector2d a, Vector2d b)
    {
      return new Vector2d(a.x-b.x,a.y-b.y);
    }

    /// <summary>
    /// return -v
    /// </summary>
    public static Vector2d operator-(Vector2d v)
    {
      return new Vector2d(-v.x,-v.y);
    }


    /// <summary>
    /// return v * scale
    /// </summary>
    public static Vector2d operator*(Vector2d v, double scale)
    {
      return new Vector2d(v.x*scale,v.y*scale);
    }

    /// <summary>
    /// return scale * v
    /// </summary>
    public static Vector2d operator*(double scale, Vector2d v)
    {
      return new Vector2d(v.x*scale,v.y*scale);
    }

    /// <summary>
    /// return v / scale
    /// </summary>
    public static Vector2d operator/(Vector2d v, double scale)
    {
      return new Vector2d(v.x/scale,v.y/scale);
    }

    /// <summary>
    /// Create a new vector from x_axis rotated angle
    /// </summary>
    /// <param name="angle">Angle</param>
    /// <returns>New Vector2d</returns>
    public static Vector2d CreateFromAngle(double angle)
    {
      return new Vector2d(Math.Cos(angle),Math.Sin(angle));
    }

    /// <summary>
    /// Create a new vector from x_axis at angle and length
    /// </summary>
    /// <param name="angle">Angle</param>
    /// <param name="length">Length</param>
    /// <returns>New Vector2d</returns>
    public static Vector2d CreateFromAngleAndLength(double angle, double length)
    {
      return new Vector2d(Math.Cos(angle)*length,Math.Sin(angle)*length);
    }

    /// <summary>
    /// Transform by a matrix as a point with w=0
    /// </summary>
    /// <param name="matrix">Matrix</param>
    public void Transform(Matrix2d matrix)
    {
      // Only the 2x2 part of the matrix is used, so translation never affects a direction vector.
      double tmpx = x * matrix.m00 + y * matrix.m01;
      double tmpy = x * matrix.m10 + y * matrix.m11;
      x=tmpx;
      y=tmpy;
    }

    /// <summary>
    /// Return a string representation of this object like so
    /// (x,y)
    /// </summary>

    public override string ToString()
    {
      return (InvariantFormat.Format(x) + Settings.Point2dDelimiter 
        + InvariantFormat.Format(y));
    }

    /// <summary>
    /// if vecs intersect, returns bisector, otherwise null
    /// </summary>
    /// <param name="v">Vector to compare</param>
    /// <returns>
    /// Return a Vector2d
    /// </returns>
    public Vector2d GetBisector(Vector2d v)
    {
        double l1 = this.Length;
        double l2 = v.Length;
        if (l1 == 0 || l2 == 0)
            return null;
        double t1x = this.x / l1;
        double t1y = this.y / l1;
        double t2x = v.x / l2;
        double t2y = v.y / l2;
        Vector2d t = new Vector2d((t1x + t2x) / 2.0, (t1y + t2y) / 2.0);
        // Opposite unit vectors cancel to almost nothing. The right normal of this is returned
        // then, so (1,0) and (-1,0) give (0,-1).
        if (t.Length < 1e-6) {
            return new Vector2d(t1y, -t1x);
        }
        t.Normalize();
        return t;
    }

    internal Vector3d ToVector3d()
    {
      return new Vector3d(x,y,0);
    }

  }
}
