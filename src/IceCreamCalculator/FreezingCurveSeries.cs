/*
 * Keeps the series names of FreezingCurveForm's chart as constants, each value the same text as
 * its constant's name, so adding and finding a series use one spelling.
 */
namespace IceCreamCalculator
{
    // series names of FreezingCurveForm's chart
    internal static class FreezingCurveSeries
    {
        public const string HardnessCurve = "HardnessCurve";
        public const string FreezingCurveIceCream = "FreezingCurveIceCream";
        public const string FreezingCurve2Gelato = "FreezingCurve2Gelato";
        public const string Hardness2Curve = "Hardness2Curve";
        public const string FreezingCurveGelato = "FreezingCurveGelato";
        public const string Freeeze2Curve = "Freeeze2Curve";
        public const string IceCreamPoint = "IceCreamPoint";
        public const string GelatoPoint = "GelatoPoint";
        public const string Extraction = "Extraction";
    }
}
