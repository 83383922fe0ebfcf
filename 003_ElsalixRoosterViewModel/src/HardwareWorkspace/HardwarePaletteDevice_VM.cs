using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A device model on the hardware palette; a double click puts one on the HAL's first free
    /// port of its family.
    /// </summary>
    public class HardwarePaletteDevice_VM : ViewModelBase
    {
        public HardwarePaletteDevice_VM(FAMILY_TYPE family, DEVICE_MODEL model)
        {
            Family = family;
            Model = model;
        }

        public FAMILY_TYPE Family { get; private set; }

        public DEVICE_MODEL Model { get; private set; }

        public string Name
        {
            get { return Model.ToString(); }
        }
    }
}
