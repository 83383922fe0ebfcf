/*
 * Five item categories: default, controls, images, pages and web elements.
 */
namespace Elsalix.Rooster.ViewModel.Enums
    {
    public enum WEB_CONTROLS_ITEM_CATEGORY
        {
        DEFAULT,
        CONTROLS,
        IMAGES,
        PAGES,
        WEB_ELEMENTS,
        }
    }
