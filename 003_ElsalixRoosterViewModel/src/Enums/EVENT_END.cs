/*
 * Ways an event's end is set; END_AT is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum EVENT_END
    {
        END_AT,
        END_ON,
        END_AFTER,
    }
}
