using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>Joins edges and open polylines end to start into chains; chains that come back to their start are closed.</summary>
	public class Join2d
	{
		/// <summary>
		/// Holds copies. Add(Poly2d) copies its input, and Compute then reverses and extends these
		/// copies in place.
		/// </summary>
		readonly List<Poly2d> parts = new List<Poly2d>();

		public void Add(Arc2d a)
		{
			var p = new Poly2d();
			p.Add(a);
			parts.Add(p);
		}

		public void Add(Poly2d p) => parts.Add(new Poly2d(p));

		/// <summary>Join ends closer than tol (forward matches first, then reversed pieces).</summary>
		public Region2d Compute(double tol)
		{
			var res = new Region2d();
			// Open pieces without vertices are dropped. Closed pieces go to the result unchanged,
			// even when they are empty.
			var open = parts.FindAll(p => !p.Closed && p.NodeCount > 0);
			foreach (var p in parts) if (p.Closed) res.AddRaw(p);
			while (open.Count > 0)
			{
				Poly2d cur = open[0];
				open.RemoveAt(0);
				// Pass 0 grows the chain from its end, then reverses it so that pass 1 grows it
				// from the original start. The loop stops as soon as the chain closes within tol.
				for (int pass = 0; pass < 2 && !cur.TryClose(tol); pass++)
				{
					for (bool grown = true; grown && !cur.TryClose(tol);)
					{
						// A piece whose start meets the chain end is preferred. Only when none
						// does is a piece whose end meets it reversed (its bulges negated) and
						// used.
						int k = open.FindIndex(q => q.Start.Distance(cur.End) <= tol);
						if (k < 0 && (k = open.FindIndex(q => q.End.Distance(cur.End) <= tol)) >= 0) open[k].Reverse();
						// With join true the piece's first vertex is dropped, so the chain end
						// takes that vertex's bulge and Tag.
						if (grown = k >= 0) { cur.Add(open[k], true); open.RemoveAt(k); }
					}
					// The chain is reversed twice, or reversed once and undone when it closed in
					// pass 0, so it always keeps the direction of its first piece.
					cur.Reverse();
					if (pass == 0 && cur.Closed) cur.Reverse();
				}
				// Chains that never close are kept open.
				res.AddRaw(cur);
			}
			return res;
		}
	}

	public class Decompose2d
	{
		/// <summary>Cut a region into y-monotone pieces (its merged trapezoids), counterclockwise.</summary>
		public Region2d YMonotonePieces(Region2d r)
		{
			var res = new Region2d();
			foreach (var t in Trapezoidize.Compute(r, false, 0.001, 1e-9))
			{
				var p = t.ToCCWPoly();
				// Clean can shrink a degenerate trapezoid below three vertices, and such pieces
				// are skipped.
				p.Clean(1e-9);
				if (p.NodeCount >= 3) res.Add(p);
			}
			return res;
		}
	}

	public class DelanuayIndices
	{
		/// <summary>Three point indices per triangle, counterclockwise.</summary>
		public List<int> TriangleIndices = new List<int>();
	}

	public static class AlgoDelaunayTriangulation<T> where T : Point2d
	{
		/// <summary>Delaunay triangulation by Bowyer-Watson insertion (duplicate points are skipped).</summary>
		public static DelanuayIndices Calculate(List<T> input)
		{
			var res = new DelanuayIndices();
			int n = input.Count;
			// Fewer than three points give an empty index list.
			if (n < 3) return res;
			var pts = new List<Point2d>(input);
			var e = new Extents2d();
			foreach (var p in pts) e.Append(p);
			// The +1 keeps the enclosing triangle from collapsing when all points coincide and
			// width and height are zero. Example: extents of 10 by 4 give d = 201.
			double d = Math.Max(e.Width, e.Height) * 20 + 1;
			Point2d c = e.Center;
			// The enclosing triangle's vertices get indices n, n+1 and n+2 and are listed
			// counterclockwise, as InCircle requires.
			pts.Add(new Point2d(c.x - d, c.y - d));
			pts.Add(new Point2d(c.x + d, c.y - d));
			pts.Add(new Point2d(c.x, c.y + d));
			var tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
			for (int i = 0; i < n; i++)
			{
				// A point equal to an existing vertex lies on the circles of that vertex's
				// triangles, not strictly inside them. Nothing is replaced and the point gets no
				// triangle.
				var bad = tris.FindAll(t => InCircle(pts[t[0]], pts[t[1]], pts[t[2]], pts[i]));
				var edges = new Dictionary<long, int[]>();
				foreach (var t in bad)
					for (int k = 0; k < 3; k++)
					{
						int a = t[k], b = t[(k + 1) % 3];
						// The key ignores edge direction: the smaller index goes in the high 32
						// bits and the larger in the low bits. So (3,7) and (7,3) give the same
						// key.
						long key = (long)Math.Min(a, b) << 32 | (uint)Math.Max(a, b);
						// An edge shared by two removed triangles is seen twice and cancels out.
						// What remains is the outline of the cavity, each edge in its triangle's
						// counterclockwise order, so (a, b, i) is counterclockwise too.
						if (!edges.Remove(key)) edges[key] = new[] { a, b };
					}
				// Triangles are matched by array reference, not by content.
				tris.RemoveAll(bad.Contains);
				foreach (var ab in edges.Values) tris.Add(new[] { ab[0], ab[1], i });
			}
			foreach (var t in tris)
				if (t[0] < n && t[1] < n && t[2] < n) res.TriangleIndices.AddRange(t);
			return res;
		}

		/// <summary>True if d lies strictly inside the circumcircle of the counterclockwise triangle abc.</summary>
		static bool InCircle(Point2d a, Point2d b, Point2d c, Point2d d)
		{
			double ax = a.x - d.x, ay = a.y - d.y, bx = b.x - d.x, by = b.y - d.y, cx = c.x - d.x, cy = c.y - d.y;
			// This is the 3x3 incircle determinant with d moved to the origin. It is positive only
			// when abc is counterclockwise and d lies strictly inside.
			return (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay) > 0;
		}
	}
}
