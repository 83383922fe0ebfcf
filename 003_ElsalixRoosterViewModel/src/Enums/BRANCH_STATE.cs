
/*
 * States of a branch: DEFAULT (0), valid, or failed by connection or bus.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BRANCH_STATE
    {
        DEFAULT,
        VALID,
        CONNECTION_EXCEPTION,
        BUS_EXCEPTION
    }
}
