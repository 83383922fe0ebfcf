/*
 * Picks a ControlTemplate from four bound values: a configured flag, a birds-eye flag, a device
 * family and a plug family. A configured device is drawn by its plug family. An unconfigured one
 * is drawn by its device family, using a Blank key. The birds-eye flag selects the BirdsEye key
 * over the Workspace key. Only DR and RAD produce a template, and any other family returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.UserControls.HardwareControls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.Utilities;
using System.Globalization;

namespace Elsalix.Rooster.View.Converters {
	public class DeviceConfigurationToTemplate : MultiValueConverterBase<DeviceConfigurationToTemplate> {

        public DeviceConfigurationToTemplate() {
            this.ValidateValues = false;
        }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture) {
            ControlTemplate _template = null;

            // Each input falls back to false or FAMILY_TYPE.DEFAULT while its binding is unset,
            // and at least four values must be supplied.
            bool _isConfigured = (value[0] != DependencyProperty.UnsetValue) ? (bool)value[0] : false;
            bool _isBirdsEye = (value[1] != DependencyProperty.UnsetValue) ? (bool)value[1] : false;
            var _deviceFamilyType = (value[2] != DependencyProperty.UnsetValue) ? (FAMILY_TYPE)value[2] : FAMILY_TYPE.DEFAULT;
            var _plugFamilyType = (value[3] != DependencyProperty.UnsetValue) ? (FAMILY_TYPE)value[3] : FAMILY_TYPE.DEFAULT;

            // Example: configured true, birds-eye false and plug RAD give
            // ControlTemplate.Workspace.RAD, and the device family is ignored here.
            if (_isConfigured) {
                switch (_plugFamilyType) {
                    case FAMILY_TYPE.DR:
                        _template = _isBirdsEye == true ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.DR") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.DR");
                        break;
                    case FAMILY_TYPE.RAD:
                        _template = _isBirdsEye == true ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.RAD") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.RAD");
                        break;
                }
            } else {
                // Example: configured false, birds-eye true and device DR give
                // ControlTemplate.BirdsEye.DRBlank, and the plug family is ignored here.
                switch (_deviceFamilyType) {
                    case FAMILY_TYPE.DR:
                        _template = _isBirdsEye == true ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.DRBlank") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.DRBlank");
                        break;
                    case FAMILY_TYPE.RAD:
                        _template = _isBirdsEye == true ? (ControlTemplate)RH.Get("ControlTemplate.BirdsEye.RADBlank") : (ControlTemplate)RH.Get("ControlTemplate.Workspace.RADBlank");
                        break;
                }
            }

            return _template;
        }
    }
}
