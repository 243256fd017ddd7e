/*
 * Each call turns the current hue into RGB by the usual HSV six-sector rule, then moves the hue on
 * for the next call. Consecutive colours therefore differ in hue while keeping the same saturation
 * and brightness.
 */
using System;
using System.Drawing;

namespace IceCreamCalculator
{
  // well-apart colours one after another: the hue (0..1) moves on by the golden ratio at the given saturation and brightness
  public class ColorSmooth
  {
    double hue, saturation, brightness;

    public ColorSmooth(double hue, double saturation, double brightness)
    {
      this.hue = hue;
      this.saturation = saturation;
      this.brightness = brightness;
    }

    public Color GetNextColor()
    {
      double h = hue * 6, f = h - Math.Floor(h), v = brightness * 255;
      // For hue 0.25, h is 1.5, so the sector is 1 and f is 0.5; the hue then moves on to about
      // 0.868.
      int p = (int)(v * (1 - saturation)), q = (int)(v * (1 - saturation * f)), t = (int)(v * (1 - saturation * (1 - f))), b = (int)v;
      hue = (hue + 0.618033988749895) % 1;
      switch ((int)Math.Floor(h) % 6)
      {
        case 0: return Color.FromArgb(b, t, p);
        case 1: return Color.FromArgb(q, b, p);
        case 2: return Color.FromArgb(p, b, t);
        case 3: return Color.FromArgb(p, q, b);
        case 4: return Color.FromArgb(t, p, b);
        default: return Color.FromArgb(b, p, q);
      }
    }
  }
}
