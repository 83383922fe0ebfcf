using System;
using System.Windows.Media;
using System.Globalization;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
    /// <summary>
    /// This is a specific type of value converter.
    /// Converts a wire state to the correct dash array.
    /// </summary>
    public class WireStateToDashArray : ValueConverterBase<WireStateToDashArray> {
        /// <summary>
        /// A null dash array means a solid line, so valid wires draw solid.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Create a new DashArray to return.
            DoubleCollection wireDashArray = null;

            bool isValid = (bool)value;

            if (!isValid) {
                // Invalid Wire Dash Array
                wireDashArray = new DoubleCollection();
                // A single entry is used for both the dash and the gap, giving 3-unit dashes
                // separated by 3-unit gaps, with units that scale with stroke thickness.
                wireDashArray.Add(3);
            }

            // Return the new dash array
            return wireDashArray;
        }
    }
}
