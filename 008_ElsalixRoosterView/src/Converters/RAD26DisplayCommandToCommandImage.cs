/*
 * Returns the RAD26 command image that matches a dark theme flag, looked up through RH by key.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a dark boolean to the RAD26 command image resource
    /// </summary>
    [ValueConversion(typeof(bool), typeof(object))]
    class RAD26DisplayCommandToCommandImage : ValueConverterBase<RAD26DisplayCommandToCommandImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False selects the light image and true selects the dark one. A null or non-bool
            // value makes the unboxing throw.
            if((bool)value == false)
            {
                return RH.Get("Image.RAD26.VirtualLCD.Command_Light");
            }

            return RH.Get("Image.RAD26.VirtualLCD.Command_Dark");
        }
    }
}
