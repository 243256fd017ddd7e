// Stands in for Clipper 1 (Angus Johnson's ClipperLib 6.x), reached as Clipper.IntPoint by Telnora/Skyline.cs:
// only its integer point struct is used.
namespace Clipper
{
	public struct IntPoint
	{
		public long X, Y;
		public IntPoint(long x, long y) { X = x; Y = y; }
		public IntPoint(IntPoint p) { X = p.X; Y = p.Y; }
	}
}
