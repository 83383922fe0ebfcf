/*
 * Two element sizes, in the same order as AvailableSizes' display names.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_SIZE
        {
        NORMAL,
        LARGE,
        }
    }
