
/*
 * Connection state; Default is 0, neither connected nor disconnected.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONNECT_STATE
    {
        Default,
        Connected,
        Disconnected
    }
}
