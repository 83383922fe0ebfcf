/*
 * Derives a status bar width by taking 35 off the incoming width.
 */
using System;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    public class ExpanderToStatusBarWidth : ValueConverterBase<ExpanderToStatusBarWidth>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double tmp = ((double)value) - 35;
            // A result below zero falls back to a fixed 250. For example, 20 gives -15 and returns
            // 250, while exactly 35 returns 0.
            if (tmp >= 0)
                return tmp;
            return 250;
        }
    }
}
