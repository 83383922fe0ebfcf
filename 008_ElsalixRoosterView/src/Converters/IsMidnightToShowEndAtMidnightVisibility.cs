/*
 * Shows an element only when value[0] is true and value[1] is EVENT_END.END_AT. Any other pair
 * leaves it Collapsed, so it takes no layout space.
 */
using System;
using System.Globalization;

using System.Windows;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class IsMidnightToShowEndAtMidnightVisibility : BridaNix.Converters.MultiValueConverterBase<IsMidnightToShowEndAtMidnightVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility retValue = Visibility.Collapsed;

            if ((bool)value[0] && (EVENT_END)value[1] == EVENT_END.END_AT)    // IsMidnight, EndTime
                retValue = Visibility.Visible;

            return retValue;
        }
    }
}
