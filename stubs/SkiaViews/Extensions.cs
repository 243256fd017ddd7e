// Stand-in for SkiaSharp.Views.Desktop (SkiaSharp.Views.WindowsForms): only SKImage.ToBitmap(), the pixels copied into a GDI+ bitmap.
using System.Drawing;
using System.Drawing.Imaging;

namespace SkiaSharp.Views.Desktop
{
    public static class Extensions
    {
        public static Bitmap ToBitmap(this SKImage image)
        {
            var bmp = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppPArgb);
            var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            image.ReadPixels(new SKImageInfo(bmp.Width, bmp.Height, SKColorType.Bgra8888, SKAlphaType.Premul), data.Scan0, data.Stride, 0, 0);
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
