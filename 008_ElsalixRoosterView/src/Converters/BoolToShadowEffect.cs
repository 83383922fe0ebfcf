/*
 * Converts a bool to a shadow: false returns a new default DropShadowEffect, and true returns
 * null, so no effect is set.
 */
using Elsalix.BridaNix.Converters;
using System;
using System.Globalization;
using System.Windows.Media.Effects;

namespace Elsalix.Rooster.View.Converters {
    public class BoolToShadowEffect : ValueConverterBase<BoolToShadowEffect> {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture) {           
            // The value must be a boxed bool, because the unguarded cast throws on anything else.
            bool inputValue = (bool)value;

            if (inputValue == false)
                return new DropShadowEffect();

            return null;
        }
    }
}
