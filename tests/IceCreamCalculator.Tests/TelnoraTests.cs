// Telnora (DALVEREX.Telnora), the 2D/3D geometry library, through its own entry points.
using System;
using System.Collections.Generic;
using System.Linq;
using DALVEREX.Telnora;
using Xunit;

public class TelnoraTests
{
	/// <summary>
	/// Rect(0, 0, 2, 2) is a closed square of area 4.
	/// </summary>
	static Poly2d Rect(double x0, double y0, double x1, double y1) => new Extents2d(x0, y0, x1, y1).ToPoly();

	// circle of radius r around (cx,cy): two counterclockwise half-circle arcs
	static Poly2d Disc(double cx, double cy, double r)
	{
		var p = new Poly2d();
		// The third argument is a bulge, tan(arc angle / 4); 1 makes a 180° arc, so these two
		// points with bulge 1 and Closed form a full circle.
		p.Add(cx + r, cy, 1);
		p.Add(cx - r, cy, 1);
		p.Closed = true;
		return p;
	}

	/// <summary>
	/// Clockwise outlines count as holes, so their area is subtracted.
	/// </summary>
	static double Area(Region2d r) => r.Polys.Sum(p => p.Direction == Direction.CW ? -p.Area : p.Area);

	[Fact]
	public void Boolean2dUnionAndIntersectionOfOverlappingShapes()
	{
		Region2d Run(Poly2d a, Poly2d b, BBoolType op)
		{
			var bo = new Boolean2d();
			// The indexes 0 and 1 tell the two operands apart.
			bo.Add(a, 0);
			bo.Add(b, 1);
			return bo.Compute(op);
		}
		// Two 2×2 squares overlapping in a 1×1 square: union 4 + 4 − 1 = 7, intersection 1.
		Assert.Equal(7, Area(Run(Rect(0, 0, 2, 2), Rect(1, 1, 3, 3), Boolean2d.BUnion)), 6);
		Assert.Equal(1, Area(Run(Rect(0, 0, 2, 2), Rect(1, 1, 3, 3), Boolean2d.BIntersect)), 6);
		// half of a disc lies in the square: the arcs are cut at the square's edge
		Assert.Equal(Math.PI / 2, Area(Run(Rect(0, 0, 2, 2), Disc(1, 0, 1), Boolean2d.BIntersect)), 6);
		Assert.Equal(4 + Math.PI / 2, Area(Run(Rect(0, 0, 2, 2), Disc(1, 0, 1), Boolean2d.BUnion)), 6);
		// Two unit circles one apart: each arc spans 2·acos(0.5) = 2π/3, so the lens is 2π/3 −
		// √3/2 ≈ 1.228.
		double lens = 2 * Math.Acos(0.5) - Math.Sqrt(3) / 2;
		Assert.Equal(lens, Area(Run(Disc(0, 0, 1), Disc(1, 0, 1), Boolean2d.BIntersect)), 5); // points snap to a 1e-6 grid
		Assert.Equal(2 * Math.PI - lens, Area(Run(Disc(0, 0, 1), Disc(1, 0, 1), Boolean2d.BUnion)), 5);
	}

	[Fact]
	public void PolyClip2dUnionAndIntersect()
	{
		var r1 = new Region2d { Rect(0, 0, 2, 2) };
		var r2 = new Region2d { Rect(1, 1, 3, 3) };
		Assert.Equal(1, PolyClip2d.Intersect(r1, r2).Polys.Sum(p => p.Area), 6);
		// The disc's centre lies on the square's right edge, so the union is one outline of area 4
		// + π/2.
		var u = PolyClip2d.Union(new List<Poly2d> { Rect(0, 0, 2, 2), Disc(2, 1, 1) });
		Assert.Single(u.Polys);
		Assert.Equal(4 + Math.PI / 2, u[0].Area, 6);
		Assert.Equal(2 * Math.Acos(0.5) - Math.Sqrt(3) / 2, PolyClip2d.Intersect(new Region2d { Disc(0, 0, 1) }, new Region2d { Disc(1, 0, 1) }).Polys.Sum(p => p.Area), 6);
	}

	[Fact]
	public void OffsetOfPolygonWithArcs()
	{
		// a positive distance moves a counterclockwise outline outwards
		var disc = Offset2d.GetTrimmed(Disc(0, 0, 1), 0.5, 10, OffsetGapType.Round);
		// Radius 1 grows to 1.5, so the area is 2.25π.
		Assert.Equal(Math.PI * 1.5 * 1.5, disc.Polys.Sum(p => p.Area), 6);
		var square = Offset2d.GetRawOffsetRound(Rect(0, 0, 2, 2), 0.5);
		Assert.True(square.Closed);
		// Rounded offset of the 2×2 square: 4 + four side strips of 2×0.5 + four quarter circles
		// of radius 0.5, which together make π·0.25.
		Assert.Equal(4 + 4 * 2 * 0.5 + Math.PI * 0.25, square.Area, 6);
		var inner = Offset2d.GetTrimmed(Rect(0, 0, 2, 2), -0.5, 10, OffsetGapType.Round);
		// Moving each edge inwards by 0.5 leaves a 1×1 square.
		Assert.Equal(1, inner.Polys.Sum(p => p.Area), 6);
	}

	[Fact]
	public void PointInPolygonWithArc()
	{
		// square whose top edge bulges up to y=2 (half circle of radius 1) and whose right edge bulges inwards
		var p = new Poly2d();
		p.Add(0, 0);
		// Bulge −tan(π/8) makes a 90° arc bent inwards; on a chord of length 1 it reaches x ≈ 1.79
		// at y = 0.5, which puts (1.95, 0.5) outside.
		p.Add(2, 0, -Math.Tan(Math.PI / 8));
		p.Add(2, 1, 1);
		p.Add(0, 1);
		p.Closed = true;
		Assert.True(p.Contains(new Point2d(1, 1.9)));
		// (0.1, 1.5) is about 1.03 from the arc centre (1, 1), just beyond radius 1.
		Assert.False(p.Contains(new Point2d(0.1, 1.5)));
		Assert.True(p.Contains(new Point2d(0.5, 0.5)));
		Assert.False(p.Contains(new Point2d(1.95, 0.5)));
		Assert.False(p.Contains(new Point2d(3, 0.5)));
	}

	[Fact]
	public void DelaunayInterpolationIsExactForPlanes()
	{
		var si = new SampleInterpolator2d();
		var rnd = new Random(3);
		for (int i = 0; i < 40; i++)
		{
			double x = rnd.NextDouble() * 10, y = rnd.NextDouble() * 10;
			si.AddSample(x, y, 2 * x - 3 * y + 1);
		}
		// Corner samples on the same plane (2x − 3y + 1) put every query point inside the sampled
		// area.
		si.AddSample(0, 0, 1); si.AddSample(10, 0, 21); si.AddSample(0, 10, -29); si.AddSample(10, 10, -9);
		foreach (var (x, y) in new[] { (5.0, 5.0), (1.0, 9.0), (7.5, 0.5), (9.9, 9.9) })
			Assert.Equal(2 * x - 3 * y + 1, si.Interpolate(x, y)[0], 6);

		var grid = new List<Point2d>();
		for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) grid.Add(new Point2d(i + 0.01 * j, j));
		// For n points with h on the hull a triangulation has 2n − h − 2 triangles: 32 − 12 − 2 =
		// 18, with 3 indices each.
		Assert.Equal(3 * (2 * 16 - 12 - 2), AlgoDelaunayTriangulation<Point2d>.Calculate(grid).TriangleIndices.Count);
	}

	[Fact]
	public void ConvexHullAndBoundingCircle()
	{
		var pts = new List<Point2d> { new Point2d(0, 0), new Point2d(4, 0), new Point2d(2, 0), new Point2d(4, 4), new Point2d(1, 3), new Point2d(0, 4), new Point2d(2, 2) };
		var hull = ConvexHull2d.GrahamScan(pts);
		// The collinear (2,0) and the interior points are dropped.
		Assert.Equal(new[] { "0,0", "4,0", "4,4", "0,4" }, hull.Select(p => p.ToString()));
		var c = BoundingCircle.Calculate(pts);
		// The farthest pair, (0,0) and (4,4), sets the circle: radius half of 4√2, which is √8,
		// centred at (2,2).
		Assert.Equal(Math.Sqrt(8), c.Radius, 6);
		Assert.Equal(2, c.Center.x, 6);
	}

	[Fact]
	public void TangentCircleThroughCollinearPointsIsNone()
	{
		var p = Apollonius2d.ComputeTanTanTan(new Point2d(0, 0), new Point2d(1, 1), new Point2d(2, 2));
		Assert.Empty(p);
		// The circle through the vertices of this right triangle has the hypotenuse √8 as its
		// diameter, so its radius is √2.
		var c = Apollonius2d.ComputeTanTanTan(new Point2d(0, 0), new Point2d(2, 0), new Point2d(0, 2));
		Assert.Single(c);
		Assert.Equal(Math.Sqrt(2), c[0].Radius, 9);
	}

	[Fact]
	public void TriangleToSegmentDistanceAboveTheInterior()
	{
		var tri = new Triangle3d(new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(0, 1, 0));
		// The nearest point of the segment is its end at z = 1, straight above (0.2, 0.2).
		Assert.Equal(1, Distance3d.TriangleSegment(tri, new Line3d(0.2, 0.2, 1, 0.2, 0.2, 2)), 9);
		Assert.Equal(0, Distance3d.TriangleLine(tri, new Line3d(0.2, 0.2, 1, 0.2, 0.2, 2)), 9); // the whole line crosses the face
	}

	// faults once seen on plain input: missing or wrong results, a crash, a hang
	[Fact]
	public void TangentCirclesThroughAPointBetweenParallelLines()
	{
		// Circles touching both lines have radius 1 and their centre on y = 0; passing through the
		// origin puts the centres at x = ±1.
		var c = Apollonius2d.ComputeTanTanTan(new Point2d(0, 0), new Line2d(-5, -1, 5, -1), new Line2d(-5, 1, 5, 1));
		Assert.Equal(new[] { -1.0, 1.0 }, c.Select(k => Math.Round(k.Center.x, 9)).OrderBy(x => x));
		Assert.All(c, k => Assert.Equal(1, k.Radius, 9));
	}

	[Fact]
	public void LargestRectangleOfASingleFreeRow()
	{
		var r = new BinGrid(3, 1, 0, 0, 1.0).LargestRectangle();
		Assert.Equal(3, r.Width, 9);
		Assert.Equal(1, r.Height, 9);
	}

	[Fact]
	public void LineToSegmentDistanceUsesTheWholeLine()
	{
		// The closest point (5,0,1) lies beyond the first line's end at x = 1, so the distance of
		// 1 holds only for the whole line.
		Assert.Equal(1, Distance3d.LineSegment(new Line3d(0, 0, 0, 1, 0, 0), new Line3d(5, -1, 1, 5, 1, 1)), 9);
	}

	[Fact]
	public void VoronoiGivesEachTriangleAndCircleOnce()
	{
		var v = new Vornoi2d(new List<Point2d> { new Point2d(0, 0), new Point2d(2, 0), new Point2d(2, 2), new Point2d(0, 2), new Point2d(1, 1.1) });
		var t = v.Triangles();
		Assert.Equal(4, t.Count);
		// The four triangles around the inner point together cover the 2×2 square.
		Assert.Equal(4, t.Sum(p => Math.Abs(p.Area)), 9);
		Assert.Equal(4, v.Circles().Count);
	}

	[Fact]
	public void MirroredExtents3dKeepTheirVolume_ASinglePointClusterIsClassified()
	{
		var e = new Extents3d(0, 0, 0, 1, 2, 3);
		// The first row negates x, so the box becomes x ∈ [−1, 0] and keeps its volume 1·2·3 = 6.
		e.Transform(new Matrix3d(-1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1));
		Assert.Equal(6, e.Volume, 9);
		Assert.True(e.Contains(new Point3d(-0.5, 1, 1)));
		var f = new FlameCluster();
		f.Add(new Point2d(1, 1));
		f.Calculate(3);
	}

	[Fact]
	public void GridTraverseWithoutDirectionEnds()
	{
		var g = new GeometryGrid3d<Line3d>(new Extents3d(0, 0, 0, 10, 10, 10), 10, 10, 10);
		g.Add(new Line3d(5.5, 5.5, 5.5, 5.6, 5.6, 5.6));
		int hits = 0;
		// Running on a task with a 5-second wait makes a traverse that never ends fail the test
		// instead of blocking it.
		var run = Task.Run(() => g.Traverse(new Point3d(5.5, 5.5, 5.5), new Vector3d(0, 0, 0), (l, x, y, z) => { hits++; return false; }));
		Assert.True(run.Wait(5000));
		Assert.Equal(1, hits);
	}

	[Fact]
	public void InterpolationOfCollinearSamples()
	{
		var si = new SampleInterpolator2d();
		si.AddSample(0, 0, 0); si.AddSample(1, 0, 10); si.AddSample(2, 0, 20);
		Assert.Equal(5, si.Interpolate(0.5, 0)[0], 6);
		// (1.5, 1) lies off the line of samples, yet it still gets 15, following x alone.
		Assert.Equal(15, si.Interpolate(1.5, 1)[0], 6);
	}

	[Fact]
	public void OptimizedUnionLeavesItsInputAlone()
	{
		var a = Rect(0, 0, 2, 2);
		var u = PolyClip2d.Union(new List<Poly2d> { a, Rect(1, 1, 3, 3) }, true);
		Assert.Equal(7, u.Polys.Sum(p => p.Area), 6);
		// The input square's second point is still (2,0) after the union.
		Assert.Equal(0, a.Points[1].Distance(new Point2d(2, 0)), 9);
	}

	[Fact]
	public void SweepOfAnOpenPolyline()
	{
		var p = new Poly2d();
		p.Add(0, 0); p.Add(0, 1); p.Add(1, 2);
		var r = SweepArea2d.Compute(new Region2d { p }, new Vector2d(1, 0));
		// The vertical edge sweeps a 1×1 square and the slanted edge a parallelogram of base 1 and
		// height 1: 2 in total.
		Assert.Equal(2, r.Polys.Sum(q => q.Area), 6);
	}

	[Fact]
	public void BezierTangentInsideTheCurve()
	{
		var b = new Bezier2d(0, 0, 1, 2, 3, 3, 4, 0);
		Assert.Equal(Math.Atan2(0.25, 1.5), b.Tangent(0.5), 9); // the direction of B'(0.5) = (1.5, 0.25)
	}
}
