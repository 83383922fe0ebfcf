using System;
using System.Globalization;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// A toggle control's sub type to the index of the combo box that lists the sub types in their
    /// declared order, and back.
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(int))]
    public class ToggleControlSubTypeToIndex : ValueConverterBase<ToggleControlSubTypeToIndex>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt32(value, culture);
        }

        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Enum.ToObject(targetType, (int)value);
        }
    }
}
