/*
 * Chooses between two brushes that the binding passes in, rather than brushes fetched from
 * resources.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean to RAD26 LCD label brush
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Brush))]
    class RAD26DisplayHighlightToLabelColor : MultiValueConverterBase<RAD26DisplayHighlightToLabelColor>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value 0 is the highlight flag. False returns value 1 and true returns value 2, each
            // passed through unchanged and without a cast.
            if (!(bool)value[0])
            {
                return value[1];
            }
            else
            {
                return value[2];
            }
        }
    }
}
