/*
 * Turns the characters of a font into 2D outline regions by asking GDI for each glyph's outline in
 * quadratic Bezier form. It walks the returned byte buffer contour by contour, reads 16.16
 * fixed-point points, and flattens the curves into polylines until each chord is within a squared
 * tolerance. DecodeString drives the process: for each character it makes a throwaway 1x1 bitmap
 * and its Graphics, builds one region, and shifts that region right by the advance widths of the
 * earlier characters. GetAvailableChars uses the same device context setup to list the code units
 * for which the font has a real glyph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DALVEREX.Telnora
{
    /// <summary>
    /// Static helpers only; all GDI state is created and released inside each call.
    /// </summary>
    public class TrueType2d
    {

        /// <summary>
        /// The first call passes a zero buffer size and a null buffer to learn the required size,
        /// and the second call fills a buffer of that size.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern uint GetGlyphOutlineW(
          IntPtr hdc,
          uint uChar,
          uint uFormat,
          out _GLYPHMETRICS lpgm,
          uint cbBuffer,
          IntPtr lpBuffer,
          ref _MAT2 lpmat2
        );


        [DllImport("gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);


        #region gdi32 structures

        //Fixed
        [StructLayout(LayoutKind.Sequential)]
        private struct _FIXED
        {
            /// <summary>
            /// Sequential layout with fract before value matches the native 16.16 fixed-point
            /// layout, a fraction word followed by a signed integer word.
            /// </summary>
            public ushort fract;//struct fract should be ushort
            public short value;
            public void Set(double floatValue)
            {
                // Example: 1.5 gives 98304, so fract is 32768 and value is 1. For -0.25, the
                // result is -16384, fract is 49152 and value is -1, because the shift is
                // arithmetic. Magnitudes beyond the short range are truncated by the cast.
                int val = (int)(floatValue * 65536.0);
                fract = (ushort)(val & 0xFFFF);
                value = (short)(val >> 16);
            }
            public double Get()
            {
                // Reverses Set: -1 + 49152/65536 gives -0.25 again.
                return value + fract / 65536.0;
            }
        }

        // Matrix used to transform the character bitmap
        [StructLayout(LayoutKind.Sequential)]
        private struct _MAT2
        {
            /// <summary>
            /// Field order eM11, eM12, eM21, eM22 gives the 2x2 transform that GDI applies to the
            /// outline.
            /// </summary>
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED eM11;
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED eM12;
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED eM21;
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED eM22;
        }

        // Specifies the x and y coordinates of a highresolution point. This structure is similar to the POINT structure, except that POINT specifies integer coordinates.
        [StructLayout(LayoutKind.Sequential)]
        private struct _POINTFX
        {
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED x;
            [MarshalAs(UnmanagedType.Struct)]
            public _FIXED y;
            public Point2d ToPoint()
            {
                return new Point2d(x.Get(), y.Get());
            }
            public override string ToString()
            {
                return ToPoint().ToString();
            }
        }

        // The GLYPHMETRICS structure contains information about the placement and orientation of a glyph in a character cell.
        [StructLayout(LayoutKind.Sequential)]
        private struct _GLYPHMETRICS
        {
            /// <summary>
            /// Of these metrics, only gmCellIncX is read, as the horizontal advance to the next
            /// character.
            /// </summary>
            public int gmBlackBoxX;
            public int gmBlackBoxY;
            [MarshalAs(UnmanagedType.Struct)]
            public _POINTFX gmptGlyphOrigin;
            public short gmCellIncX;
            public short gmCellIncY;
        }

        // The TTPOLYCURVE structure describes series of line segments or a Bezier spline.
        [StructLayout(LayoutKind.Sequential)]
        private struct _TTPOLYCURVE
        {
            /// <summary>
            /// wType equal to 1 is read as a polyline, and any other value is read as a quadratic
            /// spline; cpfx counts the points that follow this record.
            /// </summary>
            public short wType;
            public short cpfx;
        }

        // The TTPOLYGONHEADER structure contains the starting point for the run of curves described by #TTPOLYCURVE.
        [StructLayout(LayoutKind.Sequential)]
        private struct _TTPOLYGONHEADER
        {
            /// <summary>
            /// cb is the byte length of the whole contour, including this header, and is used to
            /// find where the contour's curve records end.
            /// </summary>
            public int cb;
            public int dwType;
            [MarshalAs(UnmanagedType.Struct)]
            public _POINTFX pfxStart;
        }

        #endregion

        // close an open poly, dropping a duplicated end point
        private static void ClosePoly(Poly2d poly)
        {
            // Polys with fewer than two nodes, or ones already closed, are left unchanged. With
            // exactly two nodes, the poly is closed without dropping a point.
            if (poly.NodeCount < 2 || poly.Closed)
                return;
            if (poly.NodeCount > 2 && poly.Start.Distance(poly.End) < 1e-6)
                poly.Points.RemoveAt(poly.Points.Count - 1);
            poly.Closed = true;
        }

        // copy a fixed point value
        private static _POINTFX CopyPoint(_POINTFX src)
        {
            // The copy is made field by field, giving a separate value for the next curve's start
            // point.
            var res = default(_POINTFX);
            res.x.fract = src.x.fract;
            res.y.fract = src.y.fract;
            res.x.value = src.x.value;
            res.y.value = src.y.value;
            return res;
        }

        // return a Region2d from the system font
        private static Region2d GetPathForChar(Font f, char c, out double deltax, out double deltay, Graphics g, double tolerance)
        {

            // met is filled by GDI; only its advance is used.
            var met = new _GLYPHMETRICS();
            var mat = new _MAT2();

            // we need this matrix to get the true metrics -> identity !
            mat.eM11.Set(1);
            mat.eM12.Set(0);
            mat.eM21.Set(0);
            mat.eM22.Set(1);

            // create result object
            var region = new Region2d();

            // get height of font in pixels (used for deltay)
            deltay = f.GetHeight(g);
            // get device context
            IntPtr h = g.GetHdc();
            // important: select the font into the device context !
            IntPtr hFont = f.ToHfont();
            // Without selecting the font, GDI would return outlines for whatever font the context
            // already holds; oldFont is kept so it can be put back after the loop.
            IntPtr oldFont = SelectObject(h, hFont);
            // ask for buffer size by passing null as last parameter
            int nSize = (int)GetGlyphOutlineW(h, c, 2u/*GGO_BEZIER*/, out met, 0, IntPtr.Zero, ref mat);
            // create buffer
            System.IntPtr p = Marshal.AllocHGlobal(nSize);
            try
            {
                // get path object
                GetGlyphOutlineW(h, c, 2u/*GGO_BEZIER*/, out met, (uint)nSize, p, ref mat);
                // These record sizes are used to advance the byte offset i through the buffer.
                var size1 = Marshal.SizeOf(typeof(_TTPOLYGONHEADER));
                var size2 = Marshal.SizeOf(typeof(_TTPOLYCURVE));
                var size3 = Marshal.SizeOf(typeof(_POINTFX));
                // get delta x from glyph metrics
                deltax = met.gmCellIncX;
                // iterate over all contours
                int i = 0;
                // Each pass reads one contour header and consumes exactly cb bytes through the
                // inner loop.
                while (i < nSize)
                {
                    // get type of path
                    var gm = (_TTPOLYGONHEADER)Marshal.PtrToStructure(IntPtr.Add(p, i), typeof(_TTPOLYGONHEADER));
                    Poly2d poly = new Poly2d();
                    _POINTFX orig = gm.pfxStart;
                    _POINTFX first, last = default(_POINTFX);
                    poly.Add(orig.ToPoint());
                    // xs is the end offset of this contour, taken from the header's cb.
                    int xs = i + gm.cb;

                    {
                        // get pointer to grid fitted outline
                        i += size1;

                        // Curve records repeat until the contour's byte range is used up.
                        while (i < xs)
                        {
                            var pc = (_TTPOLYCURVE)Marshal.PtrToStructure(IntPtr.Add(p, i), typeof(_TTPOLYCURVE));
                            i += size2;

                            // iterate over points 
                            var pts = new _POINTFX[pc.cpfx];
                            // All of the record's points are read before any are used, because
                            // spline handling looks one point ahead.
                            for (int j = 0; j < pc.cpfx; j++)
                            {
                                // add points to poly	
                                pts[j] = (_POINTFX)Marshal.PtrToStructure(IntPtr.Add(p, i), typeof(_POINTFX));
                                i += size3;
                            }
                            // Line points are appended as they are, and the last one becomes the
                            // start of the next record.
                            if (pc.wType == 1/*TT_PRIM_LINE*/)
                            {
                                for (int j = 0; j < pc.cpfx; j++)
                                {
                                    // add points to poly	
                                    first = pts[j];
                                    poly.Add(first.ToPoint());
                                    // next loop
                                    orig = first;
                                }
                            }
                            else
                            {
                                // For n spline points there are n-1 quadratic pieces, each using
                                // pts[j] as its control point. For example, with points B, C, D:
                                // the first piece runs from orig with control B to the midpoint of
                                // B and C, and the second runs from that midpoint with control C
                                // to D.
                                for (int j = 0; j < pc.cpfx - 1; j++)
                                {
                                    // get next bezier curve
                                    first = pts[j];

                                    // get destination point
                                    if (j < pc.cpfx - 2)
                                    {
                                        // last one: next point
                                        // not last one: take middle point
                                        var x = (first.x.Get() + pts[j + 1].x.Get()) / 2;
                                        // Between two consecutive control points, the implied
                                        // on-curve point is their midpoint.
                                        var y = (first.y.Get() + pts[j + 1].y.Get()) / 2;
                                        last.x.Set(x);
                                        last.y.Set(y);
                                    }
                                    else
                                    {
                                        // The last point of the record is a real on-curve end
                                        // point and is copied exactly.
                                        last.x.fract = pts[j + 1].x.fract;
                                        last.x.value = pts[j + 1].x.value;
                                        last.y.fract = pts[j + 1].y.fract;
                                        last.y.value = pts[j + 1].y.value;
                                    }
                                    // AddBezier appends points only after orig, because orig is
                                    // already the poly's previous end.
                                    AddBezier(ref poly, orig.x.Get(), orig.y.Get(),
                                        first.x.Get(), first.y.Get(), last.x.Get(), last.y.Get(), tolerance);
                                    // The end of this piece becomes the start of the next one.
                                    orig = CopyPoint(last);
                                }
                            }
                        }
                    }

                    // if the last point == the first point of the closed poly
                    // we do not need that.
                    ClosePoly(poly);

                    // The point order GDI returned is flipped before the contour is stored.
                    poly.Reverse();
                    region.AddRaw(poly);
                }
                // The previously selected font is restored, and the created font handle and device
                // context are then released.
                SelectObject(h, oldFont);
                DeleteObject(hFont);
                g.ReleaseHdc(h);
            }
            finally
            {
                // release memory
                Marshal.FreeHGlobal(p);
            }


            // The region holds one closed poly per contour, in glyph units before any shift.
            return region;
        }

        // convert a bezier BEZIER to a poly
        private static void AddBezier(ref Poly2d poly, double ax, double ay,
            double bx, double by, double cx, double cy, double tolerance)
        {

            // The list is seeded with the curve point at t = 0.5, which is 0.25a + 0.5b + 0.25c,
            // and the end point c. Each half is refined by inserting points before its right-hand
            // node, so the list stays ordered by t.
            var points = new LinkedList<PolyPoint2d>();
            var add = points.AddLast(new PolyPoint2d(
                0.25 * (ax) + 0.50 * (bx) + 0.25 * (cx),
                0.25 * (ay) + 0.50 * (by) + 0.25 * (cy),
                0));
            var cur = points.AddLast(new PolyPoint2d(cx, cy, 0));

            // The first half, [0, 0.5], inserts before the midpoint node, and the second half,
            // [0.5, 1], inserts before the end node.
            AdaptBezier(ax, ay, bx, by, cx, cy, 0, 0.5, ref add, ref points, tolerance);
            AdaptBezier(ax, ay, bx, by, cx, cy, 0.5, 1, ref cur, ref points, tolerance);

            foreach (var p in points)
            {
                // The start point a is not added, since the caller's poly already ends there.
                poly.AddRaw(p);
            }
        }

        // adapt the bezier curve
        private static void AdaptBezier(double ax, double ay, double bx, double by, double cx, double cy,
            double start, double end, ref LinkedListNode<PolyPoint2d> addpos, ref LinkedList<PolyPoint2d> list, double tolerance)
        {
            double t;
            // The curve point at the parameter midpoint is compared with the midpoint of the chord
            // from start to end.
            var middle = start + (end - start) / 2;

            var x0 = (1 - middle) * (1 - middle) * ax + 2 * middle * (1 - middle) * bx + middle * middle * cx;
            var y0 = (1 - middle) * (1 - middle) * ay + 2 * middle * (1 - middle) * by + middle * middle * cy;

            var x0n = (1 - start) * (1 - start) * ax + 2 * start * (1 - start) * bx + start * start * cx;
            var y0n = (1 - start) * (1 - start) * ay + 2 * start * (1 - start) * by + start * start * cy;

            var x1 = (1 - end) * (1 - end) * ax + 2 * end * (1 - end) * bx + end * end * cx;
            var y1 = (1 - end) * (1 - end) * ay + 2 * end * (1 - end) * by + end * end * cy;

            var xn = (x0n + x1) / 2;
            // t holds the y coordinate of the chord midpoint.
            t = (y0n + y1) / 2;

            var dx = xn - x0;
            // Example: a (0,0), b (1,2), c (2,0) on [0, 0.5]. The curve at 0.25 is (0.5, 0.75),
            // while the chord midpoint is (0.5, 0.5), giving a squared gap of 0.0625, which
            // exceeds a tolerance of 0.0001.
            var dy = t - y0;
            // see if deviation of half of bezier is maller than tolerance
            if (dx * dx + dy * dy <= tolerance)
                return;
            // half's bezier is not close to the line, so we must add a point
            addpos = list.AddBefore(addpos, new PolyPoint2d(x0, y0, 0));
            // and recurse
            var lpos = addpos.Next;
            // After the insert, addpos refers to the new node, so the left half inserts before it.
            // lpos, the node after it, bounds the right half.
            AdaptBezier(ax, ay, bx, by, cx, cy, start, middle, ref addpos, ref list, tolerance);
            AdaptBezier(ax, ay, bx, by, cx, cy, middle, end, ref lpos, ref list, tolerance);
        }


        public static List<Region2d> DecodeString(Font f, string str, double tolerance, out double deltax, out double deltay)
        {
            // dx accumulates advance widths. For example, with advances of 10 and 12, the third
            // character's region is shifted right by 22.
            double dx = 0;
            var res = new List<Region2d>();
            // AdaptBezier compares squared distances, so the tolerance is squared here and floored
            // at 1e-12 so that zero or tiny values still stop the recursion.
            var tol = tolerance * tolerance;
            double dddx = 0;
            double modddy = 0;
            if (tol < 1e-12)
                tol = 1e-12;

            foreach (var c in str)
            {
                try
                {
                    using (Bitmap m = new Bitmap(1, 1))
                    using (Graphics g = Graphics.FromImage(m))
                    {
                        // A fresh bitmap and Graphics are created for every character, and the
                        // device context is released inside GetPathForChar.
                        var reg = GetPathForChar(f, c, out dddx, out modddy, g, tol);
                        if (dx != 0)
                        {
                            reg.Translate(dx, 0);
                        }
                        // Characters with no contours, such as a space, produce no region but
                        // still add their advance to dx.
                        if (reg.Count > 0)
                        {
                            res.Add(reg);
                        }

                        dx += dddx;
                    }
                }
                catch (Exception ee)
                {
                    // A failure on one character is shown in a message box, and the remaining
                    // characters are still processed.
                    MessageBox.Show(ee.Message);
                }
            }
            // deltax is the total advance and deltay the height from the last processed character.
            // Both are 0 for an empty string.
            deltax = dx;
            deltay = modddy;
            return res;
        }

        /// <summary>
        /// Same as the full overload, with the total advance and height discarded.
        /// </summary>
        public static List<Region2d> DecodeString(Font f, string str, double tolerance)
        {
            double dx, dy;
            return DecodeString(f, str, tolerance, out dx, out dy);
        }


        /// <summary>
        /// Returns the code units whose glyph index is neither 0 nor 65535, in ascending order.
        /// </summary>
        public static List<char> GetAvailableChars(Font f)
        {
            var list = new List<char>();
            using (Bitmap m = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(m))
            {
                var h = g.GetHdc();
                SelectObject(h, f.ToHfont());

                // The array maps each index to its own code unit value, covering 0 through 65534;
                // 65535 itself is not included.
                var start = new ushort[65535];//char
                for (char i = (char)0; i < 65535; i++)
                    start[i] = i;

                var test = new ushort[65535];
                uint res = GetGlyphIndicesW(h, start, 65535, ref test[0], 1);
                // Only as many entries as the call reports are inspected.
                for (int i = 0; i < res; i++)
                {
                    if (test[i] != 65535 && test[i] != 0)
                    {
                        list.Add((char)i);
                    }
                }

                g.ReleaseHdc(h);

            }
            return list;
        }

        /// <summary>
        /// pgi is passed by reference to the first array element, so GDI writes one glyph index per
        /// input code unit into the array.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern uint GetGlyphIndicesW(
            IntPtr hdc,
            ushort[] pszText,
            int cch,
            ref ushort pgi,
            uint fl
            );
    }

}
