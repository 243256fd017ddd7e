namespace DALVEREX.Telnora;

using System;
using System.Collections.Generic;

/// <summary>
/// Grid consists of cells. Used to accelerate any operations with geometry.
/// </summary>
public class GeometryGrid3d<T> where T : IExtents3d
{
    /// <summary>
    /// A cell stays null until an item lands in it. Each entry stores the item's extents for the
    /// overlap test in Collect.
    /// </summary>
    private List<Pair<Extents3d, T>>[,,] cells;
    private Extents3d box;
    /// <summary>
    /// The union of all added items' extents. It can reach beyond box, which alone fixes the cell
    /// layout.
    /// </summary>
    private Extents3d ext;
    public int xcnt = 0, ycnt = 0, zcnt = 0;

    /// <summary>
    /// Keeps every Add call, duplicates included, and Count counts them.
    /// </summary>
    private List<T> items = new List<T>();

    public Extents3d Extents
    {
        get { return new Extents3d(ext); }
    }

    public GeometryGrid3d()
    {
        ext = new Extents3d();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public GeometryGrid3d(GeometryGrid3d<T> g)
    {
        ext = new Extents3d();

        // Item references are shared. Cell lists and their extents are new, and null cells stay
        // null.
        items.AddRange(g.items);
        ext = new Extents3d(g.ext);
        box = new Extents3d(g.box);
        xcnt = g.xcnt;
        ycnt = g.ycnt;
        zcnt = g.zcnt;
        cells = new List<Pair<Extents3d, T>>[xcnt, ycnt, zcnt];
        for (int i = 0; i < xcnt; i++)
        {
            for (int j = 0; j < ycnt; j++)
            {
                for (int k = 0; k < zcnt; k++)
                {
                    if (g.cells[i, j, k] != null)
                    {
                        cells[i, j, k] = new List<Pair<Extents3d, T>>();

                        foreach (Pair<Extents3d, T> geom in g.cells[i, j, k])
                        {
                            cells[i, j, k].Add(new Pair<Extents3d, T>(new Extents3d(geom.First), geom.Second));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates grid with specified bounding box and preferred size of the cell.
    /// </summary>
    /// <param name="box">Bounding box of the grid.</param>
    /// <param name="cnt">Preferred size of the cell.</param>
    public GeometryGrid3d(Extents3d box, int cnt)
    {
        ext = new Extents3d();

        // psize is the longest side divided by cnt, so cnt is the cell count along the longest
        // side. Example: a 100×50×10 box with cnt = 10 gives psize 10 and counts 10, 5, 1.
        double psize = Math.Max(box.DX, Math.Max(box.DY, box.DZ)) / cnt;
        this.xcnt = (int)(box.DX / psize);
        this.ycnt = (int)(box.DY / psize);
        this.zcnt = (int)(box.DZ / psize);

        // A flat axis, or cnt = 0 (psize becomes infinite), gives 0 here; one layer of cells is
        // kept.
        if (this.xcnt <= 0)
        {
            this.xcnt = 1;
        }

        if (this.ycnt <= 0)
        {
            this.ycnt = 1;
        }

        if (this.zcnt <= 0)
        {
            this.zcnt = 1;
        }

        Reset(box, this.xcnt, this.ycnt, this.zcnt);
        this.cells = new List<Pair<Extents3d, T>>[this.xcnt, this.ycnt, this.zcnt];
    }

    /// <summary>
    /// Creates grid with specified bounding box and cell size.
    /// </summary>
    /// <param name="box">Bounding box of the grid.</param>
    /// <param name="xcnt">Cells number X-direction.</param>
    /// <param name="ycnt">Cells number Y-direction.</param>
    /// <param name="zcnt">Cells number Z-direction.</param>
    public GeometryGrid3d(Extents3d box, int xcnt, int ycnt, int zcnt)
    {
        ext = new Extents3d();

        Reset(box, xcnt, ycnt, zcnt);
        this.cells = new List<Pair<Extents3d, T>>[xcnt, ycnt, zcnt];
    }

    /// <summary>
    /// Total number of geometry in the grid.
    /// </summary>
    public int Count
    {
        get { return items.Count; }
    }

    /// <summary>
    /// Resets the structure with specified parameters and removes all geometry stored in it.
    /// </summary>
    /// <param name="box">Bounding box of the grid.</param>
    /// <param name="cnt">Desired size of the cell.</param>
    public void Reset(Extents3d box, int cnt)
    {
        this.box = box;

        double psize = Math.Max(box.DX, Math.Max(box.DY, box.DZ)) / cnt;
        this.xcnt = (int)(box.DX / psize);
        this.ycnt = (int)(box.DY / psize);
        this.zcnt = (int)(box.DZ / psize);

        if (this.xcnt <= 0)
        {
            this.xcnt = 1;
        }

        if (this.ycnt <= 0)
        {
            this.ycnt = 1;
        }

        if (this.zcnt <= 0)
        {
            this.zcnt = 1;
        }

        Reset(box, this.xcnt, this.ycnt, this.zcnt);
        this.cells = new List<Pair<Extents3d, T>>[this.xcnt, this.ycnt, this.zcnt];
    }

    /// <summary>
    /// Resets the structure with specified parameters and removes all geometry stored in it.
    /// </summary>
    /// <param name="box">Bounding box of the grid.</param>
    /// <param name="xcnt">Desired cells number X-direction.</param>
    /// <param name="ycnt">Desired cells number Y-direction.</param>
    /// <param name="zcnt">Desired cells number Z-direction.</param>
    public void Reset(Extents3d box, int xcnt, int ycnt, int zcnt)
    {
        this.box = box;
        this.xcnt = xcnt;
        this.ycnt = ycnt;
        this.zcnt = zcnt;
        // ext is not cleared, so Extents still covers items added before the reset.
        items = new List<T>();
        this.cells = new List<Pair<Extents3d, T>>[xcnt, ycnt, zcnt];
    }

    /// <summary>
    /// Adds geometries into the grid.
    /// </summary>
    /// <param name="lst">A list of items to be added to the grid.</param>
    public void Add(List<T> lst)
    {
        foreach (T obj in lst)
        {
            Add(obj);
        }
    }

    /// <summary>
    /// Adds geometry into the grid.
    /// </summary>
    /// <param name="pl">A primitive item to be added to the grid.</param>
    public void Add(T pl)
    {
        // Recorded even when it lies outside box.
        items.Add(pl);

        // Cell index = fraction of the box × count, truncated. Example: box X 0..100, xcnt = 10,
        // item X 23..41 gives fx = 2, tx = 4. An item ending exactly at the max gives xcnt, which
        // the clamp below pulls back.
        int fx = (int)(((pl.Extents.MinPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int tx = (int)(((pl.Extents.MaxPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int fy = (int)(((pl.Extents.MinPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int ty = (int)(((pl.Extents.MaxPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int fz = (int)(((pl.Extents.MinPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);
        int tz = (int)(((pl.Extents.MaxPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);

        Extents3d pl_ext = pl.Extents;
        ext.Append(pl_ext);

        // Items that lie partly or wholly outside box are stored in the border cells, so queries
        // near the border still find them.
        fx = Calc.Clamp(fx, 0, xcnt - 1);
        tx = Calc.Clamp(tx, 0, xcnt - 1);
        fy = Calc.Clamp(fy, 0, ycnt - 1);
        ty = Calc.Clamp(ty, 0, ycnt - 1);
        fz = Calc.Clamp(fz, 0, zcnt - 1);
        tz = Calc.Clamp(tz, 0, zcnt - 1);

        // Triangles are tested against each cell box and go only into cells they touch. Other
        // types fill every cell of their bounding-box range.
        if (pl is Triangle3d)
        {
            Triangle3d tri = pl as Triangle3d;

            for (int i = fx; i <= tx; i++)
            {
                for (int j = fy; j <= ty; j++)
                {
                    for (int k = fz; k <= tz; k++)
                    {
                        Extents3d target = this.GetBox(i, j, k);
                        if (tri.Intersects(target))
                        {
                            if (this.cells[i, j, k] == null)
                            {
                                this.cells[i, j, k] = new List<Pair<Extents3d, T>>();
                            }

                            this.cells[i, j, k].Add(new Pair<Extents3d, T>(pl_ext, pl));
                        }
                    }
                }
            }

            // Keeps the triangle out of the bounding-box loop below.
            return;
        }

        for (int i = fx; i <= tx; i++)
        {
            for (int j = fy; j <= ty; j++)
            {
                for (int k = fz; k <= tz; k++)
                {
                    if (this.cells[i, j, k] == null)
                    {
                        this.cells[i, j, k] = new List<Pair<Extents3d, T>>();
                    }

                    this.cells[i, j, k].Add(new Pair<Extents3d, T>(pl_ext, pl));
                }
            }
        }
    }

    /// <summary>
    /// Collects in the grid all geometry located inside the sphere with specified center and radius.
    /// </summary>
    /// <param name="x">X-component of the sphere's center.</param>
    /// <param name="y">Y-component of the sphere's center.</param>
    /// <param name="z">Z-component of the sphere's center.</param>
    /// <param name="dist">Radius of the sphere.</param>
    public List<T> Collect(double x, double y, double z, double dist)
    {
        // A cube, not a sphere: items whose extents only reach its corners, beyond dist, are
        // returned too.
        Extents3d ext = new Extents3d(x - dist, y - dist, z - dist, x + dist, y + dist, z + dist);
        return Collect(ext);
    }

    /// <summary>
    /// DX of the grid cell.
    /// </summary>
    public double BoxDX
    {
        get { return this.box.DX / xcnt; }
    }

    /// <summary>
    /// DY of the grid cell.
    /// </summary>
    public double BoxDY
    {
        get { return this.box.DY / ycnt; }
    }

    /// <summary>
    /// DZ of the grid cell.
    /// </summary>
    public double BoxDZ
    {
        get { return this.box.DZ / zcnt; }
    }

    /// <summary>
    /// Get bounding box of the grid cell with specified indexes.
    /// </summary>
    /// <param name="x">Grid cell X-index.</param>
    /// <param name="y">Grid cell Y-index.</param>
    /// <param name="z">Grid cell Z-index.</param>
    /// <returns>Bounding box of the grid cell.</returns>
    public Extents3d GetBox(int x, int y, int z)
    {
        // Cell i spans [min + i·BoxDX, min + (i+1)·BoxDX]; neighbours share faces. Example: min 0,
        // BoxDX 10, i = 2 gives 20..30.
        return new Extents3d(
            this.box.MinPoint.X + (x + 0) * BoxDX,
            this.box.MinPoint.Y + (y + 0) * BoxDY,
            this.box.MinPoint.Z + (z + 0) * BoxDZ,
            this.box.MinPoint.X + (x + 0) * BoxDX + BoxDX,
            this.box.MinPoint.Y + (y + 0) * BoxDY + BoxDY,
            this.box.MinPoint.Z + (z + 0) * BoxDZ + BoxDZ);
    }

    /// <summary>
    /// Checks if the grid cell is empty.
    /// </summary>
    /// <param name="x">Grid cell X-index.</param>
    /// <param name="y">Grid cell Y-index.</param>
    /// <param name="z">Grid cell Z-index.</param>
    /// <returns>True if cell is empty.</returns>
    public bool IsEmpty(int x, int y, int z)
    {
        // null means no item ever landed in the cell.
        return cells[x, y, z] == null || cells[x, y, z].Count <= 0;
    }

    /// <summary>
    /// Returns geometry stored in the grid cell with specified indexes.
    /// </summary>
    /// <param name="x">Grid cell X-index.</param>
    /// <param name="y">Grid cell Y-index.</param>
    /// <param name="z">Grid cell Z-index.</param>
    /// <returns>List of all geometry stored in the specified grid cell.</returns>
    public List<Pair<Extents3d, T>> GetTriangles(int x, int y, int z)
    {
        // May be null. The list is the grid's own, so changing it changes the grid.
        return cells[x, y, z];
    }

    /// <summary>
    /// Traverses the grid according to the ray with specified parameters and sends all nearest cells and geometry to the specified callback delegate.
    /// </summary>
    /// <param name="start">Start point of the ray.</param>
    /// <param name="dir">Direction of the ray.</param>
    /// <param name="callback">Delegate that is called when an element is found along the path of the ray. Geometry, Grid cell X-index, Grid cell Y-index, Grid cell Z-index.</param>
    /// <remarks>Traverse callback arguments - a geometry item, an index X, an index Y, an index Z. Returns true if an element is found and traversing is terminated.</remarks>
    public bool Traverse(Point3d start, Vector3d dir, Func<T, int, int, int, bool> callback)
    {
        // end only fixes the direction. The walk is not cut at end; it runs until it leaves the
        // grid. A start outside the grid visits nothing and returns false.
        Point3d end = start + dir;
        double pos_x1 = ((start.x - this.box.MinPoint.X) / this.BoxDX);
        double pos_y1 = ((start.y - this.box.MinPoint.Y) / this.BoxDY);
        double pos_z1 = ((start.z - this.box.MinPoint.Z) / this.BoxDZ);
        double pos_x2 = ((end.x - this.box.MinPoint.X) / this.BoxDX);
        double pos_y2 = ((end.y - this.box.MinPoint.Y) / this.BoxDY);
        double pos_z2 = ((end.z - this.box.MinPoint.Z) / this.BoxDZ);
        double dx = Math.Abs(pos_x2 - pos_x1);
        double dy = Math.Abs(pos_y2 - pos_y1);
        double dz = Math.Abs(pos_z2 - pos_z1);
        // Floor, not a cast, so positions below the box give negative indices and end the loop.
        int sx = (int)Math.Floor(pos_x1);
        int sy = (int)Math.Floor(pos_y1);
        int sz = (int)Math.Floor(pos_z1);
        // A zero delta gives +infinity, so that axis never wins the step choice below.
        double dtx = 1d / dx;
        double dty = 1d / dy;
        double dtz = 1d / dz;

        int next_x, next_y, next_z;
        double next_value_x, next_value_y, next_value_z;

        //Calculate steps

        if (dx == 0)
        {
            next_x = 0;
            next_value_x = dtx;
        }
        else if (pos_x2 > pos_x1)
        {
            next_x = 1;
            // Distance to the next cell boundary, in dir-parameter units. Example: pos_x1 = 2.3,
            // pos_x2 = 6.3 give dx = 4, dtx = 0.25, and the first boundary at 0.7 × 0.25 = 0.175.
            next_value_x = (Math.Floor(pos_x1) + 1 - pos_x1) * dtx;
        }
        else
        {
            next_x = -1;
            // A start exactly on a boundary gives 0, so the first step is taken at once.
            next_value_x = (pos_x1 - Math.Floor(pos_x1)) * dtx;
        }

        if (dy == 0)
        {
            next_y = 0;
            next_value_y = dty;
        }
        else if (pos_y2 > pos_y1)
        {
            next_y = 1;
            next_value_y = (Math.Floor(pos_y1) + 1 - pos_y1) * dty;
        }
        else
        {
            next_y = -1;
            next_value_y = (pos_y1 - Math.Floor(pos_y1)) * dty;
        }

        if (dz == 0)
        {
            next_z = 0;
            next_value_z = dtz;
        }
        else if (pos_z2 > pos_z1)
        {
            next_z = 1;
            next_value_z = (Math.Floor(pos_z1) + 1 - pos_z1) * dtz;
        }
        else
        {
            next_z = -1;
            next_value_z = (pos_z1 - Math.Floor(pos_z1)) * dtz;
        }

        // Traversal loop
        Set<T> ret_pls = new Set<T>();

        while (!(sx < 0 || sx >= xcnt || sy < 0 || sy >= ycnt || sz < 0 || sz >= zcnt))
        {
            List<Pair<Extents3d, T>> lst = cells[sx, sy, sz];

            if (lst != null)
            {
                foreach (var pair in lst)
                {
                    if (!ret_pls.Contains(pair.Second))
                    {
                        // True stops the walk and returns true. Items arrive in cell order along
                        // the ray, then in insertion order within a cell.
                        if (callback(pair.Second, sx, sy, sz))
                        {
                            return true;
                        }

                        ret_pls.Add(pair.Second);
                    }
                }
            }

            // A zero direction visits only the start cell.
            if (next_x == 0 && next_y == 0 && next_z == 0)
            {
                break;
            }

            // Steps along the axis whose boundary is crossed first; ties go to x, then y.
            if (next_value_x <= next_value_y && next_value_x <= next_value_z)
            {
                sx = sx + next_x;
                next_value_x = next_value_x + dtx;
            }
            else if (next_value_y <= next_value_x && next_value_y <= next_value_z)
            {
                sy = sy + next_y;
                next_value_y = next_value_y + dty;
            }
            else // next_value_z < next_value_x && next_value_z < next_value_y
            {
                sz = sz + next_z;
                next_value_z = next_value_z + dtz;
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the grid geometry located inside the specified bounding box.
    /// </summary>
    /// <param name="bb">Bounding box.</param>
    /// <returns>List of geometry items collected from the grid.</returns>
    public List<T> Collect(Extents3d bb)
    {
        // A grid from the default constructor has zero counts and no cells.
        if (xcnt <= 0 || ycnt <= 0 || zcnt <= 0)
        {
            return new List<T>();
        }

        int fx = (int)(((bb.MinPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int tx = (int)(((bb.MaxPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int fy = (int)(((bb.MinPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int ty = (int)(((bb.MaxPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int fz = (int)(((bb.MinPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);
        int tz = (int)(((bb.MaxPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);

        fx = Calc.Clamp(fx, 0, xcnt - 1);
        tx = Calc.Clamp(tx, 0, xcnt - 1);
        fy = Calc.Clamp(fy, 0, ycnt - 1);
        ty = Calc.Clamp(ty, 0, ycnt - 1);
        fz = Calc.Clamp(fz, 0, zcnt - 1);
        tz = Calc.Clamp(tz, 0, zcnt - 1);

        Set<T> ret_list = new Set<T>();

        for (int i = fx; i <= tx; i++)
        {
            for (int j = fy; j <= ty; j++)
            {
                for (int k = fz; k <= tz; k++)
                {
                    List<Pair<Extents3d, T>> lst = cells[i, j, k];

                    if (lst != null)
                    {
                        foreach (Pair<Extents3d, T> pr in lst)
                        {
                            // Cells only narrow the search; the stored extents decide. The set
                            // drops items found in several cells.
                            if (bb.Overlaps(pr.First))
                            {
                                ret_list.Add(pr.Second);
                            }
                        }
                    }
                }
            }
        }

        List<T> r = new List<T>();
        foreach (T pl in ret_list)
        {
            r.Add(pl);
        }

        return r;
    }

    /// <summary>
    /// Collects the grid cells located inside the specified bounding box.
    /// </summary>
    /// <param name="bb">Bounding box.</param>
    /// <returns>List of grid cells collected from the grid.</returns>
    public List<Tripple<int, int, int>> CollectCells(Extents3d bb)
    {
        // Every cell in range is listed, empty or not. A box outside the grid clamps to border
        // cells, so the list is never empty while all counts are positive.
        List<Tripple<int, int, int>> ret_list = new List<Tripple<int, int, int>>();
        if (xcnt <= 0 || ycnt <= 0 || zcnt <= 0)
        {
            return ret_list;
        }

        int fx = (int)(((bb.MinPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int tx = (int)(((bb.MaxPoint.X - box.MinPoint.X) / this.box.DX) * xcnt);
        int fy = (int)(((bb.MinPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int ty = (int)(((bb.MaxPoint.Y - box.MinPoint.Y) / this.box.DY) * ycnt);
        int fz = (int)(((bb.MinPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);
        int tz = (int)(((bb.MaxPoint.Z - box.MinPoint.Z) / this.box.DZ) * zcnt);

        fx = Calc.Clamp(fx, 0, xcnt - 1);
        tx = Calc.Clamp(tx, 0, xcnt - 1);
        fy = Calc.Clamp(fy, 0, ycnt - 1);
        ty = Calc.Clamp(ty, 0, ycnt - 1);
        fz = Calc.Clamp(fz, 0, zcnt - 1);
        tz = Calc.Clamp(tz, 0, zcnt - 1);

        for (int i = fx; i <= tx; i++)
        {
            for (int j = fy; j <= ty; j++)
            {
                for (int k = fz; k <= tz; k++)
                {
                    ret_list.Add(new Tripple<int, int, int>(i, j, k));
                }
            }
        }

        return ret_list;
    }

    /// <summary>
    /// Returns a list of all geometry items collected in the grid.
    /// </summary>
    /// <returns>List of all geometry items collected in the grid.</returns>
    public List<T> ToList()
    {
        // The internal list, not a copy. Reset replaces it, so a list returned earlier no longer
        // follows the grid.
        return items;
    }
}
