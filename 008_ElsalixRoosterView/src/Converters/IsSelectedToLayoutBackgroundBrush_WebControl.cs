namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Media;

    using Elsalix.BridaNix.Converters;
    using Elsalix.ElsalixFrame.Utilities;


    /// <summary>
    /// Takes the selection state and a brush; the 1st value determines selection.
    /// If selected it returns the primary selection brush, otherwise the supplied brush.
    /// </summary>
    public class IsSelectedToLayoutBackgroundBrush_WebControl : MultiValueConverterBase<IsSelectedToLayoutBackgroundBrush_WebControl>
    {
        public IsSelectedToLayoutBackgroundBrush_WebControl() { }


        /// <param name="value">
        /// Index[0] - IsSelected
        /// Index[1] - Brush used when not selected
        /// </param>
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // The selection brush is the default, so any value other than false for index 0 shows
            // the selection colour.
            Brush returnBrush = (Brush)RH.Get("RFUI.Brush.Selection_Primary");

            // The unboxing cast throws if index 0 is null or not a bool, so the binding must
            // always supply a bool.
            bool isSelected = (bool)value[0];

            if (!isSelected)
            {
                // Cast throws if index 1 is not a Brush; a null passes through as null.
                returnBrush = (Brush)value[1];
            }


            return returnBrush;
        }
    }
}
