using System.Drawing.Imaging;

namespace a
{
	// Image helpers of the obfuscated namespace: the bytes of an image, as the recipe HTML embeds a barcode.
	public static class ImageHelpers
	{
		public static byte[] PngBytes(Image img)
		{
			using (var ms = new MemoryStream())
			{
				// The image is encoded as PNG whatever format it was loaded from. ToArray copies
				// the bytes before the stream is disposed.
				img.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}
	}
}
