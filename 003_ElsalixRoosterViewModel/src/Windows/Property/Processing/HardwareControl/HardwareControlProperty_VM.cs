using System.Linq;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Base of the hardware control windows: the device and the control item whose settings the
    /// window shows (by default the device's first control item, e.g. a DR1's one control; a
    /// RAD26's is the row selected in its lists).
    /// </summary>
    public class HardwareControlProperty_VM : BaseHardwareProperty_VM
    {
        private ControlItem_VM _controlItemVM;

        public HardwareControlProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }

        public ControlItem_VM ControlItemVM
        {
            get
            {
                DigitalRemote_VM remote = DeviceVM as DigitalRemote_VM;
                return _controlItemVM ?? (remote == null ? null : remote.ControlItemList.OfType<ControlItem_VM>().FirstOrDefault());
            }
            set
            {
                _controlItemVM = value;
                RaisePropertyChanged("ControlItemVM");
            }
        }
    }
}
