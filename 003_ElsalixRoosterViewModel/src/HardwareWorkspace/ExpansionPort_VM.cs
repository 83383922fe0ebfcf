using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The port that chains the next expansion to a HAL or an expansion. A device without one
    /// has an end-of-chain port whose placeholder is EXP0.
    /// </summary>
    public class ExpansionPort_VM : Port_VM
    {
        public ExpansionPort_VM(DevicePort port, Device_VM parentDeviceVM)
            : base(port, FAMILY_TYPE.EXP, parentDeviceVM)
        {
        }

        /// <summary>
        /// The expansion chained on the port; null at the end of the chain.
        /// </summary>
        public ExpansionBase_VM ExpansionVM
        {
            get
            {
                ExpansionBase_VM expansionVM = ConfiguredDeviceVM as ExpansionBase_VM;
                return expansionVM != null && expansionVM.Model != DEVICE_MODEL.EXP0 ? expansionVM : null;
            }
        }
    }
}
