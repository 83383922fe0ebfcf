
/*
 * Operations the view model can be busy with; None, at 0, means idle.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BUSY_OPERATION
    {

        None,
        Open,
        Load,
        Apply,
        Connect,
        Disconnect,
        New
    }
}
