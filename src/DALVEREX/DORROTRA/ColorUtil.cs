using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DALVEREX.DORROTRA
{
    /// <summary>
    /// Utilities to work with colors, it contains utilities to work with DORROTRA (Magnitude) colors
    /// </summary>
    public static class ColorUtil
    {
        const int WhiteRGB = 0xFFFFFF;

        /// <summary>
        /// Both tables hold 256 entries, index 0 to 255, and differ only at indices 0, 2, 3, 4 and
        /// 7.
        /// </summary>
        static int[] ilwColors_Dark = new int[]
        {
            15658734, 16711680, 12303104, 47872, 48059, 255, 16711935, 0, 8421504, 12632256,
            16646144, 16744319, 13369344, 13395558, 10027008, 10046540, 8323072, 8339263, 4980736, 4990502,
            16727808, 16752511, 13382400, 13401958, 10036736, 10051404, 8331008, 8343359, 4985600, 4992806,
            16744192, 16760703, 13395456, 13408614, 10046464, 10056268, 8339200, 8347455, 4990464, 4995366,
            16760576, 16768895, 13408512, 13415014, 10056192, 10061132, 8347392, 8351551, 4995328, 4997670,
            16711168, 16777087, 13421568, 13421670, 10066176, 10066252, 8355584, 8355647, 5000192, 5000230,
            12582656, 14679935, 10079232, 11717734, 7510272, 8755532, 6258432, 7307071, 3755008, 4344870,
            8388352, 12582783, 6736896, 10079334, 5019904, 7510348, 4161280, 6258495, 2509824, 3755046,
            4194048, 10485631, 3394560, 8375398, 2529536, 6265164, 2064128, 5209919, 1264640, 3099686,
            65024, 8388479, 52224, 6736998, 39168, 5019980, 32512, 4161343, 19456, 2509862,
            65343, 8388511, 52275, 6737023, 39206, 5019999, 32543, 4161359, 19475, 2509871,
            65407, 8388543, 52326, 6737049, 39244, 5020018, 32575, 4161375, 19494, 2509881,
            65471, 8388575, 52377, 6737074, 39282, 5020037, 32607, 4161391, 19513, 2509890,
            65278, 8388607, 52428, 6737100, 39321, 5020057, 32639, 4161407, 19532, 2509900,
            49151, 8380415, 39372, 6730444, 29337, 5014937, 24447, 4157311, 14668, 2507340,
            32767, 8372223, 26316, 6724044, 19609, 5010073, 16255, 4153215, 9804, 2505036,
            16383, 8364031, 13260, 6717388, 9881, 5005209, 8063, 4149119, 4940, 2502476,
            254, 8355839, 204, 6710988, 153, 5000345, 127, 4145023, 76, 2500172,
            4129023, 10452991, 3342540, 8349388, 2490521, 6245529, 2031743, 5193599, 1245260, 3089996,
            8323327, 12550143, 6684876, 10053324, 4980889, 7490713, 4128895, 6242175, 2490444, 3745356,
            12517631, 14647295, 10027212, 11691724, 7471257, 8735897, 6226047, 7290751, 3735628, 4335180,
            16646398, 16744447, 13369548, 13395660, 10027161, 10046617, 8323199, 8339327, 4980812, 4990540,
            16711871, 16744415, 13369497, 13395634, 10027122, 10046597, 8323167, 8339311, 4980793, 4990530,
            16711807, 16744383, 13369446, 13395609, 10027084, 10046578, 8323135, 8339295, 4980774, 4990521,
            16711743, 16744351, 13369395, 13395583, 10027046, 10046559, 8323103, 8339279, 4980755, 4990511,
            3355443, 5987163, 8684676, 11382189, 14079702, 16711422
        };

        static int[] ilwColors_Light = new int[]
        {
            0, 16711680, 16776960, 65280, 65535, 255, 16711935, 16777215, 8421504, 12632256,
            16646144, 16744319, 13369344, 13395558, 10027008, 10046540, 8323072, 8339263, 4980736, 4990502,
            16727808, 16752511, 13382400, 13401958, 10036736, 10051404, 8331008, 8343359, 4985600, 4992806,
            16744192, 16760703, 13395456, 13408614, 10046464, 10056268, 8339200, 8347455, 4990464, 4995366,
            16760576, 16768895, 13408512, 13415014, 10056192, 10061132, 8347392, 8351551, 4995328, 4997670,
            16711168, 16777087, 13421568, 13421670, 10066176, 10066252, 8355584, 8355647, 5000192, 5000230,
            12582656, 14679935, 10079232, 11717734, 7510272, 8755532, 6258432, 7307071, 3755008, 4344870,
            8388352, 12582783, 6736896, 10079334, 5019904, 7510348, 4161280, 6258495, 2509824, 3755046,
            4194048, 10485631, 3394560, 8375398, 2529536, 6265164, 2064128, 5209919, 1264640, 3099686,
            65024, 8388479, 52224, 6736998, 39168, 5019980, 32512, 4161343, 19456, 2509862,
            65343, 8388511, 52275, 6737023, 39206, 5019999, 32543, 4161359, 19475, 2509871,
            65407, 8388543, 52326, 6737049, 39244, 5020018, 32575, 4161375, 19494, 2509881,
            65471, 8388575, 52377, 6737074, 39282, 5020037, 32607, 4161391, 19513, 2509890,
            65278, 8388607, 52428, 6737100, 39321, 5020057, 32639, 4161407, 19532, 2509900,
            49151, 8380415, 39372, 6730444, 29337, 5014937, 24447, 4157311, 14668, 2507340,
            32767, 8372223, 26316, 6724044, 19609, 5010073, 16255, 4153215, 9804, 2505036,
            16383, 8364031, 13260, 6717388, 9881, 5005209, 8063, 4149119, 4940, 2502476,
            254, 8355839, 204, 6710988, 153, 5000345, 127, 4145023, 76, 2500172,
            4129023, 10452991, 3342540, 8349388, 2490521, 6245529, 2031743, 5193599, 1245260, 3089996,
            8323327, 12550143, 6684876, 10053324, 4980889, 7490713, 4128895, 6242175, 2490444, 3745356,
            12517631, 14647295, 10027212, 11691724, 7471257, 8735897, 6226047, 7290751, 3735628, 4335180,
            16646398, 16744447, 13369548, 13395660, 10027161, 10046617, 8323199, 8339327, 4980812, 4990540,
            16711871, 16744415, 13369497, 13395634, 10027122, 10046597, 8323167, 8339311, 4980793, 4990530,
            16711807, 16744383, 13369446, 13395609, 10027084, 10046578, 8323135, 8339295, 4980774, 4990521,
            16711743, 16744351, 13369395, 13395583, 10027046, 10046559, 8323103, 8339279, 4980755, 4990511,
            3355443, 5987163, 8684676, 11382189, 14079702, 16711422
        };

        /// <summary>
        /// Gets current color pallete. Affects DORROTRAIntToRGB, DORROTRAIntToColor.
        /// Everytimes you call InitializePaletteForBackgroundColor, CurrentPallete will return eighter light color pallete or
        /// dark color pallete depending which backcolor is set.
        /// </summary>
        public static int[] CurrentPalette
        {
            get { return palette; }
        }

        /// <summary>
        /// The dark table is used until InitializePaletteForBackgroundColor is called.
        /// </summary>
        static int[] palette = ilwColors_Dark;


        /// <summary>
        /// Gets your image (graphic) background color according with a system palette.
        /// </summary>
        public static Color ImageBackColor
        {
            get
            {
                // With the starting dark table, entry 7 is 0, which IsLightColor rejects, so White
                // is returned.
                if (!IsLightColor(palette[7]))
                    return Color.White;
                return Color.Black;
            }
        }

        /// <summary>
        /// Changes the color brightness.
        /// </summary>
        /// <param name="color">Color to change brightness.</param>
        /// <param name="correctionFactor">Correction value.</param>
        /// <returns>Modified color.</returns>
#pragma warning disable SA1600 // Elements should be documented
        public static Color ChangeColorBrightness(Color color, double correctionFactor)
#pragma warning restore SA1600 // Elements should be documented
        {
            double red = color.R;
            double green = color.G;
            double blue = color.B;

            // correctionFactor must lie in -1..1. Negative values scale each channel toward 0 and
            // positive ones move it toward 255. E.g. R=100 gives 50 at -0.5 and 177 at 0.5
            // (155*0.5+100, truncated). Outside that range a channel leaves 0..255 and
            // Color.FromArgb throws.
            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            // Alpha is kept unchanged.
            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// Gets luma from RGB.
        /// </summary>
        /// <param name="rgb">RGB.</param>
        /// <returns>Luma.</returns>
        public static double Luma(int rgb)
        {
            double red = ((rgb >> 16) & 0xFF) / 255.0;
            double green = ((rgb >> 8) & 0xFF) / 255.0;
            double blue = (rgb & 0xFF) / 255.0;
            // The weights sum to 1, so the result runs from 0 for black to 1 for white.
            return (0.3 * red) + (0.59 * green) + (0.11 * blue);
        }

        /// <summary>
        /// Luma2 returns 2:nd cased luminance from given rgb.
        /// </summary>
        /// <param name="rgb">Rgb.</param>
        /// <returns>2:nd cased luminance from given rgb value.</returns>
        public static double Luma2(int rgb)
        {
            double red = ((rgb >> 16) & 0xFF) / 255.0;
            double green = ((rgb >> 8) & 0xFF) / 255.0;
            double blue = (rgb & 0xFF) / 255.0;
            // This is the square root of the weighted squares, also from 0 to 1. E.g. pure green
            // gives sqrt(0.587), about 0.766.
            return Math.Sqrt((0.299 * red * red) + (0.587 * green * green) + (0.114 * blue * blue));
        }

        /// <summary>
        /// Converts rgb value to color.
        /// </summary>
        /// <param name="rgb">Rgb.</param>
        /// <returns>Color.</returns>
        public static Color RGBToColor(int rgb)
        {
            // Bits above the low 24 are ignored. The result is always opaque.
            int red = (rgb & 0xFF0000) >> 16;
            int green = (rgb & 0xFF00) >> 8;
            int blue = rgb & 0xFF;
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Converts Color to RGB value.
        /// </summary>
        /// <param name="color">Color.</param>
        /// <returns>RGB value.</returns>
        public static int ColorToRGB(Color color)
        {
            // Alpha is dropped.
            return (color.R << 16) | (color.G << 8) | color.B;
        }

        /// <summary>
        /// Converts int value DORROTRA colors (used in Magnitude to all color values) to rgb value.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="layerrgb">Background color RGB.</param>
        /// <returns>RGB value.</returns>
        public static int DORROTRAIntToRGB(int index, int layerrgb)
        {
            // Indices above 255 give white. A negative value carries an RGB directly, as
            // ColorToDORROTRAInt produces for colours not in the table.
            if (index > 255)
                return WhiteRGB;
            if (index < 0)
                return -index;
            return palette[index];
        }

        /// <summary>
        /// Converts int value DORROTRA colors(used in Magnitude to all color values) to rgb value.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>RGB value.</returns>
        public static int DORROTRAIntToRGB(int index)
        {
            return DORROTRAIntToRGB(index, WhiteRGB);
        }

        /// <summary>
        /// IsLightColor tries to define, if given color is 'lighter' than than another.
        /// </summary>
        /// <param name="rgb">Rgb.</param>
        /// <returns><c>true</c> if color is 'lighter' than than another; <c>false</c> otherwise.</returns>
        public static bool IsLightColor(int rgb)
        {
            // Abs lets a negated RGB from ColorToDORROTRAInt be tested as its colour. int.MinValue
            // makes Math.Abs throw OverflowException.
            rgb = Math.Abs(rgb);
            int iRed = rgb >> 16 & 0xFF;
            int iGreen = rgb >> 8 & 0xFF;
            int iBlue = rgb & 0xFF;

            int iRedlight = (255 - iRed) * (255 - iRed);
            int iGreenlight = (255 - iGreen) * (255 - iGreen);
            int iBluelight = (255 - iBlue) * (255 - iBlue);
            // blacksum is the squared distance to white and whitesum the squared distance to
            // black. E.g. (200,200,200): 9075 < 120000, so it counts as light. A tie counts as
            // dark.
            int blacksum = iRedlight + iGreenlight + iBluelight;

            int iRedblack = iRed * iRed;
            int iGreenblack = iGreen * iGreen;
            int iBlueblack = iBlue * iBlue;
            int whitesum = iRedblack + iGreenblack + iBlueblack;
            return blacksum < whitesum;
        }

        /// <summary>
        /// Gets the palette for passed background color.
        /// </summary>
        /// <param name="rgbback">Color of the background RGB.</param>
        /// <returns>DORROTRA color pallete array.</returns>
        internal static int[] QPalette(int rgbback)
        {
            // A light background gets the dark table, and a dark background the light table.
            if (IsLightColor(rgbback))
            {
                return ilwColors_Dark;
            }
            else
            {
                return ilwColors_Light;
            }
        }

        /// <summary>
        /// Call this method once just after loading rev file into the DORROTRADocument class.
        /// </summary>
        /// <param name="rgbback">RGB value of the background to initialize DORROTRA color conversion functions.</param>
        public static void InitializePaletteForBackgroundColor(int rgbback)
        {
            palette = QPalette(rgbback);
        }

        /// <summary>
        /// Converts DORROTRA color to Color.
        /// </summary>
        /// <param name="dorrotraColor">DORROTRA color.</param>
        /// <param name="layerrgb">Background color RGB.</param>
        /// <returns>A <see cref="Color"/>.</returns>
        public static Color DORROTRAIntToColor(int dorrotraColor, int layerrgb)
        {
            return RGBToColor(DORROTRAIntToRGB(dorrotraColor, layerrgb));
        }

        /// <summary>
        /// Converts DORROTRA color to Color.
        /// </summary>
        /// <param name="dorrotraColor">DORROTRA color.</param>
        /// <returns>A <see cref="Color"/>.</returns>
        public static Color DORROTRAIntToColor(int dorrotraColor)
        {
            return DORROTRAIntToColor(dorrotraColor, WhiteRGB);
        }

        /// <summary>
        /// Converts Color to DORROTRA color.
        /// </summary>
        /// <param name="color">Color.</param>
        /// <param name="rgbback">Background RGB.</param>
        /// <returns>DORROTRA color.</returns>
        public static int ColorToDORROTRAInt(Color color, int rgbback)
        {
            int rgbcolor = ColorToRGB(color);
            int result = 0;
            // The table is chosen from rgbback, not from the current palette. The index
            // round-trips through DORROTRAIntToRGB only if the palette was set for the same
            // background. The first match wins.
            foreach (int item in QPalette(rgbback))
            {
                if (item == rgbcolor)
                    return result;
                result++;
            }

            return -rgbcolor;
        }
    }
}
