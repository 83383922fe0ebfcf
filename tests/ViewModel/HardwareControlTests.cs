/*
 * Exercises the hardware control view models of remotes in a HAL3 configuration: a DR1 window's
 * control item with its name and enable editors, the link state of two DR2 controls, and a RAD26
 * display row. Each edit made through a view model is checked on the Model's Control object. The
 * link test goes through the configuration's LinkManager. The display row is created at Model
 * level with ConfigManager and reached after the designer opens the file.
 */
using System;
using System.Collections.Generic;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The remotes' hardware control windows' view models: the control item their editors show,
    /// its name, enable and links, and a RAD26's display rows.
    /// </summary>
    public class HardwareControlTests : ConfigurationFolderTest
    {
        /// <summary>
        /// Read on each use, so it is the workspace of whatever configuration is current after New
        /// or Open.
        /// </summary>
        private HardwareWorkspace_VM Workspace
        {
            get { return _configuration.HardwareWorkspaceVM; }
        }

        [Fact]
        public void ADR1sWindowEditsItsLevelControlAndRevertsARefusedName()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            DigitalRemote_VM remote = (DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR1);
            DR1ControlProperty_VM window = Assert.IsType<DR1ControlProperty_VM>(remote.ControlPropertyVM);

            // The editors take the window's control item: the DR1's one level control.
            ControlItem_VM item = window.ControlItemVM;
            Assert.Same(remote.ControlItemList[0], item);
            Assert.Equal(CONTROL_TYPE.LEVEL, item.Type);
            // Setting the name through NameVM writes the Model control's name directly.
            item.NameVM.Name = "Volume";
            Assert.Equal("Volume", item.Control.Name);
            item.ControlEnableVM.Value = false;
            Assert.False(Convert.ToBoolean(item.Control.Enabled.Value));

            // A name the Model refuses stays in the editor until it is reverted.
            Assert.ThrowsAny<Exception>(() => item.NameVM.Name = new string('x', 81));
            item.NameVM.RevertNameCommand.Execute(null);
            Assert.Equal("Volume", item.NameVM.Name);

            // An edit not yet taken is reverted too.
            item.NameVM.ProposedName = "Bass";
            item.NameVM.RevertNameCommand.Execute(null);
            Assert.Equal("Volume", item.NameVM.ProposedName);
        }

        [Fact]
        public void IsLinkedFollowsTheControlsLinks()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ControlItem_VM first = (ControlItem_VM)((DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR2)).ControlItemList[0];
            ControlItem_VM second = (ControlItem_VM)((DigitalRemote_VM)Workspace.AddDevice(DEVICE_MODEL.DR2)).ControlItemList[0];
            List<string> changes = new List<string>();
            // Records property names raised by the second item, to show IsLinked is notified and
            // not only recomputed.
            second.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            Assert.False(first.IsLinked);

            LinkManager links = _configuration.ConfigManager.LinkManager;
            // Linking the two controllables marks both items as linked. Deleting the link clears
            // both.
            Link link = links.CreateLink(first.Controllable, second.Controllable);
            Assert.True(first.IsLinked);
            Assert.True(second.IsLinked);
            Assert.Contains("IsLinked", changes);

            links.DeleteLink(link);
            Assert.False(first.IsLinked);
            Assert.False(second.IsLinked);
        }

        [Fact]
        public void ARAD26DisplayRowIsRenamedAndDisabled()
        {
            // A configuration whose RAD26 shows a level on its display, opened in the designer.
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3);
            Device device = configMgr.ConfiguredHost.Ports[0].AddDevice((uint)DeviceModel.RAD26, configMgr);
            device.DeviceControls[DeviceControl.RAD26_DISPLAY][0].Controls[0].AddControl(ControlType.Level);
            configMgr.Close();
            _configuration.Open(_file);
            Rad_VM rad = (Rad_VM)Workspace.HostDeviceVM.RadPorts[0].ConfiguredDeviceVM;
            // ControlItemListIndex_DisplayControls selects the display group among the RAD's
            // control items.
            DRControlGroup_VM display = (DRControlGroup_VM)rad.ControlItemList[rad.ControlItemListIndex_DisplayControls];

            // The one added level gives a single row of the RAD26 display item type.
            RAD26DisplayControlItem_VM row = Assert.IsType<RAD26DisplayControlItem_VM>(Assert.Single(display.ControlItemList));
            Assert.Equal(CONTROL_TYPE.LEVEL, row.Type);
            row.NameVM.Name = "Lobby";
            row.ControlEnableVM.Value = false;
            Assert.Equal("Lobby", display.ControlList[0].Name);
            Assert.False(Convert.ToBoolean(display.ControlList[0].Enabled.Value));
        }
    }
}
