
/*
 * HAL1x is 0 here but 8 in DEVICE_MODEL, while HAL1 is 1 in both, so an integer cast keeps some
 * models and changes others.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum HAL_MODEL
    {
        HAL1x,
        HAL1,
        HAL2,
        HAL3,
        HAL3s,
        HAL4
    }
}
