using System;
using System.Windows.Media;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// A colour's hue, saturation and brightness (HSL), by which colour lists are sorted.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Hue in degrees, 0 up to 360; 0 for a grey.
        /// </summary>
        public static float GetHue(Color color)
        {
            float r = color.R / 255f;
            float g = color.G / 255f;
            float b = color.B / 255f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            float delta = max - min;
            if (delta == 0)
            {
                return 0;
            }
            float hue;
            if (max == r)
            {
                hue = (g - b) / delta;
            }
            else if (max == g)
            {
                hue = 2 + (b - r) / delta;
            }
            else
            {
                hue = 4 + (r - g) / delta;
            }
            hue *= 60;
            return hue < 0 ? hue + 360 : hue;
        }

        /// <summary>
        /// Saturation, 0 (grey) to 1 (full colour).
        /// </summary>
        public static float GetSaturation(Color color)
        {
            float r = color.R / 255f;
            float g = color.G / 255f;
            float b = color.B / 255f;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            if (max == min)
            {
                return 0;
            }
            float lightness = (max + min) / 2;
            return lightness <= 0.5f ? (max - min) / (max + min) : (max - min) / (2 - max - min);
        }

        /// <summary>
        /// Brightness (lightness), 0 (black) to 1 (white).
        /// </summary>
        public static float GetBrightness(Color color)
        {
            float max = Math.Max(color.R, Math.Max(color.G, color.B)) / 255f;
            float min = Math.Min(color.R, Math.Min(color.G, color.B)) / 255f;
            return (max + min) / 2;
        }
    }
}
