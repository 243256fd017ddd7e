using System;
using System.Linq;
using DALVEREX.Telnora;

namespace IceCreamCalculator
{
    public class Voxel
    {
        public int Index { get; set; } // Global index in the big array
        public double Temperature { get; set; }
        public double VolumeFraction { get; set; } // 1.0 = Inside, 0.0 = Outside, between 0-1 if partially inside
        public double[] FaceAreas { get; set; } = new double[6]; // Area of voxel faces in order: 0: x- , 1: x+, 2: y-, 3: y+, 4: z-, 5: z+
        public (double minX, double minY, double minZ, double maxX, double maxY, double maxZ) BoundingBox { get; set; }

        /// <summary>
        /// Copies FaceAreas element by element, so the new voxel gets its own array rather than
        /// sharing the source's. The source must hold at least six face areas.
        /// </summary>
        public Voxel(Voxel v)
        {
            Index = v.Index;
            Temperature = v.Temperature;
            VolumeFraction = v.VolumeFraction;
            for (int i = 0; i < 6; i++)
            {
                FaceAreas[i] = v.FaceAreas[i];
            }
            BoundingBox = v.BoundingBox;
        }

        public Voxel(int index, double initialTemperature, (double minX, double minY, double minZ, double maxX, double maxY, double maxZ) boundingBox)
        {
            Index = index;
            Temperature = initialTemperature;
            BoundingBox = boundingBox;
        }

        /// <summary>
        /// Corners run with z changing fastest, then y, then x. Each tuple holds a corner's
        /// coordinates despite the min element names.
        /// </summary>
        public (double minX, double minY, double minZ)[] GetCorners()
        {
            double minX = BoundingBox.minX;
            double minY = BoundingBox.minY;
            double minZ = BoundingBox.minZ;
            double maxX = BoundingBox.maxX;
            double maxY = BoundingBox.maxY;
            double maxZ = BoundingBox.maxZ;

            return new[]
            {
            (minX, minY, minZ), // Corner 1
            (minX, minY, maxZ), // Corner 2
            (minX, maxY, minZ), // Corner 3
            (minX, maxY, maxZ), // Corner 4
            (maxX, minY, minZ), // Corner 5
            (maxX, minY, maxZ), // Corner 6
            (maxX, maxY, minZ), // Corner 7
            (maxX, maxY, maxZ)  // Corner 8
        };
        }

        /// <summary>
        /// The cylinder axis is the z axis through the origin. Only the voxel's xy centre is
        /// tested, so VolumeFraction ends up exactly 1.0 or 0.0. For example, a centre at (3, 4) is
        /// 5 from the axis and counts as inside when radius is 5. FaceAreas is left unchanged.
        /// </summary>
        public void CalculateVolumeAndFaceAreas(double radius, double dz)
        {
            double minX = BoundingBox.minX;
            double minY = BoundingBox.minY;
            double maxX = BoundingBox.maxX;
            double maxY = BoundingBox.maxY;

            double centerX = (minX + maxX) / 2;
            double centerY = (minY + maxY) / 2;

            double distanceFromCenter = Math.Sqrt(centerX * centerX + centerY * centerY);
            if (distanceFromCenter <= radius)
            {
                VolumeFraction = 1.0; // Fully inside the cylinder
                return;
            }
            else
            {
                VolumeFraction = 0.0; // Outside the cylinder
            }
        }

        /// <summary>
        /// Clips the segment to the part inside the circle. When nothing overlaps, the result is a
        /// zero-length segment at the origin.
        /// </summary>
        private Line2d ProjectLineOntoCircle(Line2d line, Circle2d circle)
        {
            // Find the points where the circle intersects with the line segment
            var points = Intersect2d.CircleSegment(circle, line);

            Point2d start = line.Start;
            Point2d end = line.End;

            if (points == null || points.Count == 0)
            {
                // If there are no intersection points with the circle bounds 
                // It could be that the line is completely inside the circle so return the line
                bool startPointIsInsideCircle = circle.Contains(line.Start);
                bool endPointIsInsideCircle = circle.Contains(line.End);

                if (startPointIsInsideCircle && endPointIsInsideCircle)
                {
                    return line;
                }

                return new Line2d(0d, 0d, 0d, 0d);
            }
            

            // With one crossing, the endpoint outside the circle is replaced by it. If neither
            // endpoint tests outside, the segment is returned unchanged.
            if (points.Count == 1)
            {
                if (!circle.Contains(line.Start))
                {
                    start = points[0];
                }
                else if (!circle.Contains(line.End))
                {
                    end = points[0];
                }
            }
            else if (points.Count == 2)
            {
                start = points[0];
                end = points[1];
            }



            // Create a new line segment representing the projection
            return new Line2d(start, end);

        }
    }
}
