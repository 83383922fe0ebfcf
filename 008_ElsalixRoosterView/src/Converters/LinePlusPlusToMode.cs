/*
 * Converts between INPUTPLUSPLUS_MODE values and the integers 0 to 3, in the order INPUT_ONLY,
 * INPUT_OUTPUT, OUTPUT_ONLY, DISABLE; both methods use the same order, so each listed mode
 * survives a round trip.
 */
using System;
using System.Globalization;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class LinePlusPlusToMode : BridaNix.Converters.ValueConverterBase<LinePlusPlusToMode>
    {
        public override object  DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A mode the switch does not list leaves this at -1, and -1 is returned.
            int selection = -1;
            switch ((INPUTPLUSPLUS_MODE) value)
            {
                case INPUTPLUSPLUS_MODE.INPUT_ONLY:
                    selection = 0;
                    break;
                case INPUTPLUSPLUS_MODE.INPUT_OUTPUT:
                    selection = 1;
                    break;
                case INPUTPLUSPLUS_MODE.OUTPUT_ONLY:
                    selection = 2;
                    break;
                case INPUTPLUSPLUS_MODE.DISABLE:
                    selection = 3;
                    break;
            }
            return selection;
        }

        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An integer outside 0 to 3, such as the -1 that DoConvert gives for an unlisted mode,
            // leaves this default of OUTPUT_ONLY.
            var lineplusplus_mode = INPUTPLUSPLUS_MODE.OUTPUT_ONLY;
            // The value must be a boxed int for these casts; for example, 3 maps back to DISABLE.
            if (((int)value) == 0)
            {
                lineplusplus_mode = INPUTPLUSPLUS_MODE.INPUT_ONLY;
            }
            else if (((int)value) == 1)
            {
                lineplusplus_mode = INPUTPLUSPLUS_MODE.INPUT_OUTPUT;
            }
            else if (((int)value) == 2)
            {
                lineplusplus_mode = INPUTPLUSPLUS_MODE.OUTPUT_ONLY;
            }
            else if (((int)value) == 3)
            {
                lineplusplus_mode = INPUTPLUSPLUS_MODE.DISABLE;
            }            
            return lineplusplus_mode;
        } 
    }
}
