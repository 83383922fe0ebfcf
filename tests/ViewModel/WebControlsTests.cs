using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;
using Xunit;

namespace Elsalix.Tests
{
    public class WebControlsTests : ConfigurationFolderTest
    {
        public WebControlsTests()
        {
            Directory.CreateDirectory(Path.GetTempPath() + "HalogenWebContent");
        }

        [Fact]
        public void Probe()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ConfigManager configMgr = _configuration.ConfigManager;
            WebControlsProperty_VM designer = new WebControlsProperty_VM(configMgr, configMgr.WebManager, configMgr.ThirdPartyControlManager);
            try { new WebPage(configMgr); } catch (System.Exception e) { throw new System.Exception(e.ToString()); }
            Assert.Single(configMgr.WebManager.WebPages);
            Assert.NotNull(designer.SelectedWebPageWorkspaceVM);
        }
    }
}
