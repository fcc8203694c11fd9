// Color.Lighten (both dockings' ContentPanel and TabPanelRenderer call it, from the namespace
// Docking.ExtensionMethods that the older docking names): the colour with its HSL lightness multiplied by
// factor (1.4 makes it 40 % lighter), capped at white; hue, saturation and alpha stay.
using System;
using System.Drawing;

namespace Docking.ExtensionMethods
{
    public static class ColorExtension
    {
        public static Color Lighten(this Color color, float factor)
        {
            double hue = color.GetHue() / 360.0;
            double saturation = color.GetSaturation();
            double lightness = Math.Min(1.0, color.GetBrightness() * factor);
            if (saturation == 0)
            {
                int grey = (int)Math.Round(lightness * 255);
                return Color.FromArgb(color.A, grey, grey, grey);
            }
            double q = lightness < 0.5 ? lightness * (1 + saturation) : lightness + saturation - lightness * saturation;
            double p = 2 * lightness - q;
            return Color.FromArgb(color.A, Channel(p, q, hue + 1.0 / 3), Channel(p, q, hue), Channel(p, q, hue - 1.0 / 3));
        }

        private static int Channel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double value = t < 1.0 / 6 ? p + (q - p) * 6 * t
                : t < 0.5 ? q
                : t < 2.0 / 3 ? p + (q - p) * (2.0 / 3 - t) * 6
                : p;
            return (int)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
        }
    }
}
