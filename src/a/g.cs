using System.Drawing.Imaging;

namespace a
{
	// Image helpers of the obfuscated namespace: the bytes of an image, as the recipe HTML embeds a barcode.
	public static class g
	{
		public static byte[] A(Image img)
		{
			using (var ms = new MemoryStream())
			{
				img.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}
	}
}
