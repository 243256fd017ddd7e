// Stand-in for ALGLIB (alglib.sparse*): the sparse matrix and the sparse GMRES solver HeatIterative calls.
// The matrix is gathered as (row, column) -> value and kept in CSparse's compressed storage (served package);
// the system is solved by restarted GMRES(k) with a Jacobi preconditioner; terminationtype 1 = converged, 5 = MaxIts reached.
using System;
using System.Collections.Generic;
using CSparse;
using CSparse.Double;
using CSparse.Storage;

public class alglib
{
    public class sparsematrix
    {
        internal int m, n;
        internal Dictionary<(int, int), double> values = new Dictionary<(int, int), double>();
        internal CompressedColumnStorage<double> crs;
    }

    public class sparsesolverreport
    {
        public int terminationtype;
    }

    public static void sparsecreate(int m, int n, out sparsematrix s)
    {
        s = new sparsematrix { m = m, n = n };
    }

    public static void sparseset(sparsematrix s, int i, int j, double v)
    {
        s.values[(i, j)] = v;
    }

    public static void sparseconverttocrs(sparsematrix s)
    {
        var c = new CoordinateStorage<double>(s.m, s.n, s.values.Count);
        foreach (var kv in s.values)
            c.At(kv.Key.Item1, kv.Key.Item2, kv.Value);
        s.crs = SparseMatrix.OfIndexed(c);
    }

    // solves A x = b; k = restart length, epsf = relative residual to reach, maxits = most matrix-vector products (0 = no limit)
    public static void sparsesolvegmres(sparsematrix a, double[] b, int k, double epsf, int maxits, out double[] x, out sparsesolverreport rep)
    {
        int n = b.Length, its = 0;
        x = new double[n];
        rep = new sparsesolverreport { terminationtype = 1 };
        var d = new double[n];
        for (int i = 0; i < n; i++)
            d[i] = a.values.TryGetValue((i, i), out double v) && v != 0 ? 1 / v : 1;
        double[] M(double[] v) { var y = new double[n]; a.crs.Multiply(v, y); for (int i = 0; i < n; i++) y[i] *= d[i]; return y; }
        double Dot(double[] p, double[] q) { double s = 0; for (int i = 0; i < n; i++) s += p[i] * q[i]; return s; }
        var pb = new double[n];
        for (int i = 0; i < n; i++) pb[i] = b[i] * d[i];
        double bn = Math.Sqrt(Dot(pb, pb));
        if (bn == 0) return;
        while (true)
        {
            var r = M(x);
            for (int i = 0; i < n; i++) r[i] = pb[i] - r[i];
            double beta = Math.Sqrt(Dot(r, r));
            // This stub only ever reports code 1 or 5, and it tests the Jacobi-scaled residual
            // against epsf times the scaled b. ALGLIB tests the plain residual against ||b|| and
            // can also stop with code 7 when rounding errors halt progress.
            if (beta <= epsf * bn) return;
            if (maxits > 0 && its >= maxits) { rep.terminationtype = 5; return; }
            var V = new double[k + 1][];
            var H = new double[k + 1, k];
            double[] cs = new double[k], sn = new double[k], g = new double[k + 1];
            V[0] = new double[n];
            for (int i = 0; i < n; i++) V[0][i] = r[i] / beta;
            g[0] = beta;
            int j = 0;
            while (j < k && (maxits <= 0 || its < maxits))
            {
                var w = M(V[j]);
                its++;
                for (int i = 0; i <= j; i++)
                {
                    H[i, j] = Dot(w, V[i]);
                    for (int l = 0; l < n; l++) w[l] -= H[i, j] * V[i][l];
                }
                H[j + 1, j] = Math.Sqrt(Dot(w, w));
                V[j + 1] = new double[n];
                if (H[j + 1, j] != 0)
                    for (int l = 0; l < n; l++) V[j + 1][l] = w[l] / H[j + 1, j];
                for (int i = 0; i < j; i++)
                {
                    double t = cs[i] * H[i, j] + sn[i] * H[i + 1, j];
                    H[i + 1, j] = -sn[i] * H[i, j] + cs[i] * H[i + 1, j];
                    H[i, j] = t;
                }
                double den = Math.Sqrt(H[j, j] * H[j, j] + H[j + 1, j] * H[j + 1, j]);
                cs[j] = H[j, j] / den;
                sn[j] = H[j + 1, j] / den;
                H[j, j] = den;
                H[j + 1, j] = 0;
                g[j + 1] = -sn[j] * g[j];
                g[j] *= cs[j];
                j++;
                if (Math.Abs(g[j]) <= epsf * bn)
                    break;
            }
            var y = new double[j];
            for (int i = j - 1; i >= 0; i--)
            {
                y[i] = g[i];
                for (int l = i + 1; l < j; l++) y[i] -= H[i, l] * y[l];
                y[i] /= H[i, i];
            }
            for (int i = 0; i < j; i++)
                for (int l = 0; l < n; l++) x[l] += y[i] * V[i][l];
        }
    }
}
