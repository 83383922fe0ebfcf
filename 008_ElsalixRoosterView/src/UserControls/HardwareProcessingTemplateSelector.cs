using System;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls
{
    /// <summary>
    /// Chooses the tree template for devices, port groups and ports in the processing view. Each
    /// template property is set from markup; any that is left unset makes its matching items come
    /// back with a null template.
    /// </summary>
    public class HardwareProcessingTemplateSelector : DataTemplateSelector
    {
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

        /// <summary>
        /// Returns null for any item that is not a Device_VM, PortGroup_VM or Port_VM, so WPF falls
        /// back to its default presentation for those items.
        /// </summary>
        public override DataTemplate SelectTemplate (Object item, DependencyObject container)
        {
            DataTemplate template = null;

            if (item is ViewModel.HardwareWorkspace.Device_VM)
            {
                switch ((item as ViewModel.HardwareWorkspace.Device_VM).Model)
                {
                    // Only these models get the hierarchical top-level template, which lets their
                    // port groups expand beneath them. Any model added to the enum shows empty
                    // until it is listed here.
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
                    // RAD devices are listed apart from the default but map to the same empty
                    // template.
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
                switch ((item as ViewModel.HardwareWorkspace.PortGroup_VM).Family)
                {
                    // These families expand into their ports. RCP, GPIO_CRIMP, LOGIC and
                    // LOGIC_VIRTUAL groups show empty in this view, and the control view shows
                    // several of them instead.
                    case ViewModel.Enums.FAMILY_TYPE.AUDIO:
                    case ViewModel.Enums.FAMILY_TYPE.RAD:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC_EXTERNAL:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC_INTERNAL:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC_I2C:
                    case ViewModel.Enums.FAMILY_TYPE.DR:
                    case ViewModel.Enums.FAMILY_TYPE.DANTE:
                    case ViewModel.Enums.FAMILY_TYPE.GROUP:
                        template = PortGroupTemplate;
                        break;
                    case ViewModel.Enums.FAMILY_TYPE.RCP:
                    case ViewModel.Enums.FAMILY_TYPE.GPIO_CRIMP:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC:
                    case ViewModel.Enums.FAMILY_TYPE.LOGIC_VIRTUAL:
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

                // The template depends on the configured device view model, not on the port
                // itself. A port with no configured device falls through to the empty template.
                if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.AudioPort_VM)
                {
                    // Audio ports hidden from the user still get a template, but it is the empty
                    // one, so they keep their row in the tree with nothing shown in it.
                    if ((p.ConfiguredDeviceVM as ViewModel.HardwareWorkspace.AudioPort_VM).IsVisibleToUser)
                    {
                        // Dante and group ports share their own audio port template. Every other
                        // visible audio port uses the plain one.
                        if (p.Family == ViewModel.Enums.FAMILY_TYPE.DANTE || p.Family == ViewModel.Enums.FAMILY_TYPE.GROUP)
                        {
                            template = DanteAudioPortTemplate;
                        }
                        else
                        {
                            template = AudioPortTemplate;
                        }
                    }
                    else
                    {
                        template = EmptyTemplate;
                    }
                }
                else if (p.ConfiguredDeviceVM is ViewModel.HardwareWorkspace.Rad_VM)
                {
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

            return template;
        }
    }
}
