/*
 * Targets a control page preview can show: WEB (0), DR6 or QR_CODE.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum CONTROL_PAGE_PREVIEW_TYPE
    {
        WEB,
        DR6,
        QR_CODE
    }
}
