/*
 * Picks one of four RAD26 select images from two booleans. Value 0 is the checked state and value
 * 1 is the dark theme flag.
 */
using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts a value to the image resource for a select
    /// </summary>
    [ValueConversion(typeof(FORMAT_TYPE), typeof(object))]
    class RAD26DisplaySelectToSelectImage : MultiValueConverterBase<RAD26DisplaySelectToSelectImage>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool bvalue = (bool)value[0];
            bool dark = (bool)value[1];
            // A checked select returns the dark or light checked image. An unchecked select falls
            // through to the unchecked pair, so true and false gives Select_Checked_Light.
            if (bvalue)
            {
                return (dark) ? RH.Get("Image.RAD26.VirtualLCD.Select_Checked_Dark") : RH.Get("Image.RAD26.VirtualLCD.Select_Checked_Light");
            }
            return (dark) ? RH.Get("Image.RAD26.VirtualLCD.Select_Unchecked_Dark") : RH.Get("Image.RAD26.VirtualLCD.Select_Unchecked_Light"); ;
        }
    }
}
