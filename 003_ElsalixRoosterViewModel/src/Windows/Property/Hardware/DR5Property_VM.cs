using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
{
    /// <summary>
    /// Property panel of a DR5: one list of logic pins, to which controls are added and from which
    /// they are removed.
    /// </summary>
    public class DR5Property_VM : BaseDRProperty_VM
    {
        public DR5Property_VM(Device_VM deviceVM)
            : base(deviceVM)
        {
        }
    }
}
