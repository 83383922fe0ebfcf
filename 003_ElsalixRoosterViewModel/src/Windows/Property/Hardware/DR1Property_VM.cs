using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Property panel of a DR1: it has no modes, and shows its one control.
    /// </summary>
    public class DR1Property_VM : BaseHardwareProperty_VM
    {
        public DR1Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }
    }
}
