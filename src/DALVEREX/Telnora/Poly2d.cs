/*
 * Poly2d keeps vertices whose bulges shape the edges to their successors; Arc(i) builds each edge
 * on demand, and length, area, extents, distance, flattening and splitting all walk those edges. A
 * closed polyline stores no repeated end vertex: the wrapping indexer links the last vertex back
 * to the first, and TryClose drops the duplicate when closing. The copy constructors clone
 * vertices, the Add overloads wrap points in new vertices, and AddRaw stores the object it is
 * given. Region2d groups polylines and orients the closed ones by nesting.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	/// <summary>Polyline of PolyPoint2d vertices; each vertex's bulge shapes the edge to the next vertex.</summary>
	public class Poly2d : Transformable2d, IEnumerable<Arc2d>
	{
		public List<PolyPoint2d> Points { get; } = new List<PolyPoint2d>();
		public bool Closed { get; set; }

		public Poly2d() { }
		public Poly2d(Poly2d p) : base(p)
		{
			foreach (var pt in p.Points) Points.Add(new PolyPoint2d(pt));
			Closed = p.Closed;
		}

		public int NodeCount => Points.Count;
		/// <summary>
		/// A single vertex has no edge. A closed polyline with n vertices has n edges, the last one
		/// running back to vertex 0.
		/// </summary>
		public int EdgeCount => NodeCount < 2 ? 0 : Closed ? NodeCount : NodeCount - 1;
		/// <summary>Vertex i; the index wraps around.</summary>
		public PolyPoint2d this[int i] { get => Points[Calc.Mod(i, NodeCount)]; set => Points[Calc.Mod(i, NodeCount)] = value; }
		public Point2d Start => Points[0];
		public Point2d End => Points[NodeCount - 1];

		/// <summary>Edge i (a new object; its Tag is the start vertex's Tag).</summary>
		public Arc2d Arc(int i)
		{
			var a = this[i];
			return new Arc2d(a, this[i + 1], a.Bulge) { Tag = a.Tag };
		}

		public void Add(double x, double y, double bulge = 0) => AddRaw(new PolyPoint2d(x, y, bulge));
		public void Add(Point2d p) => AddRaw(new PolyPoint2d(p, 0));
		public void Add(Line2d l) => Add(new Arc2d(l.Start, l.End, 0) { Tag = l.Tag });
		public void AddRaw(PolyPoint2d p) => Points.Add(p);

		/// <summary>Append an edge; its start joins the end of the polyline when they coincide.</summary>
		public void Add(Arc2d a)
		{
			// A start within 1e-6 of the current end reuses that vertex. The end vertex then takes
			// the arc's bulge and tag, and the new end gets bulge 0 until a later edge overwrites
			// it.
			if (NodeCount == 0 || !End.Equals(a.Start, 1e-6)) Add(a.Start);
			var last = Points[NodeCount - 1];
			last.Bulge = a.Bulge;
			last.Tag = a.Tag;
			Add(a.End);
		}

		/// <summary>Append the vertices of pl; with join (or when they coincide) its start merges into this end.</summary>
		public void Add(Poly2d pl, bool join)
		{
			int i0 = 0;
			// Merging drops pl's first vertex and moves its bulge and tag onto the current end, so
			// that edge keeps its shape. With join set, this happens even when the two points are
			// apart.
			if (NodeCount > 0 && pl.NodeCount > 0 && (join || End.Equals(pl.Start, 1e-9)))
			{
				Points[NodeCount - 1].Bulge = pl.Points[0].Bulge;
				Points[NodeCount - 1].Tag = pl.Points[0].Tag;
				i0 = 1;
			}
			for (int i = i0; i < pl.NodeCount; i++) AddRaw(new PolyPoint2d(pl.Points[i]));
		}

		public PolyPoint2d Pop()
		{
			var p = Points[NodeCount - 1];
			Points.RemoveAt(NodeCount - 1);
			return p;
		}

		public void Clear() => Points.Clear();

		/// <summary>Remove zero-length edges (vertices closer than tol to the next one).</summary>
		public void Clean(double tol = 1e-6)
		{
			// Walks backwards so that removals never shift the vertices still to be visited, and
			// stops once one vertex is left. An open polyline skips its last vertex, which has no
			// next vertex, while a closed one compares it with vertex 0.
			for (int i = NodeCount - 1; i >= 0 && NodeCount > 1; i--)
			{
				if (i == NodeCount - 1 && !Closed) continue;
				if (Points[i].Distance(this[i + 1]) <= tol) Points.RemoveAt(i);
			}
		}

		/// <summary>Close the polyline if its ends are within tol (the duplicate end vertex is dropped).</summary>
		public bool TryClose(double tol)
		{
			if (Closed) return true;
			if (NodeCount < 3 || Start.Distance(End) > tol) return false;
			// The end duplicates the start, and its bulge belonged to no edge, so dropping it
			// loses nothing.
			Points.RemoveAt(NodeCount - 1);
			Closed = true;
			return true;
		}

		public void Reverse()
		{
			int n = NodeCount;
			var b = new double[n];
			for (int i = 0; i < n; i++) b[i] = Points[i].Bulge;
			Points.Reverse();
			for (int j = 0; j < n; j++)
			{
				// After reversing, new edge j runs backwards along old edge n-2-j, hence the
				// negated bulge. Open with n = 3 and old bulges b0, b1, 0 gives -b1, -b0, 0. When
				// closed, the Mod maps j = n-1 onto the old closing edge n-1.
				int src = Closed ? Calc.Mod(n - 2 - j, n) : n - 2 - j;
				Points[j].Bulge = src >= 0 ? -b[src] : 0;
			}
		}

		double SignedArea
		{
			get
			{
				double a = 0;
				for (int i = 0; i < NodeCount; i++)
				{
					// This is the shoelace term of the chord to the next vertex. The loop runs
					// over every vertex, so an open polyline is measured as if its chord closed
					// it.
					Point2d p = this[i], q = this[i + 1];
					a += (p.x * q.y - q.x * p.y) / 2;
					if (i < EdgeCount && this[i].Bulge != 0)
					{
						Arc2d arc = Arc(i);
						double r = arc.Radius, t = arc.SweepAngle;
						// A bulged edge adds or removes the circular segment between the arc and
						// its chord, r*r*(t - sin t)/2, and the bulge's sign chooses which.
						a += Math.Sign(arc.Bulge) * r * r * (t - Math.Sin(t)) / 2;
					}
				}
				return a;
			}
		}

		/// <summary>Enclosed area (positive), with the circular segments of the arcs.</summary>
		public double Area => Math.Abs(SignedArea);

		public Direction Direction
		{
			get { double a = SignedArea; return a > 0 ? Direction.CCW : a < 0 ? Direction.CW : Direction.NONE; }
			// Reverses only when the current winding is known and opposite. Asking for NONE, or a
			// polyline of zero area, changes nothing.
			set { var d = Direction; if ((value == Direction.CW || value == Direction.CCW) && d != Direction.NONE && d != value) Reverse(); }
		}

		public double Length { get { double l = 0; foreach (Arc2d a in this) l += a.Length; return l; } }

		public bool IsLongerThan(double len)
		{
			double l = 0;
			foreach (Arc2d a in this) if ((l += a.Length) > len) return true;
			return false;
		}

		public bool Contains(Point2d p)
		{
			var ip = new InsidePoly2d();
			ip.Add(this);
			ip.Prepare();
			return ip.Inside(p);
		}

		public Poly2d Flatten(double tol, FlattenMode mode = FlattenMode.Inside)
		{
			var res = new Poly2d();
			foreach (Arc2d a in this) foreach (var l in a.Flatten(tol, mode)) res.Add(l);
			// Lines added end to end leave the last end on the start, which TryClose merges; a
			// polyline without edges keeps its bare vertices.
			if (Closed) res.TryClose(1e-9);
			if (EdgeCount == 0) foreach (var p in Points) res.Add(p);
			return res;
		}

		public List<Point2d> ToPoints() => Points.ConvertAll(p => new Point2d(p));

		/// <summary>Copy whose arcs are split at the top and bottom of their circles.</summary>
		public Poly2d MakeYMonotone()
		{
			var m = new Poly2d();
			foreach (Arc2d a in this) foreach (var s in SweepArea2d.MakeYMonotone(a)) m.Add(s);
			if (Closed && m.NodeCount > 1) { m.Pop(); m.Closed = true; }
			return m;
		}

		/// <summary>Cut into open pieces at parameters given as fractions of the length.</summary>
		public List<Poly2d> Split(List<double> prms)
		{
			var res = new List<Poly2d>();
			var cuts = new List<double>();
			foreach (double p in prms)
			{
				double t = Calc.Clamp(p, 0.0, 1.0);
				if (Closed && t > 1 - 1e-9) t = 0;
				cuts.Add(t);
			}
			if (!Closed) { cuts.Add(0); cuts.Add(1); }
			cuts.Sort();
			for (int i = cuts.Count - 1; i > 0; i--) if (cuts[i] - cuts[i - 1] <= 1e-9) cuts.RemoveAt(i);
			double total = Length;
			// A closed polyline given no cuts comes back as a whole copy, and so does a polyline
			// of zero length.
			if (cuts.Count == 0 || total <= 0) { res.Add(new Poly2d(this)); return res; }
			// One extra cut a full turn on makes the last piece wrap through the start. A closed
			// square of length 4 cut at 0.25 and 0.75 gives cuts 0.25, 0.75 and 1.25, so the
			// pieces run from 1 to 3 and from 3 to 5 by length.
			if (Closed) cuts.Add(cuts[0] + 1);
			for (int i = 0; i + 1 < cuts.Count; i++)
			{
				var piece = SubPoly(cuts[i] * total, cuts[i + 1] * total);
				if (piece.EdgeCount > 0) res.Add(piece);
			}
			return res;
		}

		Poly2d SubPoly(double from, double to)
		{
			var res = new Poly2d { Tag = Tag };
			double pos = 0;
			int n = EdgeCount;
			// Two rounds over the edges let a range that passes the total length wrap into the
			// start again.
			for (int k = 0; k < 2 * n && pos < to; k++)
			{
				Arc2d a = Arc(k % n);
				double len = a.Length, lo = Math.Max(from, pos), hi = Math.Min(to, pos + len);
				if (len > 0 && hi > lo) res.Add(a.SubArc((lo - pos) / len, (hi - pos) / len));
				pos += len;
			}
			return res;
		}

		public override Extents2d Extents
		{
			get
			{
				var e = new Extents2d();
				foreach (Arc2d a in this) e.Append(a.Extents);
				if (EdgeCount == 0) foreach (var p in Points) e.Append(p);
				return e;
			}
		}

		public override void Transform(Matrix2d m)
		{
			foreach (var p in Points)
			{
				p.Transform(m);
				// A negative determinant mirrors, turning counterclockwise arcs clockwise, so
				// every bulge changes sign.
				if (m.Determinant < 0) p.Bulge = -p.Bulge;
			}
		}

		public override double Distance(Point2d from)
		{
			double d = double.PositiveInfinity;
			foreach (Arc2d a in this) d = Math.Min(d, a.Distance(from));
			// Vertices are checked as well, so edgeless polylines still get a distance; an empty
			// polyline gives positive infinity.
			foreach (var p in Points) d = Math.Min(d, p.Distance(from));
			return d;
		}

		public override Region2d ToRegion(double tol) => new Region2d { new Poly2d(this) };

		public IEnumerator<Arc2d> GetEnumerator() { for (int i = 0; i < EdgeCount; i++) yield return Arc(i); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class Region2d : Transformable2d, IEnumerable<Poly2d>
	{
		public List<Poly2d> Polys { get; } = new List<Poly2d>();

		public Region2d() { }
		public Region2d(Region2d r) : base(r) { foreach (var p in r.Polys) Polys.Add(new Poly2d(p)); }

		public int Count => Polys.Count;
		public Poly2d this[int i] { get => Polys[i]; set => Polys[i] = value; }

		/// <summary>Add a polyline that has vertices.</summary>
		public void Add(Poly2d p) { if (p.NodeCount > 0) Polys.Add(p); }
		public void AddRaw(Poly2d p) => Polys.Add(p);
		public void Clear() => Polys.Clear();

		public Region2d Union() => PolyClip2d.Union(this);

		/// <summary>Orient closed polylines by nesting: outlines counterclockwise, holes clockwise.</summary>
		public void Normalize()
		{
			foreach (var p in Polys)
			{
				if (!p.Closed || p.EdgeCount == 0) continue;
				// The probe is the midpoint of the first edge, and depth counts the other closed
				// polylines that contain it. An outline inside nothing has depth 0 and runs
				// counterclockwise, while a hole inside one outline has depth 1 and runs
				// clockwise.
				Point2d probe = p.Arc(0).MidPoint;
				int depth = 0;
				foreach (var q in Polys)
					if (q != p && q.Closed && q.Contains(probe)) depth++;
				p.Direction = depth % 2 == 0 ? Direction.CCW : Direction.CW;
			}
		}

		public override Extents2d Extents { get { var e = new Extents2d(); foreach (var p in Polys) e.Append(p.Extents); return e; } }
		public override void Transform(Matrix2d m) { foreach (var p in Polys) p.Transform(m); }

		public override double Distance(Point2d from)
		{
			double d = double.PositiveInfinity;
			foreach (var p in Polys) d = Math.Min(d, p.Distance(from));
			return d;
		}

		public override Region2d ToRegion(double tol) => new Region2d(this);

		public IEnumerator<Poly2d> GetEnumerator() => Polys.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
