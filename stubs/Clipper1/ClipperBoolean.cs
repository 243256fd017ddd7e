// Stands in for the Clipper wrapper's ClipperBoolean that ICCForm.Charts.cs calls to place data panels: the union of
// rectangles (through the served Clipper2 library) and the point of that union's outline closest to a point inside it.
using System.Collections.Generic;
using System.Drawing;
using Clipper2Lib;

namespace Clipper
{
	public static class ClipperBoolean
	{
		public static Paths64 Union(List<Rectangle> recs)
		{
			var paths = new Paths64();
			foreach (var r in recs)
				paths.Add(Clipper2Lib.Clipper.MakePath(new long[] { r.Left, r.Top, r.Right, r.Top, r.Right, r.Bottom, r.Left, r.Bottom }));
			return Clipper2Lib.Clipper.Union(paths, FillRule.NonZero);
		}

		// A point outside the union stays where it is; one inside moves to the nearest point of the outline.
		public static Point findClosetInContour(Point p, Paths64 union)
		{
			var pt = new Point64(p.X, p.Y);
			int inside = 0;
			foreach (var path in union)
				if (Clipper2Lib.Clipper.PointInPolygon(pt, path) == PointInPolygonResult.IsInside)
					inside += Clipper2Lib.Clipper.IsPositive(path) ? 1 : -1;
			if (inside <= 0) return p;
			double best = double.MaxValue; Point result = p;
			foreach (var path in union)
				for (int i = 0; i < path.Count; i++)
				{
					Point64 a = path[i], b = path[(i + 1) % path.Count];
					double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
					double t = len == 0 ? 0 : System.Math.Max(0, System.Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
					double x = a.X + t * dx, y = a.Y + t * dy, d = (x - p.X) * (x - p.X) + (y - p.Y) * (y - p.Y);
					if (d < best) { best = d; result = new Point((int)System.Math.Round(x), (int)System.Math.Round(y)); }
				}
			return result;
		}
	}
}
