/*
 * Builds a HAL3 configuration with a RAD26 on the first RAD port and a RAD16z on the second, then
 * checks which property view model each processing block carries. It edits a RAD26 input's mic
 * panel and finds the edits on the block's parameters at once. After the same file is opened
 * again, the edits are still on a fresh panel.
 */
using System;
using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The block property windows' view models, as the processing workspace gives them to its
    /// device channel blocks.
    /// </summary>
    public class BlockPropertyTests : ConfigurationFolderTest
    {
        [Fact]
        public void AMicInputsBlockCarriesItsPanelWhoseChangesComeBackWithTheConfiguration()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            Device rad = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD26);
            Device outputs = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[1].AddDevice(DEVICE_MODEL.RAD16z);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;

            // A device's input channels get the mic input's panel, its outputs the analog output's;
            // other blocks none.
            Block_VM input = workspace.BlockVMs.First(b => b.Block.ParentDevice == rad);
            // The RAD16z's blocks are its output channels, so they give the analog output panel.
            Assert.IsType<HalAnalogOutputProperty_VM>(workspace.BlockVMs.First(b => b.Block.ParentDevice == outputs).PropertyVM);
            Block level = workspace.AddHostProcessingBlock(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.LEVEL, Name = "Level 1" });
            // A level block from the host processing palette has no panel. PropertyVMExists
            // reports this.
            Assert.False(workspace.FindBlockVM(level).PropertyVMExists);
            RadMicInputProperty_VM panel = Assert.IsType<RadMicInputProperty_VM>(input.PropertyVM);

            panel.InputGain.Value = -12.5;
            panel.BlockStateCheckBoxValue.Value = true;
            panel.Invert.Value = true;
            // The gain is the block's first ECM parameter, and -12.5 is exact as a float, so it
            // compares equal.
            Assert.Equal(-12.5f, Convert.ToSingle(input.Block.ECMParameters[0].Value));

            // Opening the file rebuilds the block view models. The input is found again by BlockID
            // rather than through the old Block_VM.
            _configuration.Open(_file);
            RadMicInputProperty_VM reopened = Assert.IsType<RadMicInputProperty_VM>(
                _configuration.ProcessingWorkspaceVM.BlockVMs.First(b => b.Block.BlockID == input.Block.BlockID).PropertyVM);
            Assert.Equal(-12.5, reopened.InputGain.Value);
            // The checkbox set above reads back as IsBlockStateActive.
            Assert.True(reopened.IsBlockStateActive);
            Assert.True(reopened.Invert.Value);
        }
    }
}
