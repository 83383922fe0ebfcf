using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A family of the hardware palette: the device models of the family that the Model tells
    /// apart (a RAD without a model of its own reads back as RAD1, a third-party device).
    /// </summary>
    public class HardwarePaletteFamily_VM : ViewModelBase
    {
        public HardwarePaletteFamily_VM(FAMILY_TYPE family)
        {
            Family = family;
            Children = new ObservableCollection<HardwarePaletteDevice_VM>(Enum.GetValues(typeof(DEVICE_MODEL)).Cast<DEVICE_MODEL>()
                .Where(model => Model_IDConverters.GetFamilyType(model) == family && Model_IDConverters.GetDeviceModel(Model_IDConverters.GetModelID(model)) == model)
                .Select(model => new HardwarePaletteDevice_VM(family, model)));
        }

        public FAMILY_TYPE Family { get; private set; }

        public string Name
        {
            get { return Family.ToString(); }
        }

        public ObservableCollection<HardwarePaletteDevice_VM> Children { get; private set; }
    }
}
