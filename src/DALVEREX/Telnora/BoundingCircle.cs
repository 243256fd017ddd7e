using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public class BoundingCircle
	{
        static bool IsSupportPoint(List<Point2d> points, List<int> indices, Point2d point)
		{
			for(int i=0;i<indices.Count;i++)
				if(points[indices[i]].Distance(point)<=1.0e-6)
					return true;
			return false;
		}
		static bool IsInside(Point2d point, Circle2d circle, ref double excess)
		{
			double dist=(point-circle.Center).Length;
			excess=dist-circle.Radius;
			return excess<=0;
		}
		static Circle2d CircleFrom2Points(Point2d p1, Point2d p2)
		{
			Line2d line=new Line2d(p1,p2);
			return new Circle2d(line.MidPoint,line.Length/2.0);
		}
		//############################################################################################
		//  second point is new point is redundant, relpace with new point
		//  Basic optimal minimum enclosing circle builder for 3 maximum points (2 points are enough)
		//  return new optimal enclosing circle
		static Circle2d UpdateFrom2Points(int index, List<Point2d> points, List<int> indices)
		{
			Point2d Points0=points[indices[0]];	// first point
			Point2d Points1=points[indices[1]];	// second point
			Point2d Pointsi=points[index];			// new point

			Circle2d[] Circletest=new Circle2d[2];
			// sub-circle 0
			// second point is wrong if possible
			double Testresult=10e11;
			double Optimal=0;
			int OptimalIndex=-1;
			Circletest[0]=CircleFrom2Points(Points0,Pointsi);
			if(IsInside(Points1,Circletest[0],ref Optimal))
			{
				Testresult=Circletest[0].Radius;
				OptimalIndex=0;
			}
			// sub-circle 1
			// first point is wrong if possible
			Circletest[1]=CircleFrom2Points(Points1,Pointsi);
			if(Circletest[1].Radius<Testresult && IsInside(Points0,Circletest[1],ref Optimal))
			{
				Testresult=Circletest[1].Radius;
				OptimalIndex=1;
			}
			Circle2d Newcircle;
			if(OptimalIndex!=-1)
			{
				Newcircle=Circletest[OptimalIndex];
				// Circle 0 keeps indices[0] and replaces indices[1]; circle 1 does the reverse.
				indices[1-OptimalIndex]=index;
			}
			else
			{
				// construct 3-points circle,
				// first point or second point can be wrong
				try
				{
					Newcircle=Circle2d.CreateFrom3Points(Points0,Points1,Pointsi);
				}
				catch
				{	//degenerate circle
					// If the three points give no circle, the diameter from the first point to the
					// new one is used.
					Newcircle=CircleFrom2Points(Points0,Pointsi);
				}
				indices.Add(index);
			}

			return Newcircle;
		}
		//############################################################################################
		//  Tricky function to deal with number of points to 3
		//  two of three points is not needed for result circle
		//  Basic optimal minimum enclosing circle builder for 3 maximum points (2 points are enough)
		//  return new optimal enclosing circle
		static Circle2d UpdateFrom3Points(int index, List<Point2d> points, List<int> indices)
		{
			//original three points
			Point2d[] Points={points[indices[0]],points[indices[1]],points[indices[2]]};
			//point for adding
			Point2d Pointsi=points[index];
		
			// Testpoint0 row i pairs Points[i] with the new point and lists the two points that
			// must fit. Testpoint1 row j lists the two originals kept and the one that must fit.
			// Slots 0-2 hold diameter circles; slots 3-5 hold three-point circles that drop
			// Points[2], Points[1] and Points[0].
			int[,] Testpoint0={{0,1,2},{1,0,2},{2,0,1}};
			int[,] Testpoint1={{0,1,2},{0,2,1},{1,2,0}};

			Circle2d[] Circletest=new Circle2d[6];

			// first sub-circle, one point is replaced by the new point
			//  best result
			double Testresult=10e11;
			int TestresultIndex0=-1;
			// second sub-circle
			double Optimal=0;
			//  wrong result
			double Testresultbad=10e11;
			int TestresultbadIndex0=-1;
			int i=0;int cnt0=0;
			//calc sub-circle list
			//while variant has not minimum enclose points set original point means the point is wrong
			//if sub-circle is not enclosing circle always point is wrong 
			while(i<3)
			{
				// three sub-circles as third is replaced as new point
				Circletest[cnt0]=CircleFrom2Points(Points[Testpoint0[i,0]],Pointsi);
				//  wrong origianl point enclosed to sub-circle of bounding circle
				if(Circletest[cnt0].Radius<Testresult)
				{
					if(IsInside(Points[Testpoint0[i,1]],Circletest[cnt0],ref Optimal) && IsInside(Points[Testpoint0[i,2]],Circletest[cnt0],ref Optimal))
					{
						Testresult=Circletest[cnt0].Radius;
						TestresultIndex0=cnt0;
					}
					else if(Optimal<Testresultbad)
					{
						Testresultbad=Optimal;
						TestresultbadIndex0=cnt0;
					}
				}

				i++;cnt0++;
			}
			
            // three points circles, only one point replaced by the new one
			for(int j=0;j<3;j++,cnt0++)
			{
				try
				{
					Circletest[cnt0]=Circle2d.CreateFrom3Points(Points[Testpoint1[j,0]],Points[Testpoint1[j,1]],Pointsi);
				}
				catch(Exception)
				{
					// A circle that cannot be built leaves its slot empty, and that slot is never
					// selected.
					continue;
				}
				if(Circletest[cnt0].Radius<Testresult)
				{
					if(IsInside(Points[Testpoint1[j,2]],Circletest[cnt0],ref Optimal))
					{
						Testresult=Circletest[cnt0].Radius;
						TestresultIndex0=cnt0;
					}
					else if(Optimal<Testresultbad)
					{
						Testresultbad=Optimal;
						TestresultbadIndex0=cnt0;
					}
				}

			}
            // If no candidate encloses the rest, the one with the smallest excess left by its
            // failed check is used.
            if(TestresultIndex0==-1)
                TestresultIndex0=TestresultbadIndex0;

			// set new optimal circle
			Circle2d Newcircle=Circletest[TestresultIndex0];

			// move last new point and closer point to begin
			switch(TestresultIndex0)
			{
			// Diameter cases shrink support to the kept original plus the new point. Three-point
			// cases swap the dropped original for the new point.
			case 0:
				indices[1]=index;
				indices.RemoveAt(indices.Count-1);
				break;
			case 1:
				indices[0]=index;
				indices.RemoveAt(indices.Count-1);
				break;
			case 2:
				indices[0]=indices[2];indices[1]=index;
				indices.RemoveAt(indices.Count-1);
				break;
            case 3:
                indices[2]=index;
                break;
            case 4:
                indices[1]=index;
                break;
            case 5:
                indices[0]=index;
                break;
			}

			return Newcircle;
		}
		public static Circle2d Calculate(Poly2d pl)
		{
			//poly calculations
			return Calculate(pl.Flatten(.001,FlattenMode.Optimal).ToPoints());
		}
		/// <summary>
		/// Only convex hull points can lie on the minimum enclosing circle, and they are shuffled
		/// before the incremental pass. No points give a default circle, one point gives radius 0,
		/// and two give their diameter circle.
		/// </summary>
		public static Circle2d Calculate(List<Point2d> inpnts)
		{
			List<Point2d> hull = ConvexHull2d.GrahamScan(inpnts);
			Calc.RandomShuffle<Point2d>(hull,new Random());
			int i=1,count=hull.Count;
			double excess=0;
						
			if(hull.Count<1)
				return new Circle2d();
			else if(hull.Count<2)
				return new Circle2d(hull[0],0);
			else if(hull.Count<3)
				return CircleFrom2Points(hull[0],hull[1]);

			List<int> support = new List<int>();
			Circle2d circle = new Circle2d(hull[0],0);
			support.Add(0);
			
			while(i<count)
			{
				// support holds 1 to 3 hull indices that define the circle. A point within 1e-6 of
				// one of them is skipped.
				if(!IsSupportPoint(hull,support,hull[i]) && !IsInside(hull[i],circle,ref excess))
				{
					Circle2d candidate;
					if(support.Count==1)
					{	//add new item to pointIndex, create circle with 2 points
						candidate=CircleFrom2Points(hull[i],hull[support[0]]);
						support.Add(i);
					}
					else if(support.Count==2)	//Compute two points case using temporary points
						candidate=UpdateFrom2Points(i,hull,support);
					else
						candidate=UpdateFrom3Points(i,hull,support);

					// Only a larger candidate replaces the circle, and it restarts the scan from
					// the first point.
					if(candidate.Radius>circle.Radius)
					{	//new circle, start optimization again
						circle=candidate;
						i=0;
						continue;
					}
				}

				i++;
			}

			return circle;
		}
	}
}
