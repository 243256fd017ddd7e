/*
 * Computes circles tangent to three given entities (circles, lines, points), or tangent to two
 * entities with a fixed radius, and returns them as Circle2d lists. Each public entry point turns
 * linear arcs into lines and tags every entity with a type letter. It sorts the tags so circles
 * come before lines and lines before points, and uses the resulting key string to pick one private
 * solver. The solvers share one contract: they write candidate centers and radii into
 * caller-supplied parallel arrays cx, cy, cr and return how many slots they filled. Several reduce
 * the tangency conditions to linear equations in x, y and r plus one quadratic in r; the
 * fixed-radius solvers instead put the center on a line and solve a quadratic for one coordinate.
 * RemoveDuplicates then collapses equal candidates before Circle2d objects are built.
 */
namespace DALVEREX.Telnora
{
    /// <summary>
    /// Every member is static and each call allocates its own arrays, so nothing is kept between
    /// calls. Points are handled like circles of radius zero. A line through (x1, y1) and (x2, y2)
    /// is written as a x + b y + c = 0 with a = y1 − y2 and b = x2 − x1, so the length of the
    /// normal (a, b) equals the length of the defining segment.
    /// </summary>
    public class Apollonius2d
    {
        /// <summary>
        /// Only one circle passes through three points, so at most slot 0 is written.
        /// Circle2d.CreateFrom3Points does the work; any exception it throws is caught and reported
        /// as zero solutions instead of propagating.
        /// </summary>
        private static int SolvePointPointPoint(double px1, double py1,
                                                double px2, double py2,
                                                double px3, double py3,
                                                double[] cx, double[] cy, double[] cr)
        {
            Circle2d circ = null;
            try
            {
                circ = Circle2d.CreateFrom3Points(new Point2d(px1, py1), 
                                                  new Point2d(px2, py2), 
                                                  new Point2d(px3, py3));
            }
            catch (System.Exception)
            {
                return 0;
            }

            cx[0] = circ.Center.x;
            cy[0] = circ.Center.y;
            cr[0] = circ.Radius;
            return 1;
        }

        /// <summary>
        /// Adapts Calc.SolveQuadric, which fills a list, to the array-based solvers by copying the
        /// reported roots into lambda and returning their count. Callers pass two-slot arrays and
        /// read only the first sol_count entries, so stale values from an earlier call are never
        /// read.
        /// </summary>
        private static int SolveQuadric(double a, double b, double c, double[] lambda)
        {
            System.Collections.Generic.List<double> sol = new System.Collections.Generic.List<double>();
            int sol_count = Calc.SolveQuadric(a, b, c, sol, 1e-06);
                        
            for (int k = 0; k < sol_count; k++)
                lambda[k] = sol[k];

            return sol_count;
        }

        /// <summary>
        /// Finds circles tangent to two circles and a line. For a center (x, y) and radius r, each
        /// circle gives (x − xi)² + (y − yi)² = (r + si·ri)² with si = ±1, and the line gives a x +
        /// b y + c = ±r·norm. Subtracting the two circle equations cancels x² + y² and r² and
        /// leaves a linear equation. Together with the line equation this fixes x and y as affine
        /// functions of r. Substituting them into circle 1's equation yields a quadratic in r.
        /// </summary>
        private static int SolveCircleCircleLine(double cx1, double cy1, double r1,
                                                 double cx2, double cy2, double r2,
                                                 double lx1, double ly1, double lx2, double ly2,
                                                 double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            // The circle difference reads dx·x + dy·y = v3 − v·r, with v3 collecting the
            // constants. Example: circles at (0,0) and (4,0), both with radius 1, give dx = −8, dy
            // = 0 and v3 = (0 − 1) − (16 − 1) = −16. When both circles take the same sign, the
            // r-term cancels and −8x = −16 puts the centers on x = 2, midway between the circles.
            double dx = 2 * (cx1 - cx2);
            double dy = 2 * (cy1 - cy2);
            double v3 = (cx1 * cx1) + (cy1 * cy1) - (r1 * r1) - ((cx2 * cx2) + (cy2 * cy2) - (r2 * r2));

            // a, b and lineC describe the line through (lx1, ly1) and (lx2, ly2): substituting the
            // first point gives a·lx1 + b·ly1 − ly1·b − lx1·a = 0. v6 = −lineC moves the constant
            // to the right-hand side.
            double a = ly1 - ly2;
            double b = lx2 - lx1;
            double lineC = -ly1 * b - lx1 * a;
            // norm is the length of the defining segment, so |a x + b y + c| / norm is the
            // distance to the line and tangency becomes a x + b y + c = ±r·norm.
            double norm = System.Math.Sqrt((a * a) + (b * b));
            double v6 = -lineC;

            // Determinant of the 2×2 system built from the circle-difference row (dx, dy) and the
            // line row (a, b). It vanishes when (dx, dy) is parallel to the line's normal, meaning
            // the line is perpendicular to the segment joining the centers. It also vanishes for
            // concentric circles, where dx = dy = 0.
            double denominator = (dx * b) - (dy * a);

            // With no unique solution to the linear system, a separate construction is used and
            // its results are returned directly, all with radius d and without the positive-radius
            // filter.
            if (Calc.Equals(denominator, 0))
            {
                // Example: r1 = 5 and r2 = 3 give d = 1. The line is offset by −1 and by +1, and
                // each copy is intersected with a circle of radius min(5, 3) + 1 = 4 around the
                // first center. Every intersection point becomes a center with radius 1.
                double d = System.Math.Abs(r1 - r2) * 0.5;

                var ll1 = new Line2d(lx1, ly1, lx2, ly2);
                var ll2 = ll1.Offset(-d);
                var ll3 = ll1.Offset(d);
                Circle2d c1 = new Circle2d(cx1, cy1, System.Math.Min(r1, r2) + d);

                System.Collections.Generic.List<Point2d> pts = new System.Collections.Generic.List<Point2d>();
                pts.AddRange(Intersect2d.CircleLine(c1, ll2));
                pts.AddRange(Intersect2d.CircleLine(c1, ll3));

                // Slots are filled in intersection order: first the points found on the −d offset,
                // then those on the +d offset.
                for (int i = 0; i < pts.Count; i++)
                {
                    cx[i] = pts[i].x;
                    cy[i] = pts[i].y;
                    cr[i] = d;
                }

                return pts.Count;
            }

            // (det_x, det_y) is the Cramer solution at r = 0, the base point that the loops below
            // move along (v1, v2)·r.
            double det_x = ((b * v3) - (dy * v6)) / denominator;
            double det_y = ((-a * v3) + (dx * v6)) / denominator;
            // m1, m2 is the offset from circle 1's center to that base point, so circle 1's
            // equation becomes (m1 + v1·r)² + (m2 + v2·r)² = (r + s1·r1)².
            double m1 = det_x - cx1;
            double m2 = det_y - cy1;

            int count = 0;

            // The three nested loops enumerate the ±1 choices for circle 1, circle 2 and the line
            // side, eight systems in all. Flipping every sign at once negates v, z, v1, v2 and qb,
            // which turns each root r into −r. Each geometric solution therefore shows up as a
            // positive root in one system of each mirrored pair.
            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                for (int j = 0; j < 2; j++)
                {
                    double v2s;

                    if (j == 0) v2s = -1; else v2s = 1;

                    // v = 2(s1·r1 − s2·r2) is the r-coefficient of the circle-difference equation.
                    // For example, r1 = 5 and r2 = 3 with s1 = −1 and s2 = +1 give v = 2(−5 − 3) =
                    // −16.
                    double v = 2 * ((v1s * r1) - (v2s * r2));

                    for (int k = 0; k < 2; k++)
                    {
                        double rs;

                        if (k == 0) rs = -1; else rs = 1;

                        double z = rs * norm;
                        // Cramer's rule applied to the r-terms (v on the circle row, z on the line
                        // row) gives the direction (v1, v2) along which the center moves as r
                        // grows.
                        double v1 = ((-b * v) + (dy * z)) / denominator;
                        double v2 = ((a * v) - (dx * z)) / denominator;
                        // These coefficients come from expanding (m1 + v1·r)² + (m2 + v2·r)² = (r
                        // + s1·r1)² and collecting the powers of r.
                        double qa = (v1 * v1) + (v2 * v2) - 1;
                        double qb = 2 * ((m1 * v1) + (m2 * v2) - (v1s * r1));
                        double qc = (m1 * m1) + (m2 * m2) - (r1 * r1);

                        int sol_count = SolveQuadric(qa, qb, qc, lambda);

                        // Only strictly positive roots are valid radii. Each one is mapped back to
                        // a center through x = det_x + v1·r, y = det_y + v2·r. Slots fill
                        // sequentially from count, so a later sign combination never overwrites an
                        // earlier result.
                        for (int l = 0; l < sol_count; l++)
                            if (lambda[l] > 0)
                            {
                                cr[count] = lambda[l];
                                cx[count] = det_x + v1 * lambda[l];
                                cy[count] = det_y + v2 * lambda[l];
                                count++;
                            }
                    }
                }
            }
                  
            return count;
        }

        /// <summary>
        /// Uses the same scheme as SolveCircleCircleLine with both circles shrunk to radius zero.
        /// The two point equations subtract to a line in x and y alone, the perpendicular bisector
        /// of the points. Only the line side carries a sign, so two systems are solved.
        /// </summary>
        private static int SolvePointPointLine(double px1, double py1, double px2, double py2,
                                               double lx1, double ly1, double lx2, double ly2,
                                               double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            double dx = 2 * (px1 - px2);
            double dy = 2 * (py1 - py2);
            double v3 = (px1 * px1) + (py1 * py1) - ((px2 * px2) + (py2 * py2));

            double a = ly1 - ly2;
            double b = lx2 - lx1;
            double lineC = -ly1 * b - lx1 * a;
            double norm = System.Math.Sqrt((a * a) + (b * b));
            double v6 = -lineC;

            double denominator = (dx * b) - (dy * a);

            // This solver uses a much tighter tolerance than the others. The determinant is zero
            // when the bisector is parallel to the given line, and in that case no candidates are
            // returned.
            if (Calc.Equals(denominator, 0, 1e-12))
                return 0;

            double det_x = ((b * v3) - (dy * v6)) / denominator;
            double det_y = ((-a * v3) + (dx * v6)) / denominator;
            double m1 = det_x - px1;
            double m2 = det_y - py1;

            int count = 0;

            // rs picks the side of the line. The two systems are mirror images, so a root r in one
            // appears as −r in the other.
            for (int i1 = 0; i1 < 2; i1++)
            {
                double rs;

                if (i1 == 0) rs = -1; else rs = 1;

                double z = rs * norm;
                double v1 = dy * z / denominator;
                double v2 = -dx * z / denominator;
                // These coefficients expand (m1 + v1·r)² + (m2 + v2·r)², which equals r², the
                // condition for a circle of radius r passing through point 1.
                double qa = (v1 * v1) + (v2 * v2) - 1;
                double qb = 2 * ((m1 * v1) + (m2 * v2));
                double qc = (m1 * m1) + (m2 * m2);

                int sol_count = SolveQuadric(qa, qb, qc, lambda);

                for (int l = 0; l < sol_count; l++)
                    if (lambda[l] > 0)
                    {
                        cr[count] = lambda[l];
                        cx[count] = det_x + v1 * lambda[l];
                        cy[count] = det_y + v2 * lambda[l];
                        count++;
                    }
            }

            return count;
        }

        /// <summary>
        /// Finds circles through two points and tangent to a circle. The linear rows are point 1
        /// minus point 2 (no r-term) and point 1 minus the circle (r-term ±2·crad·r). After
        /// Cramer's rule the center is affine in r, and point 1's equation gives the quadratic.
        /// </summary>
        private static int SolvePointPointCircle(double px1, double py1, double px2, double py2,
                                                 double ccx, double ccy, double crad,
                                                 double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            double dx1 = 2 * (px1 - px2);
            double dy1 = 2 * (py1 - py2);
            double v1 = (px1 * px1) + (py1 * py1) - ((px2 * px2) + (py2 * py2));
            // Subtracting the circle's (r ± crad)² from point 1's r² cancels the r² terms. This
            // leaves a linear equation with constant part v2 and r-term ±2·crad·r.
            double dx2 = 2 * (px1 - ccx);
            double dy2 = 2 * (py1 - ccy);
            double v2 = (px1 * px1) + (py1 * py1) - ((ccx * ccx) + (ccy * ccy) - (crad * crad));

            // Zero when the two points and the circle center are collinear, because the rows (dx1,
            // dy1) and (dx2, dy2) are then parallel. In that case no solutions are returned.
            double denominator = (dx1 * dy2) - (dy1 * dx2);

            if (Calc.Equals(denominator, 0))
                return 0;

            double det_x = ((dy2 * v1) - (dy1 * v2)) / denominator;
            double det_y = ((-dx2 * v1) + (dx1 * v2)) / denominator;
            double m1 = det_x - px1;
            double m2 = det_y - py1;

            int count = 0;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double rs;

                if (i1 == 0) rs = -1; else rs = 1;

                // u is the r-coefficient of the second row. Only that row carries an r-term, so
                // (w1, w2) depends on dx1 and dy1 alone.
                double u = 2 * rs * crad;
                double w1 = dy1 * u / denominator;
                double w2 = -dx1 * u / denominator;
                double qa = (w1 * w1) + (w2 * w2) - 1;
                double qb = 2 * ((m1 * w1) + (m2 * w2));
                double qc = (m1 * m1) + (m2 * m2);

                int sol_count = SolveQuadric(qa, qb, qc, lambda);

                for (int l = 0; l < sol_count; l++)
                    if (lambda[l] > 0)
                    {
                        cr[count] = lambda[l];
                        cx[count] = det_x + w1 * lambda[l];
                        cy[count] = det_y + w2 * lambda[l];
                        count++;
                    }
            }

            return count;
        }

        /// <summary>
        /// Finds circles through a point, tangent to a line and to a circle. The point-minus-circle
        /// difference gives one linear row with r-coefficient u = ±2·crad. The line gives a x + b y
        /// = −c ± r·norm. The quadratic is the point's own equation with radius zero, and two sign
        /// loops give four systems.
        /// </summary>
        private static int SolvePointLineCircle(double px, double py,
                                                double lx1, double ly1, double lx2, double ly2,
                                                double ccx, double ccy, double crad,
                                                double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            // Example: the point (1, 0) and a circle at the origin with radius 2 give dx = 2, dy =
            // 0 and v3 = 1 − (0 − 4) = 5.
            double dx = 2 * (px - ccx);
            double dy = 2 * (py - ccy);
            double v3 = (px * px) + (py * py) - ((ccx * ccx) + (ccy * ccy) - (crad * crad));

            double a = ly1 - ly2;
            double b = lx2 - lx1;
            double lineC = -ly1 * b - lx1 * a;
            double norm = System.Math.Sqrt((a * a) + (b * b));
            double v6 = -lineC;

            double denominator = (dx * b) - (dy * a);

            if (Calc.Equals(denominator, 0))
                return 0;

            double det_x = ((b * v3) - (dy * v6)) / denominator;
            double det_y = ((-a * v3) + (dx * v6)) / denominator;
            double m1 = det_x - px;
            double m2 = det_y - py;

            int count = 0;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                double u = 2 * v1s * crad;

                for (int j = 0; j < 2; j++)
                {
                    double rs;

                    if (j == 0) rs = -1; else rs = 1;

                    double z = rs * norm;
                    // Cramer's rule on the r-terms, with u on the first row and z on the second,
                    // gives the direction (v1, v2) of the center as r grows.
                    double v1 = ((-b * u) + (dy * z)) / denominator;
                    double v2 = ((a * u) - (dx * z)) / denominator;
                    double qa = (v1 * v1) + (v2 * v2) - 1;
                    double qb = 2 * ((m1 * v1) + (m2 * v2));
                    double qc = (m1 * m1) + (m2 * m2);

                    int sol_count = SolveQuadric(qa, qb, qc, lambda);

                    for (int l = 0; l < sol_count; l++)
                        if (lambda[l] > 0)
                        {
                            cr[count] = lambda[l];
                            cx[count] = det_x + v1 * lambda[l];
                            cy[count] = det_y + v2 * lambda[l];
                            count++;
                        }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles through a point and tangent to two circles. Point-minus-circle equations
        /// for each circle give two linear rows with r-coefficients u1 = ±2·r1 and u2 = ±2·r2, and
        /// the point's equation gives the quadratic. If the point and both centers are collinear,
        /// the determinant is zero and nothing is returned.
        /// </summary>
        private static int SolvePointCircleCircle(double px, double py,
                                                  double cx1, double cy1, double r1,
                                                  double cx2, double cy2, double r2,
                                                  double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            double dx1 = 2 * (px - cx1);
            double dy1 = 2 * (py - cy1);
            double v1 = (px * px) + (py * py) - ((cx1 * cx1) + (cy1 * cy1) - (r1 * r1));
            double dx2 = 2 * (px - cx2);
            double dy2 = 2 * (py - cy2);
            double v2 = (px * px) + (py * py) - ((cx2 * cx2) + (cy2 * cy2) - (r2 * r2));

            double denominator = (dx1 * dy2) - (dy1 * dx2);

            if (Calc.Equals(denominator, 0))
                return 0;

            double det_x = ((dy2 * v1) - (dy1 * v2)) / denominator;
            double det_y = ((-dx2 * v1) + (dx1 * v2)) / denominator;
            double m1 = det_x - px;
            double m2 = det_y - py;

            int count = 0;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                double u1 = 2 * v1s * r1;

                for (int j = 0; j < 2; j++)
                {
                    double v2s;

                    if (j == 0) v2s = -1; else v2s = 1;

                    double u2 = 2 * v2s * r2;
                    // (w1, w2) is Cramer's rule applied to the r-coefficients. Flipping both signs
                    // negates it and qb, mirroring every root, and the positive-root filter keeps
                    // one of each pair.
                    double w1 = ((-dy2 * u1) + (dy1 * u2)) / denominator;
                    double w2 = ((dx2 * u1) - (dx1 * u2)) / denominator;
                    double qa = (w1 * w1) + (w2 * w2) - 1;
                    double qb = 2 * ((m1 * w1) + (m2 * w2));
                    double qc = (m1 * m1) + (m2 * m2);

                    int sol_count = SolveQuadric(qa, qb, qc, lambda);

                    for (int l = 0; l < sol_count; l++)
                        if (lambda[l] > 0)
                        {
                            cr[count] = lambda[l];
                            cx[count] = det_x + w1 * lambda[l];
                            cy[count] = det_y + w2 * lambda[l];
                            count++;
                        }
                }
            }

            return count;
        }

        private static int SolveCircleLineLine(double ccx, double ccy, double rad,
                                               double l1x1, double l1y1, double l1x2, double l1y2,
                                               double l2x1, double l2y1, double l2x2, double l2y2,
                                               double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];
            int count = 0;

            double a1 = l1y1 - l1y2;
            double b1 = l1x2 - l1x1;
            double norm1 = System.Math.Sqrt((a1 * a1) + (b1 * b1));
            // w1 equals −c1, so each line reads a x + b y = w ± r·norm.
            double w1 = l1y1 * b1 + l1x1 * a1;

            double a2 = l2y1 - l2y2;
            double b2 = l2x2 - l2x1;
            double norm2 = System.Math.Sqrt((a2 * a2) + (b2 * b2));
            double w2 = l2y1 * b2 + l2x1 * a2;

            // Zero when the two lines are parallel or either defining segment has zero length.
            double denominator = (a1 * b2) - (b1 * a2);

            if (Calc.Equals(denominator, 0))
            {
                double c1 = -w1;
                double c2 = -w2;

                // half is half the gap between the parallel lines. Each c is divided by its
                // normal's length, and the second is sign-aligned with the first through
                // Sign(n1·n2). Example: line (0,0)→(1,0) has a = 0, b = 1, c = 0, and line
                // (0,4)→(1,4) has c = −4, so half = |0 − (−4)| / 2 = 2.
                double half = System.Math.Abs(c1 / System.Math.Sqrt(a1 * a1 + b1 * b1) - System.Math.Sign(a1 * a2 + b1 * b2) * c2 / System.Math.Sqrt(a2 * a2 + b2 * b2)) / 2;
                double dist_1 = System.Math.Abs(a1 * ccx + b1 * ccy + c1) / System.Math.Sqrt(a1 * a1 + b1 * b1);
                double dist_2 = System.Math.Abs(a2 * ccx + b2 * ccy + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2);

                // Returns no solutions only when the circle center is more than the full gap from
                // some line and also farther than rad from both lines. Otherwise the search runs
                // and the per-candidate checks decide.
                if (dist_1 > 2 * half || dist_2 > 2 * half)
                {
                    if (dist_1 > rad && dist_2 > rad)
                        return 0;
                }

                if (Calc.Equals(b1, 0))
                {
                    double qa = 1;
                    double qb = -2 * ccy;

                    for (int i1 = 0; i1 < 2; i1++)
                    {
                        double v1s;

                        if (i1 == 0) v1s = -1; else v1s = 1;

                        double off = (v1s * half * System.Math.Sqrt(a1 * a1 + b1 * b1) - c1) / a1;
                        double mx = off - ccx;

                        for (int j = 0; j < 2; j++)
                        {
                            double v2s;

                            if (j == 0) v2s = -1; else v2s = 1;

                            // The center must be half + rad or half − rad from the circle's
                            // center, for the two kinds of tangency; only the square of this value
                            // is used.
                            double dist = half + v2s * rad;
                            // These coefficients come from (y − ccy)² + (off − ccx)² = dist²,
                            // expanded as y² − 2·ccy·y + (ccy² + mx² − dist²).
                            double qc = ccy * ccy - dist * dist + mx * mx;

                            int deg = SolveQuadric(qa, qb, qc, res);

                            for (int k = 0; k < deg; k++)
                            {
                                // The slot at count is written before the check. If the candidate
                                // is rejected, count does not advance and the next candidate
                                // overwrites the slot.
                                cr[count] = half;
                                cx[count] = off;
                                cy[count] = res[k];

                                if (Calc.Equals(System.Math.Abs(a2 * off + b2 * res[k] + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2), half) && !Calc.Equals(cy[count], ccy))
                                    count++;
                            }
                        }
                    }

                    return count;
                }

                double slope = -a1 / b1;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double off = (v1s * half * System.Math.Sqrt(a1 * a1 + b1 * b1) - c1) / b1;
                    double my = off - ccy;
                    double qa = slope * slope + 1;
                    double qb = 2 * (my * slope - ccx);

                    for (int j = 0; j < 2; j++)
                    {
                        double v2s;

                        if (j == 0) v2s = -1; else v2s = 1;

                        double dist = half + v2s * rad;
                        // These coefficients come from (x − ccx)² + (off + slope·x − ccy)² =
                        // dist², collected as qa·x² + qb·x + qc.
                        double qc = ccx * ccx + my * my - dist * dist;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = half;
                            cx[count] = res[k];
                            cy[count] = off + slope * res[k];

                            dist_2 = System.Math.Abs(a2 * cx[count] + b2 * cy[count] + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2);

                            if (Calc.Equals(dist_2, half))
                                if (!Calc.Equals(cy[count], ccy) || !Calc.Equals(cx[count], ccx))
                                    count++;
                        }
                    }
                }

                return count;
            }

            // For intersecting lines, Cramer's rule on a x + b y = w gives their intersection
            // point, the base center at r = 0.
            double det_x = (b2 * w1 - b1 * w2) / denominator;
            double det_y = (-a2 * w1 + a1 * w2) / denominator;
            double m1 = det_x - ccx;
            double m2 = det_y - ccy;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                double v = v1s * norm1;

                for (int j = 0; j < 2; j++)
                {
                    double v2s;

                    if (j == 0) v2s = -1; else v2s = 1;

                    double z = v2s * norm2;

                    for (int k = 0; k < 2; k++)
                    {
                        double rs;

                        if (k == 0) rs = -1; else rs = 1;

                        double v1 = (-b2 * v + b1 * z) / denominator;
                        double v2 = (a2 * v - a1 * z) / denominator;
                        double qa = v1 * v1 + v2 * v2 - 1;
                        double qb = 2 * (m1 * v1 + m2 * v2 - rs * rad);
                        double qc = m1 * m1 + m2 * m2 - rad * rad;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int n = 0; n < deg; n++)
                            if (res[n] > 0)
                            {
                                cr[count] = res[n];
                                cx[count] = det_x + v1 * res[n];
                                cy[count] = det_y + v2 * res[n];
                                count++;
                            }
                    }
                }
            }

            return count;
        }

        private static int SolveLineLineLine(double l1x1, double l1y1, double l1x2, double l1y2,
                                             double l2x1, double l2y1, double l2x2, double l2y2,
                                             double l3x1, double l3y1, double l3x2, double l3y2,
                                             double[] cx, double[] cy, double[] cr)
        {
            double a1 = l1y1 - l1y2;
            double b1 = l1x2 - l1x1;
            double c1 = -l1y1 * b1 - l1x1 * a1;

            double a2 = l2y1 - l2y2;
            double b2 = l2x2 - l2x1;
            double c2 = -l2y1 * b2 - l2x1 * a2;

            double a3 = l3y1 - l3y2;
            double b3 = l3x2 - l3x1;
            double c3 = -l3y1 * b3 - l3x1 * a3;

            // Dividing by the segment length turns a x + b y + c into the signed distance from the
            // line.
            double norm = System.Math.Sqrt(a1 * a1 + b1 * b1);
            double n1x = a1 / norm;
            double n1y = b1 / norm;
            double n1c = c1 / norm;

            norm = System.Math.Sqrt(a2 * a2 + b2 * b2);
            double n2x = a2 / norm;
            double n2y = b2 / norm;
            double n2c = c2 / norm;

            norm = System.Math.Sqrt(a3 * a3 + b3 * b3);
            double n3x = a3 / norm;
            double n3y = b3 / norm;
            double n3c = c3 / norm;

            double a, b, c, d, e, f;

            int count = 0;

            a = n1x - n2x;
            d = n1x - n3x;
            b = n1y - n2y;
            e = n1y - n3y;
            c = n2c - n1c;
            f = n3c - n1c;
            // norm is reused as the 2×2 determinant, and the center is (c·e − f·b, a·f − d·c) /
            // norm.
            norm = a * e - d * b;
            if (!Calc.Equals(norm, 0))
            {
                cx[count] = (c * e - f * b) / norm;
                cy[count] = (a * f - d * c) / norm;

                cr[count] = new Line2d(l1x1, l1y1, l1x2, l1y2).Distance(new Point2d(cx[count], cy[count]));

                count++;
            }

            a = n1x + n2x;
            b = n1y + n2y;
            c = -n2c - n1c;
            norm = a * e - d * b;
            if (!Calc.Equals(norm, 0))
            {
                cx[count] = (c * e - f * b) / norm;
                cy[count] = (a * f - d * c) / norm;

                cr[count] = new Line2d(l1x1, l1y1, l1x2, l1y2).Distance(new Point2d(cx[count], cy[count]));

                count++;
            }

            d = n1x + n3x;
            e = n1y + n3y;
            f = -n3c - n1c;
            norm = a * e - d * b;
            if (!Calc.Equals(norm, 0))
            {
                cx[count] = (c * e - f * b) / norm;
                cy[count] = (a * f - d * c) / norm;

                cr[count] = new Line2d(l1x1, l1y1, l1x2, l1y2).Distance(new Point2d(cx[count], cy[count]));
                count++;
            }

            // Fourth combination: row one returns to equal signs and is paired with the
            // opposite-sign row two, completing all four pairings.
            a = n1x - n2x;
            b = n1y - n2y;
            c = n2c - n1c;
            norm = a * e - d * b;
            if (!Calc.Equals(norm, 0))
            {
                cx[count] = (c * e - f * b) / norm;
                cy[count] = (a * f - d * c) / norm;

                cr[count] = new Line2d(l1x1, l1y1, l1x2, l1y2).Distance(new Point2d(cx[count], cy[count]));
                count++;
            }

            return count;
        }

        private static int SolveCircleCircleCircle(double cx1, double cy1, double r1,
                                                   double cx2, double cy2, double r2,
                                                   double cx3, double cy3, double r3,
                                                   double[] cx, double[] cy, double[] cr)
        {
            double[] lambda = new double[2];

            double dx1 = 2 * (cx1 - cx2);
            double dy1 = 2 * (cy1 - cy2);
            double v1 = (cx1 * cx1) + (cy1 * cy1) - (r1 * r1) - ((cx2 * cx2) + (cy2 * cy2) - (r2 * r2));
            double dx2 = 2 * (cx1 - cx3);
            double dy2 = 2 * (cy1 - cy3);
            double v2 = (cx1 * cx1) + (cy1 * cy1) - (r1 * r1) - ((cx3 * cx3) + (cy3 * cy3) - (r3 * r3));

            double denominator = (dx1 * dy2) - (dy1 * dx2);

            if (Calc.Equals(denominator, 0))
                return 0;

            double det_x = ((dy2 * v1) - (dy1 * v2)) / denominator;
            double det_y = ((-dx2 * v1) + (dx1 * v2)) / denominator;
            double m1 = det_x - cx1;
            double m2 = det_y - cy1;

            int count = 0;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                for (int j = 0; j < 2; j++)
                {
                    double v2s;

                    if (j == 0) v2s = -1; else v2s = 1;

                    double u1 = 2 * ((v1s * r1) - (v2s * r2));

                    for (int k = 0; k < 2; k++)
                    {
                        double v3s;

                        if (k == 0) v3s = -1; else v3s = 1;

                        double u2 = 2 * ((v1s * r1) - (v3s * r3));
                        double w1 = ((-dy2 * u1) + (dy1 * u2)) / denominator;
                        double w2 = ((dx2 * u1) - (dx1 * u2)) / denominator;
                        double qa = (w1 * w1) + (w2 * w2) - 1;
                        double qb = 2 * ((m1 * w1) + (m2 * w2) - (v1s * r1));
                        double qc = (m1 * m1) + (m2 * m2) - (r1 * r1);

                        int sol_count = SolveQuadric(qa, qb, qc, lambda);

                        for (int l = 0; l < sol_count; l++)
                            if (lambda[l] > 0)
                            {
                                cr[count] = lambda[l];
                                cx[count] = det_x + w1 * lambda[l];
                                cy[count] = det_y + w2 * lambda[l];
                                count++;
                            }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles through a point and tangent to two lines. The intersecting-line case
        /// mirrors SolveCircleLineLine with radius zero, using four sign systems and no circle
        /// sign. The parallel case looks for centers at distance half from both lines that are also
        /// half away from the point.
        /// </summary>
        private static int SolvePointLineLine(double px, double py,
                                              double l1x1, double l1y1, double l1x2, double l1y2,
                                              double l2x1, double l2y1, double l2x2, double l2y2,
                                              double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];
            int count = 0;

            double a1 = l1y1 - l1y2;
            double b1 = l1x2 - l1x1;
            double norm1 = System.Math.Sqrt((a1 * a1) + (b1 * b1));
            double w1 = l1y1 * b1 + l1x1 * a1;

            double a2 = l2y1 - l2y2;
            double b2 = l2x2 - l2x1;
            double norm2 = System.Math.Sqrt((a2 * a2) + (b2 * b2));
            double w2 = l2y1 * b2 + l2x1 * a2;

            double denominator = (a1 * b2) - (b1 * a2);

            if (Calc.Equals(denominator, 0))
            {
                double c1 = -w1;
                double c2 = -w2;

                double off1 = c1 / System.Math.Sqrt(a1 * a1 + b1 * b1);
                // As in SolveCircleLineLine, half is half the gap between the parallel lines, with
                // the second line's offset sign-aligned to the first.
                double half = System.Math.Abs(off1 - System.Math.Sign(a1 * a2 + b1 * b2) * c2 / System.Math.Sqrt(a2 * a2 + b2 * b2)) / 2;
                double dist_1 = System.Math.Abs(a1 * px + b1 * py + c1) / System.Math.Sqrt(a1 * a1 + b1 * b1);
                double dist_2 = System.Math.Abs(a2 * px + b2 * py + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2);

                // A circle of radius half through the point can touch both lines only if the point
                // is within 2·half of each line, so otherwise nothing is returned.
                if (dist_1 > 2 * half || dist_2 > 2 * half)
                    return 0;

                if (Calc.Equals(b1, 0))
                {
                    double qa = 1;
                    double qb = -2 * py;

                    for (int i1 = 0; i1 < 2; i1++)
                    {
                        double v1s;

                        if (i1 == 0) v1s = -1; else v1s = 1;

                        double off = (v1s * half * System.Math.Sqrt(a1 * a1 + b1 * b1) - c1) / a1;
                        double mx = off - px;
                        // These coefficients come from (y − py)² + mx² = half², the circle of
                        // radius half around the point intersected with the vertical candidate
                        // line x = off.
                        double qc = py * py - half * half + mx * mx;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = half;
                            cx[count] = off;
                            cy[count] = res[k];

                            if (Calc.Equals(System.Math.Abs(a2 * off + b2 * res[k] + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2), half))
                                count++;
                        }
                    }

                    return count;
                }

                double slope = -a1 / b1;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double off = (v1s * half * System.Math.Sqrt(a1 * a1 + b1 * b1) - c1) / b1;
                    double my = off - py;
                    double qa = slope * slope + 1;
                    double qb = 2 * (my * slope - px);
                    // qc uses half directly rather than half ± rad, because the point acts as a
                    // circle of radius zero.
                    double qc = px * px + my * my - half * half;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int k = 0; k < deg; k++)
                    {
                        cr[count] = half;
                        cx[count] = res[k];
                        cy[count] = off + slope * res[k];

                        if (Calc.Equals(System.Math.Abs(a2 * cx[count] + b2 * cy[count] + c2) / System.Math.Sqrt(a2 * a2 + b2 * b2), half))
                            count++;
                    }
                }

                return count;
            }

            // The base point is the intersection of the two lines, and m1, m2 is its offset from
            // the given point.
            double det_x = (b2 * w1 - b1 * w2) / denominator;
            double det_y = (-a2 * w1 + a1 * w2) / denominator;
            double m1 = det_x - px;
            double m2 = det_y - py;

            for (int i1 = 0; i1 < 2; i1++)
            {
                double v1s;

                if (i1 == 0) v1s = -1; else v1s = 1;

                double v = v1s * norm1;

                for (int j = 0; j < 2; j++)
                {
                    double v2s;

                    if (j == 0) v2s = -1; else v2s = 1;

                    double z = v2s * norm2;
                    double v1 = (-b2 * v + b1 * z) / denominator;
                    double v2 = (a2 * v - a1 * z) / denominator;
                    double qa = v1 * v1 + v2 * v2 - 1;
                    // With the point as a circle of radius zero, the quadratic is (m1 + v1·r)² +
                    // (m2 + v2·r)² = r².
                    double qb = 2 * (m1 * v1 + m2 * v2);
                    double qc = m1 * m1 + m2 * m2;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int n = 0; n < deg; n++)
                        if (res[n] > 0)
                        {
                            cr[count] = res[n];
                            cx[count] = det_x + v1 * res[n];
                            cy[count] = det_y + v2 * res[n];
                            count++;
                        }
                }
            }

            return count;
        }

        private static int SolveRadiusLineLine(double rad,
                                               double l1x1, double l1y1, double l1x2, double l1y2,
                                               double l2x1, double l2y1, double l2x2, double l2y2,
                                               double[] cx, double[] cy, double[] cr)
        {
            double a1 = l1y1 - l1y2;
            double b1 = l1x2 - l1x1;
            double c1 = -l1y1 * b1 - l1x1 * a1;
            double a2, b2, c2, det;
            double norm1 = System.Math.Sqrt(a1 * a1 + b1 * b1);
            a2 = l2y1 - l2y2;
            b2 = l2x2 - l2x1;
            c2 = -l2y1 * b2 - l2x1 * a2;
            double norm2 = System.Math.Sqrt(a2 * a2 + b2 * b2);
            double v1, v2;

            int count = 0;
            // first
            v1 = rad * norm1 - c1;
            v2 = rad * norm2 - c2;
            // The determinant does not depend on the signs, so each recomputation below yields the
            // same value.
            det = a1 * b2 - a2 * b1;

            if (!Calc.Equals(det, 0))
            {
                // Cramer's rule for a1·x + b1·y = v1 and a2·x + b2·y = v2.
                cx[count] = ((b2 * v1) - (b1 * v2)) / det;
                cy[count] = ((a1 * v2) - (a2 * v1)) / det;
                cr[count] = rad;
                count++;
            }

            // second
            v1 = rad * norm1 - c1;
            v2 = -rad * norm2 - c2;
            det = a1 * b2 - a2 * b1;

            if (!Calc.Equals(det, 0))
            {
                cx[count] = ((b2 * v1) - (b1 * v2)) / det;
                cy[count] = ((a1 * v2) - (a2 * v1)) / det;
                cr[count] = rad;
                count++;
            }

            // third
            v1 = -rad * norm1 - c1;
            v2 = rad * norm2 - c2;
            det = a1 * b2 - a2 * b1;

            if (!Calc.Equals(det, 0))
            {
                cx[count] = ((b2 * v1) - (b1 * v2)) / det;
                cy[count] = ((a1 * v2) - (a2 * v1)) / det;
                cr[count] = rad;
                count++;
            }

            // fourth
            v1 = -rad * norm1 - c1;
            v2 = -rad * norm2 - c2;
            det = a1 * b2 - a2 * b1;

            if (!Calc.Equals(det, 0))
            {
                cx[count] = ((b2 * v1) - (b1 * v2)) / det;
                cy[count] = ((a1 * v2) - (a2 * v1)) / det;
                cr[count] = rad;
                count++;
            }

            return count;
        }

        /// <summary>
        /// Finds circles of a given radius tangent to two circles. The center is rad ± r1 from the
        /// first center and rad ± r2 from the second. Subtracting the two squared-distance
        /// equations gives the line dx·x + dy·y = v3 + 2·rad·(s1·r1 − s2·r2). Intersecting it with
        /// the circle of radius dist around the first center gives a quadratic in one coordinate.
        /// Since the radius is fixed, every real root is kept, up to two per sign pair.
        /// </summary>
        private static int SolveRadiusCircleCircle(double rad,
                                                   double cx1, double cy1, double r1,
                                                   double cx2, double cy2, double r2,
                                                   double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];

            double dx = 2 * (cx1 - cx2);
            double dy = 2 * (cy1 - cy2);
            double v3 = cx1 * cx1 + cy1 * cy1 - r1 * r1 - (cx2 * cx2 + cy2 * cy2 - r2 * r2);

            int count = 0;

            // When dy is non-zero the line is written as y = off + slope·x. Otherwise the else
            // branch swaps the roles, x = off + slope·y, so the slope stays finite when the
            // centers share a y.
            if (!Calc.Equals(dy, 0))
            {
                double slope = -dx / dy;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    // dist is the required distance from the first center. For example, rad 2 with
                    // r1 = 3 gives 5 for s1 = −1 and −1 for s1 = +1; only its square is used.
                    double dist = rad - v1s * r1;

                    for (int j = 0; j < 2; j++)
                    {
                        double v2s;

                        if (j == 0) v2s = -1; else v2s = 1;

                        // off is the intercept of the difference line for this sign pair,
                        // combining v3 with the radius-dependent term 2·rad·(s1·r1 − s2·r2).
                        double off = (2 * rad * (v1s * r1 - v2s * r2) + v3) / dy;
                        double u = off - cy1;
                        double qb = 2 * (slope * u - cx1);
                        // These coefficients come from (x − cx1)² + (off + slope·x − cy1)² =
                        // dist², with u = off − cy1.
                        double qc = cx1 * cx1 + u * u - dist * dist;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = rad;
                            cx[count] = res[k];
                            cy[count] = off + slope * res[k];
                            count++;
                        }
                    }
                }
            }
            else
            {
                double slope = -dy / dx;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double dist = rad - v1s * r1;

                    for (int j = 0; j < 2; j++)
                    {
                        double v2s;

                        if (j == 0) v2s = -1; else v2s = 1;

                        double off = (2 * rad * (v1s * r1 - v2s * r2) + v3) / dx;
                        double u = off - cx1;
                        double qb = 2 * (slope * u - cy1);
                        double qc = cy1 * cy1 + u * u - dist * dist;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = rad;
                            cx[count] = off + slope * res[k];
                            cy[count] = res[k];
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles of a given radius tangent to a circle and a line. Candidate centers lie on
        /// the two lines parallel to the given one at distance rad. Each parallel is intersected
        /// with the circles of radius rad ± crad around the given center, giving four pairings with
        /// up to two roots each.
        /// </summary>
        private static int SolveRadiusCircleLine(double rad,
                                                 double ccx, double ccy, double crad,
                                                 double lx1, double ly1, double lx2, double ly2,
                                                 double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];

            double a = ly1 - ly2;
            double b = lx2 - lx1;
            double c = -ly1 * b - lx1 * a;
            double norm = System.Math.Sqrt(a * a + b * b);

            int count = 0;

            // A vertical line (b = 0) has no slope form, so the else branch parameterizes the
            // parallels by y instead.
            if (!Calc.Equals(b, 0))
            {
                double slope = -a / b;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    // Example: the line (0,0)→(1,0) has a = 0, b = 1, c = 0 and norm = 1, so with
                    // rad 2 the parallels are y = ±2 with slope 0.
                    double off = (v1s * rad * norm - c) / b;
                    double u = off - ccy;
                    double qb = 2 * (slope * u - ccx);

                    for (int j = 0; j < 2; j++)
                    {
                        double v2s;

                        if (j == 0) v2s = -1; else v2s = 1;

                        // dist is the distance from the given circle's center: rad + crad or rad −
                        // crad for the two kinds of tangency. Only its square enters qc.
                        double dist = rad - v2s * crad;
                        double qc = ccx * ccx + u * u - dist * dist;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = rad;
                            cx[count] = res[k];
                            cy[count] = off + slope * res[k];
                            count++;
                        }
                    }
                }
            }
            else
            {
                double slope = -b / a;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double off = (v1s * rad * norm - c) / a;
                    double u = off - ccx;
                    double qb = 2 * (slope * u - ccy);

                    for (int j = 0; j < 2; j++)
                    {
                        double v2s;

                        if (j == 0) v2s = -1; else v2s = 1;

                        double dist = rad - v2s * crad;
                        double qc = ccy * ccy + u * u - dist * dist;

                        int deg = SolveQuadric(qa, qb, qc, res);

                        for (int k = 0; k < deg; k++)
                        {
                            cr[count] = rad;
                            cx[count] = off + slope * res[k];
                            cy[count] = res[k];
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles of a given radius through a point and tangent to a circle. The center is
        /// rad from the point and rad ± crad from the circle's center. Subtracting the two
        /// squared-distance equations gives dx·x + dy·y = v3 + 2·rad·s·crad, which is then
        /// intersected with the circle of radius dist around the circle's center.
        /// </summary>
        private static int SolveRadiusCirclePoint(double rad,
                                                  double ccx, double ccy, double crad,
                                                  double px, double py,
                                                  double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];

            double dx = 2 * (ccx - px);
            double dy = 2 * (ccy - py);
            double v3 = ccx * ccx + ccy * ccy - crad * crad - (px * px + py * py);

            int count = 0;

            if (!Calc.Equals(dy, 0))
            {
                double slope = -dx / dy;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double dist = rad - v1s * crad;
                    // Dividing the right-hand side of that difference line by dy gives its
                    // intercept; the else branch divides by dx instead when dy is zero.
                    double off = (2 * rad * v1s * crad + v3) / dy;
                    double u = off - ccy;
                    double qb = 2 * (slope * u - ccx);
                    double qc = ccx * ccx + u * u - dist * dist;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int k = 0; k < deg; k++)
                    {
                        cr[count] = rad;
                        cx[count] = res[k];
                        cy[count] = off + slope * res[k];
                        count++;
                    }
                }
            }
            else
            {
                double slope = -dy / dx;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double dist = rad - v1s * crad;
                    double off = (2 * rad * v1s * crad + v3) / dx;
                    double u = off - ccx;
                    double qb = 2 * (slope * u - ccy);
                    double qc = ccy * ccy + u * u - dist * dist;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int k = 0; k < deg; k++)
                    {
                        cr[count] = rad;
                        cx[count] = off + slope * res[k];
                        cy[count] = res[k];
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles of a given radius through a point and tangent to a line. Centers lie on
        /// the two parallels at distance rad from the line, and each parallel is intersected with
        /// the circle of radius rad around the point, giving up to four results.
        /// </summary>
        private static int SolveRadiusLinePoint(double rad,
                                                double lx1, double ly1, double lx2, double ly2,
                                                double px, double py,
                                                double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];

            double a = ly1 - ly2;
            double b = lx2 - lx1;
            double c = -ly1 * b - lx1 * a;
            double norm = System.Math.Sqrt(a * a + b * b);

            int count = 0;

            if (!Calc.Equals(b, 0))
            {
                double slope = -a / b;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double off = (v1s * rad * norm - c) / b;
                    double u = off - py;
                    double qb = 2 * (slope * u - px);
                    // These coefficients come from (x − px)² + (off + slope·x − py)² = rad², with
                    // u = off − py.
                    double qc = px * px + u * u - rad * rad;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int k = 0; k < deg; k++)
                    {
                        cr[count] = rad;
                        cx[count] = res[k];
                        cy[count] = off + slope * res[k];
                        count++;
                    }
                }
            }
            else
            {
                double slope = -b / a;
                double qa = 1 + slope * slope;

                for (int i1 = 0; i1 < 2; i1++)
                {
                    double v1s;

                    if (i1 == 0) v1s = -1; else v1s = 1;

                    double off = (v1s * rad * norm - c) / a;
                    double u = off - px;
                    double qb = 2 * (slope * u - py);
                    double qc = py * py + u * u - rad * rad;

                    int deg = SolveQuadric(qa, qb, qc, res);

                    for (int k = 0; k < deg; k++)
                    {
                        cr[count] = rad;
                        cx[count] = off + slope * res[k];
                        cy[count] = res[k];
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Finds circles of a given radius through two points. Centers lie on the perpendicular
        /// bisector dx·x + dy·y = v3, intersected with the circle of radius rad around the first
        /// point. Example: (0,0) and (6,0) with rad 5 give dy = 0, so the else branch sets x = off
        /// = −36 / −12 = 3. It then solves y² − 16 = 0, giving the centers (3, 4) and (3, −4).
        /// </summary>
        private static int SolveRadiusPointPoint(double rad, double px1, double py1, double px2, double py2,
                                                 double[] cx, double[] cy, double[] cr)
        {
            double[] res = new double[2];

            double dx = 2 * (px1 - px2);
            double dy = 2 * (py1 - py2);
            double v3 = px1 * px1 + py1 * py1 - (px2 * px2 + py2 * py2);

            int count = 0;

            // When the points differ only in x, dy is zero and the bisector is vertical, so it is
            // parameterized by y.
            if (!Calc.Equals(dy, 0))
            {
                double slope = -dx / dy;
                double off = v3 / dy;
                double u = off - py1;
                double qa = 1 + slope * slope;
                double qb = 2 * (slope * u - px1);
                double qc = px1 * px1 + u * u - rad * rad;

                int deg = SolveQuadric(qa, qb, qc, res);

                for (int k = 0; k < deg; k++)
                {
                    cr[count] = rad;
                    cx[count] = res[k];
                    cy[count] = off + slope * res[k];
                    count++;
                }
            }
            else
            {
                double slope = -dy / dx;
                double off = v3 / dx;
                double u = off - px1;
                double qa = 1 + slope * slope;
                double qb = 2 * (slope * u - py1);
                double qc = py1 * py1 + u * u - rad * rad;

                int deg = SolveQuadric(qa, qb, qc, res);

                for (int k = 0; k < deg; k++)
                {
                    cr[count] = rad;
                    cx[count] = off + slope * res[k];
                    cy[count] = res[k];
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Line2d is tested before ICircular2d, and ICircular2d before IPosition2d, so a type
        /// matching several of these gets the first matching letter. Anything else is tagged '?',
        /// which sorts before every other letter used here.
        /// </summary>
        private static char GetEntityType(Geometry2d geom)
        {
            if (geom is Line2d)
                return 'L';

            if (geom is ICircular2d)
                return 'C';

            if (geom is IPosition2d)
                return 'P';

            return '?';
        }

        /// <summary>
        /// Points, lines and any other non-circular entity report radius 0.
        /// </summary>
        private static double GetRadius(Geometry2d geom)
        {
            ICircular2d circ = geom as ICircular2d;
            if (circ != null)
                return circ.Radius;

            return 0;
        }

        /// <summary>
        /// An entry is dropped when any later entry matches it in x, y and radius under
        /// Calc.Equals. From each group of equal candidates the last one survives, in the order of
        /// those last occurrences. Example: entries A, B, A′ with A′ equal to A yield B, A′. The
        /// caller's arrays are replaced through ref with fresh eight-slot arrays holding the
        /// survivors.
        /// </summary>
        private static int RemoveDuplicates(int count, ref double[] cx, ref double[] cy, ref double[] cr)
        {
            double[] ux = new double[8];
            double[] uy = new double[8];
            double[] ur = new double[8];

            int unique = 0;

            for (int i = 0; i < count; i++)
            {
                bool keep = true;

                for (int j = i + 1; j < count; j++)
                {
                    if (Calc.Equals(cx[i], cx[j]) && Calc.Equals(cy[i], cy[j]) && Calc.Equals(cr[i], cr[j]))
                    {
                        keep = false;
                        break;
                    }
                }

                if (keep)
                {
                    ux[unique] = cx[i];
                    uy[unique] = cy[i];
                    ur[unique] = cr[i];
                    unique++;
                }
            }

            // Reassigning through ref hands the caller the new arrays, and the old arrays are left
            // unchanged.
            cx = ux;
            cy = uy;
            cr = ur;
            return unique;
        }

        /// <summary>
        /// Returns the start point for lines and null otherwise; GetEnd follows the same rule for
        /// the end point.
        /// </summary>
        private static Point2d GetStart(Geometry2d geom)
        {
            Line2d line = geom as Line2d;
            if (line != null)
                return line.Start;

            return null;
        }

        private static Point2d GetEnd(Geometry2d geom)
        {
            Line2d line = geom as Line2d;
            if (line != null)
                return line.End;

            return null;
        }

        /// <summary>
        /// Circular entities give their center and a Point2d gives itself. Lines and other types
        /// give null, so a center is only meaningful for entities tagged as circles or points.
        /// </summary>
        private static Point2d GetCenter(Geometry2d geom)
        {
            ICircular2d circ = geom as ICircular2d;
            if (circ != null)
                return circ.Center;

            Point2d pt = geom as Point2d;
            if (pt != null)
                return pt;

            return null;
        }

        /// <summary>
        /// Entry point for circles tangent to three entities. The three entities are tagged and
        /// sorted, and a key is formed from the sorted tags. The matching solver fills three
        /// eight-slot arrays, duplicates are removed, and the survivors are wrapped as Circle2d
        /// objects. A key with no matching solver throws System.Exception.
        /// </summary>
        public static System.Collections.Generic.List<Circle2d> ComputeTanTanTan(Geometry2d e1, Geometry2d e2, Geometry2d e3)
        {
            // Converting linear arcs first makes them tag as lines, so they reach the line solvers
            // with their endpoints.
            e1 = LinearArcToLine(e1);
            e2 = LinearArcToLine(e2);
            e3 = LinearArcToLine(e3);

            // Solvers write into these arrays starting at slot 0; eight is also the size of the
            // arrays RemoveDuplicates returns.
            double[] cx = new double[8];
            double[] cy = new double[8];
            double[] cr = new double[8];
            int count = 0;

            System.Collections.Generic.List<Pair<Geometry2d, char>> entities = new System.Collections.Generic.List<Pair<Geometry2d, char>>();
            entities.Add(new Pair<Geometry2d, char>(e1, GetEntityType(e1)));
            entities.Add(new Pair<Geometry2d, char>(e2, GetEntityType(e2)));
            entities.Add(new Pair<Geometry2d, char>(e3, GetEntityType(e3)));
            // Sorting by tag character puts circles ('C') before lines ('L') before points ('P').
            // This lets each dispatch branch take circles from the lowest indices and points from
            // the highest. Entries with equal tags may end up in either order.
            entities.Sort((p1, p2) =>
            {
                if (p1.Second < p2.Second)
                    return -1;
                if (p1.Second > p2.Second)
                    return 1;
                return 0;
            });

            // The key is the string from baa.bgt.E() followed by the three sorted tag letters, and
            // it is compared with the strings from the other baa.bgt calls below.
            string key = baa.bgt.E();
            key += entities[0].Second;
            key += entities[1].Second;
            key += entities[2].Second;

            // All lookups run for each entity whatever its type; those that do not apply yield
            // null or 0.
            Point2d center1 = GetCenter(entities[0].First);
            Point2d center2 = GetCenter(entities[1].First);
            Point2d center3 = GetCenter(entities[2].First);
            Point2d start1 = GetStart(entities[0].First);
            Point2d start2 = GetStart(entities[1].First);
            Point2d start3 = GetStart(entities[2].First);
            Point2d end1 = GetEnd(entities[0].First);
            Point2d end2 = GetEnd(entities[1].First);
            Point2d end3 = GetEnd(entities[2].First);
            double rad1 = GetRadius(entities[0].First);
            double rad2 = GetRadius(entities[1].First);
            double rad3 = GetRadius(entities[2].First);

            // Each branch passes the sorted entities in its solver's parameter order, which can
            // differ from the sorted order. For example, SolvePointLineCircle receives center3 as
            // its point, entity 2's endpoints as its line, and center1 with rad1 as its circle.
            if (key == baa.bgt.Ba())
                count = SolveCircleCircleCircle(center1.x, center1.y, rad1, center2.x, center2.y, rad2, center3.x, center3.y, rad3, cx, cy, cr);
            else if (key == baa.bgt.BB())
                count = SolveCircleCircleLine(center1.x, center1.y, rad1, center2.x, center2.y, rad2, start3.x, start3.y, end3.x, end3.y, cx, cy, cr);
            else if (key == baa.bgt.Bb())
                count = SolveCircleLineLine(center1.x, center1.y, rad1, start2.x, start2.y, end2.x, end2.y, start3.x, start3.y, end3.x, end3.y, cx, cy, cr);
            else if (key == baa.bgt.BC())
                count = SolvePointCircleCircle(center3.x, center3.y, center1.x, center1.y, rad1, center2.x, center2.y, rad2, cx, cy, cr);
            else if (key == baa.bgt.Bc())
                count = SolvePointLineCircle(center3.x, center3.y, start2.x, start2.y, end2.x, end2.y, center1.x, center1.y, rad1, cx, cy, cr);
            else if (key == baa.bgt.BD())
                count = SolvePointPointCircle(center3.x, center3.y, center2.x, center2.y, center1.x, center1.y, rad1, cx, cy, cr);
            else if (key == baa.bgt.Bd())
                count = SolveLineLineLine(start1.x, start1.y, end1.x, end1.y, start2.x, start2.y, end2.x, end2.y, start3.x, start3.y, end3.x, end3.y, cx, cy, cr);
            else if (key == baa.bgt.BE())
                count = SolvePointLineLine(center3.x, center3.y, start2.x, start2.y, end2.x, end2.y, start1.x, start1.y, end1.x, end1.y, cx, cy, cr);
            else if (key == baa.bgt.Be())
                count = SolvePointPointLine(center3.x, center3.y, center2.x, center2.y, start1.x, start1.y, end1.x, end1.y, cx, cy, cr);
            else if (key == baa.bgt.BF())
                count = SolvePointPointPoint(center3.x, center3.y, center2.x, center2.y, center1.x, center1.y, cx, cy, cr);
            else
                throw new System.Exception(baa.bgt.Bf());

            // The arrays are replaced by deduplicated ones, and count becomes the number of
            // distinct candidates.
            count = RemoveDuplicates(count, ref cx, ref cy, ref cr);

            System.Collections.Generic.List<Circle2d> result = new System.Collections.Generic.List<Circle2d>();
            for (int i = 0; i < count; i++)
                result.Add(new Circle2d(cx[i], cy[i], cr[i]));

            return result;
        }

        /// <summary>
        /// An Arc2d flagged Linear is replaced by a Line2d between its start and end, so it is
        /// tagged 'L'. Any other geometry is returned unchanged.
        /// </summary>
        private static Geometry2d LinearArcToLine(Geometry2d geom)
        {
            Arc2d arc = geom as Arc2d;
            if (arc != null && arc.Linear)
                geom = new Line2d(arc.Start, arc.End);

            return geom;
        }

        /// <summary>
        /// Same pipeline as ComputeTanTanTan for two entities and a fixed radius. Linear arcs
        /// become lines (inline, as LinearArcToLine does), and the pair is tagged, sorted and
        /// keyed. One fixed-radius solver runs, duplicates are removed, and the rest become
        /// Circle2d objects. rad goes to the solver unchanged, and an unmatched key throws
        /// System.Exception.
        /// </summary>
        public static System.Collections.Generic.List<Circle2d> ComputeTanTanRadius(Geometry2d e1, Geometry2d e2, double rad)
        {
            Arc2d arc1 = e1 as Arc2d;
            if (arc1 != null && arc1.Linear)
                e1 = new Line2d(arc1.Start, arc1.End);

            Arc2d arc2 = e2 as Arc2d;
            if (arc2 != null && arc2.Linear)
                e2 = new Line2d(arc2.Start, arc2.End);

            double[] cx = new double[8];
            double[] cy = new double[8];
            double[] cr = new double[8];
            int count = 0;

            System.Collections.Generic.List<Pair<Geometry2d, char>> entities = new System.Collections.Generic.List<Pair<Geometry2d, char>>();
            entities.Add(new Pair<Geometry2d, char>(e1, GetEntityType(e1)));
            entities.Add(new Pair<Geometry2d, char>(e2, GetEntityType(e2)));
            entities.Sort((p1, p2) =>
            {
                if (p1.Second < p2.Second)
                    return -1;
                if (p1.Second > p2.Second)
                    return 1;
                return 0;
            });

            // The key is the string from baa.bgt.E() followed by the two sorted tag letters.
            string key = baa.bgt.E();
            key += entities[0].Second;
            key += entities[1].Second;

            Point2d center1 = GetCenter(entities[0].First);
            Point2d center2 = GetCenter(entities[1].First);
            Point2d start1 = GetStart(entities[0].First);
            Point2d start2 = GetStart(entities[1].First);
            Point2d end1 = GetEnd(entities[0].First);
            Point2d end2 = GetEnd(entities[1].First);
            double rad1 = GetRadius(entities[0].First);
            double rad2 = GetRadius(entities[1].First);

            // The sorted order puts a circle or line first and a point last. This matches, for
            // example, SolveRadiusLinePoint taking entity 1's endpoints as its line and center2 as
            // its point.
            if (key == baa.bgt.BG())
                count = SolveRadiusPointPoint(rad, center1.x, center1.y, center2.x, center2.y, cx, cy, cr);
            else if (key == baa.bgt.Bg())
                count = SolveRadiusLineLine(rad, start1.x, start1.y, end1.x, end1.y, start2.x, start2.y, end2.x, end2.y, cx, cy, cr);
            else if (key == baa.bgt.BH())
                count = SolveRadiusCircleCircle(rad, center1.x, center1.y, rad1, center2.x, center2.y, rad2, cx, cy, cr);
            else if (key == baa.bgt.Bh())
                count = SolveRadiusCircleLine(rad, center1.x, center1.y, rad1, start2.x, start2.y, end2.x, end2.y, cx, cy, cr);
            else if (key == baa.bgt.BI())
                count = SolveRadiusCirclePoint(rad, center1.x, center1.y, rad1, center2.x, center2.y, cx, cy, cr);
            else if (key == baa.bgt.Bi())
                count = SolveRadiusLinePoint(rad, start1.x, start1.y, end1.x, end1.y, center2.x, center2.y, cx, cy, cr);
            else
                throw new System.Exception(baa.bgt.BJ());

            // Deduplication runs on the fixed-radius results as well, since these solvers keep
            // every real root, including repeated ones.
            count = RemoveDuplicates(count, ref cx, ref cy, ref cr);

            System.Collections.Generic.List<Circle2d> result = new System.Collections.Generic.List<Circle2d>();
            for (int i = 0; i < count; i++)
                result.Add(new Circle2d(cx[i], cy[i], cr[i]));

            return result;
        }
    }
}
