/*
 * Builds the view model for a RAD-family device. The constructor wraps each audio port in a
 * Port_VM and adds it to IONodes and to either HardwareInputs or HardwareOutputs. It also adds a
 * single port group and creates the model-specific control items. SetupObservers must be called
 * separately: for a RAD26 it applies the current AmpMode and DeviceEnabled, then follows their
 * changes. Those changes toggle the visibility of the fourth hardware output and set
 * IsResourcesExceeded. Cleanup removes those handlers.
 */
using Elsalix.Rooster.Model;
using System.Collections.ObjectModel;
using Elsalix.ElsalixFrame.MVVM;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    public class Rad_VM : Device_VM
    {



        /// <summary>
        /// Positions in Device.DeviceControlGroups, set per model by setupControls. They differ
        /// from the ControlItemListIndex properties, which are positions in ControlItemList.
        /// </summary>
        uint _controlGroupIndex_DisplayControls;
        uint _controlGroupIndex_LogicIn;
        uint _controlGroupIndex_LogicIn_Plug;
        uint _controlGroupIndex_LogicOut;

        /// <summary>
        /// Created only by SetupObservers, and only for a RAD26 device. Otherwise it stays null,
        /// which Cleanup checks.
        /// </summary>
        PropertyObserver<RAD26> _observerRAD26;
        
        public Rad_VM(Enums.DEVICE_MODEL model, Port_VM port, Device device) :
            base(model, port, (Device)device, device)
        {

            // The flag is set for the whole constructor and cleared once the ports and controls
            // exist.
            _initInProgress = true;

            this.Family = Enums.FAMILY_TYPE.RAD;

            HardwareInputs = new ObservableCollection<Port_VM>();
            HardwareOutputs = new ObservableCollection<Port_VM>();
            IONodes = new ObservableCollection<Port_VM>();
            ControlItemList = new ObservableCollection<ViewModelBase>();

            // The device's audio ports, as the processing palette's hardware tree lists them.
            foreach (AudioPort audioPort in device.AudioPorts)
            {
                Port_VM ioNode = new Port_VM(Enums.FAMILY_TYPE.RAD, this, new AudioPort_VM(audioPort));
                IONodes.Add(ioNode);
                (audioPort.Direction == Elsalix.ElsalixFrame.Enums.AudioDirection.Input ? HardwareInputs : HardwareOutputs).Add(ioNode);
            }
            // All IONodes go into one port group, so the device shows as a single group.
            PortGroups = new ObservableCollection<PortGroup_VM>() { new PortGroup_VM(Enums.FAMILY_TYPE.RAD, IONodes, this) };

            setupControls();

            _initInProgress = false;


        }

        /// <summary>
        /// These handlers match the two that SetupObservers registers.
        /// </summary>
        public override void Cleanup()
        {

            if (_observerRAD26 != null)
            {
                _observerRAD26.UnregisterHandler((n) => n.AmpMode);
                _observerRAD26.UnregisterHandler((n) => n.DeviceEnabled);
            }

            base.Cleanup();
        }

        /// <summary>
        /// In addition to the base dialogs, closes the processing dialog of each audio port that
        /// has a block.
        /// </summary>
        public override void CloseAllDialogs()
        {
            base.CloseAllDialogs();

            foreach (Port_VM ioNode in IONodes)
            {
                if (ioNode.ConfiguredDeviceVM is AudioPort_VM && ((AudioPort_VM)ioNode.ConfiguredDeviceVM).BlockVM != null)
                {
                    this.closeProcessingDialog(((AudioPort_VM)ioNode.ConfiguredDeviceVM).BlockVM);
                }
            }


        }

        /// <summary>
        /// These indexes tell the view where each control group sits in ControlItemList. Each one
        /// stays 0 for any model that setupControls does not fill.
        /// </summary>
        public int ControlItemListIndex_DisplayControls
        {
            get;
            private set;
        }

        public int ControlItemListIndex_LogicIn
        {
            get;
            private set;
        }

        public int ControlItemListIndex_LogicIn_Plug
        {
            get;
            private set;
        }

        public int ControlItemListIndex_LogicOut
        {
            get;
            private set;
        }


        public ObservableCollection<Port_VM> HardwareInputs
        {
            get;
            set;
        }

        public ObservableCollection<Port_VM> HardwareOutputs
        {
            get;
            set;
        }


        public ObservableCollection<Port_VM> IONodes
        {
            get;
            set;
        }

        public ObservableCollection<ViewModelBase> ControlItemList
        {
            get;
            set;
        }

        public USBControlItem_VM USBConnectedControlItemVM { get; private set; }

        /// <summary>
        /// The current values are applied before subscribing, so the view is correct even when no
        /// change ever fires. For a device other than RAD26 this does nothing.
        /// </summary>
        public void SetupObservers()
        {

            if (Device is RAD26)
            {

                this.ampModeChanged(((RAD26)Device).AmpMode);
                this.deviceEnabledChanged(((RAD26)Device).DeviceEnabled);

                _observerRAD26 = new PropertyObserver<RAD26>((RAD26)Device)
                    .RegisterHandler(n => n.AmpMode, n =>
                    {
                        this.ampModeChanged(n.AmpMode);
                    })
                    .RegisterHandler(n => n.DeviceEnabled, n =>
                    {
                        this.deviceEnabledChanged(n.DeviceEnabled);
                    });

            }
        }

        /// <summary>
        /// Searches IONodes in order and returns the first AudioPort_VM whose IsMatch accepts the
        /// port, or null if none matches.
        /// </summary>
        public AudioPort_VM GetFirstMatchingAudioPortVM(AudioPort audioPort)
        {
            AudioPort_VM audioPortVM = null;

            foreach (Port_VM ioVM in IONodes)
            {
                if (ioVM.ConfiguredDeviceVM is AudioPort_VM &&
                    ((AudioPort_VM)ioVM.ConfiguredDeviceVM).IsMatch(audioPort))
                {
                    audioPortVM = ioVM.ConfiguredDeviceVM as AudioPort_VM;
                    break;
                }
            }

            return audioPortVM;
        }

        private void setupControls()
        {
            // RAD16z: logic in is model group 0 and logic out is group 1. Each entry is the first
            // item of its group.
            if (this.Model == Enums.DEVICE_MODEL.RAD16z)
            {
                _controlGroupIndex_LogicIn = 0;
                _controlGroupIndex_LogicOut = 1;

                ControlItemListIndex_LogicIn = 0;
                ControlItemListIndex_LogicOut = 1;

                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LOGIC_IN, this, Device.DeviceControlGroups[_controlGroupIndex_LogicIn][0]));
                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LOGIC_OUT, this, Device.DeviceControlGroups[_controlGroupIndex_LogicOut][0]));

            }
            // RAD26: the list order differs from the model group order. Display group 2 goes to
            // list position 0, logic in 0 to 1, plug 1 to 2, and logic out 3 to 3.
            if (this.Model == Enums.DEVICE_MODEL.RAD26)
            {
                _controlGroupIndex_DisplayControls = 2;
                _controlGroupIndex_LogicIn = 0;
                _controlGroupIndex_LogicIn_Plug = 1;
                _controlGroupIndex_LogicOut = 3;

                ControlItemListIndex_DisplayControls = 0;
                ControlItemListIndex_LogicIn = 1;
                ControlItemListIndex_LogicIn_Plug = 2;
                ControlItemListIndex_LogicOut = 3;

                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LCD_CONTROLS, this, Device.DeviceControlGroups[_controlGroupIndex_DisplayControls][0]));
                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LOGIC_IN, this, Device.DeviceControlGroups[_controlGroupIndex_LogicIn][0]));
                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LOGIC_IN_PLUG, this, Device.DeviceControlGroups[_controlGroupIndex_LogicIn_Plug][0]));
                ControlItemList.Add(new DRControlGroup_VM(Enums.DEVICE_CONTROL_GROUP.LOGIC_OUT, this, Device.DeviceControlGroups[_controlGroupIndex_LogicOut][0]));
            }
            // RAD27 has no ControlItemList entries. It gets a USB item built on the first control
            // of the first control group.
            if (this.Model == Enums.DEVICE_MODEL.RAD27)
            {
                this.USBConnectedControlItemVM = new USBControlItem_VM(_device.DeviceControlGroups[0][0].Controls[0][0], this);
            }

        }

        private void ampModeChanged(AmpMode ampMode)
        {
            // Expects at least four hardware outputs, because an index of 3 with fewer would
            // throw. If that output is not an AudioChannel_VM, nothing changes.
            var vm = HardwareOutputs[3].ConfiguredDeviceVM as AudioChannel_VM;
            if (vm != null)
            {
                // The output is visible only when AmpMode is Low.
                vm.IsChannelVisible = ampMode == AmpMode.Low; 
            }

        }

        private void deviceEnabledChanged(bool enabled)
        {
            // A disabled device is shown as having exceeded its resources.
            this.IsResourcesExceeded = !enabled;

        }
    }
}
