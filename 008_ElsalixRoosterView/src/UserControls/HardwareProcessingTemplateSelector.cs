/*
 * Chooses the template for each node of the hardware tree in the processing view. Devices appear
 * empty, RAD and DR port groups expand, and each port shows either its audio port, when that port
 * is visible to the user, or its RAD or digital remote device. The six templates come from
 * settable properties and are returned as set. Items of any other type get null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls
{
    public class HardwareProcessingTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each template property is null until assigned, and SelectTemplate returns it unchanged,
        /// so an unassigned template leaves its nodes with null.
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
        public DataTemplate DeviceTemplate
        {
            get => _deviceTemplate;
            set => _deviceTemplate = value;
        }
        public DataTemplate AudioPortTemplate
        {
            get => _audioPortTemplate;
            set => _audioPortTemplate = value;
        }
        public DataTemplate DanteAudioPortTemplate
        {
            get => _danteAudioPortTemplate;
            set => _danteAudioPortTemplate = value;
        }

        private DataTemplate _emptyTemplate;

        private HierarchicalDataTemplate _topLevelTemplate;

        private HierarchicalDataTemplate _portGroupTemplate;

        private DataTemplate _deviceTemplate;

        private DataTemplate _audioPortTemplate;

        private DataTemplate _danteAudioPortTemplate;

        public override DataTemplate SelectTemplate (Object item, DependencyObject container)
        {
            DataTemplate template = null;

            // Every device model reaches the default branch, so the switch gives the same result
            // as assigning the empty template directly.
            if (item is ViewModel.HardwareWorkspace.Device_VM)
            {
                switch ((item as ViewModel.HardwareWorkspace.Device_VM).Model)
                {
                    // The models that get the hierarchical top-level template, which lets their
                    // port groups expand beneath them, are not in this slice: a device shows empty
                    // (its audio ports are listed under its port).
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.PortGroup_VM)
            {
                switch ((item as ViewModel.HardwareWorkspace.PortGroup_VM).Family)
                {
                    // These families expand into their ports; a logic group shows empty in this
                    // view.
                    case ViewModel.Enums.FAMILY_TYPE.RAD:
                    case ViewModel.Enums.FAMILY_TYPE.DR:
                        template = PortGroupTemplate;
                        break;
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC:
                        template = EmptyTemplate;
                        break;
                    default:
                        template = EmptyTemplate;
                        break;
                }
            }
            else if (item is ViewModel.HardwareWorkspace.Port_VM)
            {
                ViewModel.HardwareWorkspace.Port_VM p = item as ViewModel.HardwareWorkspace.Port_VM;

                // The port's ConfiguredDeviceVM decides the template; a null device fails every
                // type test and falls through to the empty template.
                if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.AudioPort_VM)
                {
                    // A hidden audio port keeps its tree node but is drawn with the empty template
                    // instead of being removed.
                    if ((p.ConfiguredDeviceVM as ViewModel.HardwareWorkspace.AudioPort_VM).IsVisibleToUser)
                    {
                        template = AudioPortTemplate;
                    }
                    else
                    {
                        template = EmptyTemplate;
                    }
                }
                else if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.Rad_VM)
                {
                    // RAD and digital remote devices share the device template through separate
                    // branches with the same outcome.
                    template = DeviceTemplate;
                }
                else if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.DigitalRemote_VM)
                {
                    template = DeviceTemplate;
                }
                else
                {
                    template = EmptyTemplate;
                }
            }

            // Items of any type not tested above, such as control items, reach this point with
            // null.
            return template;
        }
    }
}
