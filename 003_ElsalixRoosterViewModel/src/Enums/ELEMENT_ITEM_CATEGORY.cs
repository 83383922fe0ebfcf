/*
 * Categories for page elements: image, layout and user access.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum ELEMENT_ITEM_CATEGORY
    {
        IMAGE_ELEMENTS,
        LAYOUT_ELEMENTS,
        USER_ACCESS_ELEMENTS
    }
}
