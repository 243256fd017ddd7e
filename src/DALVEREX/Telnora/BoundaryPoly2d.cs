/*
 * Finds the closed outline around a pick point from a loose set of lines and arcs, and optionally
 * the islands inside it. Add collects arcs, then Compute bins their padded bounds into a 100 by
 * 100 grid over the combined extents and merges near-zero-length arcs into their neighbours. It
 * then casts a ray from the point toward the nearest side and walks from hit to hit, with NextArc
 * choosing the turn at each junction, until the walk returns to its start. Insert, Query and
 * Remove maintain the grid, and Remove drops used or enclosed arcs so later walks skip them. The
 * extents and arc list are fields that Compute only appends to.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>
	/// Class for calculating boundaries defined by closed outlines
	/// </summary>
	public class BoundaryPoly2d
	{
		/// <summary>
		/// Delegate for progress references
		/// </summary>
		public delegate bool BPolyProgressDelegate(int cnt);

		/// <summary>
		/// Class used to store an arc's bounds and the grid cells it occupies
		/// </summary>
		internal class ArcBox:IComparable
		{
			/// <summary>
			/// Padded by 0.1 in the constructor so arcs that touch or nearly touch share grid cells
			/// and overlap tests.
			/// </summary>
			public Extents2d Bounds;
			/// <summary>
			/// Position in allArcs, which Query uses to exclude a box and to drop duplicates.
			/// </summary>
			public int Index = -1;
			/// <summary>
			/// Parallel lists: entry i is the node this box holds in grid cell (Columns[i],
			/// Rows[i]), which Remove uses to unlink it.
			/// </summary>
			public List<LinkListNode<ArcBox>> Nodes = new List<LinkListNode<ArcBox>>();
			public List<int> Columns = new List<int>();
			public List<int> Rows = new List<int>();
			public ArcBox(Arc2d arc, int index)
			{
				Bounds = arc.Extents;
				Bounds.Offset(0.1);
				Index = index;
			}
			#region IComparable Members

			/// <summary>
			/// Orders by Index so Query can drop copies of a box that sits in several cells.
			/// </summary>
			public int CompareTo(object obj)
			{
				int other = (obj as ArcBox).Index;
				return Index.CompareTo(other);
			}

			#endregion

		}

		/// <summary>
		/// Class used to organize boundary intersection data
		/// </summary>
		internal class ArcHit:IComparable
		{
			public ArcBox Box = null;
			public Point2d Point;
			public double Parameter = 0;
			public ArcHit(ArcBox box, Point2d point, double parameter)
			{
				Box = box;
				Point = point;
				Parameter = parameter;
			}
			#region IComparable Members

			/// <summary>
			/// Orders by parameter along the tested arc, so after sorting hits[0] is the hit
			/// nearest its start.
			/// </summary>
			public int CompareTo(object obj)
			{
				double other = (obj as BoundaryPoly2d.ArcHit).Parameter;
				return Parameter.CompareTo(other);
			}

			#endregion

		}

		/// <summary>
		/// Delegate for draw Arc2d functions
		/// </summary>
		public DrawArcDelegate DrawArc = null;
		/// <summary>
		/// Delegate for draw Point2d functions
		/// </summary>
		public DrawPointDelegate DrawPoint = null;
		internal class IndexQuad
		{
			public int First;
			public int Second;
			public int Third;
			public int Fourth;
			public IndexQuad(int first, int second, int third, int fourth)
			{
				First=first;	Second=second;	Third=third;	Fourth=fourth;
			}
		}
		public void Add(Region2d r)
		{
			for(int i=0;i<r.Count;i++)
				Add(r[i]);
		}
		public void Add(Poly2d pl)
		{
			for(int i=0;i<pl.EdgeCount;i++)
				allArcs.Add(pl.Arc(i));
		}
		public void Add(Arc2d a)
		{
			allArcs.Add(new Arc2d(a));
		}
		public void Add(Line2d l)
		{
			// A line is stored as an arc with bulge 0, which makes it straight.
			allArcs.Add(new Arc2d(l.Start.X,l.Start.Y,l.End.X,l.End.Y,0));
		}
		/// <summary>
		/// Only grows during Compute as merged arcs, split pieces and walk segments are appended,
		/// so every ArcBox.Index stays valid.
		/// </summary>
		List<Arc2d> allArcs = new List<Arc2d>();
		public Region2d Compute(Point2d pos, BPolyProgressDelegate progress, bool findislands)
		{
			int i, j;
			for(i=0;i<gridSize;i++)
				for(j=0;j<gridSize;j++)
					grid[i,j]=new LinkList<ArcBox>();
			for(i=0;i<allArcs.Count;i++)
			{
				Extents2d ext=allArcs[i].Extents;
				ext.Offset(9.999999999999999e-6);
				extents.Append(ext);
			}
			// Insert does not clamp, and this margin is larger than the 0.1 ArcBox padding, so the
			// boxes built from these arcs map to cells 0 to 99.
			extents.Offset(0.1);
			//extents of entire cloud of arcs
			List<ArcBox> boxes = new List<ArcBox>();
			for(i=0;i<allArcs.Count;i++)
			{
				// Arcs 1e-9 long or shorter get no box and are never found by Query.
				if(allArcs[i].Length>1.0e-9)
				{
					ArcBox box = new ArcBox(allArcs[i],i);
					boxes.Add(box);
					Insert(box);
				}
			}
			//join very short arcs to adjacent arcs
			for(i=0;i<boxes.Count;i++)
			{
				ArcBox box=boxes[i];
				Arc2d merged=new Arc2d(allArcs[box.Index]);
				double length=allArcs[box.Index].Length;
				// A pair is merged only when one of the two is at most 1e-6 long. The longer arc
				// is kept and extended to the far end of the shorter one, so an end at (5,0)
				// meeting a stub from (5,0) to (5,0.0000005) becomes (5,0.0000005).
				List<ArcBox> neighbours=Query(box.Bounds,box);
				foreach(ArcBox other in neighbours)
				{
					double otherLength=allArcs[other.Index].Length;
					if(length>1.0e-6 && otherLength>1.0e-6)
						continue;
					Arc2d arc=new Arc2d(allArcs[other.Index]);
					if(length<otherLength)
					{
						merged=new Arc2d(allArcs[other.Index]);
						arc=new Arc2d(allArcs[box.Index]);
					}
					if(merged.End.Equals(arc.Start,1.0e-6))
						merged.SetEnd(arc.End);
					else if(merged.End.Equals(arc.End,1.0e-6))
						merged.SetEnd(arc.Start);
					else if(merged.Start.Equals(arc.Start,1.0e-6))
						merged.SetStart(arc.End);
					else if(merged.Start.Equals(arc.End,1.0e-6))
						merged.SetStart(arc.Start);
					else
						continue;
					// The two originals stay in boxes but leave the grid. The merged box is
					// appended, so this loop visits it later and it can absorb further stubs.
					Remove(box);
					Remove(other);
					allArcs.Add(merged);
					ArcBox mergedBox=new ArcBox(merged,allArcs.Count-1);
					boxes.Add(mergedBox);
					Insert(mergedBox);
					break;
				}
			}
			Region2d result = new Region2d();
			// Becomes true once a loop enclosing pos is found. Later passes start from the island
			// ray set at the end of the outer loop.
			bool found=false;
			Arc2d current=new Arc2d();
			while(true)
			{
				int cnt=0;
				ArcBox lastBox;
				Point2d startPoint;
				List<ArcBox> edges=new List<ArcBox>(),hitBoxes=new List<ArcBox>();
				Poly2d poly;
				if(!found)
				{
					// The ray goes right unless another side is strictly nearer. For pos (2,5) in
					// extents 0..10 by 0..10, dLeft=2 is smallest, so the ray runs to the left
					// edge. A point outside the extents gives an empty region.
					Arc2d ray = new Arc2d(pos,new Point2d(extents.Right,pos.Y),0);
					double dLeft=pos.x-extents.Left,dRight=extents.Right-pos.x,dBottom=pos.y-extents.Bottom,dTop=extents.Top-pos.y;
					if(dLeft<0 || dRight<0 || dBottom<0 || dTop<0)
						return new Region2d();
					if(dLeft<dRight && dLeft<dBottom && dLeft<dTop)
						ray = new Arc2d(pos,new Point2d(extents.Left,pos.Y),0);
					else if(dBottom<dLeft && dBottom<dRight && dBottom<dTop)
						ray = new Arc2d(pos,new Point2d(pos.X,extents.Bottom),0);
					else if(dTop<dLeft && dTop<dRight && dTop<dBottom)
						ray = new Arc2d(pos,new Point2d(pos.X,extents.Top),0);
					current=new Arc2d(ray);
					lastBox=null;startPoint=null;
				}
				else
				{
					lastBox=null;startPoint=null;
				}
				while(true)
				{
					if(progress!=null)
					{
						if(!progress(cnt++))
							return result;
					}
					// Every hit sharing the nearest parameter is a junction where several arcs
					// meet, and each of those arcs offers branches.
					List<ArcBox> candidates = Query(current.Extents,lastBox);
					List<ArcHit> hits = Intersections(current,current.Extents,candidates);
					List<int> nearest =new List<int>();
					for(int k=0;k<hits.Count;k++)
					{
						if(Calc.Equals(hits[k].Parameter,hits[0].Parameter))
							nearest.Add(k);
					}
					List<Arc2d> branches = new List<Arc2d>();
					//split arcs
					foreach(int idx in nearest)
					{
						Arc2d hitArc=new Arc2d(allArcs[hits[idx].Box.Index]);
						Arc2d first,second;
						// Each hit arc is split at the hit. Pieces of 1e-6 or less are dropped, so
						// a hit at an arc's endpoint yields one branch.
						hitArc.Split(hitArc.Param(hitArc.ClosestPoint(hits[idx].Point)),out first,out second);
						hitBoxes.Add(hits[idx].Box);
						if(first.Length>1.0e-6)
							branches.Add(first);
						if(second.Length>1.0e-6)
							branches.Add(second);
					}
					// Nothing was hit, so this pass gives up with no edges.
					if(branches.Count<=0)
					{
						edges.Clear();
						startPoint=null;
						break;
					}
					Arc2d head,tail;
					current.Split(hits[0].Parameter,out head,out tail);
					// Once the walk is on the boundary, the part of current beyond the hit is
					// another branch, and head is trimmed exactly to the hit.
					if(startPoint!=null)
					{
						if(tail.Length>1.0e-6)
							branches.Add(tail);
						head.SetEnd(hits[0].Point);
					}
					// The loop closes when head passes within 1e-4 of startPoint without starting
					// there. Head is cut at startPoint and the walk ends.
					if(startPoint!=null && head.Distance(startPoint)<=0.0001 && head.Start.SquaredDistance(startPoint)>squaredTolerance)
					{
						Arc2d piece,rest;
						head.Split(head.Param(startPoint),out piece,out rest);
						if(piece.Length>1.0e-6)
						{
							allArcs.Add(piece);
							ArcBox pieceBox=new ArcBox(piece,allArcs.Count-1);
							edges.Add(pieceBox);
							break;
						}
					}
					// In the first step, head is the ray from pos, which is not an edge.
					if(startPoint!=null)
					{
						allArcs.Add(head);
						ArcBox headBox=new ArcBox(head,allArcs.Count-1);
						edges.Add(headBox);
					}
					// The chosen branch gets an index in allArcs but is never inserted into the
					// grid. lastBox keeps it out of the next query.
					current=NextArc(head,branches,startPoint);
					allArcs.Add(current);
					lastBox=new ArcBox(current,allArcs.Count-1);
					if(startPoint==null)
						startPoint=current.Start;
				}
				// Ends the search when a pass found no boundary at all.
				if(edges.Count<=0 && startPoint==null)
					break;
				poly = new Poly2d();
				foreach(ArcBox edgeBox in edges)
				{
					Arc2d edge=new Arc2d(allArcs[edgeBox.Index]);
					// Edges are chained end to start. A segment walked out and straight back shows
					// up as a reversed duplicate, and both copies are popped.
					if(poly.EdgeCount>0 && edge.End.Equals(poly.End,1.0e-6))
						edge.Reverse();
					poly.Add(edge);
					if(poly.EdgeCount>1)
					{
						Arc2d prev=poly.Arc(poly.EdgeCount-2);
						Arc2d last=poly.Arc(poly.EdgeCount-1);
						prev.Reverse();
						if(prev.Start.Equals(last.Start,1.0e-6) && prev.End.Equals(last.End,1.0e-6) && Math.Abs(prev.Bulge-last.Bulge)<=1.0e-6)
						{
							poly.Pop();
							poly.Pop();
						}
					}
				}
				poly.Closed=true;
				double area=poly.Area;
				// Hit arcs leave the grid even if the loop is rejected, so the same arcs are not
				// hit again.
				foreach(ArcBox hitBox in hitBoxes)
					Remove(hitBox);
				if(area<1.0e-6)
					poly.Clear();
				Extents2d polyExtents=poly.Extents;
				List<ArcBox> remaining = Query(extents,null);
				// The loop encloses pos, so it is the outer boundary. Arcs outside it, judged by
				// extents or midpoint, are dropped so only interior arcs remain for island search.
				if(poly.EdgeCount>0 && poly.Contains(pos))
				{
					result.Add(poly);
					foreach(ArcBox box in remaining)
						if(!polyExtents.Overlaps(box.Bounds) || !poly.Contains(allArcs[box.Index].MidPoint))
							Remove(box);
					found=true;
				}
				else if(poly.EdgeCount>0 & findislands)
				{
					// Islands are forced clockwise. Arcs inside each island are removed, so nested
					// content inside an island is not traced.
					poly.Direction=Direction.CW;
					result.Add(poly);
					List<ArcBox> inner = Query(polyExtents,null);
					InsidePoly2d inside = new InsidePoly2d();
					for(int n=0;n<poly.EdgeCount;n++)
						inside.Add(poly.Arc(n));
					inside.Prepare();
					foreach(ArcBox box in inner)
					{
						if(inside.Inside(allArcs[box.Index].MidPoint))
							Remove(box);
					}
				}
				if(found)
				{					
					// Without island search, the outer loop is the whole result.
					if(!findislands)
						break;
					remaining = Query(extents,null);
					if(remaining.Count<=0)
						break;
					Extents2d bounds=new Extents2d();
					List<ArcBox> tall =new List<ArcBox>();
					foreach(ArcBox box in remaining)
					{
						if(box.Bounds.Height>.201)
							tall.Add(box);
						bounds.Append(box.Bounds);
					}
					if(tall.Count<=0)
						tall.Add(remaining[0]);
					// The next ray starts just left of all remaining arcs and runs right. Its
					// height is the mid-height of a box taller than 0.201, meaning an arc more
					// than 0.001 tall once the 0.2 padding is subtracted.
					Point2d rayStart=new Point2d(bounds.Left-3.0e-6,tall[0].Bounds.Bottom+tall[0].Bounds.Height*.5);
					current = new Arc2d(rayStart,new Point2d(extents.Right,rayStart.Y),0);
				}
				else if(remaining.Count<=0)
					break;
			}
			return result;
		}
		/// <summary>
		/// Calculate the next transition in a boundary
		/// </summary>
		Arc2d NextArc(Arc2d basearc, List<Arc2d> arcs, Point2d dest)
		{
			// The reverse of the end tangent points back along the base arc. Branches are measured
			// clockwise from it, so the tightest turn wins.
			double tan = basearc.EndTangent+Math.PI;
			int idx = -1;
			double minang = -1;
			Arc2d result=new Arc2d(arcs[0]);
			List<double> lens = new List<double>();
			//find smallest angle between arcs
			for(int ii=0;ii<arcs.Count;ii++)
			{
				Arc2d arc =new Arc2d(arcs[ii]);
				// Each branch is oriented to leave the base arc's end. If a branch ends within
				// 1e-4 of dest (squaredTolerance 1e-8), it is returned at once to close the loop.
				if(arc.End.SquaredDistance(basearc.End)<arc.Start.SquaredDistance(basearc.End))
					arc.Reverse();
				arc.SetStart(basearc.End);
				lens.Add(arc.Length);
				if(dest!=null)
				{
					if(arc.End.SquaredDistance(dest)<squaredTolerance)
						return arc;
				}
				double tangent=arc.StartTangent;
				double ang = Calc.AngularDifferance(tan,tangent,Direction.CW);
				// A turn of about 0 means doubling back, so it is ranked as a full turn and chosen
				// last.
				if(Calc.Equals(ang,0,.01))
					ang=2.0*Math.PI;
				bool isnew = false;
				// On a tied angle with the same direction, the longer straight arc wins, or the
				// arc with the larger radius for negative bulge and the smaller for positive.
				// Otherwise length thresholds decide, then the chord direction.
				if(Calc.Equals(ang,minang))
				{
					if(arc.Direction==result.Direction)
					{
						if(arc.Bulge==0.0 && arc.Length>result.Length)
							isnew=true;
						else if(arc.Bulge<0.0 && arc.Radius>result.Radius)
							isnew=true;
						else if(arc.Bulge>0.0 && arc.Radius<result.Radius)
							isnew=true;
					}
					else
					{
						if(lens[ii]>.1 && lens[idx]<.01)
							isnew=true;
						else if(lens[ii]<.01 && lens[idx]>.1)
							isnew=false;
						else
						{
							double st1 = arc.Start.Angle(arc.End);
							double ang1 = Calc.AngularDifferance(tan,st1,Direction.CW);
							double st2 = result.Start.Angle(result.End);
							double ang2 = Calc.AngularDifferance(tan,st2,Direction.CW);
							if(ang1<ang2)
								isnew=true;
						}
					}
				}
				else if(idx<0 || ang<minang)
					isnew=true;
				if(isnew)
				{
					minang=ang;
					idx=ii;
					result=arc;
				}
			}
			return result;
		}
		void Insert(ArcBox box)
		{
			// Maps a coordinate to a cell. With extents Left 0 and Width 10, x=2.35 gives
			// floor(23.5)=23.
			int minX=(int)Math.Floor((box.Bounds.Left - extents.Left) / extents.Width * gridSize);
			int maxX=(int)Math.Floor((box.Bounds.Right - extents.Left) / extents.Width * gridSize);
			int minY=(int)Math.Floor((box.Bounds.Bottom - extents.Bottom) / extents.Height * gridSize);
			int maxY=(int)Math.Floor((box.Bounds.Top - extents.Bottom) / extents.Height * gridSize);
			for(int x=minX;x<=maxX;x++)
				for(int y=minY;y<=maxY;y++)
				{
					LinkListNode<ArcBox> node = grid[x, y].AddLast(box);
					box.Nodes.Add(node);
					box.Columns.Add(x);
					box.Rows.Add(y);
				}
		}

		/// <summary>
		/// Erases every stored node and clears the lists, so removing the same box twice does
		/// nothing the second time.
		/// </summary>
		void Remove(ArcBox box)
		{
			for(int i=0;i<box.Nodes.Count;i++)
				grid[box.Columns[i],box.Rows[i]].Erase(box.Nodes[i]);
			box.Columns.Clear();
			box.Rows.Clear();
			box.Nodes.Clear();
		}
		List<ArcHit> Intersections(Arc2d arc, Extents2d ext, List<ArcBox> boxes)
		{
			List<ArcHit> hits = new List<ArcHit>();
			if(boxes.Count<=0)
				return hits;
			foreach(ArcBox box in boxes)
			{
				if(box.Bounds.Overlaps(ext))
				{
					Point2d p1,p2;
					int count=Intersect2d.ArcArc(arc,allArcs[box.Index],out p1,out p2);
					// Proper crossings count only if they lie more than 1e-6 from both ends of
					// arc.
					if(count>0 && p1.Distance(arc.Start)>1.0e-6 && p1.Distance(arc.End)>1.0e-6)
					{
						hits.Add(new ArcHit(box,p1,arc.Param(p1)));
					}
					if(count>1 && p2.Distance(arc.Start)>1.0e-6 && p2.Distance(arc.End)>1.0e-6)
					{
						hits.Add(new ArcHit(box,p2,arc.Param(p2)));
					}
					// A candidate touching arc's end within 0.001 is recorded at parameter 1. A
					// touch at arc's start is ignored. A candidate endpoint near arc is recorded
					// at its closest point on arc.
					if(allArcs[box.Index].Distance(arc.End)<=.001)
						hits.Add(new ArcHit(box,arc.End,1));
					else if(allArcs[box.Index].Distance(arc.Start)<=.001)
						;
					else if(arc.Distance(allArcs[box.Index].Start)<=.001)
					{
						Point2d closest=arc.ClosestPoint(allArcs[box.Index].Start);
						hits.Add(new ArcHit(box,closest,arc.Param(closest)));
					}
					else if(arc.Distance(allArcs[box.Index].End)<=.001)
					{
						Point2d closest=arc.ClosestPoint(allArcs[box.Index].End);
						hits.Add(new ArcHit(box,closest,arc.Param(closest)));
					}
				}
			}
			hits.Sort();
			List<ArcHit> results = new List<ArcHit>();
			// Drops hits at the very start of arc, such as the junction the walk just left.
			foreach(ArcHit hit in hits)
				if(hit.Parameter>1.0e-6)
					results.Add(hit);
			return results;
		}
		List<ArcBox> Query(Extents2d ext, ArcBox exclude)
		{
			List<ArcBox> list = new List<ArcBox>();
			// Uses the same cell formula as Insert but clamps to 0 to 99, since queried extents
			// may lie beyond the grid.
			int minX=(int)Math.Floor((ext.Left-extents.Left)/extents.Width*gridSize), maxX=(int)Math.Floor((ext.Right-extents.Left)/extents.Width*gridSize), minY=(int)Math.Floor((ext.Bottom-extents.Bottom)/extents.Height*gridSize), maxY=(int)Math.Floor((ext.Top-extents.Bottom)/extents.Height*gridSize);
			//make sure we look in the required squares
			if(minX<0)
				minX=0;
			else if(minX>=gridSize)
				minX=gridSize-1;
			if(maxX<0)
				maxX=0;
			else if(maxX>=gridSize)
				maxX=gridSize-1;
			if(minY<0)
				minY=0;
			else if(minY>=gridSize)
				minY=gridSize-1;
			if(maxY<0)
				maxY=0;
			else if(maxY>=gridSize)
				maxY=gridSize-1;
			//find all items in the bucket
			for(int x=minX;x<=maxX;x++)
				for(int y=minY;y<=maxY;y++)
					foreach(ArcBox box in grid[x,y])
						if(exclude==null || box.Index!=exclude.Index)
							list.Add(box);
			list.Sort();
			List<ArcBox> results = new List<ArcBox>();
			int lastIndex=-1;
			foreach(ArcBox box in list)
				if(box.Index!=lastIndex)
				{
					results.Add(box);
					lastIndex=box.Index;
				}
			return results;
		}
		/// <summary>
		/// A squared distance, so points within 1e-4 count as equal.
		/// </summary>
		double squaredTolerance = 1.0e-8;
		static int gridSize = 100;
		LinkList<ArcBox>[,] grid = new LinkList<ArcBox>[gridSize,gridSize];
		Extents2d extents = new Extents2d();
	}
}
