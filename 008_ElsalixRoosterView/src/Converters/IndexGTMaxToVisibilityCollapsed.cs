using System;

using System.Windows;
using System.Windows.Data;

using Elsalix.BridaNix.Converters;


namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a value and if its greater than the max it returns visibilty collapsed.
    /// The CommandParameter must be set to an int value
    /// </summary>
    [ValueConversion(typeof(int), typeof(Visibility))]
    class IndexGTMaxToVisibilityCollapsed : ValueConverterBase<IndexGTMaxToVisibilityCollapsed>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unset binding value is treated as 0 instead of failing the int cast.
            int v = (value == DependencyProperty.UnsetValue) ? 0 : (int)value;
            int max = 0;
            // A parameter that does not parse leaves max at 0. The test is v > max: with max 3,
            // values 0 to 3 stay visible and 4 or more collapse.
            int.TryParse((string)parameter, out max);
            return (v > max) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

}
