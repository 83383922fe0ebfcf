/*
 * Event action as a flag value: Activate is 1, Deactivate is 0.
 */
namespace Elsalix.Rooster.Model
{
    public enum EventAction
    {
        Activate = 1,
        Deactivate = 0
    }
}
