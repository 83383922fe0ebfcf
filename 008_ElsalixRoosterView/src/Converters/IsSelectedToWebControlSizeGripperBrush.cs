/*
 * Picks the brush for the web control's size gripper from its selection state: the dark text brush
 * when unselected, the light text brush when selected.
 */
namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Media;

    using Elsalix.BridaNix.Converters;
    using Elsalix.ElsalixFrame.Utilities;


    public class IsSelectedToWebControlSizeGripperBrush : ValueConverterBase<IsSelectedToWebControlSizeGripperBrush>
    {
        public IsSelectedToWebControlSizeGripperBrush() { }


        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes the value straight to bool, so a null or non-bool binding value throws
            // instead of falling back to a default brush.
            bool isSelected = (bool)value;

            // Each call fetches the brush by resource key through RH; no brush is cached in this
            // converter.
            if (!isSelected)
                return (Brush)RH.Get("RFUI.Brush.Text_Dark");

            else return (Brush)RH.Get("RFUI.Brush.Text_Light");
        }
    }
}
