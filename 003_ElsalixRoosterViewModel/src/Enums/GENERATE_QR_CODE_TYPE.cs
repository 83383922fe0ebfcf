/*
 * Output formats for generated QR codes: PDF (0) or IMAGE.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum GENERATE_QR_CODE_TYPE
    {
        PDF,
        IMAGE
    }
}
