/*
 * Stores line segments in the grid cells they pass through, and walks a segment or ray cell by
 * cell to find stored lines near it. Add registers a segment by running the core Traverse over the
 * cells it crosses; with a fuzz it runs the walk over two offset copies instead. The callback
 * Traverse overloads and Collect use the same walk to read cells back and skip lines already seen.
 * The core walk clips against boxin but maps coordinates through box, and GetBox returns cell
 * rectangles on that same box.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALVEREX.Telnora
{
    public class SegmentGrid
    {
        private List<Line2d>[,] arr;
        private List<Line2d> geom = new List<Line2d>();
        /// <summary>
        /// Clip rectangle for the core walk, offset by a smaller amount than box, which is used for
        /// mapping points to cells.
        /// </summary>
        private Extents2d boxin;
        private Extents2d box;

        private int xcnt;
        private int ycnt;

        public SegmentGrid(Extents2d box, int xcnt, int ycnt)
        {
            this.boxin = new Extents2d(box);
            this.box = new Extents2d(box);
            this.box.Offset(0.1);
            this.boxin.Offset(0.05);
            this.xcnt = xcnt;
            this.ycnt = ycnt;
            this.arr = new List<Line2d>[xcnt, ycnt];
        }

        public Extents2d GetBox(int x, int y)
        {
            double dx = this.box.Width / this.xcnt;
            double dy = this.box.Height / this.ycnt;

            double cx = x * dx;
            double cy = y * dy;

            return new Extents2d(this.box.Left + cx, this.box.Bottom + cy, this.box.Left + cx + dx, this.box.Bottom + cy + dy);
        }

        public void Add(Line2d l)
        {
            geom.Add(l);

            Traverse(l, (int xi, int yi) =>
            {
                if (this.arr[xi, yi] == null)
                {
                    this.arr[xi, yi] = new List<Line2d>();
                }
                this.arr[xi, yi].Add(l);
            });
        }

        /// <summary>
        /// Only the two offset copies are walked; each cell they cross receives the original
        /// segment. A cell crossed by both gets it twice, which the sets in Collect and the
        /// callback Traverse overloads absorb.
        /// </summary>
        public void Add(Line2d l, double fuzz)
        {
            geom.Add(l);

            var cpos = l.Offset(fuzz);
            var cneg = l.Offset(-fuzz);

            Traverse(cpos, (int xi, int yi) =>
            {
                if (this.arr[xi, yi] == null)
                {
                    this.arr[xi, yi] = new List<Line2d>();
                }
                this.arr[xi, yi].Add(l);
            });

            Traverse(cneg, (int xi, int yi) =>
            {
                if (this.arr[xi, yi] == null)
                {
                    this.arr[xi, yi] = new List<Line2d>();
                }
                this.arr[xi, yi].Add(l);
            });
        }



        /// <summary>
        /// Returning true from the callback ends the search: the cell walk still runs to its end,
        /// but stop makes the remaining cells do nothing. A line already passed to the callback is
        /// not passed again when it is met in another cell.
        /// </summary>
        public void Traverse(Line2d l, Func<Line2d, int, int, bool> callback)
        {
            var set = new Set<Line2d>();
            bool stop = false;
            Traverse(l, (xi, yi) =>
            {
                var lc = this.arr[xi, yi];
                if (lc != null && !stop)
                {
                    foreach (var l1 in lc)
                    {
                        if (!set.Contains(l1))
                        {
                            if (callback(l1, xi, yi))
                            {
                                stop = true;
                                return;
                            }
                            set.Add(l1);
                        }

                    }
                }
            });
        }

        /// <summary>
        /// Builds a segment from start along the normalized direction, with a length equal to the
        /// box diagonal, so a start inside the box reaches past the far side before clipping.
        /// </summary>
        public void Traverse(Point2d start ,Vector2d dir, Func<Line2d, int, int, bool> callback)
        {
            var set = new Set<Line2d>();
            dir.Normalize();
            bool stop = false;

            Line2d l = new Line2d(start, start + dir * this.box.BottomLeft.Distance(this.box.TopRight));

            Traverse(l, (xi, yi) =>
            {
                var lc = this.arr[xi, yi];
                if (lc != null && !stop)
                {
                    foreach (var l1 in lc)
                    {
                        if (!set.Contains(l1))
                        {
                            if (callback(l1, xi, yi))
                            {
                                stop = true;
                                return;
                            }
                            set.Add(l1);
                        }

                    }
                }
            });
        }

        /// <summary>
        /// Returns every line stored in any crossed cell, without testing whether it actually comes
        /// near l.
        /// </summary>
        public List<Line2d> Collect(Line2d l)
        {
            Set<Line2d> set = new Set<Line2d>();
            Traverse(l, (xi, yi) =>
            {
                var lc = this.arr[xi, yi];
                if (lc != null)
                {
                    foreach (var l1 in lc)
                    {
                        set.Add(l1);

                    }
                }
            });

            return set.ToList();
        }

        /// <summary>
        /// Grid ray walk: coordinates are rescaled to cell units. t and w are the parameter steps
        /// along the segment per whole cell in x and y, and tx and ty are the parameter values at
        /// the next x and y cell boundaries.
        /// </summary>
        public void Traverse(Line2d l, Action<int, int> callback)
        {
            double x0 = l.Start.x;
            double y0 = l.Start.y;
            double x1 = l.End.x;
            double y1 = l.End.y;

            // A segment entirely outside the clip box visits no cell; otherwise its endpoints are
            // shortened to the clip box.
            if (!Calc.ClipLine(ref x0, ref y0, ref x1, ref y1, this.boxin.Left, this.boxin.Bottom, this.boxin.Right, this.boxin.Top))
            {
                return;
            }

            var ox = ((x0 - this.box.Left) / this.box.Width) * xcnt;
            var nx = ((x1 - this.box.Left) / this.box.Width) * xcnt;

            var oy = ((y0 - this.box.Bottom) / this.box.Height) * ycnt;
            var ny = ((y1 - this.box.Bottom) / this.box.Height) * ycnt;

            var dx = Math.Abs(nx - ox);
            var dy = Math.Abs(ny - oy);

            // No clamping follows, so these indices are valid only while the clipped endpoints
            // fall strictly inside box.
            int ix = (int)Math.Floor(ox);
            int iy = (int)Math.Floor(oy);

            int nix = (int)Math.Floor(nx);
            int niy = (int)Math.Floor(ny);

            double t = 1d / dx;
            double w = 1d / dy;

            int incx, incy;
            double tx, ty;

            // A zero extent in x makes t infinite, so tx never wins the comparison below and only
            // y steps are taken.
            if (dx == 0)
            {
                incx = 0;
                tx = t;
            }
            else if (nx > ox)
            {
                incx = 1;
                tx = (Math.Floor(ox) + 1 - ox) * t;
            }
            else
            {
                incx = -1;
                tx = (ox - Math.Floor(ox)) * t;
            }

            if (dy == 0)
            {
                incy = 0;
                ty = w;
            }
            else if (ny > oy)
            {
                incy = 1;
                ty = (Math.Floor(oy) + 1 - oy) * w;
            }
            else
            {
                incy = -1;
                ty = (oy - Math.Floor(oy)) * w;
            }

            // Example: ox 0.5 to nx 2.5 with oy 0.2 to ny 0.7 gives t 0.5, tx 0.25, w 2 and ty
            // 1.6. tx stays the smaller, so the walk visits (0,0), (1,0) and (2,0) and stops on
            // the end cell.
            while (true)
            {
                callback(ix, iy);
                if (ix == nix && iy == niy)
                {
                    break;
                }

                // On a tie x steps first, and y follows on the next pass.
                if (tx <= ty)
                {
                    ix += incx;
                    tx += t;
                }

                else if (ty <= tx)
                {
                    iy += incy;
                    ty += w;
                }

            }

        }

    }
}
