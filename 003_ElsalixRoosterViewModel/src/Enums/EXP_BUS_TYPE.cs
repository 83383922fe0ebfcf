
/*
 * Bus types for EXP devices; FIREWIRE is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum EXP_BUS_TYPE
    {
        FIREWIRE,
        ETHERNET
    }
}
