using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// The image of a control type (its CONTROL_TYPE value): the resource "Image.ControlType.TYPE".
    /// </summary>
    [ValueConversion(typeof(Enum), typeof(ImageSource))]
    public class ControlTypeToImage : ValueConverterBase<ControlTypeToImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return RH.Get("Image.ControlType." + value) as ImageSource;
        }
    }
}
