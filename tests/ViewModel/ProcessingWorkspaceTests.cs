using System.Linq;
using System.Windows;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The processing workspace as the palette and the canvas reach it: the palette's blocks,
    /// the hardware tree's audio ports, label and wire tags, and branches drawn between nodes.
    /// </summary>
    public class ProcessingWorkspaceTests : ConfigurationFolderTest
    {
        private Block addFromPalette(BLOCK_CATEGORY category, BLOCK_TYPE type)
        {
            // (A palette block's name is a string resource of the running designer; named here.)
            return _configuration.ProcessingWorkspaceVM.AddHostProcessingBlock(
                new ProcessingPalette_HostProcessing_Block_VM() { Category = category, Type = type, Name = type.ToString() });
        }

        [Fact]
        public void TheWorkspacesPaletteOffersItsBlocksAndEachIsAdded()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;
            ProcessingPalette_HostProcessing_Block_VM[] blocks = workspace.HostProcessingPaletteVM.BlockCategories.SelectMany(category => category.Blocks).ToArray();
            Assert.Equal(7, workspace.HostProcessingPaletteVM.BlockCategories.Count);
            Assert.Equal(51, blocks.Length);

            // Each is added as a block of its type, but the echo canceller, which waits for an EXP7x.
            int before = workspace.BlockVMs.Count;
            foreach (ProcessingPalette_HostProcessing_Block_VM paletteBlock in blocks)
            {
                paletteBlock.Name = paletteBlock.Type.ToString();
                Block block = workspace.AddHostProcessingBlock(paletteBlock);
                Assert.Equal(paletteBlock.Type != BLOCK_TYPE.EXP7x_AEC, block != null);
                Assert.True(block == null || workspace.FindBlockVM(block).Type == paletteBlock.Type);
            }
            Assert.Equal(before + 50, workspace.BlockVMs.Count);
        }

        [Fact]
        public void AnAudioPortsBlockIsAddedFromTheHardwareTree()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            Device device = _configuration.HardwareWorkspaceVM.AddDevice(DEVICE_MODEL.RAD16z).Device;
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;

            // The tree lists the HAL's port groups, the RAD on its port, and the RAD's audio ports.
            Rad_VM rad = (Rad_VM)_configuration.HardwareWorkspaceVM.HostDeviceVM.PortGroups[0].Ports.First(port => port.Port.Device == device).ConfiguredDeviceVM;
            Assert.Equal(device.AudioPorts, rad.IONodes.Select(port => ((AudioPort_VM)port.ConfiguredDeviceVM).AudioPort));
            Assert.Equal(device.AudioPorts.Count, rad.HardwareInputs.Count + rad.HardwareOutputs.Count);
            Assert.Same(rad.IONodes, Assert.Single(rad.Children).Ports);

            AudioPort_VM audioPort = (AudioPort_VM)rad.HardwareOutputs[0].ConfiguredDeviceVM;
            workspace.IOSelectionManager.SelectItem(audioPort);
            workspace.AddHardwareProcessingBlock();
            Assert.Same(audioPort.AudioPort.LinkedNode.ParentBlock, audioPort.BlockVM.Block);
            Assert.False(audioPort.IsNOTUsedOnWorkspace);
            Assert.Same(audioPort.BlockVM, Assert.Single(workspace.SelectionManager.CurrentSelection));
        }

        [Fact]
        public void EachChannelBlockOfTheRadsStandsApartBelowTheBlocksThere()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3s);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;
            Block level = addFromPalette(BLOCK_CATEGORY.MISC, BLOCK_TYPE.LEVEL);
            Device rad26 = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[0].AddDevice(DEVICE_MODEL.RAD26);
            Device rad16z = _configuration.HardwareWorkspaceVM.HostDeviceVM.RadPorts[1].AddDevice(DEVICE_MODEL.RAD16z);

            // Each is placed below the level, and a branch released on one of its nodes ends on that node.
            Block_VM[] channels = workspace.BlockVMs.Where(b => b.Block.ParentDevice == rad26 || b.Block.ParentDevice == rad16z).ToArray();
            Assert.Equal(4, channels.Length);
            Assert.All(channels, channel => Assert.True(channel.Block.Y >= level.Y + 8));
            Assert.All(channels.SelectMany(channel => channel.NodeVMs), node => Assert.Same(node, workspace.FindNodeVMAt(node.GridX, node.GridY, node.Direction)));
        }

        [Fact]
        public void LabelsAndWireTagsAreAddedAsTheirBlocks()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;

            Assert.IsType<LabelBlock_VM>(workspace.FindBlockVM(addFromPalette(BLOCK_CATEGORY.LABELS, BLOCK_TYPE.LABEL)));
            Block source = addFromPalette(BLOCK_CATEGORY.WIRES, BLOCK_TYPE.WIRE_TAG_SOURCE);
            Block destination = addFromPalette(BLOCK_CATEGORY.WIRES, BLOCK_TYPE.WIRE_TAG_DESTINATION);
            Assert.IsType<BlockTagSource>(source);
            Assert.IsType<WireTagSourceBlock_VM>(workspace.FindBlockVM(source));
            Assert.IsType<WireTagDestinationBlock_VM>(workspace.FindBlockVM(destination));
            Assert.Empty(source.OutputNodeGroups);
            Assert.Empty(destination.InputNodeGroups);

            // Opened again, the tags are tags.
            _configuration.Open(_file);
            Assert.Single(_configuration.ConfigManager.Blocks.OfType<BlockTagDestination>());
        }

        [Fact]
        public void ABranchStartedOnANodeAndEndedOnAnotherJoinsThem()
        {
            _configuration.New(_file, DEVICE_MODEL.HAL3);
            ProcessingWorkspace_VM workspace = _configuration.ProcessingWorkspaceVM;
            Block_VM level = workspace.FindBlockVM(addFromPalette(BLOCK_CATEGORY.MISC, BLOCK_TYPE.LEVEL));
            Block_VM mixer = workspace.FindBlockVM(addFromPalette(BLOCK_CATEGORY.MIXERS, BLOCK_TYPE.MIXER));
            Node_VM source = level.Output.NodeGroups[0].Nodes[0];
            Node_VM sink = mixer.Input.NodeGroups[0].Nodes[0];

            // Pressed on the level's output, the wire is drawn from it.
            workspace.NodeSelectionManager.SelectItem(source);
            workspace.StartBranch_FromNode(source);
            Assert.True(workspace.IsInWireMode);
            WiringItem_VM from = Assert.Single(workspace.NewBranchSources);

            // Released off a node, it only bends there; released on the mixer's input, it ends on it.
            Point bend = new Point(source.NodeX_PU + 45, source.NodeY_PU + 5);
            Assert.False(workspace.SetBranchPoints(new[] { bend }, false));
            Assert.Null(workspace.NewBranchTargets[0].NodeVM);
            Assert.True(workspace.SetBranchPoints(new[] { bend, new Point(sink.NodeX_PU + 5, sink.NodeY_PU + 5) }, false));
            Assert.Same(sink, workspace.NewBranchTargets[0].NodeVM);
            Assert.Equal(new[] { new Point(source.GridX, source.GridY), new Point(source.GridX + 4, source.GridY), new Point(sink.GridX, sink.GridY) }, from.BranchPoints);

            // The branch EndBranch makes of them (busy cursor and modifier keys aside, which are WPF's).
            Branch branch = new Branch(_configuration.ConfigManager, null, from.NodeVM.Node, workspace.NewBranchTargets[0].NodeVM.Node, from.BranchPoints);
            Assert.Same(source.Node, branch.OutputNode);
            Assert.Same(sink.Node, branch.InputNode);
            Assert.False(sink.IsAcceptingBranchConnections());
            Assert.False(workspace.SetBranchPoints(new[] { new Point(sink.NodeX_PU + 5, sink.NodeY_PU + 5) }, false));
        }
    }
}
