using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A control on a pin of a DR4, DR5 or RAD26 connector: a logic input, output or level
    /// whose toggle or selector sub type the control's window may show.
    /// </summary>
    public class PinControlItem_VM : ControlItem_VM
    {
        private LogicSelectorPortCount_VM _portCountVM;

        public PinControlItem_VM(Control control, Device_VM deviceVM, bool isSelectable)
            : base(control, deviceVM, isSelectable)
        {
        }

        /// <summary>
        /// True for a pin of the RAD26's plug detect inputs.
        /// </summary>
        public bool IsRAD26PlugItem
        {
            get { return Control.ParentDeviceControl != null && Control.ParentDeviceControl.DeviceControlTypeID == DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN; }
        }

        public bool IsToggleSubTypeUsed
        {
            get { return Control.ControlTypeID == ControlType.Toggle; }
        }

        public bool IsSelectorSubTypeUsed
        {
            get { return Control.ControlTypeID == ControlType.Selector; }
        }

        /// <summary>
        /// The number of pins a selector takes, stepped up and down; null for other controls.
        /// </summary>
        public LogicSelectorPortCount_VM PortCountVM
        {
            get { return IsSelectorSubTypeUsed ? _portCountVM ?? (_portCountVM = new LogicSelectorPortCount_VM(Control)) : null; }
        }

        /// <summary>
        /// A toggle's sub type (latching, momentary, fixed): the control's switch type.
        /// </summary>
        public SwitchType ToggleSubType
        {
            get { return Control.SwitchType; }
            set
            {
                if (value != Control.SwitchType)
                {
                    Control.SwitchType = value;
                    RaisePropertyChanged("ToggleSubType");
                }
            }
        }

        /// <summary>
        /// Whether the control may be edited (its Model control says so).
        /// </summary>
        public bool IsEditControlEnabled
        {
            get { return Control.IsEditEnabled; }
        }
    }
}
