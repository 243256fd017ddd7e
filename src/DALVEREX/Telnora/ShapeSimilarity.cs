/*
 * Measures how different two polygon outlines are by comparing turning functions: each outline
 * becomes a step function of edge direction against normalised arc length, repeated periodically.
 * Compute builds both functions; InitialMetric integrates their difference at zero shift.
 * InitEvents seeds a min-heap with the shifts at which breakpoints of the two functions align.
 * MinimizeDistance sweeps those shifts in order, keeping the smallest distance and its rotation.
 * Heap storage is per instance, but its fill count is a per-thread static that Compute and
 * InitEvents reset.
 */
using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public class ShapeSimilarity
	{
		internal class Segment
		{
			public double Angle;
			public double Length;
			public double Position;
		}

		internal class TurningFunction
		{
			public int Count;
			public double TotalLength;
			public List<Segment> Segments = new List<Segment>();
			public TurningFunction(int count)
			{
				Count = count;
				for (int i = 0; i < count; i++)
				{
					Segments.Add(new Segment());
				}
			}
			/// <summary>
			/// Index access wraps around the segments, each lap adding 2π to the angle and 1 to the
			/// position: with Count 4, index 6 reads segment 2 plus 2π and plus 1.
			/// </summary>
			public double LengthAt(int index)
			{
				return Segments[index % Count].Length;
			}
			public double AngleAt(int index)
			{
				return Segments[index % Count].Angle + (double)(index / Count * 2) * 3.1415926535897931;
			}
			public double PositionAt(int index)
			{
				return Segments[index % Count].Position + (double)(index / Count);
			}
		}
		internal class Event
		{
			public double Time;
			public int FirstIndex;
			public int SecondIndex;
			public Event()
			{
			}
			public Event(Event other)
			{
				Time = other.Time;
				FirstIndex = other.FirstIndex;
				SecondIndex = other.SecondIndex;
			}
		}

		/// <summary>
		/// A 1-based binary min-heap of events keyed on Time; slot 0 is unused.
		/// </summary>
		private List<Event> heap;
		/// <summary>
		/// The count is shared by every instance on the same thread, so Compute resets it before
		/// use.
		/// </summary>
		[ThreadStatic]
		private static int heapCount;
		private static double Square(double value)
		{
			return value * value;
		}
		/// <summary>
		/// Shifts by whole turns into [reference − π, reference + π): 3.5 against 0 becomes about
		/// −2.78.
		/// </summary>
		private static double NormalizeAngle(double angle, double reference)
		{
			while (angle - reference < -System.Math.PI)
			{
				angle += System.Math.PI * 2;
			}
			while (angle - reference >= System.Math.PI)
			{
				angle -= System.Math.PI * 2;
			}
			return angle;
		}

		/// <summary>
		/// Edge i→i+1 (wrapping) gives segment i. Its angle is normalised against the previous one
		/// so turning stays continuous, and Position is the fraction of the perimeter before the
		/// edge, starting at 0.
		/// </summary>
		private static ShapeSimilarity.TurningFunction BuildTurningFunction(Poly2d polygon)
		{
			int i;
			double angle;
			double previousAngle;
			double position;
			ShapeSimilarity.TurningFunction function = new ShapeSimilarity.TurningFunction(polygon.NodeCount);
			previousAngle = 0;
			for (i = 0; i < function.Count; i++)
			{
				int next = (i + 1) % function.Count;
				double dx = polygon[next].x - polygon[i].x;
				double dy = polygon[next].y - polygon[i].y;
				function.Segments[i].Angle = angle = ShapeSimilarity.NormalizeAngle(System.Math.Atan2(dy, dx), previousAngle);
				function.TotalLength += function.Segments[i].Length = System.Math.Sqrt(dx * dx + dy * dy);
				previousAngle = angle;
			}
			position = 0.0;
			for (i = 0; i < function.Count; i++)
			{
				function.Segments[i].Position = position / function.TotalLength;
				position += function.Segments[i].Length;
			}
			return function;
		}
		private static ShapeSimilarity.TurningFunction Rotate(ShapeSimilarity.TurningFunction source, int start)
		{
			ShapeSimilarity.TurningFunction result = new ShapeSimilarity.TurningFunction(source.Count);
			int i = 0;
			int count = result.Count = source.Count;
			double totalLength = result.TotalLength = source.TotalLength;
            int index = start;
            Segment current;

			while (i < count)
            {
                current = result.Segments[i];
                current.Angle = source.AngleAt(index);
                current.Length = source.LengthAt(index);
                current.Position = source.PositionAt(index);
                index++;
				i++;
			}
            i = 0;
			double position = 0.0;
			while (i < count)
			{
				result.Segments[i].Position = position / totalLength;
				position += result.Segments[i].Length;
				i++;
			}
			return result;
		}
		/// <summary>
		/// At zero shift, merges the breakpoints of f and g over one period. integral accumulates g
		/// minus f over the period, squareSum its square, and slope the rate MinimizeDistance uses
		/// to advance squareSum as the shift grows.
		/// </summary>
		private static void InitialMetric(ShapeSimilarity.TurningFunction f, ShapeSimilarity.TurningFunction g, out double squareSum, out double slope, out double integral)
		{
			int step;
			int steps;
			double position = 0.0;
			int gIndex = 1;
			int fIndex = 1;
			squareSum = (integral = 0.0);
			slope = ((g.PositionAt(1) < f.PositionAt(1)) ? 0.0 : (-ShapeSimilarity.Square(g.AngleAt(0) - f.AngleAt(0))));
			step = 0;
			steps = f.Count + g.Count - 1;
			double diff, width;
			while (step < steps)
			{
				diff = g.AngleAt(gIndex - 1) - f.AngleAt(fIndex - 1);
				if (f.PositionAt(fIndex) <= g.PositionAt(gIndex))
				{
					width = f.PositionAt(fIndex) - position;
					integral += width * diff;
					squareSum += width * diff * diff;
					if (f.PositionAt(fIndex + 1) > g.PositionAt(gIndex))
					{
						slope += ShapeSimilarity.Square(f.AngleAt(fIndex) - g.AngleAt(gIndex - 1));
					}
					position = f.PositionAt(fIndex++);
				}
				else
				{
					width = g.PositionAt(gIndex) - position;
					integral += width * diff;
					squareSum += width * diff * diff;
					if (g.PositionAt(gIndex + 1) >= f.PositionAt(fIndex))
					{
						slope -= ShapeSimilarity.Square(g.AngleAt(gIndex) - f.AngleAt(fIndex - 1));
					}
					position = g.PositionAt(gIndex++);
				}
				step++;
			}
		}

		/// <summary>
		/// Time is the shift at which f's breakpoint fIndex meets g's breakpoint gIndex, and shifts
		/// above 1 are dropped. Parents are copied down rather than shared, so writing the final
		/// slot cannot change another slot's event.
		/// </summary>
		private void PushEvent(ShapeSimilarity.TurningFunction f, ShapeSimilarity.TurningFunction g, int fIndex, int gIndex)
		{
			double time;
			if ((time = f.PositionAt(fIndex) - g.PositionAt(gIndex)) > 1.0)
			{
				return;
			}
			int slot = ++ShapeSimilarity.heapCount;
			for (int parent = ShapeSimilarity.heapCount / 2; parent > 0; parent /= 2)
			{
				if (!(this.heap[parent].Time > time))
				{
					break;
				}
				this.heap[slot] = new ShapeSimilarity.Event(this.heap[parent]);
				slot = parent;
			}
			this.heap[slot].Time = time;
			this.heap[slot].FirstIndex = fIndex;
			this.heap[slot].SecondIndex = gIndex;
		}
		/// <summary>
		/// Removes the earliest event, re-placing the last one from the root down past the earlier
		/// child at each level.
		/// </summary>
		private ShapeSimilarity.Event PopEvent()
		{
			ShapeSimilarity.Event top = new ShapeSimilarity.Event(this.heap[1]);
			ShapeSimilarity.Event last = new ShapeSimilarity.Event(this.heap[ShapeSimilarity.heapCount]);
			ShapeSimilarity.heapCount--;
			int child;
			for (child = 2; child <= ShapeSimilarity.heapCount; child *= 2)
			{
				if (child < ShapeSimilarity.heapCount && this.heap[child].Time > this.heap[child + 1].Time)
				{
					child++;
				}
				if (last.Time <= this.heap[child].Time)
				{
					break;
				}
				this.heap[child / 2] = new ShapeSimilarity.Event(this.heap[child]);
			}
			this.heap[child / 2] = new ShapeSimilarity.Event(last);
			return top;
		}
		/// <summary>
		/// Queues, for each g breakpoint, the first f breakpoint positioned after it.
		/// </summary>
		private void InitEvents(ShapeSimilarity.TurningFunction f, ShapeSimilarity.TurningFunction g)
		{
			ShapeSimilarity.heapCount = 0;
			int fIndex = 1;
			int gIndex = 1;
			while (gIndex <= g.Count)
			{
				while (f.PositionAt(fIndex) <= g.PositionAt(gIndex))
				{
					fIndex++;
				}
				this.PushEvent(f, g, fIndex, gIndex);
				gIndex++;
			}
		}

		/// <summary>
		/// For a fixed shift, rotation θ gives squareSum − 2θ·integral + θ², which is least at θ =
		/// integral. Between events, squareSum grows by slope per unit shift and integral drops by
		/// 2π. Each event adds twice the product of the two angle jumps to slope, then queues the
		/// next f breakpoint.
		/// </summary>
		private double MinimizeDistance(ShapeSimilarity.TurningFunction f, ShapeSimilarity.TurningFunction g, double squareSum, double slope, double integral, out double rotation)
		{
			rotation = integral;
			double best = squareSum - rotation * rotation;
			double lastTime = 0.0;
			while (ShapeSimilarity.heapCount > 0)
			{
				ShapeSimilarity.Event next = this.PopEvent();
				squareSum += (next.Time - lastTime) * slope;
				double shifted = integral - 6.2831853071795862 * next.Time;
				double value = squareSum - shifted * shifted;
				if (value < best)
				{
					best = value;
					rotation = shifted;
				}
				slope += 2.0 * (f.AngleAt(next.FirstIndex - 1) - f.AngleAt(next.FirstIndex)) * (g.AngleAt(next.SecondIndex - 1) - g.AngleAt(next.SecondIndex));
				lastTime = next.Time;
				this.PushEvent(f, g, next.FirstIndex + 1, next.SecondIndex);
			}
			return best;
		}
		/// <summary>
		/// Each call uses a fresh instance; this overload also returns the best rotation.
		/// </summary>
		public static double Calculate(Poly2d pf, Poly2d pg, out double rot)
		{
			ShapeSimilarity shapeSimilarity = new ShapeSimilarity();
			return shapeSimilarity.Compute(pf, pg, out rot);
		}
		public static double Calculate(Poly2d pf, Poly2d pg)
		{
			ShapeSimilarity shapeSimilarity = new ShapeSimilarity();
			double rotation;
			return shapeSimilarity.Compute(pf, pg, out rotation);
		}
		private double Compute(Poly2d first, Poly2d second, out double rotation)
		{
			this.heap = new List<Event>();
			ShapeSimilarity.heapCount = 0;
			// Enough slots for one pending event per g breakpoint plus unused slot 0.
			int size = first.NodeCount + second.NodeCount + 2;
			int i = 0;
			while (i < size)
			{
				this.heap.Add(new ShapeSimilarity.Event());
				i++;
			}
            ShapeSimilarity.TurningFunction g = ShapeSimilarity.BuildTurningFunction(second);
            ShapeSimilarity.TurningFunction f = ShapeSimilarity.BuildTurningFunction(first);
			double squareSum, slope, integral;
			ShapeSimilarity.InitialMetric(f, g, out squareSum, out slope, out integral);
			this.InitEvents(f, g);
			double distance = this.MinimizeDistance(f, g, squareSum, slope, integral, out rotation);
			rotation = ShapeSimilarity.NormalizeAngle(rotation, 0.0);

			// A non-positive or NaN result returns 0; otherwise the root is taken, so 0.25 gives
			// 0.5.
			if (!(distance > 0))
			{
				return 0;
			}

			return System.Math.Sqrt(distance);
		}
	}
}
