/*
 * Starts a new HAL2 configuration, checks which families and models the hardware palette lists,
 * and then adds one model from each family through the host's palette entry point. Each added
 * device must carry the picked model and sit on a port of the same family.
 */
using System.Linq;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The hardware palette: its models by family, each put on the HAL's first free port of its
    /// family as the palette's double click does.
    /// </summary>
    public class HardwarePaletteTests : ConfigurationFolderTest
    {
        [Fact]
        public void EachFamilysPaletteModelGoesOnAFreePortOfItsFamily()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            HardwareWorkspace_VM workspace = _configuration.HardwareWorkspaceVM;
            // The families must appear in exactly this order: EXP, RAD, then DR. A HAL2 lists no
            // other family.
            Assert.Equal(new[] { FAMILY_TYPE.EXP, FAMILY_TYPE.RAD, FAMILY_TYPE.DR }, workspace.PaletteFamilies.Select(f => f.Family).ToArray());
            HardwarePaletteDevice_VM[] devices = workspace.PaletteFamilies.SelectMany(f => f.Children).ToArray();
            // No family's children may include EXP0 or RAD2.
            Assert.DoesNotContain(devices, d => d.Model == DEVICE_MODEL.EXP0 || d.Model == DEVICE_MODEL.RAD2);
            Assert.Contains(devices, d => d.Model == DEVICE_MODEL.RAD26 && d.Family == FAMILY_TYPE.RAD);

            foreach (HardwarePaletteFamily_VM family in workspace.PaletteFamilies)
            {
                // Only the last model of each family is tried, so one device is added per family.
                HardwarePaletteDevice_VM device = family.Children.Last();
                Device_VM added = workspace.HostDeviceVM.AddDeviceFromPalette(device.Family, device.Model);
                Assert.Equal(device.Model, added.Model);
                Assert.Equal(device.Family, added.PortVM.Family);
            }
        }
    }
}
