/*
 * Wraps a serial number string in a localized label format fetched through SH. An empty string
 * stays empty.
 */
using System;

using System.Windows.Data;

using Elsalix.BridaNix.Converters;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter formats a string as a serial number
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class FormatSerialNumber : ValueConverterBase<FormatSerialNumber>
    {
        public FormatSerialNumber()
        {
            // Sets the base class ValidateValues flag to false for every new instance of this
            // converter.
            ValidateValues = false;
        }

        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ToString is called directly, so a null value throws here instead of producing an
            // empty label.
            string sn = value.ToString();
            if (!string.IsNullOrEmpty(sn))
            {
                // The localized format string receives the serial number as its only argument.
                return SH.Format(SH.Get("String.HWPropWin.SerialNumber.LBL.Format"), new object[] { sn });
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
