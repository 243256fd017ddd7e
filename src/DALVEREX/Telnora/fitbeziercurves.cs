using System.Collections.Generic;

namespace DALVEREX.Telnora
{
	public static class FitBezierCurves
    {
	    /// <summary>
	    /// Needs at least two points, since both end tangents read a neighbour. The first point is
	    /// never added to result; each fitted segment appends its two handles and its end point.
	    /// </summary>
	    public static void FitCurve(Point2d[] d, double error, List<Point2d> result)			    // The fitted Bezier curve 
        {
            Vector2d tHat1, tHat2;  // Unit tangent vectors at endpoints
            tHat1 = ComputeLeftTangent(d, 0);
            tHat2 = ComputeRightTangent(d, d.Length - 1);
            GenerateBezier(d, 0, d.Length - 1, tHat1, tHat2, error,  result);
        }

        // Fit a Bezier curve to a set of points.
        private static void GenerateBezier(Point2d[] d,                                    // Array of digitized points
                               int first, int last,             // Indices of the first and last input points
                               Vector2d tHat1, Vector2d tHat2,  // Unit tangent vectors at endpoints
                               double error, List<Point2d> result)							// Allowed error
        {
            int maxIterations = 40;     // Max times to try iterating
            double[] uPrime;         // Parameter values for point
            int nPts;                   // Number of points in sub-curve
            double maxError;         // Maximum fitting error
            double SquaredError;        // Error squared
            int splitPoint;             // Point to split point set at

            SquaredError = error * error;
            nPts = last - first + 1;

            // Use heuristic if region only has two points in it
            if (nPts == 2)
            {
                // With only two points the handles sit a third of the chord from each end: (0,0)
                // to (3,0) gives dist 1.
                double dist = (d[first] - d[last]).Length / 3.0f;

                Point2d[] bezCurve = new Point2d[4];    // Control points of fitted Bezier curve
                bezCurve[0] = d[first];
                bezCurve[3] = d[last];
                bezCurve[1] = bezCurve[0] + (tHat1 * dist);
                bezCurve[2] = bezCurve[3] + (tHat2 * dist);
                result.Add(bezCurve[1]);
                result.Add(bezCurve[2]);
                result.Add(bezCurve[3]);
                return;
            }


            // Parameterize points, and attempt to fit curve

            uPrime = ComputeInitialParametersForUValues(d, first, last);
            Point2d[] bezCurve1 = GenerateBezier(d, first, last, uPrime, tHat1, tHat2);
            // Find max deviation of points to fitted curve
            maxError = ComputeMaxError(d, first, last, bezCurve1, uPrime, out splitPoint);
            if (maxError < error)
            {
	            result.Add(bezCurve1[1]);
	            result.Add(bezCurve1[2]);
	            result.Add(bezCurve1[3]);
                return;
            }

            // If error not too large, try some reparameterization and iteration 
            if (maxError < SquaredError)
            {
                for (int i = 0; i < maxIterations; i++)
                {
                    double[] uPrime1 = NewtonRaphsonComputeApproximateCurveParameterization(d, first, last, uPrime, bezCurve1);
                    bezCurve1 = GenerateBezier(d, first, last, uPrime1, tHat1, tHat2);
                    maxError = ComputeMaxError(d, first, last, bezCurve1, uPrime1, out splitPoint);
                    if (maxError < error)
                    {
	                    result.Add(bezCurve1[1]);
	                    result.Add(bezCurve1[2]);
	                    result.Add(bezCurve1[3]);
                        return;
                    }
                    // The next Newton pass starts from the refined parameters, not the
                    // chord-length ones.
                    uPrime = uPrime1;
                }

            }

            // Curve could not be fit within the error, so use the last attempt.
            result.Add(bezCurve1[1]);
            result.Add(bezCurve1[2]);
            result.Add(bezCurve1[3]);
        }

        private static Vector2d ConvertFrom(Point2d pt)
        {
            return new Vector2d(pt.X, pt.Y);
        }

        // Use least-squares method to find Bezier control points for region.
        private static Point2d[] GenerateBezier(
            Point2d[] point2ds,            // Array of digitized points
            int first, int last,            // Indices defining region
            double[] u,                     // Parameter values for region
            Vector2d tHat1, Vector2d tHat2) // Unit tangents at endpoints
        {
            int nPts = last - first + 1;

            double[,] A = new double[2, 2];	    // Matrix A
            double[] C = new double[2];            // Vector C

            int nCoords = nPts;
            // Each row holds the two tangent directions weighted by the Bernstein basis at that
            // point's parameter.
            Vector2d[,] a = new Vector2d[nCoords, 2];
            for (int i = 0; i < nCoords; i++)
            {
                Vector2d a0 = tHat1;
                Vector2d a1 = tHat2;

                a0 = a0 * B1(u[i]);
                a1 = a1 * B2(u[i]);

                a[i, 0] = a0;
                a[i, 1] = a1;
            }

            // Create the C and X matrices
            A[0, 0] = 0.0f;
            A[0, 1] = 0.0f;
            A[1, 0] = 0.0f;
            A[1, 1] = 0.0f;
            C[0] = 0.0f;
            C[1] = 0.0f;
            for (int i = 0; i < nCoords; i++)
            {
                A[0, 0] += vdot(a[i, 0], a[i, 0]);
                A[0, 1] += vdot(a[i, 0], a[i, 1]);
                // The normal matrix is symmetric, so the lower off-diagonal entry just mirrors the
                // upper one.
                A[1, 0] = A[0, 1];
                A[1, 1] += vdot(a[i, 1], a[i, 1]);

                // Residual between the sample and the curve whose inner control points sit on the
                // endpoints; the alphas are chosen so the tangent terms best cancel it.
                Vector2d tmp = ConvertFrom(point2ds[first + i]) -
                               (ConvertFrom(point2ds[first]) * B0(u[i]) +
                                (ConvertFrom(point2ds[first]) * B1(u[i]) +
                                 (ConvertFrom(point2ds[last]) * B2(u[i]) +
                                  (ConvertFrom(point2ds[last]) * B3(u[i])))));

                C[0] += vdot(a[i, 0], tmp);
                C[1] += vdot(a[i, 1], tmp);
            }

            // Compute the determinants of A and C
            double det_A = A[0,0] * A[1,1] - A[1,0] * A[0,1];
            double det_A0 = A[0,0] * C[1] - A[1,0] * C[0];
            // Cramer's rule on the 2x2 system A·alpha = C: alphaL = det_Ax/det_A and alphaR =
            // det_A0/det_A. A singular matrix yields zero alphas, which then take the chord/3
            // fallback below.
            double det_Ax = C[0] * A[1,1] - C[1] * A[0,1];

            double alphaL = det_A==0 ? 0.0f : det_Ax / det_A;
            double alphaR = det_A==0 ? 0.0f : det_A0 / det_A;
            // Check if alpha's are negative or close to zero
            // if so, use a different method
            double segLength = (point2ds[first] - point2ds[last]).Length;
            // Alphas below one millionth of the chord would place a handle on or behind its
            // endpoint, so such values are replaced by the chord/3 heuristic.
            double epsilon = 1e-6 * segLength;

            if (alphaL < epsilon || alphaR < epsilon)
            {
                double dist = segLength / 3.0f;
                Point2d[] c = new Point2d[4];    // Control points of fitted Bezier curve
                c[0] = point2ds[first];
                c[3] = point2ds[last];
                c[1] = c[0] + (tHat1 * dist);
                c[2] = c[3] + (tHat2 * dist);
                return c;
            }
            else
            {
                Point2d[] c = new Point2d[4];    // Control points of fitted Bezier curve
                c[0] = point2ds[first];
                c[3] = point2ds[last];
                c[1] = c[0] + (tHat1 * alphaL);
                c[2] = c[3] + (tHat2 * alphaR);
                return c;
            }

        }

        // Given set of points and their parameterization, try to find a better assignment of parameters.
        private static double[] NewtonRaphsonComputeApproximateCurveParameterization(
            Point2d[] point2ds,            // Array of digitized points
            int first, int last,            // Indices defining region
            double[] u,                     // Current parameter values
            Point2d[] bezCurve)              // Current fitted curve
        {
            double[] uPrime = new double[last - first + 1];     // New parameter values
            for (int i = first; i <= last; i++)
            {
                uPrime[i - first] = ComputeRoot(bezCurve, point2ds[i], u[i - first]);
            }
            return uPrime;
        }

        // Use Newton-Raphson iteration to find better root.
        private static double ComputeRoot(Point2d[] c, Point2d point2ds, double u)
        {
            Point2d[] Q1 = new Point2d[3];	// Control points of Q'
            Point2d[] Q2 = new Point2d[2];	// Control points of Q''

            // Q(u)
            Point2d Q_u = BezInterpolate(3, c, u);

            // Generate control vertices for Q'
            for (int i = 0; i <= 2; i++)
            {
                // The derivative of a cubic is a quadratic with control points 3·(c[i+1] - c[i]).
                Q1[i] = new Point2d(
                    (c[i + 1].X - c[i].X) * 3.0f,
                    (c[i + 1].Y - c[i].Y) * 3.0f);
            }

            // Generate control vertices for Q'':
            for (int i = 0; i <= 1; i++)
            {
                // The second derivative is linear, with control points 2·(Q1[i+1] - Q1[i]).
                Q2[i] = new Point2d(
                    (Q1[i + 1].X - Q1[i].X) * 2.0f,
                    (Q1[i + 1].Y - Q1[i].Y) * 2.0f);
            }

            // Compute Q'(u) and Q''(u)
            Point2d Q1_u = BezInterpolate(2, Q1, u);
            Point2d Q2_u = BezInterpolate(1, Q2, u);

            // Compute f(u)/f'(u)
            double numerator = ((Q_u.X - point2ds.X) * (Q1_u.X) + (Q_u.Y - point2ds.Y) * (Q1_u.Y));
            // Newton step on f(u) = (Q(u) - P)·Q'(u), which is zero where P projects onto the
            // curve; f'(u) = |Q'|² + (Q(u) - P)·Q''(u).
            double denominator = (Q1_u.X) * (Q1_u.X) + (Q1_u.Y) * (Q1_u.Y) +
                             (Q_u.X - point2ds.X) * (Q2_u.X) + (Q_u.Y - point2ds.Y) * (Q2_u.Y);
            // A zero derivative gives no step, so the parameter is kept rather than divided by
            // zero.
            if (denominator == 0.0f) return u;

            // u = u - f(u)/f'(u)
            return u - (numerator / denominator);
        }

        // Evaluate a Bezier curve at a particular parameter value. 
        private static Point2d BezInterpolate(int degree, /* The degree of the bezier curve */
                            Point2d[] v,             /* Array of control points */
                            double        u              /* Parametric value to find point for */
            )
        {
            // De Casteljau evaluation on a copy, so the caller's control points stay unchanged.
            // For degree 1 with (0,0), (2,4) and u = 0.5 it gives (1,2).
            Point2d[] Vtemp = new Point2d[degree + 1];

            for (int i = 0; i <= degree; i++)
            {
                Vtemp[i] = v[i];
            }

            for (int i = 1; i <= degree; i++)
            {
                for (int j = 0; j <= degree - i; j++)
                {
                    Vtemp[j] = new Point2d((1.0f - u) * Vtemp[j].X + u * Vtemp[j + 1].X,
                                           (1.0f - u) * Vtemp[j].Y + u * Vtemp[j + 1].Y);
                }
            }

            return Vtemp[0];
        }

        /// <summary>
        /// Bezier multipliers
        /// </summary>
        static double B0(double u)
        {
            double tmp = 1.0f - u;
            return (tmp * tmp * tmp);
        }

        static double B1(double u)
        {
            double tmp = 1.0f - u;
            return (3 * u * (tmp * tmp));
        }

        static double B2(double u)
        {
            double tmp = 1.0f - u;
            return (3 * u * u * (tmp));
        }

        static double B3(double u)
        {
            return (u * u * u);
        }

        // Estimate the unit tangent at the ends of the control polygon of curve.
        private static Vector2d ComputeLeftTangent(Point2d[] d, int i)
        {
            Vector2d v = (ConvertFrom(d[i + 1]) - ConvertFrom(d[i]));
            v.Normalize();
            return v;
        }

        private static Vector2d ComputeRightTangent(Point2d[] d, int i)
        {
            // This tangent points from the last point back into the curve, so adding it to c[3]
            // moves the second handle inward.
            Vector2d v = (ConvertFrom(d[i - 1]) - ConvertFrom(d[i]));
            v.Normalize();
            return v;
        }

        // Estimate the center tangent of the control polygon of curve.
        private static Vector2d ComputeCenterTangent(Point2d[] d, int i)
        {
            Vector2d a = (ConvertFrom(d[i - 1]) - ConvertFrom(d[i]));
            Vector2d b = (ConvertFrom(d[i]) - ConvertFrom(d[i + 1]));
            // The average of the incoming and outgoing directions at d[i], normalized.
            Vector2d v = new Vector2d((a.x + b.x) / 2.0f, (a.y + b.y) / 2.0f);
            v.Normalize();
            return v;
        }

		/// <summary>
		/// Assign parameter values to digitized point using
        /// relative distances between points.
		/// </summary>
        private static double[] ComputeInitialParametersForUValues(Point2d[] d, int first, int last)
        {
            int nPts = last - first + 1;
            double[] u = new double[nPts];
            u[0] = 0.0f;
            // Chord-length parameterization: for (0,0), (3,0), (3,4) the running lengths 0, 3, 7
            // normalize to 0, 3/7, 1.
            for (int i = (first + 1); i <= last; i++)
            {
                u[i - first] = u[i - first - 1] +
                               (d[i - 1] - d[i]).Length;
            }

            // The last element is divided by itself only on the final pass, so every earlier
            // division still uses the raw total length. If all points coincide the total is zero
            // and the results are NaN.
            for (int i = (first + 1); i <= last; i++)
            {
                u[i - first] = u[i - first] / u[last - first];
            }
            return u;
        }
		
		#region ComputeMaxError
		/// <summary>
        ///  ComputeMaxError :
        ///	Find the maximum squared distance of digitized 
		///   points to fitted curve.
        /// </summary>
        private static double ComputeMaxError(Point2d[] d, int first, int last, Point2d[] bezCurve, double[] u, out int splitPoint)
        {
            splitPoint = (last - first + 1) / 2;
            double maxDist = 0.0f;
            // Endpoints are interpolated exactly, so only interior points are measured; with >=
            // ties move the split to the later index.
            for (int i = (first + 1); i < last; i++)
            {
                Point2d P = BezInterpolate(3, bezCurve, u[i - first]);
                double dist = (P - d[i]).SquaredLength;
                if (dist >= maxDist)
                {
                    maxDist = dist;
                    splitPoint = i;
                }
            }

            // This is a squared distance.
            return maxDist;
        }

		private static double vdot(Vector2d v1, Vector2d v2)
		{
			return v1.x * v2.x + v1.y * v2.y;
		}
		#endregion
	}
}
