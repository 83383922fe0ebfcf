/*
 * Maps the framework state to a blur radius: PREFERENCES gives 10, and every other state,
 * PRESET_MANAGER included, gives 0.
 */
using System;
using System.Globalization;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Converters {
    public class FrameworkStateToBlurRadius : ValueConverterBase<FrameworkStateToBlurRadius> {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture) {
            double _radius = 0.0;

            // The value must be a boxed FRAMEWORK_STATE for this cast.
            switch ((FRAMEWORK_STATE)value) {
                case FRAMEWORK_STATE.PRESET_MANAGER:
                    _radius = 0;
                    break;
                case FRAMEWORK_STATE.PREFERENCES:
                    _radius = 10;
                    break;
                default:
                    _radius = 0;
                    break;
            }



            // The radius is returned boxed as a double, so 10 comes out as 10.0.
            return _radius;
        }
    }
}
