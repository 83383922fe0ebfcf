/*
 * Works as the inverse of the selections converter. The text stays visible unless the selector has
 * a non-null query in value 0 and an int count above 0 in value 1.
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
    public class DynamicSelectorHasValues_ShowText : MultiValueConverterBase<DynamicSelectorHasValues_ShowText>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible is the fallback. Invalid values, a null query, or a count of 0 or less keep
            // the text shown.
            Visibility retVal = Visibility.Visible;

            if (AreValuesValid)
            {
                bool hasQuery = (value[0] != null);
                int count = (int)value[1];

                // For example, a query with count 2 collapses the text. The same query with count
                // 0 leaves the text visible.
                if (hasQuery && (count > 0))
                {
                    retVal = Visibility.Collapsed;
                }
            }

            return retVal;
        }
    }
}
