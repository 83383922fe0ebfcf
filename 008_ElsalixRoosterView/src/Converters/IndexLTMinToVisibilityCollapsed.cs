using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a value and if its less than the min it returns visibilty collapsed.
    /// The CommandParameter must be set to an int value
    /// </summary>
    [ValueConversion(typeof(int), typeof(Visibility))]
    class IndexLTMinToVisibilityCollapsed : ValueConverterBase<IndexLTMinToVisibilityCollapsed>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unset binding value is treated as 0 instead of failing the int cast.
            int v = (value == DependencyProperty.UnsetValue) ? 0 : (int)value;
            int min = 0;
            // A parameter that does not parse leaves min at 0. The test is v < min: with min 3,
            // values below 3 collapse and 3 or above stay visible.
            int.TryParse((string)parameter, out min);
            return (v < min) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

}
