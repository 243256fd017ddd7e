using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DALVEREX.Telnora {
	public abstract class BBoolType {
		/// <summary>
		/// Compare two BNode objs, for sorting by position
		/// </summary>
		public abstract int CompareBnode(BNode a, BNode b);
		/// <summary>
		/// after sort by position, iterate over list of BNode - test if each point is in any set, if so, keep
		/// </summary>
		public abstract bool KeepEdge(int set, bool leftedge, int totcnt, int cnt1, int cnt2);
	}

	/// <summary>
	/// Keeps a left edge only when no region encloses it (totcnt 0), and a right edge only when the
	/// net count is one, which is its own region.
	/// </summary>
	public class BBoolUnion : BBoolType {
		public override int CompareBnode(BNode a, BNode b) {
			Point2d a1 = (a.addnode == true) ? a.bot : a.top;
			Point2d a2 = (b.addnode == true) ? b.bot : b.top;


			// sort nodes to top, bottom, then left
			int compare = a1.CompareTo(a2);
			if (compare != 0)
				return compare;

			// if ties on point, we need to process edges in correct order.
			if (a.addnode == true && b.addnode == false)
				return 1;
			if (a.addnode == false && b.addnode == true)
				return -1;
			if (a.addnode == false && b.addnode == false)
				return -1;


			// find shared y for evaluating x ordering of edges
			double ycompare = (b.top.y + b.bot.y) / 2.0;
			if (a.top.y < b.top.y)
				ycompare = (a.top.y + a.bot.y) / 2.0;

			double acurve = a.GetX(ycompare);
			double bcurve = b.GetX(ycompare);

			if (acurve < bcurve) return -1;
			else if (acurve > bcurve) return 1;
			else if (a.leftedge == true) return -1;
			else return 1;
		}



		/// <summary>
		/// totcnt is the net count of left edges minus right edges already active to this node's
		/// left; cnt1 and cnt2 are the same count for set 0 and the other set.
		/// </summary>
		public override bool KeepEdge(int set, bool leftedge, int totcnt, int cnt1, int cnt2) {
			if (leftedge == true && totcnt == 0)
				return true;
			if (leftedge == false && totcnt == 1)
				return true;
			return false;
		}


	}


	public class BBoolIntersect : BBoolType {
		/// <summary>
		/// Events are ordered by the point where they occur: the bottom point for an add node and
		/// the top point for a remove node. At a tied point, removals come before additions.
		/// </summary>
		public override int CompareBnode(BNode a, BNode b) {
			Point2d a1 = (a.addnode == true) ? a.bot : a.top;
			Point2d a2 = (b.addnode == true) ? b.bot : b.top;

			// sort nodes to top, bottom, then left
			int compare = a1.CompareTo(a2);
			if (compare != 0)
				return compare;

			// if ties on point, we need to process edges in correct order.
			if (a.addnode == true && b.addnode == false)
				return 1;
			if (a.addnode == false && b.addnode == true)
				return -1;
			if (a.addnode == false && b.addnode == false)
				return -1;

			// find shared y for evaluating x ordering of edges
			double ycompare = (b.top.y + b.bot.y) / 2.0;
			if (a.top.y < b.top.y)
				ycompare = (a.top.y + a.bot.y) / 2.0;

			double acurve = a.GetX(ycompare);
			double bcurve = b.GetX(ycompare);

			if (acurve < bcurve) return -1;
			else if (acurve > bcurve) return 1;
			else if (a.leftedge == true) return -1;
			else return 1;
		}



		/// <summary>
		/// Keeps an edge of one set only where it lies inside the other set. A left edge is kept
		/// while its own set's count is zero; a right edge is kept when that count is one.
		/// </summary>
		public override bool KeepEdge(int set, bool leftedge, int totcnt, int cnt1, int cnt2) {
			if (set == 0 && leftedge == true && cnt1 == 0 && cnt2 > 0)
				return true;
			if (set == 1 && leftedge == true && cnt1 > 0 && cnt2 == 0)
				return true;
			if (set == 0 && leftedge == false && cnt1 == 1 && cnt2 > 0)
				return true;
			if (set == 1 && leftedge == false && cnt1 > 0 && cnt2 == 1)
				return true;
			return false;
		}
	}





	public class BBoolXOr : BBoolType {
		public override int CompareBnode(BNode a, BNode b) {
			Point2d a1 = (a.addnode == true) ? a.bot : a.top;
			Point2d a2 = (b.addnode == true) ? b.bot : b.top;

			// sort nodes to top, bottom, then left
			int compare = a1.CompareTo(a2);
			if (compare != 0)
				return compare;

			// if ties on point, we need to process edges in correct order.
			if (a.addnode == true && b.addnode == false)
				return 1;
			if (a.addnode == false && b.addnode == true)
				return -1;
			if (a.addnode == false && b.addnode == false)
				return -1;

			// find shared y for evaluating x ordering of edges
			double ycompare = (b.top.y + b.bot.y) / 2.0;
			if (a.top.y < b.top.y)
				ycompare = (a.top.y + a.bot.y) / 2.0;

			double acurve = a.GetX(ycompare);
			double bcurve = b.GetX(ycompare);

			if (acurve < bcurve) return -1;
			else if (acurve > bcurve) return 1;
			else if (a.leftedge == true) return -1;
			else return 1;

		}


		/// <summary>
		/// Keeps an edge of one set whenever its own set's count shows it is a region boundary,
		/// regardless of the other set.
		/// </summary>
		public override bool KeepEdge(int set, bool leftedge, int totcnt, int cnt1, int cnt2) {
			if (set == 0 && leftedge == true && cnt1 == 0)
				return true;
			if (set == 1 && leftedge == true && cnt2 == 0)
				return true;
			if (set == 0 && leftedge == false && cnt1 == 1)
				return true;
			if (set == 1 && leftedge == false && cnt2 == 1)
				return true;
			return false;
		}
	}


	/// <summary>
	/// Splits every input arc at every crossing and at the top and bottom of each circle. Finalize
	/// needs edges that meet only at endpoints and never turn in y.
	/// </summary>
	public class BSweep {
		/// <summary>
		/// to be valid, the overlap between two arcs must be at least one
		/// 'snap unit' on the fixpt grid, this is the fixpt reciprocal.
		/// </summary>
		double errorval;

		/// <summary>
		/// Secondary sweep phase
		/// </summary>
		/// <param name="progress"></param>
		/// <returns></returns>
		public List<Arc2dB> Compute(Boolean2dProgressDelegate progress) {
			// sorted list of final arcs
			List<Arc2dB> sortedArcs = new List<Arc2dB>();

			// active list for the sweep below
			LinkList<BSweep.BSElement> aelist = new LinkList<BSweep.BSElement>();

			// sort starting event list
			andy.Sort();

			// progress indication
			int progressCount = 0;

			// andy is the event queue, and masterlist holds the surviving arcs. An arc that is
			// split is erased from both, and its halves are queued again through Insert.
			while ( andy.Count > 0 ) {
				// update progress indicator
				if (progress != null && progressCount == 0 )
					progress(Strings.ProcessingInputGeometry, andy.Count);
				// The progress callback fires once per 100 events.
				progressCount = (progressCount + 1) % 100;


				// take next event in sorted event queue
				BSweep.BSElement evt = andy.First.Data;
				andy.Erase(andy.First);


				// if this event is for the right side, remove the start
				// event from the active list, and continue
				if (evt.bstart == false) {
					aelist.Erase(evt.ael);
					continue;
				}

				if (DrawArc != null )
					DrawArc(evt.arc.Data, 2);


				// if this arc is a semicircle we need to split it in two
				// so that the outline which results is proper (all vertical
				// sides)
				if (SplitSemi(evt) == true) {
					continue;
				}


				// In CalcIntersect, "A" means the new arc (evt) and "B" means the active-list arc
				// cur.
				LinkListNode<BSweep.BSElement> cur = aelist.First;
				// flag that we are going to add this arc to the active list
				bool addtoaelist = true;

				// loop through all arcs on the 'active edge list' and check for a
				// possible interesting intersection, one to deal with
				Point2d newpoint = Point2d.Origo;
				while (cur != null) {
					// see if they intersect if theres NO intersections, check the next curve
					BSweep.BIntersectResult result = CalcIntersect(evt, cur.Data, out newpoint);

					// no intersection - onto next arc in ael
					if ((result & BSweep.BIntersectResult.NoIntersection) == BSweep.BIntersectResult.NoIntersection) {
						cur = cur.Next;
						continue;
					}
					
					// at this point we know the new curve and the active list curve intersect so we have
					// to split them at the intersection point. Both of them

					// if we need to split the active list polygon, do it
					if ((result & BSweep.BIntersectResult.IntersectOnB) == BSweep.BIntersectResult.IntersectOnB) {

						if (DrawPoint != null)
							DrawPoint(newpoint, 2);

						// remove both start and end events for the current entry from evt queue
						andy.Erase(cur.Data.aend);
						masterlist.Erase(cur.Data.arc);

						// need to split the arc, remove that arc from the ael, and recompute
						// their intersection - all the arcs should then be ready to be added
						// to the ARC list later.
						Arc2dB a = cur.Data.arc.Data;

						// split the events into separate non-intersecting arcs
						Arc2dB A = new Arc2dB(Arc2d.CreateCSE(a.Center, a.Start, newpoint, a.Direction), a.set);
						Arc2dB B = new Arc2dB(Arc2d.CreateCSE(a.Center, newpoint, a.End, a.Direction), a.set);
						if (DrawArc != null) {
							DrawArc(A, 3);
							DrawArc(B, 4);
						}

						A.Tag = B.Tag = a.Tag;

						// restart the new events thru the queue to get split correctly
						// or added correctly if they don't intersect something else
						Insert(A);
						Insert(B);

						// and erase the old arc segment from the ael
						cur = aelist.Erase(cur);
					}
					// if we need to split the new polygon, do it here
					if ((result & BSweep.BIntersectResult.IntersectOnA) == BSweep.BIntersectResult.IntersectOnA) {

						if (DrawPoint != null)
							DrawPoint(newpoint, 1);

						// we needed to split the arc so this had a newpoint. We don't add the
						// new arc to the ael because we need to get it out of the event queue
						// and restart it so it will get intersected with everything again
						addtoaelist = false;

						// remove both start and end events for the current entry from evt queue
						andy.Erase(evt.aend);
						masterlist.Erase(evt.arc);

						// need to split the arc, reset the b arcs astart, etc, and then
						// restart them through the ael and the event queue
						Arc2dB a = evt.arc.Data;

						// split the events into separate non-intersecting arcs
						Arc2dB A = new Arc2dB(Arc2d.CreateCSE(a.Center, a.Start, newpoint, a.Direction), a.set);
						Arc2dB B = new Arc2dB(Arc2d.CreateCSE(a.Center, newpoint, a.End, a.Direction), a.set);
						if (DrawArc != null) {
							DrawArc(A, 3);
							DrawArc(B, 4);
						}

						A.Tag = B.Tag = a.Tag;

						// restart the new events thru the queue to get split correctly
						// or added correctly if they don't intersect something else
						Insert(A);
						Insert(B);

						// stop looking for intersections on this arc, continue 
						// to the new startevent
						break;
					}
				} // while (cur != null)


				// if the newarc doesn't intersect anything, it gets added to the ael
				if (addtoaelist == true)
					evt.aend.Data.ael = aelist.Insert(null, evt);

			} // while (andy.Count > 0)


			// put all the remaining arcs into an array to return
			foreach (Arc2dB arc in masterlist) {
				sortedArcs.Add(arc);
			}
			return sortedArcs;
		}


		/// <summary>
		/// If arc is a semicircle, split it into two separate quarter-circles
		///  to make the rest of the logic work v. simply
		/// </summary>
		bool SplitSemi(BSweep.BSElement evt ) {

			Arc2dB semiC = evt.arc.Data;

			// if this was a full circle to start there is no center
			// to split them at...
			if (semiC.Direction == Direction.NONE)
				return false;

			// create the two extrema points of the circle,
			// which we need to check against new edges later
			Point2d sp1 = semiC.Center, sp2 = semiC.Center;
			sp1.y += semiC.Radius;
			sp2.y -= semiC.Radius;

			Snap(sp1);
			Snap(sp2);


			// which ones need break
			bool needbreak = false;
			// which one break is for
			Point2d x = sp1;

			// if one of them is in the middle of this
			// quarter arc, we need to break it so verticals are
			// good
			if (semiC.IsCirclePointOnArc(sp1)) {
				x = sp1;
				if (PointsSame(semiC.Start, x) == false &&
					PointsSame(semiC.End, x) == false)
					needbreak = true;
			}
			if (needbreak == false && semiC.IsCirclePointOnArc(sp2)) {
				x = sp2;
				if (PointsSame(semiC.Start, x) == false &&
					PointsSame(semiC.End, x) == false)
					needbreak = true;
			}

			// if need break is false here, no break is needed
			if (needbreak == false)
				return false;


			// make a quarter arc of each half of the existing
			Arc2dB A = new Arc2dB(Arc2d.CreateCSE(semiC.Center, semiC.Start, x, semiC.Direction), semiC.set);
			Arc2dB B = new Arc2dB(Arc2d.CreateCSE(semiC.Center, x, semiC.End, semiC.Direction), semiC.set);

			// it there were bad values here they didnt create an arc
			if (A.Length < 0.00001 || B.Length < 0.00001)
				return false;


			A.Tag = B.Tag = semiC.Tag;

			//  remove the semicirc current event from masterlist, etc
			andy.Erase(evt.aend);
			masterlist.Erase(evt.arc);

			// insert the two new quarter arcs
			Insert(A);
			Insert(B);

			return true;
		}








		/// <summary>
		/// Insert an arc as a starting and an ending event into the
		/// sorted event queue of the plane-sweep algorithm.
		/// </summary>
		/// <param name="arc"></param>
		public void Insert(Arc2dB arc) {
			// refuse to insert garbage
			if (arc.Length < 0.00001)
				return;

			// make a starting and ending event for the arc adding them
			// to the masterlist
			LinkListNode<Arc2dB> m = masterlist.Insert(null, arc);
			BSweep.BSElement bstart = new BSweep.BSElement(m, true, null, errorval);
			BSweep.BSElement bend = new BSweep.BSElement(m, false, null, errorval);


			LinkListNode<BSweep.BSElement> mpos = null;
			LinkListNode<BSweep.BSElement> bendpos = null;

			// insert the starting event first
			LinkListNode<BSweep.BSElement> cur = andy.First;
			for ( ; cur != null; cur = cur.Next ) {
				if (bstart.CompareTo(cur.Data) < 0)
					break;
			}
			mpos = andy.Insert(cur, bstart);
			cur = mpos.Next;

			// insert the ending event last
			for ( ; cur != null; cur = cur.Next ) {
				if (bend.CompareTo(cur.Data) < 0)
					break;
			}
			bendpos = andy.Insert(cur, bend);

			// copy the iterator links into the events so when we
			// forget about them we always know what are the
			// correct ones.
			bstart.aend = bendpos;
			bend.aend = mpos;

		}

		/// <summary>
		/// Check for intersection between two arcs and return a Point2d the
		/// intersection if it exists. Also takes into account no overlap between
		/// intersecting objects - returns NoIntersection.
		/// 
		/// It is more than simple because we are doing boolean operatios between
		/// segmented arcs, and therefore have to split the arcs in question to
		/// make them properly segmented at the intersection point for the next
		/// pass through the outer loop of this class.
		/// </summary>
		BSweep.BIntersectResult CalcIntersect(BSweep.BSElement a, BSweep.BSElement b, out Point2d point) {
			// Checked in order, this handles an active-arc endpoint lying on the new arc (split
			// the new arc), then a new-arc endpoint lying on the active arc (split the active
			// arc), then a true crossing (split both). Crossings that fall at any endpoint count
			// as no intersection.
			point = a.arc.Data.Start;

			// check if they are in the same y range - if not exit
			if (a.yrange.Left > b.yrange.Right || a.yrange.Right < b.yrange.Left)
				return BSweep.BIntersectResult.NoIntersection;

			// the new arc to be tested 
			Arc2d anewB = a.arc.Data;

			// the old arc to be tested
			Arc2d anewA = b.arc.Data;

			// first check to see if the old ones start point
			// lies on the new
			if (
				PointsSame(anewA.Start, anewB.Start) == false &&
				PointsSame(anewA.Start, anewB.End) == false &&
				a.yrange.Contains(anewA.Start)) {
				// if this is true then the old end
				// point sits on the new arc and we 
				// need to split the new arc at this
				// point.
				point = anewB.ClosestPoint(anewA.Start);
				Snap(point);
				if (PointsSame(point, anewA.Start) == true) {
					return BSweep.BIntersectResult.IntersectOnA;
				}
			}
			// check to see if the old ones end point
			// lies on the new
			if (
				PointsSame(anewA.End, anewB.Start) == false &&
				PointsSame(anewA.End, anewB.End) == false &&
				a.yrange.Contains(anewA.End)) {
				point = anewB.ClosestPoint(anewA.End);
				Snap(point);
				if (PointsSame(point, anewA.End) == true) {
					return BSweep.BIntersectResult.IntersectOnA;
				}
			}

			// check to see if the new ones start point
			// lies on the old
			if (
				PointsSame(anewB.Start, anewA.Start) == false &&
				PointsSame(anewB.Start, anewA.End) == false &&
				b.yrange.Contains(anewB.Start)) {
				// if this is true then the new end
				// point sits on the old arc and we 
				// need to split the old arc at this
				// point.
				point = anewA.ClosestPoint(anewB.Start);
				Snap(point);
				if (PointsSame(point, anewB.Start) == true) {
					return BSweep.BIntersectResult.IntersectOnB;
				}
			}
			// check to see if the new ones end point
			// lies on the old
			if (
				PointsSame(anewB.End, anewA.Start) == false &&
				PointsSame(anewB.End, anewA.End) == false &&
				b.yrange.Contains(anewB.End)) {
				point = anewA.ClosestPoint(anewB.End);
				Snap(point);
				if (PointsSame(point, anewB.End) == true) {
					return BSweep.BIntersectResult.IntersectOnB;
				}
			}

			// otherwise we need a brute force explicit
			// intersection between two arcs, and if there
			// is an intersection at all we have to break them
			Point2d c2;
			int na = Intersect2d.ArcArc(anewB, anewA, out point, out c2);

			if (na > 0) {
				// snap the new point to the fix grid
				Snap(point);
				// if the new point is at an end point of
				// either arc, it is not interesting - try the
				// second intersection point if there is one
				if (PointsSame(point, anewB.Start) == true ||
					PointsSame(point, anewB.End) == true ||
					PointsSame(point, anewA.Start) == true ||
					PointsSame(point, anewA.End) == true) {

					if (na > 1) {
						point = c2;
						Snap(point);
						if (PointsSame(point, anewB.Start) == true ||
							PointsSame(point, anewB.End) == true ||
							PointsSame(point, anewA.Start) == true ||
							PointsSame(point, anewA.End) == true) {
							return BSweep.BIntersectResult.NoIntersection;
						}
						return BSweep.BIntersectResult.IntersectOnA | BSweep.BIntersectResult.IntersectOnB;
					}
					// the intersection was at end points which is never interesting
					// for the sweep update - we just don't care about it.
					return BSweep.BIntersectResult.NoIntersection;
				}

				// a real new point on both arcs
				return BSweep.BIntersectResult.IntersectOnA | BSweep.BIntersectResult.IntersectOnB;
			}

			// no intersection, return no point
			return BSweep.BIntersectResult.NoIntersection;
		}



		public static double fixpnt = 1000000;

		/// <summary>
		/// 'Snap' to the fix precision grid for the arrangement of two segments
		/// this should be called BEFORE ary intersection calculation or vertex computation.
		/// </summary>
		public static double Snap(double x) {
			// Rounds half away from zero to 1e-6; for example, 1.2345675 becomes 1.234568 and
			// -0.0000004 becomes 0.
			return (Math.Truncate(x * fixpnt + ((x < 0.0) ? -0.5 : 0.5)) / fixpnt);
		}

		public static void Snap(Point2d p) {
			p.x = Snap(p.x);
			p.y = Snap(p.y);
		}




		/// <summary>
		/// compare two points on the fix precision grid
		/// </summary>
		private bool PointsSame(Point2d p, Point2d q) {
			// Scaling then casting truncates toward zero, so any two values inside the same 1e-6
			// cell compare equal; for example, 0.0000011 and 0.0000019 both give 1.
			long px = (long)(p.x * fixpnt);
			long py = (long)(p.y * fixpnt);
			long qx = (long)(q.x * fixpnt);
			long qy = (long)(q.y * fixpnt);

			return (px == qx && py == qy);
		}





		private LinkList<Arc2dB> masterlist = new LinkList<Arc2dB>();

		private LinkList<BSweep.BSElement> andy = new LinkList<BSweep.BSElement>();
		public DrawArcDelegate DrawArc;
		public DrawPointDelegate DrawPoint;


		public BSweep() {
			// That is 2e-6, just over one snap unit, and it pads each event's extents.
			errorval = 1.0 / fixpnt + 0.000001;
		}


		/// <summary>
		/// add arcs on initial sort
		/// </summary>
		public void Add(Arc2dB arc) {
			// The input arc is copied before snapping, so the caller's arc is left unchanged. Arcs
			// whose ends snap together are dropped.
			Arc2dB newarc = new Arc2dB(arc);
			Snap(newarc.Start);
			Snap(newarc.End);

			if (PointsSame(newarc.Start, newarc.End) == true)
				return;

			// make a starting and ending event for the arc adding them
			// to the masterlist
			LinkListNode<Arc2dB> m = masterlist.Insert(null, newarc);
			// Events are appended unsorted here; Compute sorts the queue once before sweeping.
			LinkListNode<BSweep.BSElement> startpos = andy.Insert(null, new BSweep.BSElement(m, true, null, errorval));
			LinkListNode<BSweep.BSElement> endpos = andy.Insert(null, new BSweep.BSElement(m, false, null, errorval));

			// copy the iterator links into the events so when we
			// forget about them we always know what are the
			// correct ones.
			startpos.Data.aend = endpos;
			endpos.Data.aend = startpos;

		}




		// use a compare subclass of Element to 
		// keep the 'active edge list' for this operation
		private class BSElement : IComparable {
			public double xstart, ystart;
			public Extents2d yrange;

			// o starting or ending event
			// o iterator into masterlist (to get arc out)
			// o the event for the other end of the same arc
			// o position of the arc in the active edge list
			public bool bstart;
			public LinkListNode<Arc2dB> arc;
			public LinkListNode<BSweep.BSElement> aend;
			public LinkListNode<BSweep.BSElement> ael;

			public BSElement(LinkListNode<Arc2dB> arc, bool isstart, LinkListNode<BSElement> other, double roundx) {
				aend = other;
				bstart = isstart;
				this.arc = arc;

				yrange = arc.Data.Extents;
				// Padding only the right and top keeps start keys at the raw left/bottom while end
				// keys move slightly later.
				yrange.Right += roundx;
				yrange.Top += roundx;

				// for sort
				if (bstart == true) {
					xstart = yrange.Left;
					ystart = yrange.Bottom;
				}
				else {
					xstart = yrange.Right;
					ystart = yrange.Top;
				}
			}



			public int CompareTo(Object obj) {
				BSweep.BSElement o = (BSweep.BSElement)obj;
				if (ystart < o.ystart)
					return -1;
				else if (ystart > o.ystart)
					return 1;
				else if (xstart < o.xstart)
					return -1;
				else if (xstart > o.xstart)
					return 1;
				else if (bstart == true && o.bstart == false)
					return -1;
				else if (bstart == false && o.bstart == true)
					return 1;
				else
					return 0;
			}
		}

		/// <summary>
		/// How CalcIntersect() function should say what happened with the intersection
		///  calc
		/// </summary>
		[Flags]
		public enum BIntersectResult {
			/// <summary>
			/// found intersection on first arc (A)
			/// </summary>
			IntersectOnA = 0x0001,
			/// <summary>
			/// found intersection on second arc (B)
			/// </summary>
			IntersectOnB = 0x0002,
			/// <summary>
			/// none
			/// </summary>
			NoIntersection = 0x0004
		}




	}




	// events sorted to top, bottom, left for evaluation

	// keep a list of edges corresponding to the leftmost track of the edges
	// that would normally be rendered as horizontal triangles.


	/// <summary>
	/// Edge class used for the union/intersect/xor functionality.
	/// </summary>
	public class BNode : IComparable {
		public Arc2dB arc;
		public Point2d bot;
		public Point2d top;

		public bool leftedge;
		public Boolean addnode;
		public int side;

		public LinkListNode<BNode> twin;

		// which edge in the list
		public LinkListNode<BNode> ael;

		/// <summary>
		/// bot and top follow Point2d ordering. leftedge is true when the arc's End sorts before
		/// its Start.
		/// </summary>
		public BNode(Arc2dB arc, bool add) {
			addnode = add;
			bot = arc.Start;
			top = arc.End;
			if (top.CompareTo(bot) < 0) {
				bot = arc.End;
				top = arc.Start;
				leftedge = true;
			}

			this.arc = arc;
			if (this.arc.Direction == Direction.NONE) {
				side = 0;
				return;
			}

			// side selects the circle half for GetX: -1 takes the smaller x and +1 the larger.
			// Lines and horizontal chords use 0, which means straight-line interpolation.
			if (bot.y == top.y) {
				side = 0;
				return;
			}
			else if (leftedge == true && this.arc.Direction == Direction.CCW) {
				side = -1;
			}
			else if (leftedge == false && this.arc.Direction == Direction.CW) {
				side = -1;
			}
			else {
				side = +1;
			}
		}




		public int CompareTo(Object obj) {
			BNode o = (BNode)obj;

			Point2d a1 = (this.addnode == true) ? this.bot : this.top;
			Point2d a2 = (o.addnode == true) ? o.bot : o.top;

			// sort it
			int compare = a1.CompareTo(a2);
			if (compare != 0)
				return compare;

			// if ties on point, we need to process edges in correct order.
			if (this.addnode == true && o.addnode == false)
				return 1;
			if (this.addnode == false && o.addnode == true)
				return -1;
			if (this.addnode == false && o.addnode == false)
				return -1;

			// find shared y for evaluating x ordering of edges
			double ycompare = (o.top.y + o.bot.y) / 2.0;
			if (top.y < o.top.y)
				ycompare = (top.y + bot.y) / 2.0;


			double acurve = GetX(ycompare);
			double bcurve = o.GetX(ycompare);

			if (acurve < bcurve) return -1;
			else if (acurve > bcurve) return 1;
			else if (leftedge == true) return -1;
			else return 1;
		}








		/// <summary>
		/// get the X position of y on a line, or if its an arc,
		/// find the x on the arc description. (handles very small
		/// radii and other slightly poofy stuff...)
		/// </summary>
		public double GetX(double y) {
			if (side == 0) {
				double deltax = arc.End.x - arc.Start.x;
				double deltay = arc.End.y - arc.Start.y;
				// A horizontal segment has no single x, so its midpoint x is used.
				if (deltay == 0)
					return arc.Start.x + deltax / 2.0;
				else if (Math.Abs(y - arc.Start.y) <= 0.000000001)
					return arc.Start.x;
				else if (Math.Abs(y - arc.End.y) <= 0.000000001)
					return arc.End.x;
				else if (deltax != 0)
					return ((y - arc.Start.y) / (deltay / deltax) + arc.Start.x);
				else
					return arc.Start.x;
			}
			else {
				if (Math.Abs(y - arc.Start.y) <= 0.000000001)
					return arc.Start.x;
				else if (Math.Abs(y - arc.End.y) <= 0.000000001)
					return arc.End.x;
				else {
					// Example: centre (0, 0), radius 5, y = 3 and side +1 give x = 4. A y at or
					// beyond the radius is clamped to the centre x.
					double diff = Math.Abs(y - arc.Center.y);
					double dist = arc.Radius;

					if (diff >= dist)
						return arc.Center.x;

					return arc.Center.x + (Math.Sqrt(dist * dist - diff * diff)) * side;
				}
			}
		}


		/// <summary>
		/// comparision checking for a position between the bottom of this BNode edge
		/// and the line between the b BNode edge argument - .
		/// </summary>
		public int CompareAel(BNode b) {
			// An edge sharing this node's bottom point counts as lying to the left.
			if (b.bot.CompareTo(bot) == 0)
				return 1;
			else if (b.GetX(bot.y) < bot.x)
				return 1;
			else
				return -1;
		}

	}

	/// <summary>
	/// derived class from Arc2d to support boolean assignment.
	/// </summary>
	public class Arc2dB : Arc2d {
		public int set;
		public Arc2dB(Arc2dB b)
			: base(b) {
			set = b.set;
		}

		/// <summary>
		/// only way to create - need to set set correctly
		/// </summary>
		public Arc2dB(Arc2d a, int set): base(a) {
			this.set = set;
		}
	}





	/// <summary>
	/// Boolean operations (union, intersection, xor) between
	/// regions made of lines and arcs, using a plane sweep.
	/// </summary>
	public class Boolean2d {
		/// <summary>
		/// '.UNION'
		/// operator types
		/// </summary>
		public static BBoolType BUnion = new BBoolUnion();
		/// <summary>
		/// '.INTERSECT'
		/// operator types
		/// </summary>
		public static BBoolType BIntersect = new BBoolIntersect();
		/// <summary>
		/// '.XOR'
		///  operator types 
		/// </summary>
		public static BBoolType BXor = new BBoolXOr();


		// type of method
		private BBoolType atype;

		// list of all the arcs to be worked on
		private List<Arc2dB> arcs = new List<Arc2dB>();

		// bounds of current result
		private Extents2d bnds = new Extents2d();


		public Boolean2dProgressDelegate Progress;
		public DrawArcDelegate DrawArc;
		public DrawPointDelegate DrawPoint;

		/// <summary>
		/// init the vector of points
		/// </summary>
		public void Clear() {
			arcs.Clear();
			bnds = new Extents2d();
		}


		/// <summary>
		/// process a single region
		/// </summary>
		public void Add(Region2d r, int set) {
			for ( int i = 0; i < r.Count; ++i ) {
				Add(r[i], set);
			}
		}
		/// <summary>
		/// process a single polyline
		/// </summary>
		public void Add(Poly2d pl, int set) {
			for ( int i = 0; i < pl.EdgeCount; ++i ) {
				Arc2d a = pl.Arc(i);
				arcs.Add(new Arc2dB(a, set));
			}
		}


		/// <summary>
		/// cause sweep algorithm to run and store result
		/// </summary>
		public Region2d Compute(BBoolType op) {
			atype = op;

			////
			// this section takes a plane sweep approach
			// to making all of the polygons consistent
			// it uses a list of Element classes to make an 
			// event queue and descend through the geometry
			// defined by the points in the Vector.
			////
			BSweep sweep = new BSweep();
			// deal with starting the points sort events
			for ( int i = 0; i < arcs.Count; ++i )
				sweep.Add(arcs[i]);

			// do the real work
			arcs = sweep.Compute(Progress);

			// Finalize depends on the sweep having left arcs that cross only at endpoints.
			Finalize();

			return Normalize();
		}




		/// <summary>
		/// now we need to kill the extra arcs that got created, and
		/// add the remaining arcs into the 'arc list
		/// </summary>
		private void Finalize() {
			// sweep through AEL again to get rid of the overlapping
			// arcs
			LinkList<BNode> aellist = new LinkList<BNode>();
			
			// this is the sorted solution list
			LinkList<BNode> bnodes = new LinkList<BNode>();


			// make a list of BNodes corresponding to the list of
			// all possible (and sorted) solution nodes
			foreach (Arc2dB a in arcs) {
				BNode n1 = new BNode(a, true);
				BNode n2 = new BNode(a, false);
				// Each arc gets an add node and a remove node, linked through twin so that the
				// remove node can find its partner's active-list entry.
				LinkListNode<BNode> pl = bnodes.Insert(null, n1);
				LinkListNode<BNode> pr = bnodes.Insert(null, n2);
				n1.twin = pr;
				n2.twin = pl;
			}


			bnodes.Sort(atype.CompareBnode);


			// now run through look at the edges above and below (only facing up)
			// and see if the total winding counts are even or odd, or whatever,
			// and then do whatever to them - stuff 'em back in a list of 
			// proper solution nodes (no edges that parallel other edges, etc)
			// this walks through the nodes above each node and sets the side
			// flags in the structures so we basically only have to do this
			// once per solution node, and winding order/inside-ness properties
			// will never change again - you either propagate the node to the
			// final solution node list, or not...
			LinkList<BNode> answerstack = new LinkList<BNode>();
			
			// arcs is reused for the result. bnodes already holds references to every arc it still
			// needs.
			arcs.Clear();		// now no need, since we're done with ael and can use for result and save a whole array copy...
			foreach (BNode bn in bnodes) {
				if (bn.addnode == false) {
					// The add node always sorts at the bottom point, before its remove node at the
					// top point, so ael is set by FindACEdges by the time it is erased here.
					answerstack.Erase(bn.twin.Data.ael);
					continue;
				}

				// find an edge pair, determine if it should now, after all the
				// matches be added to the final answer, if so append it to the arcs
				if (FindACEdges(bn, answerstack) == true)
					arcs.Add(bn.arc);
			}

		} // Finalize()






		// a bunch of 'satisfies' functions take the number of shape 1 and
		// shape 2 matches and the total number of matches for a pass arrow
		// match and determine if the new set should generate an edge in the 
		// solution contour set.
		private bool FindACEdges(BNode node, LinkList<BNode> affel) {
			// need to walk through current list of
			// accepted answers until node is bigger than existing
			// node, counting + and - of the leftedge
			// varible as you go
			int totcount = 0;
			int count1 = 0;
			int count2 = 0;
			
			LinkListNode<BNode> cur = affel.First;
			for ( ; cur != null; cur = cur.Next ) {
				// Counts are taken only over edges to the left of node, before node is inserted,
				// so node never counts itself.
				if (node.CompareAel(cur.Data) < 0)
					break;
				totcount += (cur.Data.leftedge ? 1 : -1);
				if (cur.Data.arc.set == 0)
					count1 += (cur.Data.leftedge ? 1 : -1);
				else if (cur.Data.arc.set != 0)
					count2 += (cur.Data.leftedge ? 1 : -1);
			}


			node.ael = affel.Insert(cur, node);
			return atype.KeepEdge(node.arc.set, node.leftedge, totcount, count1, count2);
		}


		/// <summary>
		/// for postprocessing boolean2d output poly2ds
		/// </summary>
		private Region2d Normalize() {
			// we know we have segmented arcs, so the joiner
			// can terminate when an array is closed, etc.
			Join2d joiner = new Join2d();
			foreach (Arc2d a in arcs)
				joiner.Add(a);

			// here are the result arrays
			Region2d islands = joiner.Compute(0.0);	// exact
			joiner = new Join2d();					// now cleanup partial matches
			Region2d result = new Region2d();		// what we want....

			// break everything into closed (result) and open (join) polys
			for ( int i = 0; i < islands.Count; ++i ) {
				if (islands[i].Closed == true) {
					result.Add(new Poly2d(islands[i]));
				}
				else {
					joiner.Add(new Poly2d(islands[i]));
				}
			}

			// this time use a forgiving joiner to join the remaining polygons
			Region2d answers = joiner.Compute(0.001);
			for ( int i = 0; i < answers.Count; ++i ) {
				if (answers[i].Closed == true) {
					result.Add(new Poly2d(answers[i]));
				}
			}

			
			result.Normalize();



			// append whatever is still open
			for ( int i = 0; i < answers.Count; ++i ) {
				if (answers[i].Closed == false) {
					result.Add(new Poly2d(answers[i]));
				}
			}


			return result;
		}

	}








}
