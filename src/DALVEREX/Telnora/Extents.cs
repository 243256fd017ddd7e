/*
 * Axis-aligned bounding boxes in two and three dimensions, plus tools built on them. Extents2d and
 * Extents3d start invalid, become valid on the first appended point or box, and then grow to cover
 * every later append. Most 2d transforms move only two corners and rebuild the box from them.
 * ExtentsGrid2d files objects into square cells by their extents for overlap lookups, and
 * ExtentsOverlaps2d runs boxes through a plane sweep to list overlapping pairs. FlameCluster
 * computes k-nearest-neighbour densities over points and marks points as support or outlier.
 */
using System;
using System.Collections.Generic;
using DALVEREX.Telnora;
using System.IO;

namespace DALVEREX.Telnora
{
	/// <summary>
	/// Stores min x as left, max x as right, min y as bottom and max y as top. valid stays false
	/// until a coordinate constructor or an Append gives it a real box, and queries such as
	/// Overlaps, Contains and GetOverlap treat an invalid box as empty.
	/// </summary>
	public class Extents2d : Geometry2d
	{
		private double left;
		private double right;
		private double top;
		private double bottom;
		private bool valid;

		public Extents2d()
		{
			valid=false;
			left=right=top=bottom=0;
		}
		public Extents2d(Extents2d e):base(e)
		{
			valid=e.valid;
			left=e.left;
			right=e.right;
			top=e.top;
			bottom=e.bottom;
		}
		/// <summary>
		/// Corner order does not matter: (5,1,2,4) gives left 2, right 5, bottom 1 and top 4.
		/// </summary>
		public Extents2d(double x1,double y1,double x2,double y2)
		{
			left=Math.Min(x1,x2);
			right=Math.Max(x1,x2);
			bottom=Math.Min(y1,y2);
			top=Math.Max(y1,y2);
			valid=true;
		}
		/// <summary>
		/// Returns the parts of this box that lie outside bb: a full-height strip left and right of
		/// bb, and a full-width strip below and above it. Because the strips run the full height
		/// and width, each corner region appears in two pieces. A box disjoint from bb yields an
		/// empty list, not itself.
		/// </summary>
		public List<Extents2d> Split(Extents2d bb)
		{
			List<Extents2d> bbs=new List<Extents2d>();
			if (!Overlaps(bb))
				return bbs;
			if (bb.Left>Left)
				bbs.Add(new Extents2d(Left,Bottom,bb.Left,Top));
			if (bb.Right<Right)
				bbs.Add(new Extents2d(bb.Right,Bottom,Right,Top));
			if (bb.Bottom>Bottom)
				bbs.Add(new Extents2d(Left,Bottom,Right,bb.Bottom));
			if (bb.Top<Top)
				bbs.Add(new Extents2d(Left,bb.Top,Right,Top));
			return bbs;
		}
		public Extents2d(Point2d p1,Point2d p2)
		{
			left=Math.Min(p1.x,p2.x);
			right=Math.Max(p1.x,p2.x);
			bottom=Math.Min(p1.y,p2.y);
			top=Math.Max(p1.y,p2.y);
			valid=true;
		}
		/// <summary>
		/// The first point on an invalid box makes a zero-size box at that point; later points only
		/// push the nearest edges outward.
		/// </summary>
		public void Append(Point2d p)
		{
			if (valid)
			{
				if (p.x>right) right=p.x;
				if (p.x<left)  left=p.x;
				if (p.y>top) top=p.y;
				if (p.y<bottom) bottom=p.y;
		
			}
			else
			{
				left=right=p.x;
				top=bottom=p.y;
				valid=true;
			}
		}
		public void Append(Extents2d e)
		{
			// An invalid box adds nothing, so appending an empty result leaves this box unchanged.
			if (!e.valid)
				return;
			if (valid)
			{
				if (e.left<left) left=e.Left;
				if (e.right>right) right=e.Right;
				if (e.top>top) top=e.top;
				if (e.bottom<bottom) bottom=e.bottom;
			}
			else
			{
				left=e.left;
				right=e.right;
				top=e.top;
				bottom=e.bottom;
				valid=true;
			}		
		}
		public Point2d BottomLeft
		{
			get {return new Point2d(left,bottom);}
		}
		public Point2d BottomMid
		{
			get {return new Point2d((left+right)*0.5,bottom);}
		}
		public Point2d BottomRight
		{
			get {return new Point2d(right,bottom);}
		}
		public Point2d TopLeft
		{
			get {return new Point2d(left,top);}
		}
		public Point2d TopMid
		{
			get {return new Point2d((left+right)*0.5,top);}
		}
		public Point2d TopRight
		{
			get {return new Point2d(right,top);}
		}
		public Point2d MidLeft
		{
			get {return new Point2d(left,(top+bottom)*0.5);}
		}
		public Point2d MidRight
		{
			get {return new Point2d(right,(top+bottom)*0.5);}
		}
		public double Area
		{
			get {return Width*Height;}
		}
		public double Length
		{
			get {return Width*2+Height*2;}
		}
		public double Diagonal
		{
			get {return BottomLeft.Distance(TopRight);}
		}
		public double Width
		{
			get{return right-left;}
		}
		public double Height
		{
			get{return top-bottom;}
		}
		/// <summary>
		/// Grows each side by dist. A negative dist shrinks the box, but never past its centre:
		/// with width 4 and dist -5, ddx clamps to -2, which leaves a zero-width box.
		/// </summary>
		public void Offset(double dist)
		{
			double ddx=Math.Max(-Width/2,dist);
			double ddy=Math.Max(-Height/2,dist);
			left-=ddx;
			right+=ddx;
			bottom-=ddy;
			top+=ddy;
		}
		public double Left
		{
			get {return left;}
			set {left=value;}
		}
		public double Right
		{
			get {return right;}
			set {right=value;}
		}
		public double Top
		{
			get {return top;}
			set {top=value;}
		}
		public double Bottom
		{
			get {return bottom;}
			set {bottom=value;}
		}
		
		/// <summary>
		/// True when any of the four edges is NaN or infinite; validity is not checked.
		/// </summary>
		public bool IsCorrupt
		{
			get {
				if (double.IsInfinity(left)||double.IsNaN(left))
					return true;
				if (double.IsInfinity(right)||double.IsNaN(right))
					return true;
				if (double.IsInfinity(bottom)||double.IsNaN(bottom))
					return true;
				if (double.IsInfinity(top)||double.IsNaN(top))
					return true;
				return false;
			}
		}

		/// <summary>
		/// Edges are compared with strict inequalities, so boxes that only touch along an edge or
		/// at a corner count as overlapping. Either box being invalid gives false.
		/// </summary>
		public bool Overlaps(Extents2d ext)
		{
			if (!ext.valid ||!valid||
				ext.left>right||ext.right<left||
				ext.top<bottom||ext.bottom>top)
				return false;
			
			return true;
		}
		/// <summary>
		/// Unlike Overlaps, an overlap of zero width or height returns an invalid box here, because
		/// equal bounds fail the &gt;= tests.
		/// </summary>
		public Extents2d GetOverlap(Extents2d ext)
		{
			if (!valid || !ext.valid)
				return new Extents2d();
			double newleft=System.Math.Max(left,ext.left);
			double newright=System.Math.Min(right,ext.right);
			if (newleft>=newright)
				return new Extents2d();
			double newbot=System.Math.Max(bottom,ext.bottom);
			double newtop=System.Math.Min(top,ext.top);
			if (newbot>=newtop)
				return new Extents2d();
			return new Extents2d(newleft,newbot,newright,newtop);	

		}
		/// <summary>
		/// Uses the same clipping as GetOverlap without building a box. For example, (0,0,4,4)
		/// against (2,1,6,3) clips to 2 by 2, area 4.
		/// </summary>
		public double OverlapArea(Extents2d ext)
		{
			if (!valid || !ext.valid)
				return 0;
			double newleft=System.Math.Max(left,ext.left);
			double newright=System.Math.Min(right,ext.right);
			if (newleft>=newright)
				return 0;
			double newbot=System.Math.Max(bottom,ext.bottom);
			double newtop=System.Math.Min(top,ext.top);
			if (newbot>=newtop)
				return 0;
			return (newright-newleft)*(newtop-newbot);	
		}
		
		public override void Translate(double dx,double dy)
		{
			left+=dx;
			right+=dx;
			top+=dy;
			bottom+=dy;
		}
		/// <summary>
		/// Points on the boundary count as inside.
		/// </summary>
		public bool Contains(Point2d pt)
		{
			if (!valid || pt.x<left||pt.x>right||pt.y<bottom||pt.y>top)
				return false;
			return true;
		}	
		/// <summary>
		/// Containment is inclusive, and both boxes must be valid.
		/// </summary>
		public bool Contains(Extents2d ex)
		{
			if (!valid)
				return false;
			if (!ex.Valid)
				return false;
			if (ex.left<left)
				return false;
			if (ex.right>right)
				return false;
			if (ex.top>top)
				return false;
			if (ex.bottom<bottom)
				return false;
			return true;	
		}
		public void Clear()
		{
			valid=false;
			left=right=top=bottom=0;
		}
		/// <summary>
		/// Only the bottom-left and top-right corners are transformed, and the box is rebuilt
		/// around them. Under a rotation the result therefore spans just those two points, not all
		/// four rotated corners.
		/// </summary>
		public override void Transform(Matrix2d matrix)
		{
			if (!Valid)
				return;
			Point2d pmin=new Point2d(left,bottom);
			Point2d pmax=new Point2d(right,top);
			pmin.Transform(matrix);
			pmax.Transform(matrix);
			// Clear resets validity, so the first Append below starts a fresh box instead of
			// growing the old one.
			Clear();
			Append(pmin);
			Append(pmax);
		}
		public override Extents2d Extents
		{
			get {return new Extents2d(this);}
		}
		/// <summary>
		/// Mirror, Scale about a centre and both Rotate overloads use the same two-corner rebuild
		/// as Transform.
		/// </summary>
		public override void Mirror(Point2d p1,Point2d p2)
		{
			Point2d pmin=BottomLeft;
			Point2d pmax=TopRight;
			pmin.Mirror(p1,p2);
			pmax.Mirror(p1,p2);
			Clear();
			Append(pmin);
			Append(pmax);
		}
		public Point2d Center
		{
			get {return new Point2d((right+left)/2,(top+bottom)/2);}
			// Setting the centre translates the box by its offset from the current centre, so
			// width and height are kept.
			set
			{
				double dx=value.x-Center.x;
				double dy=value.y-Center.y;
				Translate(dx,dy);
			}
		}
		/// <summary>
		/// Multiplies every edge by fac, which scales about the origin rather than about the box
		/// centre.
		/// </summary>
		public override void Scale(double fac)
		{
			left*=fac;
			right*=fac;
			top*=fac;
			bottom*=fac;
		}
		public override void Scale(double fac,Point2d scale_center)
		{
			Point2d pmin=BottomLeft;
			Point2d pmax=TopRight;
			pmin.Scale(fac,scale_center);
			pmax.Scale(fac,scale_center);
			Clear();
			Append(pmin);
			Append(pmax);
		}
		public override void Rotate(double angle)
		{
			Point2d pmin=BottomLeft;
			Point2d pmax=TopRight;
			pmin.Rotate(angle);
			pmax.Rotate(angle);
			Clear();
			Append(pmin);
			Append(pmax);
		}
		public override void Rotate(double angle,Point2d rot_center)
		{
			Point2d pmin=BottomLeft;
			Point2d pmax=TopRight;
			pmin.Rotate(angle,rot_center);
			pmax.Rotate(angle,rot_center);
			Clear();
			Append(pmin);
			Append(pmax);
		}

		/// <summary>
		/// Writes the colour command with the index, then a polyline command, then the bottom-left
		/// and top-right corners, each on its own line.
		/// </summary>
		public void WriteAutoCADScript(StreamWriter sw,int colorindex)
		{
			sw.WriteLine(CommandList.COLOR+colorindex.ToString());
			sw.WriteLine(CommandList.POLY);
			sw.WriteLine(InvariantFormat.Format(BottomLeft));
			sw.WriteLine(InvariantFormat.Format(TopRight));
		}
		public bool Valid
		{
			get {return valid;}
		}
		public override string ToString()
		{
			return InvariantFormat.Format(left)+","+InvariantFormat.Format(bottom)+" "+InvariantFormat.Format(right)+","+InvariantFormat.Format(top);
		}	
		/// <summary>
		/// An outside point is classed by the sides it lies beyond. Beyond one side, the gap to
		/// that edge is returned; beyond two, the straight distance to the nearest corner via
		/// Calc.Hypot. For a point inside with insidezero false, the result is the gap to the
		/// nearest edge: box 0..10 by 0..10 and point (2,5) give min(2,8,5,5)=2. An invalid box is
		/// infinitely far away.
		/// </summary>
		public double Distance(Point2d pt,bool insidezero)
		{
			// computes shortest distance from extents to pt
			// if the pt is inside the extents then dist=0
		
			if (!valid)
				return Double.PositiveInfinity;


			double yMax=Top;
			double yMin=Bottom;
			double xMax=Right;
			double xMin=Left;

			ClipFlags con=0;

			if (pt.y>yMax)
				con|=ClipFlags.North;
			if (pt.y<yMin)
				con|=ClipFlags.South;
			if (pt.x<xMin)
				con|=ClipFlags.West;
			if (pt.x>xMax)
				con|=ClipFlags.East;
			switch (con)
			{
				case ClipFlags.North:
					return pt.y-yMax;
				case ClipFlags.South:
					return yMin-pt.y;
				case ClipFlags.West:
					return xMin-pt.x;
				case ClipFlags.East:
					return pt.x-xMax;
				case ClipFlags.NorthWest:
					return Calc.Hypot(pt.x-xMin,pt.y-yMax);
				case ClipFlags.NorthEast:
					return Calc.Hypot(pt.x-xMax,pt.y-yMax);
				case ClipFlags.SouthWest:
					return Calc.Hypot(pt.x-xMin,pt.y-yMin);
				case ClipFlags.SouthEast:
					return Calc.Hypot(pt.x-xMax,pt.y-yMin);
				default:
					if (insidezero)
						return 0;
					return Math.Min(Math.Min(pt.x-xMin,xMax-pt.x),Math.Min(pt.y-yMin,yMax-pt.y));
			}
		}
		
		/// <summary>
		/// Points inside measure to the nearest edge rather than returning 0.
		/// </summary>
		public override double Distance(Point2d from)
		{
			return Distance(from,false);
		}
		
		/// <summary>
		/// Builds one closed four-point polygon, going counter-clockwise from the bottom-left
		/// corner.
		/// </summary>
		public override Region2d ToRegion(double tol)
		{
			Region2d outreg=new Region2d();
			Poly2d p=new Poly2d();
			p.Add(BottomLeft);
			p.Add(BottomRight);
			p.Add(TopRight);
			p.Add(TopLeft);
			p.Closed=true;
			outreg.AddRaw(p);
			return outreg;
		}

	}

	/// <summary>
	/// left holds the minimum corner and right the maximum corner. The same invalid-until-appended
	/// rule as Extents2d applies.
	/// </summary>
	public class Extents3d
	{
		private Point3d left,right;
		private bool valid;
	
		public Extents3d()
		{
			valid=false;
			left=new Point3d();
			right=new Point3d();
		}
		/// <summary>
		/// Grows every axis by d on both sides, and an invalid box is left untouched. Unlike
		/// Extents2d.Offset, a negative d is not clamped.
		/// </summary>
		public void Offset(double d)
		{
			if (valid)
			{
				left.x-=d;
				left.y-=d;
				left.z-=d;
				right.x+=d;
				right.y+=d;
				right.z+=d;
			}
		}
		public Extents3d(double x1,double y1,double z1,double x2,double y2,double z2)
		{
			left=new Point3d(Math.Min(x1,x2),Math.Min(y1,y2),Math.Min(z1,z2));
			right=new Point3d(Math.Max(x1,x2),Math.Max(y1,y2),Math.Max(z1,z2));
			valid=true;
		}

		public Extents3d(Extents3d e)
		{
			left=new Point3d(e.left);
			right=new Point3d(e.right);
			valid=e.valid;
		}
		public Extents3d(Point3d p1,Point3d p2)
		{
			left=new Point3d(Math.Min(p1.x,p2.x),Math.Min(p1.y,p2.y),Math.Min(p1.z,p2.z));
			right=new Point3d(Math.Max(p1.x,p2.x),Math.Max(p1.y,p2.y),Math.Max(p1.z,p2.z));
			valid=true;
		}
		/// <summary>
		/// Builds a cube with side 2*radius around center.
		/// </summary>
		public Extents3d(Point3d center,double radius)
		{
			left=new Point3d(center.x-radius,center.y-radius,center.z-radius);
			right=new Point3d(center.x+radius,center.y+radius,center.z+radius);
			valid=true;	
		}
		public void Append(Point3d p)
		{
			Append(p.x,p.y,p.z);
		}
		
		
		public void Append(double x,double y,double z)
		{
			if (valid)
			{
				if (x>right.x) 
					right.x=x;
				if (x<left.x)  
					left.x=x;

				if (y>right.y)
					right.y=y;
				if (y<left.y)
					left.y=y;
				
				if (z>right.z)
					right.z=z;
				if (z<left.z)
					left.z=z;
			}
			else
			{
				left=new Point3d(x,y,z);
				right=new Point3d(x,y,z);
				valid=true;
			}
		}
		/// <summary>
		/// A valid e grows a valid box by e's two corners, which is enough because those corners
		/// hold e's minima and maxima.
		/// </summary>
		public void Append(Extents3d e)
		{
			if (!e.valid)
				return;
			if (valid)
			{
				Append(e.left);
				Append(e.right);
				
			}
			else
			{
				left=new Point3d(e.left);
				right=new Point3d(e.right);
				valid=true;
			}		
		}
		/// <summary>
		/// Twelve edges: four around the face at YMin, four around the face at YMax, and four
		/// running along y between them.
		/// </summary>
		public List<Line3d> Edges
		{
			get {return new List<Line3d>(new Line3d[]
				 {new Line3d(XMin,YMin,ZMin,XMax,YMin,ZMin),
				 new Line3d(XMax,YMin,ZMin,XMax,YMin,ZMax),
				 new Line3d(XMax,YMin,ZMax,XMin,YMin,ZMax),
				 new Line3d(XMin,YMin,ZMax,XMin,YMin,ZMin),
				 
				 new Line3d(XMin,YMax,ZMin,XMax,YMax,ZMin),
				 new Line3d(XMax,YMax,ZMin,XMax,YMax,ZMax),
				 new Line3d(XMax,YMax,ZMax,XMin,YMax,ZMax),
				 new Line3d(XMin,YMax,ZMax,XMin,YMax,ZMin),

				 new Line3d(XMin,YMin,ZMin,XMin,YMax,ZMin),
				 new Line3d(XMax,YMin,ZMin,XMax,YMax,ZMin),
				 new Line3d(XMax,YMin,ZMax,XMax,YMax,ZMax),
				 new Line3d(XMin,YMin,ZMax,XMin,YMax,ZMax)});
			}
		}
		public Point3d MinPoint
		{
			get {return new Point3d(left);}
		}
		public Point3d MaxPoint
		{
			get {return new Point3d(right);}
		}
		public double XMin
		{
			get {return left.x;}
		}
		public double XMax
		{
			get {return right.x;}
		}
		public double YMin
		{
			get {return left.y;}
		}
		public double YMax
		{
			get {return right.y;}
		}
		public double ZMin
		{
			get {return left.z;}
		}
		public double ZMax
		{
			get {return right.z;}
		}
		public double Volume
		{
			get {if (!valid)
					return 0;
				return DX*DY*DZ;}
		}
		public double DX
		{
			get{return right.x-left.x;}
		}
		public double DY
		{
			get{return right.y-left.y;}
		}
		public double DZ
		{
			get{return right.z-left.z;}
		}
		/// <summary>
		/// Eight corners: the four at minimum z in order around the face, then the same four at
		/// maximum z.
		/// </summary>
		public List<Point3d> Points
		{
			get {
				return new List<Point3d>(new Point3d[]
				{
					new Point3d(left.x,left.y,left.z),
					new Point3d(right.x,left.y,left.z),
					new Point3d(right.x,right.y,left.z),
					new Point3d(left.x,right.y,left.z),
					new Point3d(left.x,left.y,right.z),
					new Point3d(right.x,left.y,right.z),
					new Point3d(right.x,right.y,right.z),
					new Point3d(left.x,right.y,right.z)
				});
			}
		}
		
		public void Translate(double dx,double dy,double dz)
		{
			right.x+=dx;
			right.y+=dy;
			right.z+=dz;
			left.x+=dx;
			left.y+=dy;
			left.z+=dz;
		}
		public bool Contains(Point3d pt)
		{
			if (!valid || pt.x<left.x||pt.x>right.x
				||pt.y<left.y||pt.y>right.y
				||pt.z<left.z||pt.z>right.z)
				return false;
			return true;
		}	
		public void Clear()
		{
			valid=false;
			right=new Point3d();
			left=new Point3d();
		}

		
		
		/// <summary>
		/// Both corners are transformed, then re-sorted through the two-point constructor, so left
		/// keeps the minima and right the maxima even when the matrix flips an axis. Validity is
		/// not checked here.
		/// </summary>
		public void Transform(Matrix3d matrix)
		{
			left.Transform(matrix);
			right.Transform(matrix);
			Extents3d sorted=new Extents3d(left,right);
			left=sorted.left;
			right=sorted.right;
		}
		public Point3d Center
		{
			get {return new Point3d((left.x+right.x)/2,(left.y+right.y)/2,(left.z+right.z)/2);}
		}
		
		public bool Valid
		{
			get {return valid;}
		}
		
		/// <summary>
		/// An invalid box prints as a single zero point.
		/// </summary>
		public override string ToString()
		{
  			if (!valid)
   				return "0,0,0";
   			return InvariantFormat.Format(left)+" "+InvariantFormat.Format(right);
  		}
		/// <summary>
		/// Touching faces count as overlapping, as in the 2d version.
		/// </summary>
		public bool Overlaps(Extents3d ext)
		{
			if (!ext.valid ||!valid||
				ext.left.X>right.X||ext.right.X<left.X||
				ext.right.Y<left.Y||ext.left.Y>right.Y||
				ext.right.Z<left.Z||ext.left.Z>right.Z)
				return false;
			return true;
		}

		/// <summary>
		/// Boxes that only touch give a valid zero-thickness result, unlike Extents2d.GetOverlap.
		/// </summary>
		public Extents3d GetOverlap(Extents3d bb)
		{
			if (!Overlaps(bb))
				return new Extents3d();
			return new Extents3d(
				Math.Max(left.x,bb.left.x),
				Math.Max(left.y,bb.left.y),
				Math.Max(left.z,bb.left.z),
				Math.Min(right.x,bb.right.x),
				Math.Min(right.y,bb.right.y),
				Math.Min(right.z,bb.right.z));


		}
	
	
	}

	/// <summary>
	/// A uniform grid index. Each object is filed under every square cell of side CellWidth that
	/// its extents touch, keyed by the row x column string from S. Rows come from y and columns
	/// from x in Apply, Key and both lookups.
	/// </summary>
	public class ExtentsGrid2d<T> where T : IExtents2d
	{
		public readonly double CellWidth;
		public ExtentsGrid2d(double cellwidth)
		{
			CellWidth=cellwidth;
			// The factory passed to the cache builds an empty set for a cell key.
			dict=new Cache<string,Set<Pair<Extents2d,T>>>((String c)=>{return new Set<Pair<Extents2d,T>>();});
		}

		Cache<string,Set<Pair<Extents2d,T>>> dict;
		/// <summary>
		/// The extents are stored with the object at the time of Add, and later queries test
		/// candidates against that stored copy.
		/// </summary>
		public void Add(T obj)
		{
			Extents2d ext=obj.Extents;
			Apply(ext,(int i,int j)=>{
				string key=S(i,j);
				dict[key].Add(new Pair<Extents2d, T>(ext,obj));
			});
		}
		/// <summary>
		/// Cells are found from the object's current extents, so the object must be removed before
		/// it moves or resizes, or entries in its old cells remain.
		/// </summary>
		public void Remove(T obj)
		{
			Extents2d ext=obj.Extents;
			Apply(ext,(int i,int j)=>{
				string key=S(i,j);
				dict[key].RemoveAll(p=>p.Second.Equals(obj));
			});
		}
		
		
		
		/// <summary>
		/// Visits every cell the query box spans and keeps the candidates whose stored extents
		/// overlap the query.
		/// </summary>
		public Set<T> FindOverlapping(Extents2d extents)
		{
			Set<T> objs=new Set<T>();
			Apply(extents,(int i,int j)=>
			      {
			      	Set<Pair<Extents2d,T>> cands=dict[S(i,j)];
			      	foreach (var cand in cands)
			      	{
			      		if (cand.First.Overlaps(extents))
			      			objs.Add(cand.Second);
			      	}
			      });
			return objs;
		}
		
		/// <summary>
		/// Only the single cell holding pt is searched; S(y,x) matches the row-then-column order
		/// used by Apply.
		/// </summary>
		public Set<T> FindOverlapping(Point2d pt)
		{
			int x=Key(pt.X);
			int y=Key(pt.Y);
			
			Set<T> cands=new Set<T>();
			foreach (var cand in dict[S(y,x)])
			{
				if (cand.First.Contains(pt))
					cands.Add(cand.Second);
			}
			return cands;
		}
		

		private void Apply(Extents2d ext,Action<int,int> action)
		{
			int iBotLeft,iTopRight, jBotLeft,jTopRight;
			Key(ext,out iBotLeft,out iTopRight,out jBotLeft,out jTopRight);
			
			for (int i=iBotLeft;i<=iTopRight;i++)
			{
				for (int j=jBotLeft;j<=jTopRight;j++)
				{
					action(i,j);
				}
			}
		}
		private string S(int i,int j)
		{
			return i.ToString()+"x"+j.ToString();
		}
		
		private void Key(Extents2d ext,out int iBotLeft,out int iTopRight,
		                         out int jBotLeft,out int jTopRight)
		{
			iBotLeft=Key(ext.Bottom);
			iTopRight=Key(ext.Top);
			jBotLeft=Key(ext.Left);
			jTopRight=Key(ext.Right);
		}
		
		/// <summary>
		/// Floor puts negative values in the right cell: with CellWidth 10, -3 maps to -1 and 25
		/// maps to 2.
		/// </summary>
		private int Key(double val)
		{
			return (int)Math.Floor(val/CellWidth);
		}
	}

	public class ExtentsOverlaps2d
	{
		/// <summary>
		/// Ids are assigned by position in input, both for the id map and for the sweep, so input
		/// must enumerate in the same order twice. Each pair the sweep reports is then mapped back
		/// to its two objects.
		/// </summary>
		public static List<Pair<IExtents2d,IExtents2d>> ComputeOverlappingPairs(IEnumerable<IExtents2d> input)
		{
			Dictionary<int,IExtents2d> bbs=CreateBoundingBoxMap(input);
			PlaneSweep2d ps=CreatePlaneSweep(input);
			List<PlaneSweepIntersection> intersections=RunPlaneSweep(ps);			
			List<Pair<IExtents2d, IExtents2d>> pairs=CreateBoundingBoxPairs(bbs,intersections);
			return pairs;
		}

		private static List<PlaneSweepIntersection> RunPlaneSweep(PlaneSweep2d ps)
		{
			List<PlaneSweepIntersection> list=new List<PlaneSweepIntersection>();
			ps.Sweep(CollideBB,ref list);
			return list;
		}

		private static List<Pair<IExtents2d, IExtents2d>> CreateBoundingBoxPairs(
			Dictionary<int,IExtents2d> bbs,
			List<PlaneSweepIntersection> intersections)
		{
			List<Pair<IExtents2d, IExtents2d>> pairs=new List<Pair<IExtents2d, IExtents2d>>();
			foreach (var c in intersections)
			{
				pairs.Add(new Pair<IExtents2d,IExtents2d>(bbs[c.ID1],bbs[c.ID2]));
			}
			return pairs;
		}

		/// <summary>
		/// Sweep callback: records each distinct id pair it is handed and skips an item paired with
		/// itself.
		/// </summary>
		private static PlaneSweepResult CollideBB(IExtents2d ext1,IExtents2d ext2,
		                                         int id1,int id2,ref List<PlaneSweepIntersection> list)
		{
			if(id1==id2) 
				return PlaneSweepResult.NoIntersectionsFound;
			list.Add(new PlaneSweepIntersection(null,id1,id2));
		
			return PlaneSweepResult.IntersectionsFound;
		}

		private static Dictionary<int,IExtents2d> CreateBoundingBoxMap(IEnumerable<IExtents2d> input)
		{
			Dictionary<int,IExtents2d> bbs=new Dictionary<int,IExtents2d>();
			int id=0;
			foreach (var i in input)
			  	bbs[id++]=i;
			return bbs;
		}

		private static PlaneSweep2d CreatePlaneSweep(IEnumerable<IExtents2d> input)
		{
			// Create a Plane-Sweep instance.
			PlaneSweep2d ps=new PlaneSweep2d();
			ps.BoxFuzz=1e-3;

			// Add bounding boxes.
			int id=0;
			foreach (var i in input)
				ps.Add(i,id++);
			return ps;
		}
	}

	/// <summary>
	/// Per-point state for FlameCluster. knn holds up to k nearest neighbours with their distances,
	/// sorted nearest first, and Dk holds the distance of the farthest one kept.
	/// </summary>
	public class FlamePoint
	{
		public Point2d Pos;
		public List<Pair<FlamePoint,double>> knn=new List<Pair<FlamePoint,double>>();
		public double Density;
		public double FMin;
		public double FMax;
		public FlameType Type;
		public List<double> Weights=new List<double>();
		private double Dk;
		public FlamePoint(Point2d pt)
		{
			Pos=pt;
		}
		public void Clear()
		{
			knn.Clear();
		}
		void Sort()
		{
			knn.Sort((x,y)=>x.Second.CompareTo(y.Second));
		}
		/// <summary>
		/// Below k neighbours every candidate is kept. Once the list is full, a candidate no
		/// farther than Dk replaces the last entry and the list is re-sorted. With k 2 and
		/// distances [1,3], a new 2 drops 3 and gives [1,2] with Dk 2; a new 4 is ignored.
		/// </summary>
		public void UpdateNeighbours(double dist,FlamePoint pt,int k)
		{
			if (knn.Count<=0)
			{
				knn.Add(new Pair<FlamePoint,double>(pt,dist));
				Dk=dist;
				return;
			}
			if (knn.Count<k)
			{
				knn.Add(new Pair<FlamePoint,double>(pt,dist));
				Sort();
				Dk=knn[knn.Count-1].Second;
				return;
			}
			if (dist<=Dk)
			{
				knn.RemoveAt(knn.Count-1);
				knn.Add(new Pair<FlamePoint,double>(pt,dist));
				Sort();
				Dk=knn[knn.Count-1].Second;
				return;
			}
		}
	}
	public class FlameCluster
	{
		public List<FlamePoint> Points;

		public int K=20;
		public FlameCluster()
		{
			Points=new List<FlamePoint>();
		}
		public void Add(Point2d pt)
		{
			Points.Add(new FlamePoint(pt));
		}
		/// <summary>
		/// The neighbour search must finish before classification, because ComputeClasses reads
		/// each neighbour's density. The 0.2 sets how many standard deviations above the mean
		/// density the outlier threshold lies.
		/// </summary>
		public void Calculate(int k)
		{
			K=k;
			Knn();
			

			double s=0.2;
			ComputeClasses(s);

		}
		/// <summary>
		/// Each unordered pair is measured once and offered to both points, so n points cost
		/// n(n-1)/2 distance calls.
		/// </summary>
		private void Knn()
		{
			for (int i=0;i<Points.Count;i++)
			{
				for (int j=i+1;j<Points.Count;j++)
				{
					double d=Points[i].Pos.Distance(Points[j].Pos);
					Points[i].UpdateNeighbours(d,Points[j],K);
					Points[j].UpdateNeighbours(d,Points[i],K);
				}
			}
		}
		private void ComputeClasses(double S)
		{
			// calculate densities
			double mu=0;
			double f=0;
			double n=Points.Count;
			foreach (var pt in Points)
			{
				pt.Weights.Clear();
				double l=pt.knn.Count;
				// Weights fall linearly and sum to 1: with 3 neighbours h is 6, and the weights
				// are 3/6, 2/6 and 1/6.
				double h=0.5*l*(l+1);
				for (int i=0;i<l;i++)
					pt.Weights.Add((l-i)/h);
	
				h=0;
				for (int i=0;i<l;i++)
					h+=pt.knn[i].Second;
				// Density is the reciprocal of the summed neighbour distances; the small constant
				// avoids dividing by zero when all neighbours coincide.
				pt.Density=1/(h+1e-6);

				mu+=pt.Density;
				f+=pt.Density*pt.Density;
			}
		
			// compute thresholds
			mu/=n;
			f/=n;
			// f-mu*mu is the variance of the densities, so the threshold is the mean plus s
			// standard deviations.
			S=mu+S*Math.Sqrt(f-mu*mu);

			// classify points
			foreach (var pt in Points)
			{
				int l=pt.knn.Count;
				// The ratios compare a point's density with each neighbour's density; a tmin at or
				// above 1 means no neighbour is denser.
				double tmin=l>0?pt.Density/pt.knn[0].First.Density:0;
				double tmax=tmin;
				for (int i=1;i<l;i++)
				{
					double tk=pt.Density/pt.knn[i].First.Density;
					if (tk>tmax)
						tmax=tk;
					if (tk<tmin)
						tmin=tk;
					// A neighbour after the first that is already marked other than Normal forces
					// tmin to 0, which rules out Support. Results therefore depend on the order
					// points are classified.
					if (pt.knn[i].First.Type!=FlameType.Normal)
						tmin=0;
				}
				// support
				if (tmin>=1)
					pt.Type=FlameType.Support;
				else
					// outlier
					if (tmax<=1&&pt.Density<S)
						pt.Type=FlameType.Outlier;

				// Points that are neither support nor outlier keep whatever Type they already had.
				pt.FMin=tmin;
				pt.FMax=tmax;
			}
		}
	}
}
