using System;
using System.Windows.Media;
using System.Globalization;

using Elsalix.ElsalixFrame.Utilities;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
    /// <summary>
    /// This is a specific type of Value converter.
    /// Converts wire state to the correct fill color for a background element.
    /// </summary>
    public class WireStateToFillBrush_BE : ValueConverterBase<WireStateToFillBrush_BE> {
        /// <summary>
        /// Unlike WireStateToFillBrush, selection is ignored; only validity picks the background.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Create a new Brush to return.
            Brush backgroundTempBrush = (Brush)RH.Get("Brush.Processing.Node_Background");

            // A non-bool or unset bound value throws on this cast.
            bool isValid = (bool)value;

            if (!isValid) {
                // Invalid Wire Color
                backgroundTempBrush = (Brush)RH.Get("Brush.Processing.Wire_Invalid");
            }

            // Return the new brush
            return backgroundTempBrush;
        }
    }
}
