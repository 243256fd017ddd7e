// Stand-in for the Veldevik.Common library (Veldevik editor core): ranges, helpers and strings that Veldevik.Editor.IronPython and Veldevik.Syntax.Parsers.Python call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Veldevik.Common
{
    public partial interface IRange
    {
        Point StartPoint { get; set; }
        Point EndPoint { get; set; }
    }

    public partial class Range : IRange
    {
        public Range(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        public bool Contains(Point p) =>
            (p.Y > StartPoint.Y || (p.Y == StartPoint.Y && p.X >= StartPoint.X)) &&
            (p.Y < EndPoint.Y || (p.Y == EndPoint.Y && p.X <= EndPoint.X));
    }

    public partial interface IRangeList : IList<IRange> { }

    public partial class RangeList : List<IRange>, IRangeList { }

    public partial interface IFileRange : IRange
    {
        string FileName { get; }
        string Text { get; }
    }

    public partial class FileRange : Range, IFileRange
    {
        public FileRange(Point startPoint, Point endPoint, string fileName, string text)
            : base(startPoint, endPoint)
        {
            FileName = fileName;
            Text = text;
        }

        public string FileName { get; }
        public string Text { get; }
    }

    /// <summary>Per-character data of an editor line (passed through to the parser).</summary>
    public partial class StringItemInfo { }

    public static partial class MathUtilities
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }

    public static partial class DisplayScaling
    {
        private static float factor = -1;

        public static float Factor
        {
            get
            {
                if (factor < 0)
                {
                    try
                    {
                        using (var g = Graphics.FromHwnd(IntPtr.Zero))
                            factor = g.DpiX / 96f;
                    }
                    catch (Exception)
                    {
                        factor = 1;
                    }
                }

                return factor;
            }
        }

        public static int AutoScale(int value) => (int)Math.Round(value * Factor);
    }

    public static class PathUtilities
    {
        public static bool IsPathValid(string path) =>
            !string.IsNullOrEmpty(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;

        public static bool IsPathFullyQualified(string path) =>
            IsPathValid(path) && Path.IsPathRooted(path) &&
            (path.StartsWith("/") || path.StartsWith(@"\\") || (path.Length > 2 && path[1] == ':' && (path[2] == '\\' || path[2] == '/')));
    }

    public static partial class StringConsts
    {
        public static string CategoryClasses = "Classes";
        public static string CategoryFields = "Fields";
        public static string CategoryKeywords = "Keywords";
        public static string CategoryLocals = "Locals";
        public static string CategoryMethods = "Methods";
        public static string CategoryNamespaces = "Namespaces";
        public static string ErrExpected = "expected";
        public static string ErrSyntax = "Syntax error";
        public static string ReswordsInternalName = "reswords";
    }

    public static class StringExtensions
    {
        public static string ToHtml(this string text) =>
            text?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r\n", "<br>").Replace("\n", "<br>");

        /// <summary>Replaces <paramref name="oldValue"/> using <paramref name="comparison"/>; only the first occurrence when <paramref name="firstOnly"/>.</summary>
        public static string Replace(this string text, string oldValue, string newValue, StringComparison comparison, bool firstOnly)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue))
                return text;
            int i = text.IndexOf(oldValue, comparison);
            while (i >= 0)
            {
                text = text.Substring(0, i) + newValue + text.Substring(i + oldValue.Length);
                i = firstOnly ? -1 : text.IndexOf(oldValue, i + newValue.Length, comparison);
            }

            return text;
        }
    }

    /// <summary>An image list kept as separate images with alpha channel.</summary>
    public class AlphaImageList
    {
        public IList<Image> Images { get; } = new List<Image>();
    }

    public static class ImageListHelper
    {
        /// <summary>Cuts a horizontal strip of square images (a resource of <paramref name="assembly"/>) into an image list; empty if the resource is absent.</summary>
        public static ImageList FastLoadImageListFromStrip(Assembly assembly, string resourceName)
        {
            var list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            foreach (var image in LoadStrip(assembly, resourceName))
            {
                list.ImageSize = image.Size;
                list.Images.Add(image);
            }

            return list;
        }

        internal static IEnumerable<Image> LoadStrip(Assembly assembly, string resourceName)
        {
            using (var stream = assembly?.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    yield break;
                using (var strip = new Bitmap(stream))
                {
                    int size = strip.Height;
                    for (int x = 0; x + size <= strip.Width; x += size)
                        yield return strip.Clone(new Rectangle(x, 0, size, size), strip.PixelFormat);
                }
            }
        }
    }

    public static class AlphaImageListHelper
    {
        public static AlphaImageList FastLoadImageListFromStrip(Assembly assembly, string resourceName)
        {
            var list = new AlphaImageList();
            foreach (var image in ImageListHelper.LoadStrip(assembly, resourceName))
                list.Images.Add(image);
            return list;
        }
    }
}
