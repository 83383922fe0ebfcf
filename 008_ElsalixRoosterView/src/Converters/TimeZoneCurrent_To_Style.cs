using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a boolean (representing if the current timezone is the current device timezone) to a style
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Style))]
    public class TimeZoneCurrent_To_Style : ValueConverterBase<TimeZoneCurrent_To_Style>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The current device timezone gets the accent emphasis style and all others the
            // default text style. Both are looked up by resource key at conversion time.
            return ((bool)value) ? RH.Get("RFUI.Style.TextBlock.Emphasis_Accent") : RH.Get("RFUI.Style.TextBlock.Default");
        }
    }
}
