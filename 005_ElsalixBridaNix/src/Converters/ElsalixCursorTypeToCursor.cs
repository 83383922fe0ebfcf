using System;
using System.Globalization;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// An ElsalixCursorType to the cursor that shows it; no usable value gives the default cursor.
    /// </summary>
    public class ElsalixCursorTypeToCursor : ValueConverterBase<ElsalixCursorTypeToCursor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return CursorHelper.GetCursor(IsValueValid ? (ElsalixCursorType)value : ElsalixCursorType.DEFAULT);
        }
    }
}
