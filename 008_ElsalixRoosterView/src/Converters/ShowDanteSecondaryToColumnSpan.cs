using System;

using System.Windows.Data;


using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Converters
{ 
    /// <summary>
    /// This converter converts a true/false if the active project supports secondary and returns a column span value
    /// </summary>
    [ValueConversion(typeof(bool), typeof(int))]
    class ShowDanteSecondaryToColumnSpan : ValueConverterBase<ShowDanteSecondaryToColumnSpan>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With secondary shown the item spans 1 column, leaving room beside it; without
            // secondary it spans both columns.
            return ((bool)value) ? 1 : 2;
        }
    }

}
