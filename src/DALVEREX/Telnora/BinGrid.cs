using System;
using System.Collections.Generic;

namespace DALVEREX.Telnora {
    /// <summary>
    /// Each cell holds two shorts in data, an X value and a Y value. Set writes -1 to both, while
    /// Get reads only X. The rectangle searches overwrite the values of empty cells with run
    /// lengths, so afterwards an empty cell is any non-negative value rather than 0.
    /// </summary>
    public  class BinGrid {

        // The binary grid has no origin; the origin is defined by either the
        // parent spangrid or whereever the binary grid is used

        private int gridwidth;       // Number of Width
        private int gridheight;      // Number of Height
        private int xoffset;       // X index offset to find the origin (offset of this from the original grid, in binary grid coordinates)
        private int yoffset;       // Y index offset to find the origin
        public double  gridsize = 1;     // Size of a single grid cell in grid units
        /// <summary>
        /// Cell (x,y) uses index 2*(y*gridwidth+x) for X and the next index for Y, so the array
        /// holds 2*width*height entries.
        /// </summary>
        private short[] data;        // Grid data.  -1 marks a filled cell; non-negative values are
        // empty cells, used as run lengths by the rectangle searches.

        //--------------------------------------------------------------------
        // Creates an empty binary grid.  All cells values are 0.

        public BinGrid(int width, int height, int dx, int dy, double gridsize) {
            this.gridsize = gridsize;
            gridwidth = width;
            gridheight = height;
            xoffset = dx;
            yoffset = dy;
            data = new short[gridwidth * gridheight * 2];
            for (int i = 0; i < data.Length; i++) {
                data[i] = 0;
            }
        }

        //--------------------------------------------------------------------
        // Creates a copy of a binary grid.

        public BinGrid(BinGrid g) {
            gridsize = g.gridsize;
            gridwidth = g.gridwidth;
            gridheight = g.gridheight;
            xoffset = g.xoffset;
            yoffset = g.yoffset;
            data = new short[gridwidth * gridheight * 2];
            for (int i = 0; i < data.Length; i++) {
                data[i] = g.data[i];
            }
        }

        //--------------------------------------------------------------------
        // Generate a binary grid equivalent to a spangrid compared to a new grid size
        public BinGrid(SpanGrid sgrid, double gridsize) {
            // contruct a bin grid covering the same area as the spangrid, but with
            // different grid spacing.  grid cells will be the size of the new grid,
            // and the grid and spangrid might not be aligned.
            this.gridsize = gridsize;

            // Original span grid size in world coordinates
            double swidth = sgrid.Width * sgrid.Gridsize;
            double sheight = sgrid.Height * sgrid.Gridsize;


            // Set this grid to cover one more world grid than the span grid
            int nw = (int)Math.Floor((swidth - 1E-9) / gridsize);
            int nh = (int)Math.Floor((sheight - 1E-9) / gridsize);
            gridwidth = nw + 2;
            gridheight = nh + 2;


            // Compute grid offset
            xoffset = (int)((double)(sgrid.Pos.X) * sgrid.Gridsize / gridsize);
            yoffset = (int)((double)(sgrid.Pos.Y) * sgrid.Gridsize / gridsize);

            data = new short[gridwidth * gridheight * 2];
            for (int i = 0; i < data.Length; i++) {
                data[i] = 0;
            }

            double x1a, y1a, x2a, y2a;
            int x1, x2, y1, y2;
            int y;
            for (y = 0; y < sgrid.Height; y++) {
                int nspans = sgrid.Count(y);
                for (int span = 0; span < nspans; span++) {
                    SpanGrid.Interval iv = sgrid.GetInterval(y, span);

                    sgrid.GridToWorld(iv.x1, y, out x1a, out y1a);
                    // (x2+1, y+1) is the far corner of the span's last cell. Filling inclusively
                    // up to the cell that holds it means a span ending exactly on a boundary of
                    // this grid also fills the next cell, so the result never covers less than the
                    // span.
                    sgrid.GridToWorld(iv.x2 + 1, y + 1, out x2a, out y2a);
                    WorldToGrid(x1a, y1a, out x1, out y1);
                    WorldToGrid(x2a, y2a, out x2, out y2);

                    for (int yy = y1; yy <= y2; yy++) {
                        Insert(yy, x1, x2);
                    }
                }
            }
        }



        //--------------------------------------------------------------------
        // Constructor that takes the existing filled cells of a span grid

        public BinGrid(SpanGrid sgrid) {
            // Same spacing and offset as the span grid, so span indices are used as this grid's
            // indices without conversion.
            gridsize = sgrid.Gridsize;

            double swidth = (double)(sgrid.Width) * sgrid.Gridsize;
            double sheight = (double)(sgrid.Height) * sgrid.Gridsize;

            // Set this grid to the same size as the span grid
            int nw = sgrid.Width;
            int nh = sgrid.Height;
            gridwidth = nw;
            gridheight = nh;

            // Compute grid offset
            xoffset = sgrid.Pos.X;
            yoffset = sgrid.Pos.Y;

            data = new short[gridwidth * gridheight * 2];
            for (int i = 0; i < data.Length; i++) {
                data[i] = 0;
            }

            for (int y = 0; y < sgrid.Height; y++) {
                int nspans = sgrid.Count(y);
                for (int span = 0; span < nspans; span++) {
                    SpanGrid.Interval iv = sgrid.GetInterval(y, span);
                    Insert(y, iv.x1, iv.x2);
                }
            }
        }

        //--------------------------------------------------------------------
        // Set cell (x,y) to be filled

        public void Set(int x, int y) {
            // Both values get -1 so the cell reads as filled from either side: the run-length
            // passes test Y, while Get and Insert(BinGrid) test X.
            data[2 * (y * gridwidth + x)] = -1;
            data[2 * (y * gridwidth + x) + 1] = -1;
        }


        public bool Get(int x, int y) {
            return GetX(x, y) == -1;
        }

        //--------------------------------------------------------------------
        // Get/set values of grid at (x,y)

        public void SetX(int x, int y, short val) {
            data[2 * (y * gridwidth + x)] = val;
        }

        public void SetY(int x, int y, short val) {
            data[2 * (y * gridwidth + x) + 1] = val;
        }

        public short GetX(int x, int y) {
            return data[2 * (y * gridwidth + x)];
        }

        public short GetY(int x, int y) {
            return data[2 * (y * gridwidth + x) + 1];
        }

        //--------------------------------------------------------------------
        // Insert a horizontal line into the grid starting at (x1,y) going to (x2,y)
        // Coordinates are in grid indicies of this grid.

        public void Insert(int y, int x1, int x2) {
            if (x1 > x2)
                Calc.Swap(ref x1, ref x2);
            for (int x = x1; x <= x2; x++)
                Set(x, y);
        }


        //--------------------------------------------------------------------
        // Add another grid to this one.  The next grid is offset by the given number
        // of grid cell indicies, in the grid coordinate system of this grid

        public void Insert(BinGrid g, int dx, int dy) {
            for (int y = 0; y < g.Height(); y++) {
                for (int x = 0; x < g.Width(); x++) {
                    // Only filled cells of g are copied, and any that would land outside this grid
                    // are dropped. Cells already filled here are never cleared.
                    if (g.GetX(x, y) < 0 && x + dx < gridwidth && x + dx >= 0 && y + dy < gridheight && y + dy >= 0) {
                        Set(x + dx, y + dy);
                    }
                }
            }
        }


        public int Width() {
            return gridwidth;
        }

        public int Height() {
            return gridheight;
        }

        public int DX() {
            return xoffset;
        }

        public int DY() {
            return yoffset;
        }

        //--------------------------------------------------------------------
        // Convert between world coordinates and grid divided coordinates

        public void GridToWorld(int gx, int gy, out double wx, out double wy) {
            wx = gx * gridsize + xoffset * gridsize;
            wy = gy * gridsize + yoffset * gridsize;
        }

        public void WorldToGrid(double wx, double wy, out int gx, out int gy) {
            // The cast truncates toward zero rather than flooring, so a point up to one cell
            // before the origin also maps to index 0.
            gx = (int)(wx / gridsize - xoffset);
            gy = (int)(wy / gridsize - yoffset);
        }

        /// <summary>
        /// Returns the largest empty axis-aligned rectangle in world coordinates, or an empty
        /// Extents2d when no cell is empty. As a side effect, the X and Y values of empty cells are
        /// overwritten with run lengths.
        /// </summary>
        public Extents2d LargestRectangle() {
            int x, y;

            // Convert the grid into columns: each empty cell gets a value set to its distance
            // above the first occupied cell. Filled cells stay -1

            for (x = 0; x < Width(); x++) {
                // Going along increasing y, Y becomes the length of the empty run ending at this
                // cell. For example, empty, empty, filled, empty gives 1, 2, -1, 1. Resetting n on
                // a filled cell makes the next cell start at 1.
                int n = 0;
                for (y = 0; y < Height(); y++) {
                    n++;
                    if (GetY(x, y) >= 0)
                        SetY(x, y, (short)n);
                    else
                        n = 0;
                }
            }


            // From right to left, X becomes the number of empty cells from this one rightwards up
            // to the next filled cell. The test reads Y, which after the column pass is at least 1
            // for every empty cell.
            for (y = 0; y < Height(); y++) {
                int n = 0;
                for (x = Width() - 1; x >= 0; x--) {
                    n++;
                    if (GetY(x, y) >= 0)
                        SetX(x, y, (short)n);
                    else
                        n = 0;
                }
            }


            int bestn = -1;
            int bestx = -1;
            int besty = -1;
            int origx = -1;
            int origy = -1;

            // Each empty cell is tried as a corner. The rectangle spans columns x and to the
            // right, and rows y, y-1, and so on. width*height is an upper bound, so cells that
            // can't beat the best area are skipped.
            for (y = 0; y < Height(); y++) {
                for (x = 0; x < Width(); x++) {
                    int width = GetX(x, y);
                    int height = GetY(x, y);
                    if (width < 0 || height < 0)
                        continue;
                    // origx,origy is the upper left hand corner of the rectangle
                    if (width * height > bestn) {
                        if (SqueezeRectangle(width, height, x, y, ref bestn, ref bestx, ref besty)) {
                            origx = x;
                            origy = y;
                        }
                    }
                }
            }

            if (bestn < 0)
                return new Extents2d(); // Empty rect

            // origy+1 is the edge on the far side of row origy. The rectangle then reaches besty
            // rows back toward smaller y, ending at swy - besty*gridsize.
            GridToWorld(origx, origy+1, out double swx, out double swy);
            return new Extents2d(swx, swy, swx + bestx * gridsize, swy - besty * gridsize);
        }

        // Compute the area of rectangle W wide by H high, against the array, by
        // squeezing it down.  Return true and modify n, w, h if it's the 'best
        // rectangle' so far
        // best[x, y] = array height at x,y
        private bool SqueezeRectangle(int w, int h, int x, int y, ref int bestarea, ref int bestw, ref int besth) {
            // Walks from row y toward smaller y, narrowing w to the smallest rightward run seen,
            // and keeps the best (j+1)*w. With h=3 and runs 4, 2, 3, the areas are 4, 4, 6, so 2
            // wide by 3 high wins. It stops once w*h can beat neither this best nor bestarea.
            int besttest = -1;
            int testw = -1, testh = -1;
            int arech;

            for (var j = 0; j < h; j++) {
                w = Math.Min(w, GetX(x, y - j));
                arech = (j + 1) * w;
                if (arech > besttest) {
                    testw = w;
                    testh = j + 1;
                    besttest = arech;
                }
                if (w * h < bestarea || w * h < besttest)
                    break;
            }

            // Only a strictly larger area replaces the best, so among equal areas the first cell
            // in scan order is kept.
            if (besttest > bestarea) {
                bestarea = besttest;
                bestw = testw;
                besth = testh;
                return true;
            } else {
                return false;
            }
        }

        // Compute the area of rectangle W wide by H high, against the array, by
        // squeezing it down.  Return true and modify n, w, h if it's the 'best
        // rectangle' so far
        // best[x, y] = array height at x,y
        private bool SqueezeRectangle(int w, int h, int x, int y, ref int bestarea, ref int bestw, ref int besth, int minwidth, int minheight, int r) {
            // Each candidate is graded by its smaller side: 2 when it reaches r, 1 when it reaches
            // minheight, 0 otherwise. A candidate is accepted only with a larger area and a grade
            // at least that of the current best, taken from bestw and besth.
            int besttest = -1;
            int testw = -1, testh = -1, testarea = -1;
            // bestw and besth are -1 before any rectangle is found, which gives the current best
            // grade 0.
            int desiredsize = Math.Min(besth,bestw);
            int arech;

            int value = 0;

            // With integer operands the tolerance test is plain equality, so this reads
            // desiredsize >= r.
            if (Math.Abs(desiredsize - r) < 1E-9 || desiredsize >= r )
                value = 2;
            else if (Math.Abs(desiredsize - minheight) < 1E-9 || desiredsize >= minheight)
                value = 1;


            // Starting at j = 1 skips the one-row candidate unless the column run is exactly one
            // cell.
            for (var j = h == 1 ? 0 : 1; j < h; j++)
            {
                w = Math.Min(w, GetX(x, y - j));
                if (w < minwidth)
                    break;

                int testsize = Math.Min(w, j + 1);
                int testvalue = 0;

                if (Math.Abs(testsize - r) < 1E-9 || testsize >= r )
                    testvalue = 2;
                else if (Math.Abs(testsize - minheight) < 1E-9 || testsize >= minheight)
                    testvalue = 1;


                // testarea holds the grade of the best candidate so far, so a lower-graded
                // candidate never replaces a higher one, even with more area. Heights below
                // minwidth are skipped too.
                if (testvalue >= value && testvalue >= testarea && j + 1 >= minwidth)
                {
                    arech = (j + 1) * w;
                    if (arech > besttest)
                    {
                        testw = w;
                        testh = j + 1;
                        besttest = arech;
                        testarea = testvalue;
                    }
                }
                if (w * h < bestarea || w * h < besttest)
                    break;
            }

            if (besttest > bestarea && testarea >= value)
            {
                bestarea = besttest;
                bestw = testw;
                besth = testh;
                return true;
            }
            else
            {
                return false;
            }
        }


        // Expand r as much as possible until it hits an polygon in either
        // horizontal or vertical direction.  Returns the extents of the
        // enlarged rectangle
        public static Extents2d ExpandRectangle(Extents2d rect,  List<Poly2d> bumppolys, double gridsize) {
            // Pushes the sides outward in turn: bottom, top, right, then left. Each step measures
            // from the rectangle already grown by the earlier steps, so the order changes the
            // result. No side moves by more than safetyfactor plus 1e-6.
            double safetyfactor = 3 * gridsize; // Safety to account for accuracy loss because of gridding
            List<Poly2d> testrect = new List<Poly2d>() { rect.ToPoly() };

            // A rectangle that can contain the maximum the rectangle can expand
            Extents2d maxrect = new Extents2d(rect);
            maxrect.Offset(safetyfactor * 1.1);
            // Angle 3π/2 points toward -y, so this is how far the rectangle can move down before
            // touching a polygon.
            double d = BumpDistance.Distance(testrect, bumppolys, 3 * Math.PI / 2, safetyfactor);
            rect.Bottom -= d;

            testrect[0] = rect.ToPoly();
            d = BumpDistance.Distance(testrect, bumppolys, Math.PI / 2, safetyfactor);
            rect.Top += d;

            testrect[0] = rect.ToPoly();
            d = BumpDistance.Distance(testrect, bumppolys, 0, safetyfactor);
            rect.Right += d;

            testrect[0] = rect.ToPoly();
            d = BumpDistance.Distance(testrect, bumppolys, Math.PI, safetyfactor);
            rect.Left -= d;

            return new Extents2d(rect);
        }


      



        /// <summary>
        /// Nests as many rectangles using 3 different size pairs, starting from the smallest rectangle size.
        /// </summary>
        /// <returns>list of extents, in the order they were found. </returns>
        public List<Extents2d> NestRectangles(double size1d, double size2d, double size3d)
        {
            // We are already in grid coordinates so we don't use world sizes.
            int size1w = (int)(size1d / gridsize);
            // Sizes are truncated to whole cells: 2.5 at gridsize 1 gives 2.
            int size2w = (int)(size2d / gridsize);
            int size3w = (int)(size3d / gridsize);


            // Each pass recomputes run lengths from scratch and picks one rectangle with both
            // sides at least size1w cells. It records the rectangle and fills its cells, so later
            // passes cannot return it again. The loop ends when no such rectangle remains.
            List<Extents2d> extents = new List<Extents2d>();
            while (true)
            {
                // This looks odd since this algorithm was originally designed to carve using an arbitrary sized *tool* with the new
                // or unmachined grid as the 'stock'.  Therefore it is determining areas of *contiguous* spans
                // which are described by both horizontal sizes and vertical extents.
                // The algorithm assumes that increasing the size of the 'square' will try to find contiguous areas
                // rather than this code 'nesting' rectangles where the area itself isn't contiguous but rather made up of
                // several other smaller rectangular regions.

                // So the width of a given span is determined how many grid cells to the right until a filled in cell is found.
                // 0011
                // 1110
                // 1112
                // Starting from the right most unit (4) this figures out how many tiles to the left are available (as indicated
                // from the first 1's up the column.  So in this case, the spans of available units are:
                // 0E2   0002
                // E21   0012
                // 211   0111
                //Then, the top to bottom free height of the spans needs to be determined from the same column spans.
                // 0002
                // 0022
                // 0033
                // 0011
                // then the maximum contiguous area can be found by multiplying corresponding grid elements to determine how
                // many grid units are available for a tool using this top-down information.

                for (int x = 0; x < Width(); x++)
                {
                    int n = 0;
                    for (int y = 0; y < Height(); y++)
                    {
                        n++;
                        if (GetY(x, y) >= 0)
                            SetY(x, y, (short)n);
                        else
                            n = 0;
                    }
                }


                for (int y = 0; y < Height(); y++)
                {
                    int n = 0;
                    for (int x = Width() - 1; x >= 0; x--)
                    {
                        n++;
                        if (GetY(x, y) >= 0)
                            SetX(x, y, (short)n);
                        else
                            n = 0;
                    }
                }


                int bestn = -1;
                int bestx = -1;
                int besty = -1;
                int origx = -1;
                int origy = -1;
                int bestarea = -1;

                for (int y = 0; y < Height(); y++)
                {
                    for (int x = 0; x < Width(); x++)
                    {
                        int width = GetX(x, y);
                        int height = GetY(x, y);
                        // A run shorter than size1w in either direction can't hold an acceptable
                        // rectangle.
                        if (width < size1w || height < size1w)
                            continue;
                        // origx,origy is the upper left hand corner of the rectangle
                        if (width * height > bestarea)
                        {
                            // bestn receives the width and bestx the height, both in cells.
                            if (SqueezeRectangle(width, height, x, y, ref bestarea, ref bestn, ref bestx, size1w, size2w,size3w))
                            {
                                origx = x;
                                origy = y;
                            }
                        }
                    }
                }

                if (bestarea < 0)
                    break;

                GridToWorld(origx, origy + 1, out var swx, out var swy);
                extents.Add(new Extents2d(swx, swy, swx + bestn * gridsize, swy - bestx * gridsize));
                // set it to empty
                for (int i = 0; i < bestn; i++)
                {
                    for (int j = 0; j < bestx; j++)
                    {
                        // Rows go toward smaller y from origy, matching how the rectangle was
                        // measured.
                        Set(i + origx, origy - j);
                    }
                }
            }

            return extents;
        }
    }
}
