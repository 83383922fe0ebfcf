/*
 * The value must be a boxed bool. True passes the FrameworkBorder_Alert key to RH.Get and false
 * passes the Transparent key, and whatever RH.Get returns is the result.
 */
using System;
using System.Globalization;

using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class IsEventTimerSuspendedToIndicatorColor : BridaNix.Converters.ValueConverterBase<IsEventTimerSuspendedToIndicatorColor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
                return RH.Get("RFUI.Brush.FrameworkBorder_Alert");
            else
                return RH.Get("RFUI.Brush.Transparent");
        }
    }
}
