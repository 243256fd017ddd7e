/*
 * Abstract base for 2d shapes. Each shape supplies extents, transforms, distance and a region, and
 * ToPoly converts a shape through ToRegion.
 */
namespace DALVEREX.Telnora
{
	public abstract class Geometry2d : IExtents2d
	{
	
		
		public object Tag; 

		public abstract Extents2d Extents{get;}
		public abstract void Transform(Matrix2d matrix);
		
		public abstract void Translate(double dx,double dy);
		
		public void Translate(Vector2d v)
		{
			Translate(v.x,v.y);
		}
		public abstract void Mirror(Point2d p1,Point2d p2);
		public abstract void Scale(double fac);
		public abstract void Scale(double fac,Point2d scale_center);
		public abstract void Rotate(double angle,Point2d rot_center);
		public abstract void Rotate(double angle);
		public abstract double Distance(Point2d from);

		public Geometry2d()
		{
		}
		public Geometry2d(Geometry2d g)
		{
			Tag=g.Tag;
		}
		
		/// <summary>
		/// Returns the first polygon of the region; the parameterless overload passes 1e-4 as the
		/// tolerance.
		/// </summary>
		public Poly2d ToPoly(double tol)
		{
			return ToRegion(tol)[0];
		}
		
		public Poly2d ToPoly()
		{
			return ToPoly(1e-4);
		}
		
		

		public abstract Region2d ToRegion(double tol);

	}
}
