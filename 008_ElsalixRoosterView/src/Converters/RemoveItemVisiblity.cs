using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converts the condition to an x to signify to remove an item. (if the condition is true we want to show the x for remove)
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class RemoveItemVisiblity : ValueConverterBase<RemoveItemVisiblity>
    {
        public RemoveItemVisiblity()
        {
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden rather than Collapsed keeps the remove mark's space in the layout, so rows do
            // not shift when it appears.
            Visibility v = Visibility.Hidden;

            Boolean condition = (Boolean)value;
            if (condition)
            {
                v = Visibility.Visible;
            }

            return v;
        }
    }
}
