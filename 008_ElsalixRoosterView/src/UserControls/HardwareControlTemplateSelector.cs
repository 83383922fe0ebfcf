/*
 * Chooses which template a hardware tree shows for each node: first by view model type, then by
 * the node's device model, port family, configured device or control type. Hierarchical templates
 * go to devices and port groups, whose children expand beneath them, and plain templates go to
 * leaf nodes. The type tests run in a fixed order, and the first match wins. An item of no tested
 * type, or a control item whose type is not listed, gets null, and WPF then falls back to its
 * default handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls
{
    public class HardwareControlTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each template property is null until assigned, and SelectTemplate returns the held value
        /// as is, so an unassigned template leaves the matching nodes with null.
        /// </summary>
        public DataTemplate EmptyTemplate
        {
            get => _emptyTemplate;
            set => _emptyTemplate = value;
        }
        public HierarchicalDataTemplate TopLevelTemplate
        {
            get => _topLevelTemplate;
            set => _topLevelTemplate = value;
        }
        public HierarchicalDataTemplate PortGroupTemplate
        {
            get => _portGroupTemplate;
            set => _portGroupTemplate = value;
        }
        public HierarchicalDataTemplate RADandDRPortGroupTemplate
        {
            get => _RADandDRPortGroupTemplate;
            set => _RADandDRPortGroupTemplate = value;
        }
        public DataTemplate ControlGroupTemplate
        {
            get => _controlGroupTemplate;
            set => _controlGroupTemplate = value;
        }
        public DataTemplate ControlItemTemplate
        {
            get => _controlItemTemplate;
            set => _controlItemTemplate = value;
        }
        public DataTemplate PinControlItemTemplate
        {
            get => _pinControlItemTemplate;
            set => _pinControlItemTemplate = value;
        }
        public DataTemplate PlugControlItemTemplate
        {
            get => _plugControlItemTemplate;
            set => _plugControlItemTemplate = value;
        }
        public DataTemplate LogicControlItemTemplate
        {
            get => _logicControlItemTemplate;
            set => _logicControlItemTemplate = value;
        }
        public DataTemplate DeviceTemplate
        {
            get => _deviceTemplate;
            set => _deviceTemplate = value;
        }

        private DataTemplate _emptyTemplate;

        private HierarchicalDataTemplate _topLevelTemplate;

        private HierarchicalDataTemplate _portGroupTemplate;

        private HierarchicalDataTemplate _RADandDRPortGroupTemplate;

        private DataTemplate _controlGroupTemplate;

        private DataTemplate _controlItemTemplate;

        private DataTemplate _pinControlItemTemplate;

        private DataTemplate _plugControlItemTemplate;

        private DataTemplate _logicControlItemTemplate;

        private DataTemplate _deviceTemplate;

        public override DataTemplate SelectTemplate (Object item, DependencyObject container)
        {
            DataTemplate template = null;

            // Devices: every listed hardware model gets the hierarchical top-level template so
            // that its port groups can expand; RAD and any model not listed show the empty
            // template.
            if (item is ViewModel.HardwareWorkspace.Device_VM)
            {
                switch ((item as ViewModel.HardwareWorkspace.Device_VM).Model)
                {
                    case ViewModel.Enums.DEVICE_MODEL.AIO8:
                    case ViewModel.Enums.DEVICE_MODEL.AIO14:
                    case ViewModel.Enums.DEVICE_MODEL.AIO32:
                    case ViewModel.Enums.DEVICE_MODEL.AIO64:
                    case ViewModel.Enums.DEVICE_MODEL.DAD8:
                    case ViewModel.Enums.DEVICE_MODEL.IO_BASE:
                    case ViewModel.Enums.DEVICE_MODEL.IO_RAD:
                    case ViewModel.Enums.DEVICE_MODEL.SL_MMC:
                    case ViewModel.Enums.DEVICE_MODEL.LOGIC_15:
                    case ViewModel.Enums.DEVICE_MODEL.GROUP:
                    case ViewModel.Enums.DEVICE_MODEL.BROKEN_BENTO:
                        template = TopLevelTemplate;
                        break;
                    // RAD is named on its own but gets the same result as the default branch.
                    case ViewModel.Enums.DEVICE_MODEL.RAD:
                        template = EmptyTemplate;
                        break;
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.PortGroup_VM)
            {
                // Port groups: the RAD and RCP families use their own hierarchical template, the
                // GPIO and logic families share the common one, and every other family is empty.
                switch ((item as ViewModel.HardwareWorkspace.PortGroup_VM).Family)
                {
                    case ViewModel.Enums.FAMILY_TYPE.RAD:
                    case ViewModel.Enums.FAMILY_TYPE.RCP:
                        template = RADandDRPortGroupTemplate;
                        break;
                    case ViewModel.Enums.FAMILY_TYPE.GPIO:
                    case ViewModel.Enums.FAMILY_TYPE.GPIO_CRIMP:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC_VIRTUAL:
                        template = PortGroupTemplate;
                        break;
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.Port_VM)
            {
                ViewModel.HardwareWorkspace.Port_VM p = item as ViewModel.HardwareWorkspace.Port_VM;

                // A port is judged by the device configured on it rather than by the port itself.
                // A digital remote or RAD device gets the device template, a logic relay IO gets
                // the logic item template, and anything else, including a null ConfiguredDeviceVM,
                // is empty.
                if ((p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.DigitalRemote_VM) ||
                    (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.Rad_VM))
                {
                    template = DeviceTemplate;
                }
                else if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.LogicRelayIO_VM)
                {
                    template = LogicControlItemTemplate;
                }
                else
                {
                    template = EmptyTemplate;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.DRControlGroup_VM)
            {
                template = ControlGroupTemplate;
            }
            else if (item is ViewModel.HardwareWorkspace.PinControlItem_VM)
            {
                if ((item as ViewModel.HardwareWorkspace.PinControlItem_VM).IsRAD26PlugItem)
                {
                    template = PlugControlItemTemplate;
                }
                else
                {
                    template = PinControlItemTemplate;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.ControlItem_VM)
            {
                // Only six control types are handled here; any other value leaves template null,
                // so the method returns null for it.
                switch ((item as ViewModel.HardwareWorkspace.ControlItem_VM).Type)
                {
                    case ViewModel.Enums.CONTROL_TYPE.AUDIO:
                    case ViewModel.Enums.CONTROL_TYPE.GPIO_SERIAL:
                    case ViewModel.Enums.CONTROL_TYPE.LOGIC_GPIO:
                    case ViewModel.Enums.CONTROL_TYPE.ALL:
                        template = ControlItemTemplate;
                        break;
                    case ViewModel.Enums.CONTROL_TYPE.CIT:
                    case ViewModel.Enums.CONTROL_TYPE.GPIO_PARALLEL:
                        template = EmptyTemplate;
                        break;
                }
            }

            return template;
        }
    }
}
