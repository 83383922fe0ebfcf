
/*
 * DR2 control modes, with explicit values that are not consecutive.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
    {
    public enum DR2_CONTROL_MODE
        {
        Disabled = 0,
        Select = 2,
        ListOfBools = 4,
        }
    }
