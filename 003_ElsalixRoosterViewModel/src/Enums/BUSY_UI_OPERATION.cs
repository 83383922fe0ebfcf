/*
 * Values start at 1, so None is 1 and default(BUSY_UI_OPERATION), which is 0, is an unnamed value.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BUSY_UI_OPERATION
    {
        None = 0x0001,
        LoadingProcessingWorkspace = 0x0002
    }
}
