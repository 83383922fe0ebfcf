/*
 * Picks the checked or unchecked virtual LCD toggle image from a boolean, looking each one up
 * through RH by key.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a value to the image resource for a toggle
    /// </summary>
    [ValueConversion(typeof(FORMAT_TYPE), typeof(object))]
    class LCDControlBooleanToToggleImage : ValueConverterBase<LCDControlBooleanToToggleImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False gives the unchecked image and true gives the checked one. The cast throws if
            // the value is null or not a bool.
            if(!(bool)value) 
            {
                return RH.Get("Image.VirtualLCD.Toggle_Unchecked");
            }
            return RH.Get("Image.VirtualLCD.Toggle_Checked");
        }

    }
}
