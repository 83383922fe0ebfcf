using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;
using QRCoder;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The web controls window's dialogs, through their view models. (A page's workspace and its
    /// items hold WPF types, which don't load here.)
    /// </summary>
    public class WebControlsTests : ConfigurationFolderTest
    {
        [Fact]
        public void TheQRCodeIsMadeFromTheWebManagersAddress()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            WebManager webManager = _configuration.ConfigManager.WebManager;
            GenerateQRProperty_VM qr = new WebControlsProperty_VM(_configuration.ConfigManager, webManager, _configuration.ConfigManager.ThirdPartyControlManager).GenerateQRPropertyVM;

            // Offline the web manager gives this computer ("localhost"); the image is its QR code, a PNG.
            Assert.Equal("http://" + webManager.IPAddress + "/", qr.QRCodeText);
            byte[] image = qr.QRCodeImage;
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
            using (QRCodeData data = QRCodeGenerator.GenerateQrCode("http://localhost/", QRCodeGenerator.ECCLevel.Q))
            {
                Assert.Equal(new PngByteQRCode(data).GetGraphic(GenerateQRProperty_VM.QR_PIXELS_PER_MODULE), image);
            }
        }
    }
}
