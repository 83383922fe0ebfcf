/*
 * Picks a header label from a bool: true passes the Connected key to SH.Get, and false passes the
 * Unconnected key. The value must be a boxed bool, or unboxing throws.
 */
using System;
using System.Globalization;

using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    public class IsHostConnectedToDateTimeHeaderLabel : BridaNix.Converters.ValueConverterBase<IsHostConnectedToDateTimeHeaderLabel>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
                return SH.Get("String.ProcPropWin.Event.Label.Connected");
            else
                return SH.Get("String.ProcPropWin.Event.Label.Unconnected");
        }
    }
}
