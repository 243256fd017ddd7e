/*
 * Stores a width-by-height grid of bits in one row-major BitArray, sets single bits, spans and
 * rectangles with clipping, converts to and from System.Drawing bitmaps, and computes a Euclidean
 * distance transform. Bitmap conversion flips rows, so grid row 0 matches the bottom image row.
 * DistanceTranform seeds every set bit with zero, runs DT_2D's column pass and then its row pass
 * of DT_1D, takes square roots and can rescale the result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;

namespace DALVEREX.Telnora {
	public class BitGrid2d {
		/// <summary>
		/// Bit (x, y) lives at index y * nWidth + x.
		/// </summary>
		BitArray bits;
		int nWidth;
		int nHeight;

		private const float INFINITY = (float)1e20;


		public BitGrid2d(int width, int height) {
			nWidth = width;
			nHeight = height;
			bits = new BitArray(width*height);
		}


		/// <summary>
		/// Coordinates outside the grid are ignored without error.
		/// </summary>
		public void SetBit(int x, int y, bool val = true) {
			if (x < 0 || y < 0 || x >= nWidth || y >= nHeight)
				return;
			bits[y * nWidth + x] = val;
		}

		/// <summary>
		/// The span is inclusive and clipped: with width 10, SetSpan(-3, 12, y) sets columns 0
		/// through 9.
		/// </summary>
		public void SetSpan(int xmin, int xmax, int y, bool val = true) {
			if (y < 0 || y >= nHeight || xmax < 0 || xmin >= nWidth)
				return;
			xmin = Math.Max(xmin, 0);
			xmax = Math.Min(xmax, nWidth - 1);
			int ii = y * nWidth;
			for ( int k = xmin; k <= xmax; ++k )
				bits[ii +k] = val;
		}


		/// <summary>
		/// Corners may come in either order and are swapped so both loops ascend; both edges are
		/// inclusive.
		/// </summary>
		public void FillRectangle(int x0, int y0, int x1, int y1, bool value) {
			if (x0 > x1)
				Calc.Swap(ref x0, ref x1);
			if (y0 > y1)
				Calc.Swap(ref y0, ref y1);

			for ( int y = y0; y <= y1; ++y )
				SetSpan(x0, x1, y, value);
		}

		public void Clear(bool value = false) {
			FillRectangle(0, 0, nWidth - 1, nHeight - 1, value);
		}




		/// <summary>
		/// Create System.Drawing.Bitmap with 1 pixel per bit (including bottom-to-top flip)
		/// </summary>
		public unsafe Bitmap ToBitmap() {
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(nWidth, nHeight);

			BitmapData bits = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);

			int* base_ptr = (int*)bits.Scan0.ToPointer();
			// Stride is in bytes and may include row padding, so it is divided by 4 to get ints
			// per row instead of using nWidth.
			int stride = bits.Stride / 4;
			int yy = 0;
			// y walks image rows bottom-up while yy walks grid rows upward, which performs the
			// flip; set bits become black and clear bits white.
			for ( int y = nHeight-1; y >= 0; --y ) {
				for ( int x = 0; x < nWidth; ++x ) {
					if (GetBit(x, yy) == true) {
						base_ptr[x + y * stride] = 0;
					}
					else {
						base_ptr[x + y * stride] = (int)0x00ffffff;
					}
				}
				yy++;
			}

			bmp.UnlockBits(bits);
			return bmp;
		}

		/// <summary>
		/// create a bitgrid from a bitmap, using luma threshold to decide on/off pixels
		/// </summary>
		public static unsafe BitGrid2d FromBitmap(Bitmap bitmap, double lumaThreshold = 0.5) {
			int nWidth = bitmap.Width;
			int nHeight = bitmap.Height;
			BitGrid2d bitgrid = new BitGrid2d(nWidth, nHeight);

			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, nWidth, nHeight), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int* base_ptr = (int*)bits.Scan0.ToPointer();
			int stride = bits.Stride / 4;
			for ( int y = 0; y < nHeight; ++y ) {
				for ( int x = 0; x < nWidth; ++x ) {
					int argb = base_ptr[x + y * stride];
					byte r = (byte)((argb >> 16) & 0xff);
					byte g = (byte)((argb >> 8) & 0xff);
					byte b = (byte)((argb) & 0xff);
					// Luma uses 0.299/0.587/0.114 weights: pure red gives 0.299, which is at or
					// below the default 0.5, so it becomes a set bit.
					double luma = (r / 255.0) * 0.299 + (g / 255.0) * 0.587 + (b / 255.0) * 0.114;
					if (luma <= lumaThreshold)
						bitgrid.SetBit(x, nHeight - y - 1, true);
				}
			}

			bitmap.UnlockBits(bits);

			return bitgrid;
		}


		/// <summary>
		/// width/" columns" of grid
		/// </summary>
		public int Width { get { return nWidth; } }
		/// <summary>
		/// height/" rows" of grid
		/// </summary>
		public int Height { get { return nHeight;  } }


		/// <summary>
		/// retrieve bit value at grid position
		/// </summary>
		public bool GetBit(int x, int y) {
			// Reads outside the grid report a set bit.
			if (x < 0 || y < 0 || x >= nWidth || y >= nHeight)
				return true;
			return bits[y * nWidth + x];
		}



		/// <summary>
		/// One-dimensional distance transform of a sampled function
		/// 
		/// http://en.wikipedia.org/wiki/Distance_transform
		/// </summary>
		private static float[] DT_1D(float[] f, int n) {
			// Builds the lower envelope of parabolas rooted at each sample: v holds envelope roots
			// and z the boundaries between them. The second loop returns squared distances, d[q] =
			// min over p of (q-p)^2 + f[p].
			float[] d = new float[n];
			int[] v = new int[n];
			float[] z = new float[n + 1];
			int k = 0;
			v[0] = 0;
			z[0] = -INFINITY;
			z[1] = +INFINITY;
			for ( int q = 1; q <= n - 1; ++q ) {
				// s is where the parabola at q crosses the one at v[k]; envelope entries whose
				// boundary lies at or beyond s are popped.
				float s = ((f[q] + (q * q)) - (f[v[k]] + (v[k] * v[k]))) / (2 * q - 2 * v[k]);
				while (s <= z[k]) {
					k--;
					s = ((f[q] + (q * q)) - (f[v[k]] + (v[k] * v[k]))) / (2 * q - 2 * v[k]);
				}
				k++;
				v[k] = q;
				z[k] = s;
				z[k + 1] = +INFINITY;
			}

			k = 0;
			for ( int q = 0; q <= n - 1; ++q ) {
				while (z[k + 1] < q)
					k++;
				d[q] = ((q - v[k]) * (q - v[k])) + f[v[k]];
			}

			return d;
		}

		/// <summary>
		/// apply DT_1D in two directions
		/// </summary>
		private void DT_2D(float[,] dt) {
			// One scratch buffer serves both passes; DT_1D reads only its first n entries.
			float[] f = new float[Math.Max(nWidth, nHeight)];

			for ( int w = 0; w < nWidth; ++w ) {
				for ( int h = 0; h < nHeight; ++h )
					f[h] = dt[w, h];
				float[] d = DT_1D(f, nHeight);
				for ( int h = 0; h < nHeight; ++h )
					dt[w, h] = d[h];
			}

			for ( int h = 0; h < nHeight; ++h ) {
				for ( int w = 0; w < nWidth; ++w )
					f[w] = dt[w, h];
				float[] d = DT_1D(f, nWidth);
				for ( int w = 0; w < nWidth; ++w )
					dt[w, h] = d[w];
			}
		}




		/// <summary>
		/// Compute distance transform of grid
		/// </summary>
		/// <param name="rescaleMaxVal">
		/// Scale max distance in grid to this value (since we can't directly return floats as image)
		/// Ignored if zero
		/// </param>
		/// <returns>computed grid distances</returns>
		public float[,] DistanceTranform(float rescaleMaxVal = 0.0f) {
			float[,] val = new float[nWidth, nHeight];

			// init to 0 or INF
			for ( int y = 0; y < nHeight; ++y ) {
				for ( int x = 0; x < nWidth; ++x ) {
					// Set bits are distance sources; all others start at the large finite INFINITY
					// so the parabola arithmetic stays finite.
					if (GetBit(x, y))
						val[x, y] = 0;
					else
						val[x, y] = INFINITY;
				}
			}

			DT_2D(val);

			// compute min/max for re-scaling
			float MinV = float.MaxValue;
			float MaxV = float.MinValue;
			for ( int w = 0; w < nWidth; ++w ) {
				for ( int h = 0; h < nHeight; ++h ) {
					// Converts squared distances to Euclidean, so a diagonal neighbour of a set
					// bit gets sqrt(2).
					float L = (float)(Math.Sqrt(val[w, h]));
					MinV = Math.Min(L, MinV);
					MaxV = Math.Max(L, MaxV);
					val[w, h] = L;
				}
			}

			// re-scaling
			if ( Math.Abs(rescaleMaxVal) > 0.000001 ) { 
				// When every distance is equal, MaxV - MinV is zero and the division gives
				// infinity. The scaling is applied only when Calc.IsFinite accepts scaleAdj, so
				// the raw distances are returned otherwise.
				float scaleAdj = rescaleMaxVal / (MaxV - MinV);
				if (Calc.IsFinite(scaleAdj)) {
					for ( int w = 0; w < nWidth; ++w ) {
						for ( int h = 0; h < nHeight; ++h ) {
							// Maps [MinV, MaxV] onto [0, rescaleMaxVal]: with MinV 0, MaxV 5 and
							// rescaleMaxVal 255, a distance of 2 becomes 102.
							float val2 = (val[w, h] - MinV) * scaleAdj;
							if ( val2 < 0 )
								val2 = 0;
							if ( val2 > rescaleMaxVal )
								val2 = rescaleMaxVal;
							val[w, h] = val2;
						}
					}
				}
			}

			return val;
		}




	}

}
