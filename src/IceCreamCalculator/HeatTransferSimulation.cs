/*
 * Advances a 3D temperature field on a regular voxel grid with implicit backward-Euler steps.
 * Conductivity, density and heat capacity come from the recipe, evaluated at each voxel's current
 * temperature. The constructor creates the voxels and a compressed-column sparse matrix whose
 * pattern InitializeMatrix fixes once. Each step, UpdateMatrixElements refills the matrix values
 * and the right-hand side from the current temperatures, then SimulateLU or Simulate solves the
 * system and writes the result back into the voxels. Convection to the ambient temperature on the
 * outer faces enters only the right-hand side and uses the previous step's temperature.
 */
using System;
using System.Linq;
using System.Text;
using CSparse;
using CSparse.Double;
using CSparse.Double.Factorization;
using CSparse.Storage;

namespace IceCreamCalculator
{
    public class HeatTransferSimulation
    {
        /// <summary>
        /// Index equals the voxel's position in the voxels array, and X, Y, Z are its grid
        /// coordinates; InitializeMatrix assigns all four.
        /// </summary>
        private class Voxel
        {
            public double Temperature { get; set; }
            public int Index { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public int Z { get; set; }
        }

        private Voxel[] voxels;
        /// <summary>
        /// Column i holds the couplings of voxel i. Its pattern never changes after
        /// InitializeMatrix; only values are rewritten each step.
        /// </summary>
        private SparseMatrix matrix;
        private double[] vector;

        private double ambientTemp;
        /// <summary>
        /// Heat transfer coefficients for the top face (z = zr-1), the bottom face (z = 0) and the
        /// four side faces.
        /// </summary>
        private double hTop, hBottom, hSide;

        private int xr;
        private int yr;
        private int zr;

        /// <summary>
        /// Edge lengths of one voxel: the total size divided by the voxel count along that axis.
        /// </summary>
        private double xd; // in meters
        private double yd;
        private double zd;

        private IceCreamRecipe recipe;

        public HeatTransferSimulation(int xVoxels, int yVoxels, int zVoxels, double xSize, double ySize, double zSize,
                                     double ambientTemp, double hTop, double hBottom, double hSide, IceCreamRecipe recipe,
                                     double initialTemp)
        {
            this.xr = xVoxels;
            this.yr = yVoxels;
            this.zr = zVoxels;
            this.xd = xSize / xVoxels;
            this.yd = ySize / yVoxels;
            this.zd = zSize / zVoxels;
            this.ambientTemp = ambientTemp;
            this.hTop = hTop;
            this.hBottom = hBottom;
            this.hSide = hSide;
            this.recipe = recipe;
            int totalVoxels = xVoxels * yVoxels * zVoxels;
            voxels = new Voxel[totalVoxels];
            for (int i = 0; i < totalVoxels; i++)
            {
                voxels[i] = new Voxel { Temperature = initialTemp };
            }
            vector = new double[totalVoxels];
            // Must follow the voxel allocation, because InitializeMatrix writes each voxel's index
            // and coordinates.
            InitializeMatrix();
        }

        /// <summary>
        /// Builds the pattern in compressed-column form. Column i lists voxel i's existing
        /// neighbours in the order x-1, x+1, y-1, y+1, z-1, z+1, followed by the diagonal i, all
        /// with value 0. In a 2x2x2 grid every voxel has three neighbours, so nnz ends at 8*4 = 32
        /// of the 56 reserved slots.
        /// </summary>
        private void InitializeMatrix()
        {
            int N = xr * yr * zr;
            matrix = new SparseMatrix(N, N, N * 7); // Максимум 7 ненулевых элементов на строку

            int nnz = 0;
            for (int z = 0; z < zr; z++)
            {
                for (int y = 0; y < yr; y++)
                {
                    for (int x = 0; x < xr; x++)
                    {
                        // Flattened index with x fastest. In a 4x3 layer, voxel (1, 2, 1) gets 1 +
                        // 2*4 + 1*12 = 21. UpdateMatrixElements uses the same formula.
                        int i = x + y * xr + z * xr * yr;
                        voxels[i].Index = i;
                        voxels[i].X = x;
                        voxels[i].Y = y;
                        voxels[i].Z = z;
                        // Marks where column i starts. ColumnPointers[N], set after the loops,
                        // closes the last column.
                        matrix.ColumnPointers[i] = nnz;
                        if (x > 0) AddMatrixElement(i, i - 1, ref nnz);
                        if (x < xr - 1) AddMatrixElement(i, i + 1, ref nnz);
                        if (y > 0) AddMatrixElement(i, i - xr, ref nnz);
                        if (y < yr - 1) AddMatrixElement(i, i + xr, ref nnz);
                        if (z > 0) AddMatrixElement(i, i - xr * yr, ref nnz);
                        if (z < zr - 1) AddMatrixElement(i, i + xr * yr, ref nnz);
                        matrix.RowIndices[nnz] = i;
                        matrix.Values[nnz] = 0;
                        nnz++;
                    }
                }
            }
            matrix.ColumnPointers[N] = nnz;
        }

        /// <summary>
        /// Appends one entry at position nnz for the given row with value 0 and advances nnz. The
        /// caller's ColumnPointers entry determines which column it belongs to.
        /// </summary>
        private void AddMatrixElement(int col, int row, ref int nnz)
        {
            matrix.RowIndices[nnz] = row;
            matrix.Values[nnz] = 0;
            nnz++;
        }

        /// <summary>
        /// Averages the conductivities at the two voxels' temperatures. The mean is the same from
        /// either side, so entries (i, n) and (n, i) get equal values and the matrix stays
        /// symmetric.
        /// </summary>
        private double FaceConductivity(double k, int neighbour)
        {
            double kn = recipe.CalculateThermalConductivity(voxels[neighbour].Temperature);
            return 0.5 * (k + kn);
        }

        /// <summary>
        /// Refills every stored value and the right-hand side for one step. With C = rho*cp*volume
        /// and face conductance G = k_face*area/distance, voxel i's equation is (C/dt + sum G)*T_i
        /// - sum G*T_n = C*T_old/dt plus convection. For example, C/dt = 100 with two neighbours of
        /// G = 5 gives a diagonal of 110 and off-diagonals of -5. The neighbour conditions must
        /// match InitializeMatrix, or FindMatrixIndex throws.
        /// </summary>
        private void UpdateMatrixElements(double timeStep)
        {
            for (int z = 0; z < zr; z++)
            {
                for (int y = 0; y < yr; y++)
                {
                    for (int x = 0; x < xr; x++)
                    {
                        int i = x + y * xr + z * xr * yr;
                        double temp = voxels[i].Temperature;
                        // Свойства материала
                        double k = recipe.CalculateThermalConductivity(temp);
                        double rho = recipe.CalculateDensity(temp);
                        double cp = recipe.CalculateSpecificHeatCapacity(temp);
                        double voxelVolume = xd * yd * zd;
                        double voxelMass = rho * cp * voxelVolume;
                        double diagElement = voxelMass / timeStep;

                        // Устанавливаем элементы для соседей
                        int idx;

                        if (x > 0)
                        {
                            int left = i - 1;
                            // The x-face conductance is face area yd*zd over centre distance xd.
                            // The y and z faces below follow the same pattern with their own area
                            // and distance.
                            double conduction = FaceConductivity(k, left) * yd * zd / xd;
                            idx = FindMatrixIndex(i, left);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        if (x < xr - 1)
                        {
                            int right = i + 1;
                            double conduction = FaceConductivity(k, right) * yd * zd / xd;
                            idx = FindMatrixIndex(i, right);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        if (y > 0)
                        {
                            int front = i - xr;
                            double conduction = FaceConductivity(k, front) * xd * zd / yd;
                            idx = FindMatrixIndex(i, front);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        if (y < yr - 1)
                        {
                            int back = i + xr;
                            double conduction = FaceConductivity(k, back) * xd * zd / yd;
                            idx = FindMatrixIndex(i, back);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        if (z > 0)
                        {
                            int bottom = i - xr * yr;
                            double conduction = FaceConductivity(k, bottom) * xd * yd / zd;
                            idx = FindMatrixIndex(i, bottom);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        if (z < zr - 1)
                        {
                            int top = i + xr * yr;
                            double conduction = FaceConductivity(k, top) * xd * yd / zd;
                            idx = FindMatrixIndex(i, top);
                            matrix.Values[idx] = -conduction;
                            diagElement += conduction;
                        }

                        // The diagonal is written last, once every neighbour's conductance has
                        // been added to it.
                        idx = FindMatrixIndex(i, i);
                        matrix.Values[idx] = diagElement;

                        // Устанавливаем вектор
                        vector[i] = voxelMass * temp / timeStep;

                        // Конвекция
                        if (z == 0)
                        {
                            // Convection uses the previous temperature, so it is explicit while
                            // conduction is implicit. A voxel collects one term per outer face it
                            // touches, so a corner voxel gets three.
                            vector[i] += hBottom * (ambientTemp - temp) * xd * yd;
                        }
                        if (z == zr - 1)
                        {
                            vector[i] += hTop * (ambientTemp - temp) * xd * yd;
                        }
                        if (x == 0)
                        {
                            vector[i] += hSide * (ambientTemp - temp) * zd * yd;
                        }
                        if (x == xr - 1)
                        {
                            vector[i] += hSide * (ambientTemp - temp) * zd * yd;
                        }
                        if (y == 0)
                        {
                            vector[i] += hSide * (ambientTemp - temp) * zd * xd;
                        }
                        if (y == yr - 1)
                        {
                            vector[i] += hSide * (ambientTemp - temp) * zd * xd;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans column col's stored entries, at most seven, for the given row. It throws when the
        /// pair is not in the pattern built by InitializeMatrix.
        /// </summary>
        private int FindMatrixIndex(int col, int row)
        {
            for (int idx = matrix.ColumnPointers[col]; idx < matrix.ColumnPointers[col + 1]; idx++)
            {
                if (matrix.RowIndices[idx] == row)
                {
                    return idx;
                }
            }
            throw new InvalidOperationException($"{Program.LocalizationManager.GetString("matrixElementNotFound")}({col}, {row})"); 
        }

        /// <summary>
        /// Refactorizes with a sparse LU in natural column ordering at every step, because the
        /// values change with temperature. The temperatures array receives the solution.
        /// </summary>
        public void SimulateLU(double deltaTime, int timeSteps)
        {
            for (int t = 0; t < timeSteps; t++)
            {
                // Обновляем матрицу и вектор
                UpdateMatrixElements(deltaTime);

                // Создаём LU-разложение
                var lu = SparseLU.Create(matrix, ColumnOrdering.Natural, 1e-12);

                // Решаем систему LU * T = B
                double[] temperatures = voxels.Select(v => v.Temperature).ToArray();
                lu.Solve(vector, temperatures);

                // Обновляем температуры
                for (int i = 0; i < voxels.Length; i++)
                {
                    voxels[i].Temperature = temperatures[i];
                }

                // Выводим минимальную и максимальную температуру
                Console.WriteLine(string.Format(Program.LocalizationManager.GetString("timeStepTemp"), 
                                               t, voxels.Min(v => v.Temperature), voxels.Max(v => v.Temperature)));
            }
        }

        /// <summary>
        /// Same stepping as SimulateLU but uses the conjugate gradient solver, starting each solve
        /// from the current temperatures. A step that reaches maxIterations still writes back the
        /// last iterate.
        /// </summary>
        public void Simulate(double deltaTime, int timeSteps, double tolerance, int maxIterations)
        {
            for (int t = 0; t < timeSteps; t++)
            {
                // Обновляем матрицу и вектор
                UpdateMatrixElements(deltaTime);

                // Начальное приближение
                double[] temperatures = voxels.Select(v => v.Temperature).ToArray();
                ConjugateGradient(matrix, vector, temperatures, tolerance, maxIterations);

                // Обновляем температуры
                for (int i = 0; i < voxels.Length; i++)
                {
                    voxels[i].Temperature = temperatures[i];
                }

                // Выводим минимальную и максимальную температуру
                Console.WriteLine(string.Format(Program.LocalizationManager.GetString("timeStepTemp"), 
                                                t, voxels.Min(v => v.Temperature), voxels.Max(v => v.Temperature)));
            }
        }

        /// <summary>
        /// Lists every stored entry as column, row and value, separated by the localized comma, one
        /// line each in storage order.
        /// </summary>
        private string PrintMatrix()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < matrix.ColumnCount; i++)
            {
                for (int idx = matrix.ColumnPointers[i]; idx < matrix.ColumnPointers[i + 1]; idx++)
                {
                    int row = matrix.RowIndices[idx];
                    double value = matrix.Values[idx];
                    sb.AppendLine($"{i}{Program.LocalizationManager.GetString("comma")}{row}{Program.LocalizationManager.GetString("comma")}{value}");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Unpreconditioned conjugate gradient, which needs A symmetric positive definite.
        /// UpdateMatrixElements keeps A symmetric, and with positive material properties each
        /// diagonal exceeds the sum of its off-diagonal magnitudes. x is both the starting guess
        /// and the output and is updated in place. The loop stops once the residual's Euclidean
        /// norm falls below tol, otherwise after maxIter iterations with a message.
        /// </summary>
        private static void ConjugateGradient(SparseMatrix A, double[] b, double[] x, double tol, int maxIter)
        {
            int n = b.Length;
            double[] r = new double[n]; // Residual
            double[] p = new double[n]; // Direction
            double[] Ap = new double[n]; // A * p

            // r = b - A * x
            A.Multiply(x, r);
            for (int i = 0; i < n; i++)
            {
                r[i] = b[i] - r[i];
            }
            Array.Copy(r, p, n);

            double rsOld = 0;
            for (int i = 0; i < n; i++)
            {
                rsOld += r[i] * r[i];
            }

            for (int i = 0; i < maxIter; i++)
            {
                // Ap = A * p
                A.Multiply(p, Ap);

                // alpha = (r, r) / (p, Ap)
                double pAp = 0;
                for (int j = 0; j < n; j++)
                {
                    pAp += p[j] * Ap[j];
                }
                double alpha = rsOld / pAp;

                // x = x + alpha * p
                for (int j = 0; j < n; j++)
                {
                    x[j] += alpha * p[j];
                }

                // r = r - alpha * Ap
                for (int j = 0; j < n; j++)
                {
                    r[j] -= alpha * Ap[j];
                }

                // Проверяем сходимость
                double norm = 0;
                for (int j = 0; j < n; j++)
                {
                    norm += r[j] * r[j];
                }
                if (Math.Sqrt(norm) < tol)
                {
                    Console.WriteLine(string.Format(Program.LocalizationManager.GetString("conjugateGradientConverged"), i + 1));
                    return;
                }

                // beta = (r_new, r_new) / (r_old, r_old)
                double beta = norm / rsOld;

                // p = r + beta * p
                for (int j = 0; j < n; j++)
                {
                    p[j] = r[j] + beta * p[j];
                }

                // norm already holds the new residual's squared length, so it becomes rsOld for
                // the next alpha and beta.
                rsOld = norm;
            }

            Console.WriteLine(Program.LocalizationManager.GetString("conjugateGradientConvergeFailed"));
        }
    }
}
