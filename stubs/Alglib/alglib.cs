// Stand-in for ALGLIB (alglib.sparse*): the sparse matrix and the sparse solver HeatIterative calls.
// The matrix is gathered as (row, column) -> value and the system is solved by CSparse's sparse LU (served package)
// instead of GMRES; terminationtype > 0 = solved.
using System.Collections.Generic;
using CSparse;
using CSparse.Double;
using CSparse.Double.Factorization;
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

    public static void sparsesolvegmres(sparsematrix a, double[] b, int k, double epsf, int maxits, out double[] x, out sparsesolverreport rep)
    {
        x = new double[b.Length];
        SparseLU.Create(a.crs, ColumnOrdering.MinimumDegreeAtPlusA, 1.0).Solve(b, x);
        rep = new sparsesolverreport { terminationtype = 1 };
    }
}
