/*
 * Buckets items that have bounding extents into a uniform xcnt by ycnt grid over a fixed box, so
 * rectangle queries only scan nearby cells. Add puts each item in the flat item list and also,
 * paired with its extents, in every cell its extents span. Collect and CollectWithExtents map the
 * query rectangle to the same cell range and test the stored extents against it. They merge hits
 * through a set, since one item can sit in many cells. A cell stays null until something is first
 * placed in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVEREX.Telnora
{
    public class GeometryGrid2d<T> where T : IExtents2d
    {
        /// <summary>
        /// Cell buckets indexed [x, y]; a null entry means nothing was ever added to that cell.
        /// </summary>
        List<Pair<Extents2d, T>>[,] arr;
        List<T> geom = new List<T>();
        Extents2d box;

        public Extents2d Extents => box;

        int xcnt;
        int ycnt;

        /// <summary>
        /// Builds new lists and new Extents2d objects for the box and for each stored extents,
        /// while the items themselves are added as they are and not rebuilt.
        /// </summary>
        public GeometryGrid2d(GeometryGrid2d<T> g)
        {
            this.geom = new List<T>();
            this.geom.AddRange(g.geom);
            this.box = new Extents2d(g.box);
            this.xcnt = g.xcnt;
            this.ycnt = g.ycnt;

            this.arr = new List<Pair<Extents2d, T>>[xcnt, ycnt];

            for (int i = 0; i < xcnt; i++)
            {
                for (int j = 0; j < ycnt; j++)
                {

                    if (g.arr[i, j] != null)
                    {
                        this.arr[i, j] = new List<Pair<Extents2d, T>>();
                        foreach (var p in g.arr[i, j])
                        {
                            this.arr[i, j].Add(new Pair<Extents2d, T>(new Extents2d(p.First), p.Second));
                        }
                    }
                }
            }
        }

        public GeometryGrid2d(Extents2d box, int xcnt, int ycnt)
        {
            this.geom = new List<T>();

            // The box is copied before Offset, so the caller's Extents2d is left unchanged; all
            // later index arithmetic uses this offset copy.
            this.box = new Extents2d(box);
            this.box.Offset(0.001);
            this.xcnt = xcnt;
            this.ycnt = ycnt;

            this.arr = new List<Pair<Extents2d, T>>[xcnt, ycnt];
        }

        public void Add(T pl)
        {
            geom.Add(pl);

            // Maps the item's extents to fractional cell coordinates; e.g. with box Left 0, Width
            // 100 and xcnt 10, extents from 23 to 47 give 2.3 and 4.7, truncated to cells 2
            // through 4.
            var min = ((pl.Extents.Left - this.box.Left) / (this.box.Width)) * this.xcnt;
            var max = ((pl.Extents.Right - this.box.Left) / (this.box.Width)) * this.xcnt;

            var min1 = ((pl.Extents.Bottom - this.box.Bottom) / (this.box.Height)) * this.ycnt;
            var max1 = ((pl.Extents.Top - this.box.Bottom) / (this.box.Height)) * this.ycnt;

            int minxi = (int)min;
            int maxxi = (int)max;

            int minyi = (int)min1;
            int maxyi = (int)max1;

            // Clamping puts items that reach past the box into the edge cells instead of indexing
            // outside arr.
            minxi = Calc.Clamp(minxi, 0, xcnt - 1);
            maxxi = Calc.Clamp(maxxi, 0, xcnt - 1);

            minyi = Calc.Clamp(minyi, 0, ycnt - 1);
            maxyi = Calc.Clamp(maxyi, 0, ycnt - 1);

            for (int i = minxi; i <= maxxi; i++)
            {
                for (int j = minyi; j <= maxyi; j++)
                {
                    if (this.arr[i, j] == null)
                    {
                        this.arr[i, j] = new List<Pair<Extents2d, T>>();

                    }
                    // The pair keeps the Extents value read at this point, and queries test that
                    // stored value rather than reading the item again.
                    this.arr[i, j].Add(new Pair<Extents2d, T>(pl.Extents, pl));

                }
            }
        }


        public List<T> Collect(Extents2d bb)
        {
            if (this.xcnt <= 0 || this.ycnt <= 0) { return new List<T>(); }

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

            // The set is needed because an item spanning several cells is met once per cell; the
            // cell range is only a coarse filter, and the Overlaps test decides what is returned.
            var al = new Set<T>();
          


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
                            al.Add(ap.Second);
                        }
                    }
                }
            }
            return al.ToList();
        }

        /// <summary>
        /// Uses the same cell lookup and overlap test as Collect, but returns the stored pairs, so
        /// callers get the extents recorded when each item was added.
        /// </summary>
        public List<Pair<Extents2d, T>> CollectWithExtents(Extents2d bb)
        {
            if (this.xcnt <= 0 || this.ycnt <= 0) { return new List<Pair<Extents2d, T>>(); }

            var min = ((bb.Left - this.box.Left) / (this.box.Width)) * this.xcnt;
            var max = ((bb.Right - this.box.Left) / (this.box.Width)) * this.xcnt;

            var min1 = ((bb.Bottom - this.box.Bottom) / (this.box.Height)) * this.ycnt;
            var max1 = ((bb.Top - this.box.Bottom) / (this.box.Height)) * this.ycnt;

            int minxi = (int)min;
            int maxxi = (int)max;

            int minyi = (int)min1;
            int maxyi = (int)max1;

            minxi = Calc.Clamp(minxi, 0, this.xcnt - 1);
            maxxi = Calc.Clamp(maxxi, 0, this.xcnt - 1);

            minyi = Calc.Clamp(minyi, 0, this.ycnt - 1);
            maxyi = Calc.Clamp(maxyi, 0, this.ycnt - 1);

            var al = new Set<Pair<Extents2d,T>>();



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
                            al.Add(ap);
                        }
                    }
                }
            }
            return al.ToList();
        }


        /// <summary>
        /// Returns the backing list itself, not a copy; adding to it places nothing in the cells.
        /// </summary>
        public List<T> ToList() => geom;
    }
}
