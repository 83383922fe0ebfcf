using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean to a LCD font weight
    /// </summary>
    [ValueConversion(typeof(bool), typeof(FontWeight))]
    class LCDControlHighlightToFontWeight : ValueConverterBase<LCDControlHighlightToFontWeight>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Highlighted LCD items show bold, others normal. The value must be a boxed bool.
            return ((bool)value) ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
