/*
 * Exercises the Model's processing side: blocks made with Block.CreateBlock from a type number,
 * position and name, branches between their nodes, and copies that go through a clipboard-like
 * serialization round trip in Clip before being pasted. Devices on a HAL3s, directly or through
 * chained expansion units, reach the processing workspace through their channel blocks.
 * ChannelBlock, Source and Sink find such a block and its first output and input nodes. The XBus
 * tests check XBusManager's channel counts, DSPManager.RouteTable entries and the XBusChannel rows
 * as branches are added, deleted, compiled and opened again.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using Elsalix.Rooster.Model;
using Xunit;

namespace Elsalix.Tests
{
    /// <summary>
    /// The processing side of a configuration, run through the Model: blocks and branches as the
    /// processing workspace makes, copies and pastes them, and their routes over the expansion
    /// bus of a HAL3s.
    /// </summary>
    public class ProcessingTests : IDisposable
    {
        /// <summary>
        /// On the host, RAD devices go on port 0 and the next port, and the first expansion unit
        /// goes on port 7; on an expansion unit, RAD devices go on port 0 onward, and port 2 chains
        /// to the next unit.
        /// </summary>
        private const int HostRadPort = 0;
        private const int HostExpXPort = 7;
        private const int ExpRadPort = 0;
        private const int ExpExpXPort = 2;

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "processing-test-" + Guid.NewGuid().ToString("N"));
        private readonly string _file;

        public ProcessingTests()
        {
            Directory.CreateDirectory(_folder);
            _file = Path.Combine(_folder, "configuration.hal");
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Uses default pooling, so Dispose clears the pools before deleting the folder.
        /// </summary>
        private object Query(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The object as the clipboard gives it back: serialized and read again.
        /// </summary>
        private static T Clip<T>(T item)
        {
            // BinaryFormatter needs the types to be marked serializable; the object that comes
            // back shares no references with the original.
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, item);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        private static Block ChannelBlock(Device device)
        {
            // The channel block is the parent of the node linked to the device's first audio port.
            return device.AudioPorts[0].LinkedNode.ParentBlock;
        }

        private static Node Source(Device device)
        {
            // The first node of the block's first output group; Sink takes the first input node
            // the same way.
            return ChannelBlock(device).OutputNodeGroups[0][0];
        }

        private static Node Sink(Device device)
        {
            return ChannelBlock(device).InputNodeGroups[0][0];
        }

        /// <summary>
        /// Pairs the values as X, Y points; an odd count reads past the end and throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static List<Point> Points(params double[] xy)
        {
            List<Point> points = new List<Point>();
            for (int i = 0; i < xy.Length; i += 2)
            {
                points.Add(new Point(xy[i], xy[i + 1]));
            }
            return points;
        }

        [Fact]
        public void BlocksAndBranchesComeBackWithTheConfigurationAndPasteAsNewOnes()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            // The arguments are block type, X, Y and name; the type comes back unchanged as
            // BlockTypeID.
            Block level = Block.CreateBlock(configMgr, 50, 10, 20, "Level 1");
            Block mixer = Block.CreateBlock(configMgr, 60, 30, 20, "Mixer 1");
            // The workspace hands the node it started from first: here the mixer's input.
            Branch branch = new Branch(configMgr, null, mixer.InputNodeGroups[0][0], level.OutputNodeGroups[0][0], Points(12, 21, 20, 21, 30, 21));
            // Branch orders the nodes itself: the level's output becomes OutputNode even though it
            // was passed second.
            Assert.Same(level.OutputNodeGroups[0][0], branch.OutputNode);
            Assert.Same(mixer.InputNodeGroups[0][0], branch.InputNode);
            // Moved after the copy's source was set up; X is checked below, still 14 after the
            // paste and after reopening.
            level.X = 14;

            // Copied and pasted at a point: a new block with its own id and nodes.
            Block copy = Clip(level);
            // The pasted block takes the copy's own 40, 50 and not the position passed to
            // CreateBlockFromCopy.
            copy.X = 40;
            copy.Y = 50;
            Assert.True(Block.CreateBlockFromCopy(configMgr, copy, level.X, level.Y));
            // The block just created is last in the list.
            Block pasted = configMgr.Blocks.Last();
            Assert.NotEqual(level.BlockID, pasted.BlockID);
            Assert.Equal(new object[] { "Level 1", 50u, 40.0, 50.0 }, new object[] { pasted.Name, pasted.BlockTypeID, pasted.X, pasted.Y });
            Assert.NotEqual(level.OutputNodeGroups[0][0].NodeID, pasted.OutputNodeGroups[0][0].NodeID);
            Assert.Equal(14.0, level.X);

            // A copied branch pasted one grid unit lower, with no nodes: it stands on its vertices.
            Branch branchCopy = Clip(branch);
            // v.Y += 1 moves the copy's vertices while reading them, so each point is one lower: Y
            // 21 becomes 22.
            List<Point> pastedPoints = branchCopy.Vertices.Select(v => new Point(v.X, v.Y += 1)).ToList();
            Branch loose = new Branch(configMgr, null, null, null, pastedPoints);
            Assert.Null(loose.InputNode);
            Assert.Null(loose.getOutputNode());
            // Two branches: the wired one and the loose one.
            Assert.Equal(2, configMgr.Branches.Count);
            configMgr.Close();

            ConfigManager loaded = ConfigManager.Open(_file);
            // Level, mixer and the pasted block.
            Assert.Equal(3, loaded.Blocks.Count);
            Block loadedLevel = loaded.Blocks.Single(b => b.BlockID == level.BlockID);
            Block loadedMixer = loaded.Blocks.Single(b => b.BlockID == mixer.BlockID);
            Assert.IsType<BlockDSP>(loadedLevel);
            Assert.Equal(new object[] { "Level 1", 14.0, 20.0 }, new object[] { loadedLevel.Name, loadedLevel.X, loadedLevel.Y });
            Branch loadedBranch = loaded.Branches.Single(b => b.BranchID == branch.BranchID);
            // Assert.Same shows that the reopened branch refers to the very node objects of the
            // reopened blocks.
            Assert.Same(loadedLevel.OutputNodeGroups[0][0], loadedBranch.OutputNode);
            Assert.Same(loadedMixer.InputNodeGroups[0][0], loadedBranch.InputNode);
            Assert.Equal(Points(12, 21, 20, 21, 30, 21), loadedBranch.Vertices.Select(v => new Point(v.X, v.Y)));
            Branch loadedLoose = loaded.Branches.Single(b => b.BranchID == loose.BranchID);
            Assert.Null(loadedLoose.InputNode);
            Assert.Equal(Points(12, 22, 20, 22, 30, 22), loadedLoose.Vertices.Select(v => new Point(v.X, v.Y)));

            // Deleted, a branch leaves the file.
            loadedBranch.Delete();
            // The deleted branch is gone from its node's wires; only the loose branch is left in
            // the file.
            Assert.Empty(loadedLevel.OutputNodeGroups[0][0].ConnectedWires);
            loaded.Close();
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM Branch"));
        }

        [Fact]
        public void PastesThatDoNotFitAreRefusedAndChangeNothing()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            // A RAD26 on the host's RAD port gives the configuration a channel block for that
            // device.
            Device rad = configMgr.ConfiguredHost.Ports[HostRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Block level = Block.CreateBlock(configMgr, 50, 10, 20, "Level 1");
            Block other = Block.CreateBlock(configMgr, 50, 10, 40, "Level 2");
            Block mixer = Block.CreateBlock(configMgr, 60, 30, 20, "Mixer 1");
            // Recorded so the refused paste can be shown to add nothing, in memory or in the file.
            int blocks = configMgr.Blocks.Count;

            // A device's channel block stands for its channel: it is not pasted as a new block.
            Block channelCopy = Clip(ChannelBlock(rad));
            Assert.False(Block.CanPasteBlock(configMgr, channelCopy));
            Assert.False(Block.CreateBlockFromCopy(configMgr, channelCopy, 0, 0));
            Assert.Equal(blocks, configMgr.Blocks.Count);
            Assert.Equal((long)blocks, Query("SELECT COUNT(*) FROM Block"));

            // Onto a selected block, only a copy of the same type is pasted.
            Block levelCopy = Clip(level);
            Assert.False(mixer.IsPasteCompatible(levelCopy));
            // Any exception type is accepted; the mixer keeps its name.
            Assert.ThrowsAny<Exception>(() => mixer.Paste(levelCopy));
            Assert.Equal("Mixer 1", mixer.Name);
            Assert.True(other.IsPasteCompatible(levelCopy));
            // A compatible paste takes the copy's name.
            other.Paste(levelCopy);
            Assert.Equal("Level 1", other.Name);
            configMgr.Close();
        }

        [Fact]
        public void ACopyIsNotPastedOntoTheBlockItWasCopiedFrom()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            Block level = Block.CreateBlock(configMgr, 50, 10, 20, "Level 1");

            // Still selected after Copy, the block is no target of its own copy: Paste adds a new one.
            Assert.False(level.IsPasteCompatible(Clip(level)));
            configMgr.Close();
        }

        [Fact]
        public void ALabelHasNoNodesAndIsStoredCopiedAndOpenedAsALabel()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            // Type 1136 is created with no node groups; its pasted copy is a second label with the
            // same name.
            Block label = Block.CreateBlock(configMgr, 1136, 10, 20, "Label 1");
            Assert.Empty(label.InputNodeGroups);
            Assert.Empty(label.OutputNodeGroups);
            Assert.True(Block.CreateBlockFromCopy(configMgr, Clip(label), label.X, label.Y));
            configMgr.Close();

            // No Node rows belong to any block of type 1136.
            Assert.Equal(0L, Query("SELECT COUNT(*) FROM Node WHERE BlockID IN (SELECT BlockID FROM Block WHERE BlockTypeID = 1136)"));
            ConfigManager loaded = ConfigManager.Open(_file);
            // Both the original and the pasted label come back as BlockLabel.
            Assert.Equal(2, loaded.Blocks.OfType<BlockLabel>().Count(block => block.Name == "Label 1"));
            loaded.Close();
        }

        [Fact]
        public void BranchesBetweenDevicesOfTheBusClaimChannelsAndRoutes()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            Device host = configMgr.ConfiguredHost;
            // A chain: the host, an EXP1X on its port 7, then an EXP5X on that unit's port 2. Each
            // has a RAD26 as a source and a RAD16z as a sink.
            Device exp1 = host.Ports[HostExpXPort].AddDevice((uint)DeviceModel.EXP1X, configMgr);
            Device exp2 = exp1.Ports[ExpExpXPort].AddDevice((uint)DeviceModel.EXP5X, configMgr);
            Device hostIn = host.Ports[HostRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device hostOut = host.Ports[HostRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            Device exp1In = exp1.Ports[ExpRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device exp1Out = exp1.Ports[ExpRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            Device exp2In = exp2.Ports[ExpRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device exp2Out = exp2.Ports[ExpRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            XBusManager xBus = configMgr.XBusManager;

            // From the host down to the first unit: downstream channel 1, and route entry 1024
            // (downstream channel 1) fed by 1552 (the host's RAD port 1, channel 1).
            Branch down = new Branch(configMgr, null, Source(hostIn), Sink(exp1Out), Points(0, 0, 10, 0));
            // The source and the sink sit on different units, so the branch uses the XBus.
            Assert.True(down.XBus);
            Assert.Equal(1, xBus.DownstreamChannelCount);
            Assert.Equal(1, Sink(exp1Out).XBusChannel);
            Assert.Equal(1552, configMgr.DSPManager.RouteTable[1024]);

            // From the second unit up to the host: upstream channel 1, stored in the source's
            // parameter (bits 10-19), and route entry 1554 (host RAD port 2) fed by 1024.
            new Branch(configMgr, null, Source(exp2In), Sink(hostOut), Points(0, 5, 10, 5));
            Assert.Equal(1, xBus.UpstreamChannelCount);
            // 1 << 10 is 1024: upstream channel 1 in bits 10 to 19 and nothing in bits 0 to 9.
            Assert.Equal(1 << 10, ChannelBlock(exp2In).InputXBusChannelPP.IntegerValue);
            Assert.Equal(1024, configMgr.DSPManager.RouteTable[1554]);

            // From the first unit down to the second one, further along the chain: downstream.
            Branch between = new Branch(configMgr, null, Source(exp1In), Sink(exp2Out), Points(0, 9, 10, 9));
            Assert.Equal(2, xBus.DownstreamChannelCount);
            Assert.Equal(2, Sink(exp2Out).XBusChannel);
            // A value of 2 is downstream channel 2 in bits 0 to 9, with no upstream channel.
            Assert.Equal(2, ChannelBlock(exp1In).InputXBusChannelPP.IntegerValue);
            // One row for each channel claimed: two downstream and one upstream.
            Assert.Equal(3L, Query("SELECT COUNT(*) FROM XBusChannel"));

            // Deleted, the branches release their channels and routes.
            between.Delete();
            // Releasing channel 2 leaves channel 1, and the source's parameter drops to 0.
            Assert.Equal(1, xBus.DownstreamChannelCount);
            Assert.Equal(0, ChannelBlock(exp1In).InputXBusChannelPP.IntegerValue);
            down.Delete();
            Assert.Equal(0, xBus.DownstreamChannelCount);
            Assert.Equal(0, Sink(exp1Out).XBusChannel);
            // After release, route entry 1024 holds 2047, the same value the last test expects for
            // an unused entry.
            Assert.Equal(2047, configMgr.DSPManager.RouteTable[1024]);

            // The compiler rebuilds the routes that remain, as XBusManager makes them.
            configMgr.DSPManager.Compile();
            // Only the upstream channel of the remaining branch is left after the compile.
            Assert.Equal(new[] { 0, 1 }, new[] { xBus.DownstreamChannelCount, xBus.UpstreamChannelCount });
            Assert.Equal(1024, configMgr.DSPManager.RouteTable[1554]);
            configMgr.Close();

            // So does opening the configuration again.
            ConfigManager loaded = ConfigManager.Open(_file);
            // FindDevice looks the device up by id in the reopened configuration, and its sink
            // comes back on upstream channel 1.
            Device loadedHostOut = loaded.FindDevice(hostOut.DeviceID);
            Assert.Single(loaded.Branches);
            Assert.Equal(1, Sink(loadedHostOut).XBusChannel);
            Assert.Equal(new[] { 0, 1 }, new[] { loaded.XBusManager.DownstreamChannelCount, loaded.XBusManager.UpstreamChannelCount });
            // One XBusChannel row, for the one branch that remains.
            Assert.Equal(1L, Query("SELECT COUNT(*) FROM XBusChannel"));
            loaded.Close();
        }

        [Fact]
        public void AUnitsSourceUpToTheHostAndDownToAUnitReleasesEachDirectionOnItsOwn()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            Device host = configMgr.ConfiguredHost;
            Device exp1 = host.Ports[HostExpXPort].AddDevice((uint)DeviceModel.EXP1X, configMgr);
            Device exp2 = exp1.Ports[ExpExpXPort].AddDevice((uint)DeviceModel.EXP5X, configMgr);
            Device hostOut = host.Ports[HostRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            Device exp1In = exp1.Ports[ExpRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device exp2Out = exp2.Ports[ExpRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            XBusManager xBus = configMgr.XBusManager;
            // The same parameter object is read after each change.
            PeripheralParameter channels = ChannelBlock(exp1In).InputXBusChannelPP;

            // The source's parameter carries both: upstream channel 1 (bits 10-19) to the host,
            // downstream channel 1 (bits 0-9) to the second unit.
            Branch up = new Branch(configMgr, null, Source(exp1In), Sink(hostOut), Points(0, 0, 10, 0));
            Branch down = new Branch(configMgr, null, Source(exp1In), Sink(exp2Out), Points(0, 5, 10, 5));
            // Both channels together: (1 << 10) | 1 = 1025.
            Assert.Equal((1 << 10) | 1, channels.IntegerValue);

            // Either branch deleted releases its own channel; the other direction's stays.
            down.Delete();
            // Deleting the downstream branch clears bits 0 to 9 and leaves 1024.
            Assert.Equal(new[] { 0, 1 }, new[] { xBus.DownstreamChannelCount, xBus.UpstreamChannelCount });
            Assert.Equal(1 << 10, channels.IntegerValue);
            // The downstream branch is made again and claims channel 1, so that deleting the
            // upstream branch can be checked next.
            new Branch(configMgr, null, Source(exp1In), Sink(exp2Out), Points(0, 5, 10, 5));
            up.Delete();
            Assert.Equal(new[] { 1, 0 }, new[] { xBus.DownstreamChannelCount, xBus.UpstreamChannelCount });
            // Only downstream channel 1 is left in bits 0 to 9.
            Assert.Equal(1, channels.IntegerValue);
            configMgr.Close();
        }

        [Fact]
        public void CompileRebuildsTheRoutesFromAResetTable()
        {
            ConfigManager configMgr = ConfigManager.New(_file, DeviceModel.HAL3s);
            Device host = configMgr.ConfiguredHost;
            Device exp1 = host.Ports[HostExpXPort].AddDevice((uint)DeviceModel.EXP1X, configMgr);
            Device hostIn = host.Ports[HostRadPort].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device hostIn2 = host.Ports[HostRadPort + 1].AddDevice((uint)DeviceModel.RAD26, configMgr);
            Device exp1Out = exp1.Ports[ExpRadPort].AddDevice((uint)DeviceModel.RAD16z, configMgr);
            Device exp1Out2 = exp1.Ports[ExpRadPort + 1].AddDevice((uint)DeviceModel.RAD16z, configMgr);

            // Downstream channels 1 and 2, fed by the host's RAD ports 1 (1552) and 2 (1554).
            Branch first = new Branch(configMgr, null, Source(hostIn), Sink(exp1Out), Points(0, 0, 10, 0));
            new Branch(configMgr, null, Source(hostIn2), Sink(exp1Out2), Points(0, 5, 10, 5));
            // Deleting the first branch frees channel 1, while the second branch still holds
            // channel 2.
            first.Delete();

            // The compile gives the remaining branch channel 1, and channel 2's entry goes.
            configMgr.DSPManager.Compile();
            Assert.Equal(1, Sink(exp1Out2).XBusChannel);
            // Entry 1024, for channel 1, is now fed by 1554, and entry 1025 holds 2047.
            Assert.Equal(new ushort[] { 1554, 2047 }, new[] { configMgr.DSPManager.RouteTable[1024], configMgr.DSPManager.RouteTable[1025] });
            configMgr.Close();
        }
    }
}
