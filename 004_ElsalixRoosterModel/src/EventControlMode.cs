/*
 * Toggle takes the value of ToggleType.Switch, which is 1, so the modes run from 1 to 3.
 */
namespace Elsalix.Rooster.Model
{
    public enum EventControlMode
    {
        Toggle = (int)ToggleType.Switch,
        Command = 2,
        Select = 3
    }
}
