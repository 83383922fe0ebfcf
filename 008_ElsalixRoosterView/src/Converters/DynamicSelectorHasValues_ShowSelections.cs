/*
 * Shows the dynamic selector's selections only when it has a query and at least one value. Bound
 * value 0 is the query and is only tested against null. Value 1 is the count and is cast to int.
 */
using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converts the dynamic selector's count and if it has a query into a visibility
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class DynamicSelectorHasValues_ShowSelections : MultiValueConverterBase<DynamicSelectorHasValues_ShowSelections>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Collapsed is the fallback. Invalid values, a null query, or a count of 0 or less all
            // leave the selections hidden.
            Visibility retVal = Visibility.Collapsed;

            if (AreValuesValid)
            {
                bool hasQuery = (value[0] != null);
                int count = (int)value[1];

                // Both conditions must hold. For example, a query with count 3 shows the
                // selections, while a query with count 0 does not.
                if (hasQuery && (count > 0))
                {
                    retVal = Visibility.Visible; ;
                }
            }

            return retVal;
        }
    }
}
