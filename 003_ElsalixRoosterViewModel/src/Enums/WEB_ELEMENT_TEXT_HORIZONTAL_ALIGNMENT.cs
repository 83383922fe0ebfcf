/*
 * Horizontal text alignment of a web element: left, center or right.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT
        {
        LEFT,
        CENTER,
        RIGHT,
        }
    }
