using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts the Pin 8 Lock and the Pin 8 selection index to enable the combo box
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class Pin8Lock_ComboBoxIsEnabled : MultiValueConverterBase<Pin8Lock_ComboBoxIsEnabled>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool enabled = true;
            // value[0] is the lock flag and value[1] the selection index as a string. Only when
            // locked is the index parsed; then indexes 0 to 7 stay enabled and 8 or above disable
            // the combo box.
            if((bool)value[0])
            {
                // Int32.Parse throws if the locked index string is null or not a number.
                int index = Int32.Parse((string)value[1]);
                enabled = (index < 8);
            }

            return enabled;
        }
    }
}
