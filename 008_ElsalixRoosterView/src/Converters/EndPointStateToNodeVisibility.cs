using System;
using System.Globalization;
using System.Windows;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters {
    /// <summary>
    /// This class is a specific type of multivalue converter.
    /// Converts an end point state to either visible or collapsed.
    /// The multi-value converter takes 2 arguments, but returns only one value.
    /// However, the value being returned is based on both values being passed to the converter.
    /// </summary>
    public class EndPointStateToNodeVisibility : MultiValueConverterBase<EndPointStateToNodeVisibility> {
        
        /// <summary>
        /// Expects value[0] to be the hover flag and value[1] the constant-visibility flag, both
        /// boxed bools; an unset or non-bool binding value throws on the cast.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture) {
             // Create a new Visibility to return.
            Visibility visibilityStateResult = Visibility.Collapsed;

            bool mouseHover = (bool)value[0];
            bool constantlyVisible = (bool)value[1];

            // The node is visible if the first value is false, or if the node should be constantly visible.
            // Otherwise the node is collapsed.
            if (!mouseHover || constantlyVisible) {
                // The end is hidden only while hovered and not constantly visible, for example
                // hover true with constant false gives Collapsed.
                visibilityStateResult = Visibility.Visible;
            }

            // Return the new visibility
            return visibilityStateResult;
        }
    }
}
