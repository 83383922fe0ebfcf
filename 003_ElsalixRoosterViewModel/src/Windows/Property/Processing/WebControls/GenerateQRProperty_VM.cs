using Elsalix.Rooster.Model;
using QRCoder;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
/// <summary>
/// Property panel for QR generation: the QR code of the web pages' address that the web manager
/// gives, as PNG bytes the window's image shows.
/// </summary>
public class GenerateQRProperty_VM : BaseProperty_VM
{
    #region Constructors

    public GenerateQRProperty_VM(WebManager webManager)
        : base(Rooster.ViewModel.Enums.WINDOW_OWNER.PROCESSING,
              Rooster.ViewModel.Enums.WINDOW_FAMILY.DEFAULT)
    {
        _webManager = webManager;
        HelpTopicID = 1361;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns itself so bindings that expect a PropertyVM path can use this panel directly.
    /// </summary>
    public BaseProperty_VM PropertyVM { get { return this; } }

    /// <summary>
    /// The web pages' address: the connected HAL's, else this computer's.
    /// </summary>
    public string QRCodeText { get { return "http://" + _webManager.IPAddress + "/"; } }

    /// <summary>
    /// The QR code of QRCodeText as a PNG image, made each time it is read.
    /// </summary>
    public byte[] QRCodeImage
    {
        get
        {
            using (QRCodeData data = QRCodeGenerator.GenerateQrCode(QRCodeText, QRCodeGenerator.ECCLevel.Q))
            {
                return new PngByteQRCode(data).GetGraphic(QR_PIXELS_PER_MODULE);
            }
        }
    }

    /// <summary>
    /// The side of one QR module in pixels.
    /// </summary>
    public const int QR_PIXELS_PER_MODULE = 8;

    #endregion

    #region Private Data - WebManager

    WebManager _webManager;

    #endregion
}
}
