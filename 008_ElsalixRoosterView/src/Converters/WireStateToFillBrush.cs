using System;
using System.Windows.Media;
using System.Globalization;

using Elsalix.ElsalixFrame.Utilities;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
    /// <summary>
    /// This is a specific type of multivalue converter.
    /// Converts wire state to the correct fill color.
    /// </summary>
    public class WireStateToFillBrush : MultiValueConverterBase<WireStateToFillBrush> {
        /*
isSelected                ? Selected Wire Color
(!isSelected && isValid)  ? Wire Main Color
(!isSelected && !isValid) ? Invalid Wire Color
           */

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture) {
            // Create a new Brush to return.
            Brush wireFillColorBrush = null;

            // Selection takes priority over validity, so an invalid wire that is selected is drawn
            // in the selection colour.
            bool isSelected = (bool)value[0];

            if (isSelected) {
                // Selected Wire Color
                wireFillColorBrush = (Brush)RH.Get("RFUI.Brush.Selection_Primary");
            } else {
                // Read only when unselected, so value[1] is never cast for a selected wire.
                bool isValid = (bool)value[1];

                if (isValid) {
                    // Normal Wire Color
                    wireFillColorBrush = (Brush)RH.Get("Brush.Processing.Node_Background");
                } else {
                    // Invalid Wire Color
                    wireFillColorBrush = (Brush)RH.Get("Brush.Processing.Wire_Invalid");
                }
            }

            // Return the new brush
            return wireFillColorBrush;
        }
    }
}
