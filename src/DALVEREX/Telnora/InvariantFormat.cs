using System;
using System.Globalization;


namespace DALVEREX.Telnora
{
    /// <summary>
    /// Formatting helpers.
    /// </summary>
    class InvariantFormat
    {
        /// <summary>
        /// Convert double to string using invariant localization and
        /// '.' as decimal point
        /// </summary>
        /// <param name="aa"></param>
        /// <returns></returns>
        public static string Format(double aa)
        {
            // The value is formatted with the current culture, then every
            // Settings.Point2dDelimiter in it is replaced by baa.bgt.au(). This keeps a component
            // from containing the delimiter that the point overloads put between components.
            return String.Format("{0}", aa).Replace(Settings.Point2dDelimiter, baa.bgt.au());
        }

        /// <summary>
        /// Convert Point2d to string using invariant localization and
        /// '.' as decimal point
        /// </summary>
        /// <param name="aa"></param>
        /// <returns></returns>
        public static string Format(Point2d aa)
        {
            return (
            Format(aa.x) + Settings.Point2dDelimiter +
            Format(aa.y));
        }

        /// <summary>
        /// Convert Point3d to string using invariant localization and
        /// '.' as decimal point
        /// </summary>
        /// <param name="aa"></param>
        /// <returns></returns>
        public static string Format(Point3d aa)
        {
            // Uses the same delimiter as Point2d, so the result differs only by a third component.
            return (
            Format(aa.x) + Settings.Point2dDelimiter +
            Format(aa.y) + Settings.Point2dDelimiter +
            Format(aa.z));
        }
        internal static string Format(int aa)
        {
            // Unlike the double overload, no delimiter replacement is applied here.
            return aa.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
