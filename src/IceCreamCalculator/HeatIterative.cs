using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace IceCreamCalculator
{
    /// <summary>
    /// Implicit finite-volume heat conduction over a voxel grid, with each step solved by ALGLIB's
    /// sparse GMRES.
    /// </summary>
    public class HeatIterative
    {

        /// <summary>
        /// Simulates heat transfer using ALGLIB with an implicit sparse solver and dynamic time steps to prevent overshoot.
        /// </summary>
        /// <param name="recipe">Defines thermo-properties (density, specific heat).</param>
        /// <param name="environment">Defines ambient conditions.</param>
        /// <param name="container">Defines geometry (for cylinder or box).</param>
        /// <param name="initialTemp">Initial temperature (Â°C).</param>
        /// <param name="targetTemp">Target temperature (Â°C).</param>
        /// <param name="xcnt">Number of cells in a quadrant (x-axis).</param>
        /// <param name="ycnt">Number of cells in a quadrant (y-axis).</param>
        /// <param name="zcnt">Number of cells in the axial direction.</param>
        /// <param name="simCallback">Called after each time step; returning false stops the simulation.</param>
        /// <param name="totalSimulationTime">Maximum simulation time (seconds).</param>
        /// <param name="tottime">Out parameter: Total simulated time (seconds).</param>
        /// <returns>The voxel grids recorded at each time step.</returns>
        public List<VoxelGrid> SimulateWithALGLIB(IceCreamRecipe recipe, RoomEnvironment environment,
            Container container, double initialTemp, double targetTemp,
            int xcnt, int ycnt, int zcnt, Func<VoxelGrid, int, Container, bool> simCallback, double totalSimulationTime, out double tottime)
        {
            tottime = 0;
            // Calculate convective heat transfer coefficients
            double htop = environment.GetHeatTransferCoefficient("TopSurface", container.BottomType, container.Material, !container.OpenTop);
            double hbot = environment.GetHeatTransferCoefficient("Bottom", container.BottomType, container.Material, !container.OpenTop);
            double hsweat = environment.GetHeatTransferCoefficient("Walls", container.BottomType, container.Material, !container.OpenTop);

            VoxelGrid voxelGrid = null;

            // A box passes its full X and Y sizes. A cylinder passes its radius instead.
            if (container.Box)
            {
                voxelGrid = new VoxelGrid(xcnt,ycnt,zcnt,container.XSize, container.YSize, container.Height);
            }
            else
            {
                voxelGrid = new VoxelGrid(xcnt,ycnt,zcnt,container.Diameter*0.5, container.Height);
            }

            // Example: a height of 0.2 m with zcnt 20 gives dz = 0.01 m. Partly filled cells scale
            // their volume by VolumeFraction below.
            double dx = container.XSize / xcnt;
            double dy = container.YSize / ycnt;
            double dz = container.Height / zcnt;

            foreach (var v in voxelGrid.Voxels)
            {
                v.Temperature = initialTemp;
            }

            // dt stays between 0.0001 and 8 s. It is halved when any voxel moves more than 0.1 °C
            // in one step; otherwise it grows by 20%. Example: starting at 1 s, it reaches the 8 s
            // cap after 12 stable steps.
            double dt = 1; // Initial time step
            double dt_max = 8;                 // Maximum time step (seconds)
            double dt_min = 0.0001;              // Minimum time step (seconds)
            double maxdtemp = 0.1;          // Maximum temperature change per time step (Â°C)

            double totalTime = 0;

            var sw = Stopwatch.StartNew();

            List<VoxelGrid> timeStampedGrids = new List<VoxelGrid>();

            voxelGrid.timeStamp = 0;
            timeStampedGrids.Add(new VoxelGrid(voxelGrid));

            while (totalTime < totalSimulationTime)
            {
                // Build system matrix
                int n = voxelGrid.Voxels.Length;
                // Only voxels with positive VolumeFraction get an unknown. indexMap maps a grid
                // index to a dense matrix row in 0..idx-1.
                var indexMap = new Dictionary<int, int>();
                int idx = 0;

                for (int i = 0; i < n; i++)
                {
                    if (voxelGrid.Voxels[i].VolumeFraction > 0)
                        indexMap[i] = idx++;
                }

                // Each row holds at most 6 neighbour entries plus the diagonal, hence idx*7.
                List<double> values = new List<double>(idx * 7);
                List<int> columns = new List<int>(idx * 7);
                int[] row_offsets = new int[idx + 1];
                double[] b_rhs = new double[idx];
                int nnz = 0;

                foreach (var pair in indexMap)
                {
                    int i = pair.Key;
                    int matIdx = pair.Value;
                    Voxel v = voxelGrid.Voxels[i];
                    // A row's entries are stored contiguously, neighbours first and the diagonal
                    // last. row_offsets[r] to row_offsets[r+1] bounds row r.
                    row_offsets[matIdx] = nnz;

                    // Properties are evaluated at the previous step's temperature, so each step
                    // solves a linear system.
                    double cp = recipe.CalculateSpecificHeatCapacity(v.Temperature);
                    double density = recipe.CalculateDensity(v.Temperature);
                    double volumeCell = v.VolumeFraction * dx * dy * dz;
                    double heatCapacity = cp * density * volumeCell;
                    // Implicit Euler form: heat capacity over dt multiplies the new temperature on
                    // the left and the old temperature on the right.
                    double A_ii = heatCapacity / dt;

                    double B_ii = heatCapacity * v.Temperature / dt;

                    // Internal neighbors
                    for (int f = 0; f < 6; f++)
                    {
                        int nbIdx = voxelGrid.GetNeighborIndex(v.Index, f);
                        if (nbIdx >= 0 && indexMap.ContainsKey(nbIdx))
                        {
                            Voxel nb = voxelGrid.Voxels[nbIdx];
                            int j = indexMap[nbIdx];

                            double kThis = recipe.CalculateThermalConductivity(v.Temperature);
                            double kNb = recipe.CalculateThermalConductivity(nb.Temperature);
                            double k_eff = (kThis * kNb) / (kThis + kNb); // Harmonic mean

                            double faceArea = v.FaceAreas[f];
                            // Faces 0-1 lie along x, 2-3 along y and 4-5 along z. The distance is
                            // the cell size on that axis.
                            double dist = (f < 2) ? dx : (f < 4) ? dy : dz;
                            double conductance = k_eff * faceArea / dist;

                            // Off-diagonal entry (0.5 weight for Crank-Nicolson)
                            values.Add(-conductance);
                            columns.Add(j);

                            // Update diagonal
                            A_ii += conductance;

                            // Update RHS with local explicit term
                            B_ii += conductance * (nb.Temperature - v.Temperature);

                            nnz++;
                        }
                    }

                    // Boundaries
                    int cz = voxelGrid.GetXYZ(v.Index).Item3;
                    // Convection to ambient adds hA to the diagonal and hA times ambient to the
                    // right side, which is hA(T_ambient - T_new).
                    if (cz == 0) // bottom
                    {
                        double hA = hbot * v.FaceAreas[4];
                        A_ii += hA;
                        B_ii += hA * environment.AmbientTemp;
                    }
                    if (cz == voxelGrid.zCnt - 1 ) // Top
                    {
                        double hA = htop * v.FaceAreas[5];
                        A_ii += hA;
                        B_ii += hA * environment.AmbientTemp;
                    }

                    // Check for open sides (missing neighbors or VolumeFraction = 0)
                    for (int f = 0; f < 4; f++)
                    {
                        int nbIdx = voxelGrid.GetNeighborIndex(v.Index, f);
                        bool isOpen = nbIdx < 0 || voxelGrid.Voxels[nbIdx].VolumeFraction == 0;
                        if (isOpen) // Treat open sides like outside boundary
                        {
                            double hA = hsweat * v.FaceAreas[f];
                            A_ii += hA;
                            B_ii += hA * environment.AmbientTemp;
                        }
                    }

                    // Store diagonal
                    values.Add(A_ii);
                    columns.Add(matIdx);
                    b_rhs[matIdx] = B_ii;
                    nnz++;
                }
                // The closing offset equals the total number of stored entries.
                row_offsets[idx] = nnz;

                // Solve using GMRES
                alglib.sparsematrix A;
                alglib.sparsecreate(idx, idx, out A);
                for (int row = 0; row < idx; row++)
                {
                    for (int j = row_offsets[row]; j < row_offsets[row + 1]; j++)
                    {
                        alglib.sparseset(A, columns[j], row, values[j]);
                    }
                }
                // sparsecreate builds hash-table storage. The solver needs CRS, so conversion must
                // follow the last sparseset.
                alglib.sparseconverttocrs(A);
                double[] solution;
                alglib.sparsesolverreport rep;
                // Restart 50, tolerance 1e-6, at most 100 iterations. On failure the loop stops
                // and the grids recorded so far are still returned.
                alglib.sparsesolvegmres(A, b_rhs, 50, 1e-6, 100, out solution, out rep);
                if (rep.terminationtype <= 0)
                {
                    Console.WriteLine("Solver failed: poor convergence");
                    break;
                }

                // Maximum temperature change among occupied voxels
                double maxTempChange = voxelGrid.Voxels
                    .Where(v => v.VolumeFraction > 0)
                    .Max(d => Math.Abs(d.Temperature - solution[indexMap[d.Index]]));

                // Update grid
                foreach (var pair in indexMap)
                {
                    // This must come after the change measurement above, which compares old
                    // temperatures with the solution.
                    voxelGrid.Voxels[pair.Key].Temperature = solution[pair.Value];
                }

                totalTime += dt;
                // The stamp is truncated to whole seconds, so steps shorter than 1 s can share a
                // stamp.
                voxelGrid.timeStamp = (int) totalTime;

                // Adjust timestep based on change
                if (maxTempChange > maxdtemp && dt > dt_min)
                {
                    // The step that overshot is kept. Only the next step uses the smaller dt.
                    dt = Math.Max(dt * 0.5, dt_min);        // Slow down if too much change
                }
                else if (maxTempChange <= maxdtemp && dt < dt_max)
                {
                    dt = Math.Min(dt * 1.2, dt_max);        // Speed up if stable
                }

                // Calculate minimum and maximum temperature across occupied voxels
                double minTemp = voxelGrid.Voxels
                    .Where(v => v.VolumeFraction > 0)
                    .Min(d => d.Temperature);

                double maxTemp = voxelGrid.Voxels
                    .Where(v => v.VolumeFraction > 0)
                    .Max(d => d.Temperature);

                // Store temperature grid for this time step
                if (!simCallback(voxelGrid, (int)totalTime, container))
                {
                    // A stop from the callback leaves the current state unrecorded.
                    break;
                }
                // voxelGrid keeps changing, so storing the reference would make every entry show
                // the final state.
                timeStampedGrids.Add(new VoxelGrid(voxelGrid)); // Deep copy to store state at this time step

                // Check if temperature target is reached
                if ((initialTemp < targetTemp && minTemp >= targetTemp) || // Heating: reached target
                    (initialTemp > targetTemp && maxTemp <= targetTemp))   // Cooling: reached target
                {
                    // Heating waits for the coldest filled voxel, cooling for the warmest. When
                    // initialTemp equals targetTemp, neither holds and the run ends only on time
                    // or callback.
                    break;                                   // Simulation complete
                }
            }
            tottime = totalTime;

            // Recorded stamps are unevenly spaced because dt varies. They are resampled in place
            // to even spacing.
            InterpolateVoxelGridsInline(timeStampedGrids);

            return timeStampedGrids;
        }

        /// <summary>
        /// Resamples N grids in place to N evenly spaced times from 0 to the last stamp, linearly
        /// between bracketing records. Example: stamps 0, 1, 3, 8 become 0, 8/3, 16/3, 8.
        /// </summary>
        public void InterpolateVoxelGridsInline(List<VoxelGrid> timeStampedGrids)
        {
            if (timeStampedGrids == null || timeStampedGrids.Count < 2)
                return; // Need at least 2 grids to interpolate

            double lastTime = timeStampedGrids[timeStampedGrids.Count - 1].timeStamp;

            // Original timestamps and temperatures, the interpolation sources while the grids are overwritten
            double[] sourceTimes = timeStampedGrids.Select(g => g.timeStamp).ToArray();
            double[][] sourceTemps = timeStampedGrids.Select(g => g.Voxels.Select(v => v.Temperature).ToArray()).ToArray();

            for (int i = 0; i < timeStampedGrids.Count; i++)
            {
                double newTime = (lastTime * i) / (timeStampedGrids.Count - 1);

                // Find the source grids (before and after newTime)
                double[] before = null;
                double[] after = null;
                double t0 = 0;
                double t1 = 0;

                for (int j = 0; j < sourceTimes.Length - 1; j++)
                {
                    // The first bracketing pair wins. Equal stamps give t1 == t0, and the weight
                    // then falls back to 0.
                    if (sourceTimes[j] <= newTime && sourceTimes[j + 1] >= newTime)
                    {
                        before = sourceTemps[j];
                        after = sourceTemps[j + 1];
                        t0 = sourceTimes[j];
                        t1 = sourceTimes[j + 1];
                        break;
                    }
                }

                // If grids are missing, only update the timestamp
                if (before == null || after == null)
                {
                    timeStampedGrids[i].timeStamp = newTime;
                    continue;
                }

                // Linear interpolation between 'before' and 'after'
                double weight = (t1 > t0) ? (newTime - t0) / (t1 - t0) : 0.0;

                // Update timestamp first
                timeStampedGrids[i].timeStamp = newTime;

                // Parallel interpolate each voxel
                Parallel.For(0, timeStampedGrids[i].Voxels.Length, idx =>
                {
                    double temp0 = before[idx];
                    double temp1 = after[idx];
                    timeStampedGrids[i].Voxels[idx].Temperature = temp0 + weight * (temp1 - temp0);
                });
            }
        }

        private double interpolateTempScaleXY(List<KeyValuePair<double, double>> xy, double x)
        {
            var sortedPoints = xy.OrderBy(p => p.Key).ToList();
            var prev = sortedPoints.LastOrDefault(p => p.Key <= x);
            var next = sortedPoints.FirstOrDefault(p => p.Key >= x);
            return Interpolate(prev.Key, prev.Value, next.Key, next.Value, x);
        }

        /// <summary>
        /// Straight line through both points, extrapolating outside them. Example: (0,10) and
        /// (10,20) at x = 5 give 15. x1 must differ from x0.
        /// </summary>
        public static double Interpolate(double x0, double y0, double x1, double y1, double x)
        {
            return y0 + (y1 - y0) * ((x - x0) / (x1 - x0));
        }

        private double maxTemp(Voxel[] arr)
        {
            var maxTemp =
                arr
                    .AsParallel()
                    .Max(d => d.Temperature); // in parallel find max

            return maxTemp;
        }

        private double minTemp(Voxel[] arr)
        {
            var minTemp =
                arr
                    .AsParallel()
                    .Min(d => d.Temperature); // compute in parallel

            return minTemp;

        }
    }
}
