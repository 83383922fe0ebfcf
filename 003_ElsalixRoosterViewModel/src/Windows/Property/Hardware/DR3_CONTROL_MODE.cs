

/*
 * DR3 control modes, with explicit, non-consecutive values such as ListOfLevels at 24.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Hardware
    {
    public enum DR3_CONTROL_MODE
        {
        Disabled = 0,
        LevelAndSelect = 3,
        LevelAndListOfBools = 5,
        ListOfLevels = 24,
        }
    }
