using System.Text;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The fonts of the remotes' and the RAD26's displays, by family, weight and pixel height.
    /// </summary>
    public enum DeviceFontType
    {
        TimesNewRoman15,
        TimesNewRomanBold15,
        TimesNewRomanBold19,
        Arial15,
        ArialBold15,
        ArialBold16,
        ArialNarrow16,
        ArialNarrow18,
        ArialNarrow20
    }

    /// <summary>
    /// Measures how many pixels a text takes on a device's display. The devices' glyph tables are
    /// not in the slice: a glyph's width is taken from the font's height and a width ratio of
    /// its family and weight (narrow glyphs i, l, punctuation and space at half that, wide ones
    /// M, W at one and a half).
    /// </summary>
    public class DeviceFont
    {
        private readonly double _averageWidth;

        public DeviceFont(DeviceFontType type)
        {
            Type = type;
            string name = type.ToString();
            int height = int.Parse(name.Substring(name.Length - 2));
            double ratio = name.StartsWith("Times") ? 0.45 : name.StartsWith("ArialNarrow") ? 0.41 : 0.5;
            if (name.Contains("Bold"))
            {
                ratio *= 1.1;
            }
            _averageWidth = height * ratio;
        }

        public DeviceFontType Type { get; private set; }

        /// <summary>
        /// The width in pixels of a UTF-8 text.
        /// </summary>
        public uint GetStringWidth(byte[] utf8Bytes)
        {
            double width = 0;
            foreach (char c in Encoding.UTF8.GetString(utf8Bytes))
            {
                if ("ijlt.,:;'!| ".IndexOf(c) >= 0)
                {
                    width += _averageWidth / 2;
                }
                else if ("MWmw".IndexOf(c) >= 0)
                {
                    width += _averageWidth * 1.5;
                }
                else
                {
                    width += _averageWidth;
                }
            }
            return (uint)System.Math.Ceiling(width);
        }
    }
}
