using System;

using System.Windows;
using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converts the width of the dynamic selector control and the visibility of the criteria button to the selection's width
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class DynamicSelectorSelectionsWidth : MultiValueConverterBase<DynamicSelectorSelectionsWidth>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A width of 158 is used until both bindings hold valid values.
            double retVal = 158;

            if (AreValuesValid)
            {
                // value[0] is the control width and value[1] the criteria button's visibility. For
                // example 200 with the button visible gives 182.
                retVal = (double)value[0];
                Visibility visibility = (Visibility)value[1];

                if (visibility == Visibility.Visible)
                {
                    // Space is left for the visible criteria button, which takes 18.
                    retVal -= 18;
                }
            }

            return retVal;
        }
    }
}
