using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The device property panels of the remotes and of the HAL's logic connections, ending in
    /// the device controls' modes.
    /// </summary>
    public class DevicePanelTests : ConfigurationFolderTest
    {
        public DevicePanelTests()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
        }

        [Fact]
        public void ARemotesPanelSetsItsModeAndListsTheModesControls()
        {
            DigitalRemote_VM remote = (DigitalRemote_VM)_configuration.HardwareWorkspaceVM.AddDevice(DEVICE_MODEL.DR3);
            DR3Property_VM panel = Assert.IsType<DR3Property_VM>(remote.PropertyVM);
            DeviceControl deviceControl = remote.Device.DeviceControls[DeviceControl.DR3][0];

            // A level and a selector: two fixed controls, nothing to add, the level not movable.
            Assert.Equal(DR3_CONTROL_MODE.LevelAndSelect, panel.ControlMode);
            Assert.Equal(2, panel.ControlList.Count);
            Assert.False(panel.AddControl.CanExecute(null));
            panel.SelectedControlIndex = 0;
            Assert.Same(panel.ControlList[0], panel.SelectedControl);
            Assert.False(panel.RemoveControl.CanExecute(null));

            // A mode chosen on the panel is the device control's; the selection is cleared and
            // the list of levels takes levels.
            panel.ControlMode = DR3_CONTROL_MODE.ListOfLevels;
            Assert.Equal(24u, deviceControl.SelectedModeIndex);
            Assert.Equal(-1, panel.SelectedControlIndex);
            Assert.Equal(CONTROL_TYPE.LEVEL, panel.SelectedControlType);
            Assert.True(panel.AddControl.CanExecute(null));
            Assert.Equal(deviceControl.Controls[0].Count, panel.ControlList.Count);

            // A mode set on the device control is the panel's.
            DigitalRemote_VM dr2 = (DigitalRemote_VM)_configuration.HardwareWorkspaceVM.AddDevice(DEVICE_MODEL.DR2);
            DR2Property_VM dr2Panel = Assert.IsType<DR2Property_VM>(dr2.PropertyVM);
            Assert.False(dr2Panel.AddControl.CanExecute(null));
            dr2.Device.DeviceControls[DeviceControl.DR2][0].SelectedModeIndex = 4;
            Assert.Equal(DR2_CONTROL_MODE.ListOfBools, dr2Panel.ControlMode);
            Assert.True(dr2Panel.AddControl.CanExecute(null));
        }

        [Fact]
        public void ALogicInputsModeIsItsDeviceControlsWithTheModesControls()
        {
            HalBase_VM host = _configuration.HardwareWorkspaceVM.HostDeviceVM;
            LogicRelayIO_VM logicIn = (LogicRelayIO_VM)host.IONodes.First(p => p.Family == FAMILY_TYPE.LOGIC).ConfiguredDeviceVM;
            Assert.Equal((LOGICIN_CONTROL_MODE)logicIn.DeviceControl.SelectedModeIndex, logicIn.ControlMode);

            logicIn.ControlMode = LOGICIN_CONTROL_MODE.TwoPosSelect;
            Assert.Equal(2u, logicIn.DeviceControl.SelectedModeIndex);
            Assert.Equal(logicIn.DeviceControl.Controls[0].ToArray(), logicIn.ControlItemList.Select(i => i.Control).ToArray());
            Assert.NotEmpty(logicIn.ControlItemList);

            logicIn.DeviceControl.SelectedModeIndex = 1;
            Assert.Equal(LOGICIN_CONTROL_MODE.Command, logicIn.ControlMode);
            Assert.Equal(CONTROL_TYPE.COMMAND, logicIn.ControlItemList[0].Type);
        }
    }
}
