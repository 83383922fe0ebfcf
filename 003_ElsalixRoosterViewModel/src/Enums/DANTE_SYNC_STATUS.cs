
/*
 * Sync state: locked, unlocked, or Unknown, which is 0 and the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum DANTE_SYNC_STATUS
    {
        Unknown,
        Locked,
        Unlocked
    }
}
