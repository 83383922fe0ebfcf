/*
 * Combines a show levels flag in value 0 and a list flag in value 1 into one boolean.
 */
using System;

using System.Windows.Data;

using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter combines the show levels and list booleans
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    class RAD26DisplayShowLevelsInList : MultiValueConverterBase<RAD26DisplayShowLevelsInList>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool levels = (bool)value[0];
            bool list = (bool)value[1];
            // The result is true only when both flags are true. Both casts always run, so each
            // value must be a bool.
            return levels & list;
        }
    }
}
