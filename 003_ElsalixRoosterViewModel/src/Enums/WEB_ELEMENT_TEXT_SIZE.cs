/*
 * Six text sizes, ordered like AvailableTextSizes, where GRANDE shows as Huge.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_TEXT_SIZE
        {
        EXTRA_SMALL,
        SMALL,
        MEDIUM,
        LARGE,
        EXTRA_LARGE,
        GRANDE,
        }
    }
