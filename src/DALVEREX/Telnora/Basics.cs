/*
 * Shared vocabulary for the geometry code: enums for turning direction, side, containment and
 * option flags, callback delegate shapes, small pair and triple holders, fixed strings, and three
 * containers. LinkList relinks its existing nodes on insert, erase and sort, so node references
 * held by callers stay usable. IntervalTree answers "which intervals contain x" by a linear scan
 * until Construct builds the tree, and falls back to the scan again after any later Add. SpanGrid
 * stores runs of filled cells per row and converts grid cells to world coordinates.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	// Side and Direction share their values: (Side)Direction.CCW == Side.Left, (Side)Direction.Colinear == Side.On.
	public enum Direction { CW, CCW, Colinear, NONE }
	/// <summary>
	/// ON has the same value as On, so either spelling compares equal.
	/// </summary>
	public enum Side { Right, Left, On, ON = On }
	public enum Contain { Inside, On, Outside }
	public enum FlattenMode { Inside, Optimal }
	public enum OffsetGapType { Extend, Round }
	public enum FlameType { Normal, Outlier, Support }
	/// <summary>
	/// Corner values are bit unions, for example NorthEast = 1 | 4 = 5, so a test such as (f &amp;
	/// North) != 0 also holds for NorthEast and NorthWest.
	/// </summary>
	[Flags] public enum ClipFlags { North = 1, South = 2, East = 4, West = 8, NorthEast = North | East, NorthWest = North | West, SouthEast = South | East, SouthWest = South | West }
	[Flags] public enum TriangleSplitFlags { None = 0, DiscardBackTriangles = 1, DiscardFrontTriangles = 2, PrimaryTrianglesOnly = 4 }
	/// <summary>
	/// NoIntersectionsFound is zero, so a callback reports both outcomes with IntersectionsFound |
	/// StopSweep = 3.
	/// </summary>
	[Flags] public enum PlaneSweepResult { NoIntersectionsFound = 0, IntersectionsFound = 1, StopSweep = 2 }

	public delegate void DrawArcDelegate(Arc2d arc, int colorindex);
	public delegate void DrawPointDelegate(Point2d pt, int colorindex);
	public delegate void Boolean2dProgressDelegate(string message, int count);
	/// <summary>
	/// res is passed by ref, so a callback may append to the list or replace it.
	/// </summary>
	public delegate PlaneSweepResult PlaneSweepDelegate(IExtents2d e1, IExtents2d e2, int id1, int id2, ref List<PlaneSweepIntersection> res);
	public delegate bool OverScanCallback<T>(T a, T b);
	public delegate double IntegrationFunction(double t);

	public interface IExtents2d { Extents2d Extents { get; } }
	public interface IExtents3d { Extents3d Extents { get; } }
	public interface ICircular2d { double Radius { get; } Point2d Center { get; } }
	public interface IPosition2d { }

	public class Pair<A, B>
	{
		public A First;
		public B Second;
		public Pair() { }
		public Pair(A first, B second) { First = first; Second = second; }
	}

	public class Tripple<A, B, C>
	{
		public A First;
		public B Second;
		public C Third;
		public Tripple() { }
		public Tripple(A first, B second, C third) { First = first; Second = second; Third = third; }
	}

	public static class Settings
	{
		public static string Point2dDelimiter = ",";
		public static string Point3dDelimiter = " ";
	}

	// AutoCAD script commands written by Extents2d.WriteAutoCADScript (a rectangle from two corners).
	public static class CommandList
	{
		public static string COLOR = "_COLOR ";
		public static string POLY = "_RECTANG";
	}

	public static class Strings
	{
		public static string ProcessingInputGeometry => "Processing input geometry";
		public static string LeftBracket => "[";
		public static string RightCurlyBracket => "}";
	}

	/// <summary>Doubly linked list whose nodes stay valid while other nodes are inserted, erased or sorted.</summary>
	public class LinkListNode<T>
	{
		public T Data;
		public LinkListNode<T> Next, Prev;
		public LinkListNode(T data) { Data = data; }
	}

	public class LinkList<T> : IEnumerable<T>
	{
		public LinkListNode<T> First, Last;
		public int Count;

		public LinkListNode<T> AddFirst(T value) => Insert(First, value);
		public LinkListNode<T> AddLast(T value) => Insert(null, value);

		/// <summary>Insert before <paramref name="before"/>, or at the end if it is null.</summary>
		public LinkListNode<T> Insert(LinkListNode<T> before, T value)
		{
			// When appending, the new node's Prev is the current Last; otherwise it takes over
			// before.Prev. On an empty list both links are null, so the node becomes First and
			// Last.
			var n = new LinkListNode<T>(value) { Next = before, Prev = before == null ? Last : before.Prev };
			if (n.Prev == null) First = n; else n.Prev.Next = n;
			if (before == null) Last = n; else before.Prev = n;
			Count++;
			return n;
		}

		/// <summary>Remove a node and return the one after it.</summary>
		public LinkListNode<T> Erase(LinkListNode<T> node)
		{
			// The erased node keeps its own Next and Prev, which is what lets this method return
			// node.Next after unlinking it.
			if (node.Prev == null) First = node.Next; else node.Prev.Next = node.Next;
			if (node.Next == null) Last = node.Prev; else node.Next.Prev = node.Prev;
			Count--;
			return node.Next;
		}

		public LinkListNode<T> Find(T value)
		{
			for (var n = First; n != null; n = n.Next)
				if (EqualityComparer<T>.Default.Equals(n.Data, value)) return n;
			return null;
		}

		/// <summary>
		/// Only the head, tail and count are reset; the nodes keep their links until Sort relinks
		/// them.
		/// </summary>
		public void Clear() { First = Last = null; Count = 0; }
		public void Sort() => Sort(Comparer<T>.Default.Compare);

		/// <summary>Stable merge sort that relinks the existing nodes.</summary>
		public void Sort(Comparison<T> cmp)
		{
			var a = new List<LinkListNode<T>>(Count);
			for (var n = First; n != null; n = n.Next) a.Add(n);
			var tmp = new LinkListNode<T>[a.Count];
			// Bottom-up merge of runs of width 1, 2, 4 and so on; a trailing run with no right
			// partner stays in place for that width.
			for (int w = 1; w < a.Count; w *= 2)
				for (int lo = 0; lo < a.Count - w; lo += 2 * w)
				{
					// The right element is taken only when strictly smaller, so equal items keep
					// their order and the sort is stable.
					int mid = lo + w, hi = Math.Min(lo + 2 * w, a.Count), i = lo, j = mid, k = lo;
					while (i < mid && j < hi) tmp[k++] = cmp(a[j].Data, a[i].Data) < 0 ? a[j++] : a[i++];
					while (i < mid) tmp[k++] = a[i++];
					while (j < hi) tmp[k++] = a[j++];
					for (k = lo; k < hi; k++) a[k] = tmp[k];
				}
			Clear();
			// Nodes are relinked in sorted order and Count is rebuilt from zero.
			foreach (var n in a) { n.Next = null; n.Prev = Last; if (Last == null) First = n; else Last.Next = n; Last = n; Count++; }
		}

		public IEnumerator<T> GetEnumerator() { for (var n = First; n != null; n = n.Next) yield return n.Data; }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>Centered interval tree; queries work before Construct() by a plain scan.</summary>
	public class IntervalTree<T>
	{
		class Item { public T Value; public double Low, High; }
		class Node { public double Center; public Item[] ByLow, ByHigh; public Node Left, Right; }
		readonly List<Item> items = new List<Item>();
		Node root;

		/// <summary>
		/// Reversed bounds are swapped. Dropping root makes queries scan until Construct runs
		/// again.
		/// </summary>
		public void Add(T value, double low, double high) { items.Add(new Item { Value = value, Low = Math.Min(low, high), High = Math.Max(low, high) }); root = null; }

		public void Construct() { root = Build(items); }

		static Node Build(List<Item> list)
		{
			if (list.Count == 0) return null;
			var ends = new List<double>();
			foreach (var i in list) { ends.Add(i.Low); ends.Add(i.High); }
			ends.Sort();
			// The split point is the median of all endpoints. For [0,2], [1,5], [4,6] the sorted
			// ends are 0,1,2,4,5,6, so Center = 4: [0,2] goes left, and [1,5] and [4,6] stay here.
			var n = new Node { Center = ends[ends.Count / 2] };
			List<Item> left = new List<Item>(), right = new List<Item>(), here = new List<Item>();
			foreach (var i in list) (i.High < n.Center ? left : i.Low > n.Center ? right : here).Add(i);
			here.Sort((a, b) => a.Low.CompareTo(b.Low));
			n.ByLow = here.ToArray();
			here.Sort((a, b) => b.High.CompareTo(a.High));
			n.ByHigh = here.ToArray();
			n.Left = Build(left);
			n.Right = Build(right);
			return n;
		}

		public List<T> Find(double x)
		{
			var res = new List<T>();
			if (root == null)
			{
				foreach (var i in items) if (i.Low <= x && x <= i.High) res.Add(i.Value);
				return res;
			}
			for (var n = root; n != null; n = x < n.Center ? n.Left : n.Right)
			{
				// Every interval stored at a node contains its Center, so for x below Center only
				// Low can exclude it and the Low-sorted scan stops at the first Low > x; above or
				// at Center, High is checked the same way.
				if (x < n.Center) { foreach (var i in n.ByLow) { if (i.Low > x) break; res.Add(i.Value); } }
				else { foreach (var i in n.ByHigh) { if (i.High < x) break; res.Add(i.Value); } }
			}
			return res;
		}
	}

	/// <summary>Raster of filled spans (runs of cells) per grid row; the grid's lower left cell sits at Pos.</summary>
	public class SpanGrid
	{
		public struct Interval { public int x1, x2; public Interval(int x1, int x2) { this.x1 = x1; this.x2 = x2; } }
		readonly List<Interval>[] rows;
		public readonly int Width, Height;
		public readonly double Gridsize;
		public readonly System.Drawing.Point Pos;

		public SpanGrid(int width, int height, System.Drawing.Point pos, double gridsize)
		{
			Width = width; Height = height; Pos = pos; Gridsize = gridsize;
			rows = new List<Interval>[height];
			for (int i = 0; i < height; i++) rows[i] = new List<Interval>();
		}

		/// <summary>
		/// y must lie in [0, Height); the ends are stored in ascending order.
		/// </summary>
		public void Add(int y, int x1, int x2) => rows[y].Add(new Interval(Math.Min(x1, x2), Math.Max(x1, x2)));
		public int Count(int y) => rows[y].Count;
		public Interval GetInterval(int y, int span) => rows[y][span];

		public void GridToWorld(int gx, int gy, out double wx, out double wy)
		{
			// World = (grid + Pos) * Gridsize; for gx = 2, Pos.X = -3 and Gridsize 0.5, wx = -0.5.
			wx = (gx + Pos.X) * Gridsize;
			wy = (gy + Pos.Y) * Gridsize;
		}
	}
}
