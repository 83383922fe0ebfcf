using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Base of the control configuration panels of the digital remotes and the RAD26.
    /// </summary>
    public class BaseDRControlProperty_VM : HardwareControlProperty_VM
    {
        public BaseDRControlProperty_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }

        /// <summary>
        /// The remote, when the device is one.
        /// </summary>
        public DigitalRemote_VM DigitalRemoteVM
        {
            get { return DeviceVM as DigitalRemote_VM; }
        }

        /// <summary>
        /// The RAD, when the device is one.
        /// </summary>
        public Rad_VM RADVM
        {
            get { return DeviceVM as Rad_VM; }
        }

        /// <summary>
        /// Brings the panel's enable-all state in line with its controls.
        /// </summary>
        public virtual void UpdateControlEnables()
        {
        }
    }
}
