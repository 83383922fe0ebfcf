/*
 * Turns a boolean into one of two arrow geometries, each fetched through RH by resource key, for
 * drawing in mini images. True keeps the down arrow and false swaps in the up arrow.
 */
using System;

using System.Windows.Data;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converts an arrow direction to draw in mini images
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Geometry))]
    public class BirdsEyeVisibiltyToArrowDirection : ValueConverterBase<BirdsEyeVisibiltyToArrowDirection>
    {
        public BirdsEyeVisibiltyToArrowDirection()
        {
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The down arrow is looked up first as the default, so a true value returns it without
            // a second lookup.
            Geometry ge = (Geometry)RH.Get("RFUI.Path.DownArrow");
            // Unboxing to Boolean throws if the value is null or not a boolean, so the binding
            // must always supply a real bool.
            Boolean condition = (Boolean)value;
            if (condition == false)
            {
                ge = (Geometry)RH.Get("RFUI.Path.UpArrow");
            }

            return ge;
        }
    }
}
