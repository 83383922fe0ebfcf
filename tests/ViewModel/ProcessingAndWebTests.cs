/*
 * Each test starts a new HAL2 or HAL3 configuration and works through the processing workspace,
 * preset, web designer or panel view models. Most tests then reopen the file with
 * _configuration.Open and check that what they made is read back. xUnit builds the class once per
 * test, so the constructor makes the HalogenWebContent folder under the temp path before every
 * test. PaletteBlock makes a palette entry in code with a name given by the test, always in the
 * MISC category.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The processing workspace and the web controls designer, driven through their view models
    /// as the designer joins them to the Model.
    /// </summary>
    public class ProcessingAndWebTests : ConfigurationFolderTest
    {
        public ProcessingAndWebTests()
        {
            // CreateDirectory does nothing when the folder already exists, so repeated runs do not
            // fail here.
            Directory.CreateDirectory(Path.GetTempPath() + "HalogenWebContent");
        }

        private static ProcessingPalette_HostProcessing_Block_VM PaletteBlock(BLOCK_TYPE type, string name)
        {
            // Category is set to MISC whatever the block type is.
            return new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = type, Name = name };
        }

        [Fact]
        public void BlocksAreAddedFromThePaletteJoinedByPastedBranchesAndCopied()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;

            // Each palette block becomes a block of its type, below the others, selected.
            Block level = workspace.AddHostProcessingBlock(PaletteBlock(BLOCK_TYPE.LEVEL, "Level 1"));
            Block mixer = workspace.AddHostProcessingBlock(PaletteBlock(BLOCK_TYPE.MIXER, "Mixer 1"));
            Block_VM levelVM = workspace.FindBlockVM(level);
            Block_VM mixerVM = workspace.FindBlockVM(mixer);
            Assert.Equal(BLOCK_TYPE.LEVEL, levelVM.Type);
            Assert.Equal("Mixer 1", mixer.Name);
            // A larger Y is further down the grid, so the mixer sits below the level.
            Assert.True(mixer.Y > level.Y);
            // The newly added block becomes the only selected item.
            Assert.Same(mixerVM, Assert.Single(workspace.SelectionManager.CurrentSelection));

            // A pasted branch stands on its points; its ends join the nodes standing there.
            Node_VM source = levelVM.Output.NodeGroups[0].Nodes[0];
            Node_VM sink = mixerVM.Input.NodeGroups[0].Nodes[0];
            // The branch has no nodes yet, only its two points, which is the shape of a pasted
            // branch. GetMatchingBranch returns the workspace's view model for it.
            Branch branch = new Branch(_configuration.ConfigManager, null, null, null, new[] {
                new System.Windows.Point(source.GridX, source.GridY), new System.Windows.Point(sink.GridX, sink.GridY) }.ToList());
            Branch_VM branchVM = workspace.GetMatchingBranch(branch);
            // Two points give a START vertex and an END vertex, with no middle vertex.
            Assert.Equal(new[] { VERTEX_POSITION.START, VERTEX_POSITION.END }, branchVM.VertexVMs.Select(v => v.Position).ToArray());
            // The nodes standing on the end points are attached: the output node at the start and
            // the input node at the end.
            branchVM.CheckPastedBranchForTerminalConnections();
            Assert.Same(source.Node, branch.OutputNode);
            Assert.Same(sink.Node, branch.InputNode);
            // The sink input now has a branch, so it accepts no further branch connections.
            Assert.False(sink.IsAcceptingBranchConnections());

            // Copied, the selection is measured and carried as items; one block alone as itself.
            workspace.SelectionManager.SelectItem(levelVM);
            ProcessingClipData single = workspace.CreateClipData();
            Assert.Equal(DataConstants.GetDataFormat_Clip_Processing_Block(), single.Format);
            // With a single block selected, the clip data holds the Block itself under the block
            // format.
            Assert.Same(level, single.Data);
            workspace.SelectionManager.AddToSelection(mixerVM);
            workspace.SelectionManager.AddToSelection(branchVM);
            ProcessingClipData multiple = workspace.CreateClipData();
            Assert.Equal(DataConstants.GetDataFormat_Clip_Processing_Multiple(), multiple.Format);
            // The three items are the two blocks and the branch.
            Assert.Equal(3, ((ArrayList)multiple.Data).Count);
            // The height runs from the top of the level block to the mixer's Y plus 8. For
            // example, level at Y 0 and mixer at Y 12 give 12 + 8 - 0 = 20.
            Assert.Equal(mixer.Y + 8 - level.Y, multiple.Height_GridUnits);

            // Opened again, the workspace shows the joined branch.
            _configuration.Open(_file);
            // After reopening there is exactly one branch. Its ends are checked through the names
            // of the blocks they belong to.
            Branch loaded = Assert.Single(_configuration.ProcessingWorkspaceVM.BranchVMs).Branch;
            Assert.Equal("Mixer 1", loaded.InputNode.ParentBlock.Name);
            Assert.Equal("Level 1", loaded.OutputNode.ParentBlock.Name);
        }

        [Fact]
        public void ThePaletteFollowsTheConfigurationsProcessingResources()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;
            ProcessingPalette_HostProcessing_Block_VM bus = PaletteBlock(BLOCK_TYPE.DIST_PROG_BUS, "Program Bus");
            // Setting ConfigManager lets IsEnabled and Counter be measured against this
            // configuration.
            bus.ConfigManager = _configuration.ConfigManager;
            ProcessingPalette_HostProcessing_Block_VM aec = PaletteBlock(BLOCK_TYPE.EXP7x_AEC, "AEC");
            aec.ConfigManager = _configuration.ConfigManager;

            // One distributed program bus only: the palette disables it once there is one.
            Assert.True(bus.IsEnabled);
            Block first = workspace.AddHostProcessingBlock(bus);
            Assert.False(bus.IsEnabled);
            // A second bus is refused: the call returns null and no block is added.
            Assert.Null(workspace.AddHostProcessingBlock(bus));
            first.Delete();
            // Deleting the only bus makes the palette entry enabled again.
            Assert.True(bus.IsEnabled);

            // An echo canceller comes with each EXP7X unit.
            Assert.False(aec.IsEnabled);
            _configuration.HardwareWorkspaceVM.AddDevice(DEVICE_MODEL.EXP7x);
            // Adding one EXP7x raises the entry's Counter to 1.
            Assert.Equal(1, aec.Counter);
            workspace.AddHostProcessingBlock(aec);
            // Once the one canceller is placed, the entry is disabled again.
            Assert.False(aec.IsEnabled);
        }

        [Fact]
        public void TheWebDesignersControlsAndAccessCodeEndInTheModel()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ConfigManager configMgr = _configuration.ConfigManager;
            WebManager webManager = configMgr.WebManager;
            WebControlsProperty_VM designer = new WebControlsProperty_VM(configMgr, webManager, configMgr.ThirdPartyControlManager);

            // A level added in the palette is a third-party control, listed for the pages.
            ControlTypePaletteItem_VM levels = designer.WebControlsPaletteVM.ControlsCategory.LevelControlType;
            Assert.True(levels.AddControlCommand.CanExecute(null));
            levels.AddControlCommand.Execute(null);
            // The new level appears in ThirdPartyControlManager.Levels. The palette shows it as a
            // single item that wraps that same Control.
            Control level = Assert.Single(configMgr.ThirdPartyControlManager.Levels);
            Assert.Equal(ControlType.Level, level.ControlTypeID);
            Assert.Same(level, ((ControlPaletteItem_VM)Assert.Single(levels.ControlPaletteItemCollectionVM.ItemVMs)).ControlItemVM.Control);

            // The user access dialog turns access control on (on the home page), with the first
            // code, and takes a new code only while a reset is in progress and the code is valid.
            // (A page's workspace is drawn with WPF, which does not run here: the page is made in
            // the configuration opened again, which the designer doesn't show.)
            _configuration.Open(_file);
            // After reopening, the level is a new object, so it is matched by name.
            Assert.Equal(level.Name, Assert.Single(_configuration.ConfigManager.ThirdPartyControlManager.Levels).Name);
            webManager = _configuration.ConfigManager.WebManager;
            // The test takes the new page as the last entry of WebPages and makes it the default
            // page.
            new WebPage(_configuration.ConfigManager);
            webManager.DefaultPage = webManager.WebPages.Last();
            UserAccessProperty_VM access = new UserAccessProperty_VM(webManager);
            access.IsAccessControlEnabled = true;
            Assert.True(webManager.AccessControlEnabled);
            // Once access control is on, "1234" is shown as the code, without any reset.
            Assert.Equal("1234", access.AccessCode);
            // Outside a reset, the set command is disabled.
            Assert.False(access.SetAccessCodeCommand.CanExecute(null));
            access.ResetAccessCodeCommand.Execute(null);
            // The reset starts with the current code proposed.
            Assert.Equal("1234", access.NewAccessCode_VM.NameVM.Name);
            // ProposedName is the value that the set command checks and then applies.
            access.NewAccessCode_VM.NameVM.ProposedName = "4321";
            Assert.True(access.SetAccessCodeCommand.CanExecute(null));
            access.SetAccessCodeCommand.Execute(null);
            Assert.Equal("4321", webManager.AccessCode);
            // Setting the code ends the reset.
            Assert.False(access.IsResetInProgress);
        }
    
        [Fact]
        public void APresetTakesDroppedControlsUpdatesRecallsAndComesBack()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL2);
            Device device = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD1);
            ControlList list = device.DeviceControls[DeviceControl.THRD_PRTY][0].Controls[0];
            Control volume = list.AddControl(ControlType.Level);
            volume.Value.Value = -10f;
            Presets_VM presets = _configuration.ProcessingWorkspaceVM.PresetsVM;

            presets.AddPreset.Execute(null);
            Preset_VM presetVM = presets.SelectedPresetVM;
            Assert.Equal("Preset 1", presetVM.NameVM.Name);
            // AddControls returns how many controls joined: the list's one control.
            Assert.Equal(1, presetVM.AddControls(list));
            // The member's value is shown as the text "-10".
            Assert.Equal("-10", Assert.Single(presetVM.MemberVMs).PresetValue);

            // Updated, the preset takes the control's value; recalled, it gives it back.
            volume.Value.Value = -3f;
            presetVM.UpdatePreset.Execute(null);
            // IsPresetUpdateSuccessful reports whether the update succeeded.
            Assert.True(presetVM.IsPresetUpdateSuccessful);
            volume.Value.Value = 0f;
            presetVM.RecallPreset.Execute(null);
            // Recall writes the stored -3 back over the current 0.
            Assert.Equal(-3f, volume.Value.Value);

            _configuration.Open(_file);
            Preset_VM loaded = Assert.Single(_configuration.ProcessingWorkspaceVM.PresetsVM.PresetVMs);
            Assert.Equal("Preset 1", loaded.Preset.Name);
            // After reopening, the member still holds -3.
            Assert.Equal("-3", Assert.Single(loaded.MemberVMs).PresetValue);
            // RemoveMember takes the member view model as its parameter and removes its control
            // from the Model preset.
            loaded.RemoveMember.Execute(loaded.MemberVMs[0]);
            Assert.Empty(loaded.Preset.Controls);
        }
    
        [Fact]
        public void AnAnalogOutputsPanelSetsItsChannelsParameters()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            Device device = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD16z);
            // The first of the RAD16z's blocks with XBusOutput set is the output channel used by
            // this test.
            Block_VM output = _configuration.ProcessingWorkspaceVM.BlockVMs.First(b => b.Block.ParentDevice == device && b.Block.XBusOutput);
            HalAnalogOutputProperty_VM panel = new HalAnalogOutputProperty_VM(output);

            panel.OutputGain.Value = -6.5;
            panel.Invert.Value = true;
            panel.BlockStateCheckBoxValue.Value = true;
            Assert.True(panel.IsBlockStateActive);
            // The text is the gain with one decimal plus " dB". ToString("F1") follows the current
            // culture, so the expected text is built the same way and would read "-6.5 dB" where
            // the decimal mark is a point.
            Assert.Equal((-6.5).ToString("F1") + " dB", panel.OutputGain.Text);

            // The channel's parameters are the device's: they come back with the configuration.
            _configuration.Open(_file);
            // After reopening, the blocks are new objects, so the channel is found by BlockID.
            Block_VM loaded = _configuration.ProcessingWorkspaceVM.BlockVMs.First(b => b.Block.BlockID == output.Block.BlockID);
            HalAnalogOutputProperty_VM reopened = new HalAnalogOutputProperty_VM(loaded);
            // Gain, invert and block state are all read back from the reopened device.
            Assert.Equal(-6.5, reopened.OutputGain.Value);
            Assert.True(reopened.Invert.Value);
            Assert.True(reopened.IsBlockStateActive);
        }
    }
}
