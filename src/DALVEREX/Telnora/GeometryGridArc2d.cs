/*
 * Indexes arcs in a uniform grid for rectangle and single-cell lookups. Add maps an arc's extents
 * to a cell range and keeps the arc only in cells whose centre lies within maxD of it. Remove
 * walks the same range to take the arc out again, and the Collect overloads read the cells back.
 * The box, the counts and the cell sizes dx and dy are set only in the constructors. Placement,
 * GetGrid and GetGrids all rely on them, so the grid layout stays fixed for the object's life.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVEREX.Telnora
{
    public class GeometryGridArc2d
    {
        /// <summary>
        /// Per-cell lists of (extents, arc) pairs; a null cell has never received an arc, while a
        /// cell emptied by Remove keeps an empty list.
        /// </summary>
        List<Pair<Extents2d,Arc2d>>[,] arr;
        List<Arc2d> geom = new List<Arc2d>();
        Extents2d box;

        public Extents2d Extents => box;

        int xcnt;
        int ycnt;

        double dx;
        double dy;

        /// <summary>
        /// Distance cut-off used by Add; an arc farther than this from a cell's centre is not
        /// stored in that cell.
        /// </summary>
        double maxD;

        /// <summary>
        /// Copies the cell lists, the stored extents and the cell sizes; the arcs themselves are
        /// not cloned.
        /// </summary>
        public GeometryGridArc2d(GeometryGridArc2d g)
        {
            this.geom = new List<Arc2d>();
            this.geom.AddRange(g.geom);
            this.box = new Extents2d(g.box);
            this.xcnt = g.xcnt;
            this.ycnt = g.ycnt;

            this.dx = g.dx;
            this.dy = g.dy;

            this.maxD = g.maxD;

            this.arr = new List<Pair<Extents2d,Arc2d>>[xcnt, ycnt];

            for (int i = 0; i < xcnt; i++)
            {
                for (int j = 0; j < ycnt; j++)
                {

                    if (g.arr[i,j]!= null)
                    {
                        this.arr[i, j] = new List<Pair<Extents2d, Arc2d>>();
                        foreach (var p in g.arr[i, j])
                        {
                            this.arr[i, j].Add(new Pair<Extents2d, Arc2d>(new Extents2d(p.First), p.Second));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the box from the polyline's extents, with no offset, and adds each arc produced by
        /// enumerating the polyline.
        /// </summary>
        public GeometryGridArc2d(Poly2d pl, int xcnt, int ycnt)
        {
            this.box = pl.Extents;
            this.xcnt = xcnt;
            this.ycnt = ycnt;

            // Cell size in world units; e.g. a box 100 wide with xcnt 4 gives dx 25.
            dx = this.box.Width / xcnt;
            dy = this.box.Height / ycnt;

            maxD = Math.Sqrt(dx / 2 * (dx / 2) + (dy / 2) * (dy * 2));


            this.arr = new List<Pair<Extents2d, Arc2d>>[xcnt, ycnt];

            foreach (var a in pl)
            {
                Add(a);
            }
        }

        public GeometryGridArc2d(Extents2d box, int xcnt, int ycnt)
        {
            this.box = box;
            this.xcnt = xcnt;
            this.ycnt = ycnt;

            dx = box.Width / xcnt;
            dy = box.Height / ycnt;

            maxD = Math.Sqrt(dx / 2 * (dx / 2) + (dy / 2) * (dy * 2));

            this.arr = new List<Pair<Extents2d, Arc2d>>[xcnt, ycnt];
        }

        public void Add(Arc2d pl)
        {
            geom.Add(pl);

            var bb = pl.Extents;

            var min = ((bb.Left - this.box.Left) / (this.box.Width)) * this.xcnt;
            var max = ((bb.Right - this.box.Left) / (this.box.Width)) * this.xcnt;

            var min1 = ((bb.Bottom - this.box.Bottom) / (this.box.Height)) * this.ycnt;
            var max1 = ((bb.Top - this.box.Bottom) / (this.box.Height)) * this.ycnt;

            int minxi = (int)min;
            int maxxi = (int)max;

            int minyi = (int)min1;
            int maxyi = (int)max1;

            // An arc whose Right equals the box's Right maps to exactly xcnt, so this clamp is
            // what keeps it in the last column.
            minxi = Calc.Clamp(minxi, 0, xcnt - 1);
            maxxi = Calc.Clamp(maxxi, 0, xcnt - 1);

            minyi = Calc.Clamp(minyi, 0, ycnt - 1);
            maxyi = Calc.Clamp(maxyi, 0, ycnt - 1);

            for (int i = minxi; i <= maxxi; i++)
            {
                for (int j = minyi; j <= maxyi; j++)
                {
                    // Centre of cell (i, j); e.g. box Left 0, dx 25 and i 2 give x 62.5. The
                    // distance test means a long diagonal arc is not stored in every cell of its
                    // bounding range.
                    Point2d center = new Point2d((this.box.Left + i * dx + dx * 0.5), (this.box.Bottom + j * dy + dy * 0.5));
                    if (pl.Distance(center) > maxD)
                    {
                        continue;
                    }

                    if (this.arr[i, j] == null)
                    {
                        this.arr[i, j] = new List<Pair<Extents2d, Arc2d>>();

                    }
                    // Every pair added for this arc holds the bb read once above, and Collect
                    // later tests against it.
                    this.arr[i, j].Add(new Pair<Extents2d, Arc2d>(bb, pl));

            
                }
            }
        }

        /// <summary>
        /// Finds the arc through the cell range of its current extents, so it must be removed
        /// before its geometry changes; otherwise entries in cells outside the new range stay
        /// behind.
        /// </summary>
        public void Remove(Arc2d a)
        {
            var bb = a.Extents;

            var min = ((bb.Left - this.box.Left) / (this.box.Width)) * this.xcnt;
            var max = ((bb.Right - this.box.Left) / (this.box.Width)) * this.xcnt;

            var min1 = ((bb.Bottom - this.box.Bottom) / (this.box.Height)) * this.ycnt;
            var max1 = ((bb.Top - this.box.Bottom) / (this.box.Height)) * this.ycnt;

            int minxi = (int)min;
            int maxxi = (int)max;

            int minyi = (int)min1;
            int maxyi = (int)max1;

            minxi = Calc.Clamp(minxi, 0, xcnt - 1);
            maxxi = Calc.Clamp(maxxi, 0, xcnt - 1);

            minyi = Calc.Clamp(minyi, 0, ycnt - 1);
            maxyi = Calc.Clamp(maxyi, 0, ycnt - 1);

            for (int i = minxi; i <= maxxi; i++)
            {
                for (int j = minyi; j <= maxyi; j++)
                {
                    if (this.arr[i, j] != null)
                    {
                        for (int h = 0; h < this.arr[i,j].Count; h++)
                        {
                            // Matches by == and removes every pair for this arc in the cell; h
                            // steps back because RemoveAt shifts the next pair into slot h.
                            if (this.arr[i, j][h].Second == a)
                            {
                                this.arr[i, j].RemoveAt(h);
                                h--;
                            }
                        }
                    }
                    
                }
            }

            geom.Remove(a);
        }

        /// <summary>
        /// Out-of-range indices are clamped to the nearest edge cell instead of failing.
        /// </summary>
        public List<Arc2d> Collect(int x, int y)
        {
            List<Arc2d> al = new List<Arc2d>();

            x = Calc.Clamp(x, 0, xcnt - 1);
            y = Calc.Clamp(y, 0, ycnt - 1);

            var a = this.arr[x, y];
            if (a == null) return al;

            foreach (var ap in a)
            {
                al.Add(ap.Second);
            }

            return al;
        }

        /// <summary>
        /// With settag, each returned arc's Tag is overwritten with the extents stored for it,
        /// which is a side effect on the arcs themselves; without it the arcs are only read.
        /// </summary>
        public List<Arc2d> Collect(Extents2d bb, bool settag = false)
        {
            if (this.xcnt <= 0 || this.ycnt <= 0) { return new List<Arc2d>(); }

            var min = ((bb.Left - this.box.Left) / (this.box.Width)) * this.xcnt;
            var max = ((bb.Right - this.box.Left) / (this.box.Width)) * this.xcnt;

            var min1 = ((bb.Bottom - this.box.Bottom) / (this.box.Height)) * this.ycnt;
            var max1 = ((bb.Top - this.box.Bottom) / (this.box.Height)) * this.ycnt;

            int minxi = (int)min;
            int maxxi = (int)max;

            int minyi = (int)min1;
            int maxyi = (int)max1;

            minxi = Calc.Clamp(minxi, 0, this.xcnt-1);
            maxxi = Calc.Clamp(maxxi, 0, this.xcnt-1);

            minyi = Calc.Clamp(minyi, 0, this.ycnt-1);
            maxyi = Calc.Clamp(maxyi, 0, this.ycnt-1);

            // The set drops the repeats that arise because one arc can sit in several cells.
            var al = new Set<Arc2d>();
          


                for (int i = minxi; i <= maxxi; i++)
            {
                for (int j = minyi; j <= maxyi; j++)
                {
                    var a = this.arr[i, j];
                    if (a == null) continue;
                    foreach (var ap in a)
                    {
                        if (bb.Overlaps(ap.First))
                        {
                            if (settag)
                            {
                                ap.Second.Tag = ap.First;
                            }
                            al.Add(ap.Second);
                        }
                    }
                }
            }
            return al.ToList();
        }

        /// <summary>
        /// Returns the backing list itself, not a copy.
        /// </summary>
        public List<Arc2d> ToList() => geom;

        /// <summary>
        /// Cell rectangle from the fixed cell size, with no clamping, so an x or y outside the grid
        /// yields a rectangle outside the box.
        /// </summary>
        public Extents2d GetGrid(int x, int y) => new Extents2d(this.box.Left + x * dx, this.box.Bottom + y * dy, this.box.Left + x * dx + dx, this.box.Bottom + y * dy +dy);
        
        /// <summary>
        /// Lists cells with x outer and y inner, so cell (x, y) is at index x * ycnt + y; with ycnt
        /// 3, cell (1, 2) is entry 5.
        /// </summary>
        public List<Extents2d> GetGrids()
        {
            var ls = new List<Extents2d>();

            for (int x = 0; x < this.xcnt; x++)
            {
                for (int y = 0; y < this.ycnt; y++)
                {
                    ls.Add(new Extents2d(this.box.Left + x * dx, this.box.Bottom + y * dy, this.box.Left + x * dx + dx, this.box.Bottom + y * dy + dy));
                }
            }
            return ls;
        }
    }
}
