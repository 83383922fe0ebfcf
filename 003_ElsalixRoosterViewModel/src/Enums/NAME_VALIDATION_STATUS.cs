
/*
 * Results of checking a name. OK is 0, so any nonzero value names a problem with the name.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum NAME_VALIDATION_STATUS
    {
        OK,
        NAME_CONTAINS_BAD_CHARACTERS,
        NAME_NOT_UNIQUE,
        NAME_TOO_LONG,
        NAME_TOO_SHORT,
        NAME_EXCEEDS_DEVICE_LENGTH,
        NAME_EXCEEDS_DEVICE_LENGTH_WILLSCROLL_ALL,
        NAME_EXCEEDS_DEVICE_LENGTH_WILLSCROLL_FIRST30,
        NAME_NOT_ALLOWED
    }
}
