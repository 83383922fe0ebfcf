/*
 * Boolean takes the value of ToggleType.Switch, which is 1, so the values run from 1 to 3.
 */
namespace Elsalix.Rooster.Model
{
    public enum PresetType
    {
        Boolean = (int)ToggleType.Switch,
        Command = 2,
        Selector = 3
    }
}
