/*
 * Shows an element only when the bound device model is set: DEVICE_MODEL.DEFAULT collapses it, and
 * any other model makes it visible.
 */
using System;
using System.Windows;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Converters;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters {
    public class DeviceModelToVisibility : ValueConverterBase<DeviceModelToVisibility> {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture) {
            Visibility _visibility = Visibility.Collapsed;

            // The value must be a boxed DEVICE_MODEL, because the unguarded cast throws on
            // anything else.
            DEVICE_MODEL dModel = (DEVICE_MODEL)value;

            if (dModel != DEVICE_MODEL.DEFAULT)
                _visibility = Visibility.Visible;

            return _visibility;
        }
    }
}
