/*
 * The four edges of a web element: left, top, right, bottom.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_ELEMENT_EDGE
        {
        LEFT,
        TOP,
        RIGHT,
        BOTTOM,
        }
    }
