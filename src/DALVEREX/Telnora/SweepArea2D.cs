using System.Collections.Generic;

namespace DALVEREX.Telnora {
    /// <summary>
    /// Add a translate action to a polygon to sweep out its area.  The polygon needs to
    /// consist of vertical monotone regions, else this algorithm will not work well.
    /// </summary>
    public class SweepArea2d {

        /// <summary>
        /// Expand a region by leveraging the fact that an expanded region is
        /// a union of sweeping a shape in one direction and in motion reversal of that same direction
        /// (i.e. the reversed vector of a sweep region is the same region reversed).  The addition
        /// is done by splitting the shape into y-monotone chains in the direction of slide, and then doing a Sweep area
        /// on each chain.  Union reduces the number of duplicate regions and keeps the final shape small
        /// </summary>
        public static Region2d Compute(Region2d reg, Vector2d slide, bool trim = true) {
            Region2d r = new Region2d(reg);
            // An open poly is closed by appending its reverse, which gives a zero-width loop that
            // traces the path out and back. Pop drops the trailing point, which is the start again
            // and is implied by Closed.
            CloseOpenPolys(r);
            double angle = slide.Angle;

            // The sweep only moves in +x, so the region is turned until slide lies along x, then
            // turned back afterwards.
            r.Rotate(-angle);
            r = SweepRegion(r, slide.Length);            
            if (trim)
                r = r.Union();

            r.Rotate(angle);

            return r;
        }

        private static void CloseOpenPolys(Region2d r) {
            foreach (Poly2d p in r) {
                if (p.Closed == false && p.NodeCount >= 2) {
                    Poly2d rev = new Poly2d(p);
                    rev.Reverse();
                    p.Add(rev, false);
                    p.Pop();
                    p.Closed = true;
                }
            }
        }

        /// <summary>
        /// Sweeps a single Poly2d out to the x direction by the distance described by the vector. 
        /// The poly is first split into y-monotone chains, and each chain is joined with its
        /// translated copy into a closed poly.
        /// </summary>
        private static List<Poly2d> SweepPoly(Poly2d polys, double slideDist) {
            // Each chain, its copy moved by slideDist, and the reversed original together outline
            // the strip that the chain sweeps.
            List<Poly2d> monotone = Split(polys);
            List<Poly2d> newpolys = new List<Poly2d>();
            for (int i = 0; i < monotone.Count; i++) {
                Poly2d slider1 = new Poly2d(monotone[i]);
                Poly2d slider2 = new Poly2d(monotone[i]);
                slider2.Reverse();
                slider1.Translate(slideDist, 0);
                Poly2d newp = new Poly2d();
                newp.Add(slider1, false);
                newp.Add(slider2, false);
                newp.Closed = true;
                newp.Direction = Direction.CCW;

                newpolys.Add(newp);
            }

            return newpolys;
        }

        /// <summary>
        /// Iterate across all polys in a region. 'Sweep' the polys to the right, which will
        /// result in a expanded Poly for each existing Poly.  Return these as a new region.
        /// </summary>
        private static Region2d SweepRegion(Region2d region, double slideDist) {
            Region2d newreg = new Region2d();
            foreach (Poly2d p in region) {
                newreg.Polys.AddRange(SweepPoly(p, slideDist));
            }

            return newreg;
        }
        private static List<Poly2d> Split(Poly2d polys) {
            // Arcs are split first so that each piece is monotone in y before the turning-point
            // test below.
            polys = MakeYMonotone(polys);

            int count = polys.NodeCount;
            Poly2d current = new Poly2d();
            List<Poly2d> split = new List<Poly2d>();

            int start = 0;
            // A closed poly starts at its lowest point, so the first chain begins at a turning
            // point instead of in the middle of one. An open poly starts at node 0.
            if (polys.Closed)
                start = LowestPointIndex(polys);

            for (int i = 1; i <= polys.NodeCount; ++i) {
                Point2d prev = polys.Points[Calc.Mod(start - 1, count)];
                Point2d mid = polys.Points[start];
                Point2d next = polys.Points[Calc.Mod(start + 1, count)];
                // A vertex below both neighbours, or above both, as ordered by Point2d's
                // operators, ends the current chain and starts a new one.
                if ((mid < prev && mid < next) || (mid > prev && mid > next)) {
                    if (current.EdgeCount >= 1)
                        split.Add(current);
                    current = new Poly2d();
                }

                current.Add(polys.Arc(start));
                start = (start + 1) % count;
            }

            if (current.EdgeCount >= 1)
                split.Add(current);

            return split;
        }

        /// <summary>
        /// Splits an arc at the top and bottom of its circle, where its y direction reverses, so
        /// each piece is monotone in y. Lines are returned whole, and pieces shorter than 1e-6 are
        /// dropped.
        /// </summary>
        public static List<Arc2d> MakeYMonotone(Arc2d arc) {
            List<Arc2d> arcs = new List<Arc2d>();

            if (arc.Linear) {
                arcs.Add(arc);
                return arcs;
            }

            Point2d center = arc.Center;
            double r = arc.Radius;

            Point2d top = new Point2d(center.x, center.y + r);
            Point2d bottom = new Point2d(center.x, center.y - r);

            // Find parameter between start and end, and sort list so we can arc away from start
            // to end.

            List<double> ps = new List<double>();
            if (arc.IsCirclePointOnArc(top)) {
                ps.Add(arc.Param(top));
            }

            if (arc.IsCirclePointOnArc(bottom)) {
                ps.Add(arc.Param(bottom));
            }

            List<Arc2d> subarcs = arc.Split(ps);
            foreach (Arc2d subarc in subarcs) {
                if (subarc.Length > 1e-6)
                    arcs.Add(subarc);
            }

            return arcs;
        }

        private static Poly2d MakeYMonotone(Poly2d polys) {
            Poly2d mono = new Poly2d();
            foreach (Arc2d arc in polys) {

                // Near-zero arcs are skipped so they cannot add false turning points.
                if (arc.Length < 1e-6)
                    continue;

                List<Arc2d> subarcs = MakeYMonotone(arc);
                foreach (Arc2d subarc in subarcs) {
                    mono.Add(subarc);
                }
            }

            if (polys.Closed) {
                // Once closed, the last node repeats the first, so it is removed.
                mono.Pop();
                mono.Closed = true;
            }

            return mono;
        }

        /// <summary>
        /// Splits the argument polys into two lists, depending on whether a poly is of an upwards or downwards orientation.
        /// Other polys, of Horizontal orientation, can be considered to be of 'up' or 'down' orientation depending on whether
        /// it increases in the positive or negative direction.
        /// </summary>
        private static void SplitUpDown(List<Poly2d> polys, out List<Poly2d> up, out List<Poly2d> down) {
            up = new List<Poly2d>();
            down = new List<Poly2d>();

            foreach (Poly2d arc in polys) {
                // Always increasing in y direction
                if (arc.Start.Y < arc.End.Y)
                    up.Add(arc);
                // If not vertical orientation
                else if (arc.Start.Y == arc.End.Y) {
                    // Horizontal increasing away from start
                    if (arc.Start.X < arc.End.X) {
                        up.Add(arc);
                    } else {
                        down.Add(arc);
                    }
                }
                // Always decreasing y direction
                else {
                    down.Add(arc);
                }
            }

            // Reverse the poly list so points are in decreasing y order.
            down.Reverse();
        }


        // Start index is the index of the lowest point
        private static int LowestPointIndex(Poly2d polys) {
            int start = 0;

            // Find minimum vertex to start
            Point2d minpt = polys.Points[start];
            for (int i = 1, size = polys.NodeCount; i < size; ++i) {
                // The strict < keeps the first of equal minima.
                if (polys.Points[i] < minpt) {
                    start = i;
                    minpt = polys.Points[i];
                }
            }

            return start;
        }
    }
}
