using System;
using System.Drawing;
using System.Linq;
using IceCreamCalculator;

namespace IceCreamCalculator
{
    /// <summary>
    /// Maps a temperature to a colour by linear interpolation between neighbouring stops.
    /// Temperatures outside the first and last stop take the colour of that end stop.
    /// </summary>
    public class TemperatureColorGradient
    {
        private readonly (double temp, Color color)[] gradientPoints;

        public TemperatureColorGradient()
        {
            // rainbow
            gradientPoints = new (double, Color)[] {
                                 (0, Color.FromArgb(0, 0, 255)),      // Blue
                                 (0.1, Color.FromArgb(0, 128, 255)),  // Light Blue
                                 (0.2, Color.FromArgb(0, 255, 255)),  // Cyan
                                 (0.3, Color.FromArgb(0, 255, 128)),  // Spring Green
                                 (0.4, Color.FromArgb(0, 255, 0)),    // Green
                                 (0.5, Color.FromArgb(128, 255, 0)),  // Chartreuse
                                 (0.6, Color.FromArgb(255, 255, 0)),  // Yellow
                                 (0.7, Color.FromArgb(255, 165, 0)),  // Orange
                                 (0.8, Color.FromArgb(255, 64, 0)),   // Red-Orange
                                 (1, Color.FromArgb(255, 0, 0))       // Red
                            };
            // The 0 to 1 values above are replaced here. All ten stops are spread evenly from -26
            // to 4, 30/9 ≈ 3.33 apart, so stop 1 sits at -22.67. The 0.8 to 1 gap does not
            // survive.
            SetMinMax(-26, 4.0);
        }

        /// <summary>
        /// Sets the minimum and maximum temperature range and updates the gradient so it starts and ends at these temperatures.
        /// </summary>
        /// <param name="minTemp">Minimum temperature (Â°C) of the gradient range.</param>
        /// <param name="maxTemp">Maximum temperature (Â°C) of the gradient range.</param>
        public void SetMinMax(double minTemp, double maxTemp)
        {
            // Rejecting equal bounds keeps every stop interval non-zero, so the division in
            // GetColorForTemperature is always defined.
            if (minTemp >= maxTemp)
                throw new ArgumentException("Minimum temperature must be less than maximum temperature.");

            // Update gradient points to span from minTemp to maxTemp
            int pointCount = gradientPoints.Length;
            for (int i = 0; i < pointCount; i++)
            {
                // This needs at least two stops, or it divides by zero. The listed temperatures
                // are ignored, so the spacing is always even: i / 9 for ten stops.
                double fraction = (double)i / (pointCount - 1); // 0 to 1
                double newTemp = minTemp + fraction * (maxTemp - minTemp);
                gradientPoints[i] = (newTemp, gradientPoints[i].color); // Preserve original colors
            }
        }

        /// <summary>
        /// Returns the color corresponding to a given temperature (Â°C).
        /// </summary>
        /// <param name="temperature">Temperature in Â°C.</param>
        /// <returns>Color based on the gradient.</returns>
        public Color GetColorForTemperature(double temperature)
        {
            // Handle temperatures outside the defined range
            if (temperature <= gradientPoints[0].temp)
                return gradientPoints[0].color; // Use color of first stop
            // After these two clamps the loop below always finds an interval for ordinary numbers.
            // Only NaN fails every comparison and reaches the throw.
            if (temperature >= gradientPoints[gradientPoints.Length - 1].temp)
                return gradientPoints[gradientPoints.Length - 1].color; // Use color of last stop

            // Find the interval containing the temperature
            for (int i = 0; i < gradientPoints.Length - 1; i++)
            {
                var (temp1, color1) = gradientPoints[i];
                var (temp2, color2) = gradientPoints[i + 1];

                // A temperature exactly on an inner stop matches the earlier interval at t = 1,
                // which gives the same colour.
                if (temperature >= temp1 && temperature <= temp2)
                {
                    // Interpolate between color1 and color2
                    double t = (temperature - temp1) / (temp2 - temp1); // Fraction (0â€“1)
                    return InterpolateColor(color1, color2, t);
                }
            }

            // Fallback (should not reach here due to checks above)
            throw new InvalidOperationException("Temperature not matched in gradient.");
        }

        /// <summary>
        /// Interpolates between two colors based on fraction (0â€“1).
        /// </summary>
        /// <param name="color1">First color.</param>
        /// <param name="color2">Second color.</param>
        /// <param name="fraction">Interpolation fraction (0â€“1).</param>
        /// <returns>Interpolated color.</returns>
        private Color InterpolateColor(Color color1, Color color2, double fraction)
        {
            // With t in 0..1 each channel stays within 0..255, and the cast truncates. Blue
            // (0,0,255) to light blue (0,128,255) at t = 0.5 gives green 64.
            int r = (int)(color1.R + (color2.R - color1.R) * fraction);
            int g = (int)(color1.G + (color2.G - color1.G) * fraction);
            int b = (int)(color1.B + (color2.B - color1.B) * fraction);
            return Color.FromArgb(r, g, b);
        }
    }
}
