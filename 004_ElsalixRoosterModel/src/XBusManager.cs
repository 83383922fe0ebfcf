/*
 * Tracks expansion-bus (XBus) channel use in both directions and turns wires between blocks on the
 * host and on expansion units into channel numbers, DSP node IDs and route-table rows. Each claim
 * and release goes to two in-memory lists and to dbManager, and a block's channel parameter packs
 * a downstream channel into bits 0–9 and an upstream one into bits 10–19. createXBusRoute and
 * destroyXBusRoute handle one node pair, using setupXBusWiringVariables to find the FPGA on each
 * side. The compileRule picks between writing route rows at once or setting DSP node IDs for a
 * compile. PrepXBusRoutesForCompiler rebuilds everything before a compile,
 * UpdateRoutesAfterCompilation patches rows afterwards, and UpdateRoutesWithoutCompile rebuilds
 * online.
 */
using Elsalix.common.messages.model;
using Elsalix.common.messages.ops;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Elsalix.Rooster.Model
{
    public class XBusManager : ObservableObject
    {
        #region Protected and Private Fields and Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "XBusManager";
        /// <summary>
        /// Load casts each stored XBusChannel.direction to this enum, so stored values 1 and 2 pick
        /// the upstream and downstream lists. getXBusDirection returns Internal when both ends
        /// resolve to the same FPGA, to the host, or to no FPGA. Internal has no list, so
        /// releaseChannel ignores it and GetDSPNodeIDFromXBusChannel maps it to 0.
        /// </summary>
        internal enum Direction { Upstream = 1, Downstream = 2, Internal = 3 };
        /// <summary>
        /// Compile sets DSP node IDs and calls DSPManager.Compile inside each route change.
        /// DelayedCompile sets the same IDs but never compiles; PrepXBusRoutesForCompiler uses it.
        /// NoCompile writes route-table rows directly and cannot create type-144 blocks, so
        /// createXBusRoute throws when one is missing. In disconnectXBusWire, NoCompile also turns
        /// off route clearing.
        /// </summary>
        internal enum compileRule { Compile, DelayedCompile, NoCompile };
        /// <summary>
        /// Allocation scans MIN_CHANNEL through MAX_CHANNEL inclusive, so each direction has at
        /// most 1024 channels; 0 marks "no channel" both as the scan result and in node and
        /// parameter fields.
        /// </summary>
        internal const int UNDEFINED_CHANNEL = 0;
        internal const int MIN_CHANNEL = 1;
        internal const int MAX_CHANNEL = 1024;
        private ConfigManager _configMgr;
        private int _HalInputChannelCount = 0;
        private int _HalOutputChannelCount = 0;
        /// <summary>
        /// Lists of boxed ints; ArrayList.Contains and Remove compare by value, so plain int
        /// channel numbers can be tested and removed directly. Remove drops a single occurrence and
        /// does nothing when the channel is absent.
        /// </summary>
        private ArrayList _downstreamChannels = new ArrayList();
        private ArrayList _upstreamChannels = new ArrayList();
        #endregion

        #region Public Properties
        public int HalInputChannelCount
        {
            get
            {
                return _HalInputChannelCount;
            }
            internal set
            {
                _HalInputChannelCount = value;
                RaisePropertyChanged("HalInputChannelCount");
            }
        }

        public int HalOutputChannelCount
        {
            get
            {
                return _HalOutputChannelCount;
            }
            internal set
            {
                _HalOutputChannelCount = value;
                RaisePropertyChanged("HalOutputChannelCount");
            }
        }
        /// <summary>
        /// Counts come straight from the lists. Most list changes raise the matching name, but
        /// getCurrentUpstreamChannnel adds to the upstream list without raising
        /// UpstreamChannelCount.
        /// </summary>
        public int DownstreamChannelCount
        {
            get
            {
                return _downstreamChannels.Count;
            }
        }

        public int UpstreamChannelCount
        {
            get
            {
                return _upstreamChannels.Count;
            }
        }
        #endregion

        /// <summary>
        /// configMgr supplies the rest of what the class touches: dbManager for channel claims and
        /// route rows, DSPManager for the route table and compiles, the adapter, the configured
        /// host device, and the branch, block and node collections.
        /// </summary>
        internal XBusManager(ConfigManager configMgr) : base(true)
        {
            _configMgr = configMgr;
        }

        #region Public Methods

        /// <summary>
        /// Replaces both lists with the channels in the given XBusChannel records. dbManager is not
        /// called, so nothing is claimed here.
        /// </summary>
        internal void Load(ArrayList channels)
        {
            _upstreamChannels.Clear();
            _downstreamChannels.Clear();

            // The typed foreach casts each element, so a non-XBusChannel entry throws
            // InvalidCastException. Records whose direction is 3 (Internal) or any other value
            // fall through the switch and are dropped, and duplicates are kept.
            foreach (XBusChannel c in channels)
            {
                switch ((Direction)c.direction)
                {
                    case Direction.Upstream:
                        _upstreamChannels.Add(c.channel);
                        break;
                    case Direction.Downstream:
                        _downstreamChannels.Add(c.channel);
                        break;
                }
            }
            // Both counts are raised once, after the whole load rather than per record.
            RaisePropertyChanged("DownstreamChannelCount");
            RaisePropertyChanged("UpstreamChannelCount");

        }

        /// <summary>
        /// Empties only the in-memory lists and notifies with the extra true argument; dbManager is
        /// untouched, and releaseAllChannels pairs this with dbManager.ReleaseAllChannels to clear
        /// both.
        /// </summary>
        internal void Clear()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "");
            _downstreamChannels.Clear();
            _upstreamChannels.Clear();
            RaisePropertyChanged("DownstreamChannelCount", true);
            RaisePropertyChanged("UpstreamChannelCount", true);
        }

        /// <summary>
        /// Rebuilds all XBus wiring ahead of a compile. Recreation uses DelayedCompile, so DSP node
        /// IDs are set but nothing is compiled here.
        /// </summary>
        internal void PrepXBusRoutesForCompiler()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "");
            // Adapter messages stay suppressed during the rebuild. The reset sits after the
            // try/catch, and the catch takes every Exception, so the reset also runs when a step
            // throws.
            _configMgr.adapter.SuppressMessages = true;
            try
            {
                // The order matters. Hidden wires into or out of type-144 blocks go first, then
                // the blocks themselves. All channel claims, stored channel values and route
                // entries are then dropped so that recreation allocates again from channel 1.
                deleteXBusHiddenWires();
                deleteXBusPassthruBlocks();
                releaseAllChannels();
                releasePPChannels();
                releaseNodeXBusChannels();
                _configMgr.dbManager.ClearRouteTable();
                recreateXBusRoutesForCompiler();
            }
            catch (Exception ex)
            {
                // A failure is logged at Information severity and swallowed. The steps after the
                // failing one are skipped, so the wiring can end up deleted and only partly
                // recreated.
                Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", ex.Message + "\n" + ex.StackTrace);
            }
            _configMgr.adapter.SuppressMessages = false;
        }

        /// <summary>
        /// Runs after a compile and rewrites route rows from the compiled RouteTable for each XBus
        /// wire in Branches and InternalBranches that has an input node.
        /// </summary>
        internal void UpdateRoutesAfterCompilation()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "");
            foreach (Branch b in _configMgr.Branches)
            {
                if (b.XBus && b.InputNode != null)
                {
                    // Wires whose input node sits on a type-144 block, the kind createXBusRoute
                    // adds, or on a type-166 block are skipped.
                    if (b.InputNode.ParentBlock.BlockTypeID != 144u
                        && b.InputNode.ParentBlock.BlockTypeID != 166u)
                    {
                        // Each call uses b.InputNode as stored on the branch, not the nodes
                        // getInputNodes would resolve through placeholders and child branches.
                        _configMgr.XBusManager.updateBranchRoutesAfterCompilation(b.getOutputNode(), b.InputNode);
                    }
                }
            }

            // Same pass over the hidden internal wires.
            foreach (Branch b in _configMgr.InternalBranches)
            {
                if (b.XBus && b.InputNode != null)
                {
                    if (b.InputNode.ParentBlock.BlockTypeID != 144u
                        && b.InputNode.ParentBlock.BlockTypeID != 166u)
                    {
                        _configMgr.XBusManager.updateBranchRoutesAfterCompilation(b.getOutputNode(), b.InputNode);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds routes on a live connection without compiling. The first message cancels every
        /// XBus route, resets the route table and frees all channels. The second rebuilds with
        /// NoCompile, reusing the type-144 blocks from the last compile, since the NoCompile
        /// teardown deletes none.
        /// </summary>
        internal void UpdateRoutesWithoutCompile()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "");
            // StartMessage's result is handed back to SendMessage for the message it opened.
            bool messageStarted = MessageBuilder.StartMessage();

            // cancelAllRoutes uses NoCompile with clearRoutes false, so it mainly zeroes channel
            // parameters and releases channels rather than clearing rows; the table itself is
            // reset next.
            cancelAllRoutes();

            // A RouteTableUpdate is queued only when ResetRouteTable returns a count above 0.
            if (_configMgr.dbManager.ResetRouteTable() > 0)
            {
                sendRouteUpdate();
            }

            // The channel lists, dbManager claims and every block's XBus parameter values are
            // released before the rebuild, so allocation starts again at channel 1.
            releaseAllChannels();
            releasePPChannels();

            // Sending here puts the teardown and the rebuild into separate messages, in that
            // order.
            MessageBuilder.SendMessage(_configMgr, messageStarted, false);
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "First message sent");

            messageStarted = MessageBuilder.StartMessage();
            // ClearRouteTable runs inside the second message, ahead of the recreated routes.
            _configMgr.dbManager.ClearRouteTable();

            recreateXBusRoutesOnline();

            MessageBuilder.SendMessage(_configMgr, messageStarted, false);
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "Second message sent");
        }

        /// <summary>
        /// Returns the downstream field, bits 0–9, of a packed channel parameter; e.g. 0x1405
        /// (5125) gives 5. The mask keeps the value below 1024, so Convert.ToInt16 cannot overflow.
        /// </summary>
        internal int getDownstreamChannnel(int route)
        {
            return (Convert.ToInt32(Convert.ToInt16(route & 0x3FF)));
        }

        /// <summary>
        /// Returns the upstream field left in place: bits 10–19 are masked, shifted down and
        /// shifted back up. For example 0x1405 gives 0x1400 (5120), and callers shift right by 10
        /// to get channel 5. Unlike getCurrentUpstreamChannnel, it claims nothing.
        /// </summary>
        internal int getUpstreamChannnel(int route)
        {
            return Convert.ToInt32(Convert.ToInt16((route & 0xFFC00) >> 10)) << 10;
        }

        /// <summary>
        /// Drops a channel from the list and from dbManager for one direction and raises the count;
        /// Internal is ignored. A channel missing from the list still reaches
        /// dbManager.ReleaseChannel.
        /// </summary>
        internal void releaseChannel(int channel, Direction direction)
        {
            switch (direction)
            {
                case Direction.Upstream:
                    _upstreamChannels.Remove(channel);
                    _configMgr.dbManager.ReleaseChannel(channel, Direction.Upstream);
                    RaisePropertyChanged("UpstreamChannelCount");
                    break;
                case Direction.Downstream:
                    _downstreamChannels.Remove(channel);
                    _configMgr.dbManager.ReleaseChannel(channel, Direction.Downstream);
                    RaisePropertyChanged("DownstreamChannelCount");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Needs an output node and at least one resolved input node, so an empty branch gives
        /// false. It then returns true when the output node's block has XBusInput or any input
        /// node's block has XBusOutput.
        /// </summary>
        internal bool checkXBus(Branch branch)
        {
            ArrayList inputNodes = getInputNodes(branch);
            Node outputNode = branch.getOutputNode();
            bool isXBus = false;
            if (outputNode != null && inputNodes.Count > 0)
            {
                if (outputNode.ParentBlock.XBusInput)
                {
                    isXBus = true;
                }

                if (!isXBus)
                {
                    foreach (Node inputNode in inputNodes)
                    {
                        if (inputNode.ParentBlock.XBusOutput)
                        {
                            isXBus = true;
                            break;
                        }
                    }
                }
            }
            return isXBus;
        }

        /// <summary>
        /// Collects the input nodes a branch reaches. For a placeholder input node, it follows each
        /// tag destination's first output node through every wire on it, recursing. Child branches
        /// are then searched the same way. Results keep their order and duplicates, so a node
        /// reached twice appears twice.
        /// </summary>
        internal ArrayList getInputNodes(Branch branch)
        {
            ArrayList nodes = new ArrayList();

            if (branch.InputNode != null)
            {
                if (branch.InputNode.NodeTypeID == (uint)NodeType.PlaceHolder)
                {
                    // The casts assume a placeholder node belongs to a BlockTagSource and each
                    // target is a BlockTagDestination; anything else throws InvalidCastException.
                    BlockTagSource tagBlock = (BlockTagSource)branch.InputNode.ParentBlock;
                    foreach (Block targetBlock in tagBlock.targets)
                    {
                        BlockTagDestination targetTagBlock = (BlockTagDestination)targetBlock;
                        NodeGroup targetNodeGroup = targetTagBlock.OutputNodeGroups[0];
                        Node targetNode = targetNodeGroup[0];
                        foreach (Branch targetBranch in targetNode.ConnectedWires)
                        {
                            foreach (Node testNode in getInputNodes(targetBranch))
                            {
                                nodes.Add(testNode);
                            }
                        }
                    }
                }
                else
                {
                    nodes.Add(branch.InputNode);
                }
            }

            // Child branches are searched even when InputNode is null, so a branch with no input
            // node of its own can still yield nodes.
            foreach (Branch childBranch in branch.ChildBranches)
            {
                foreach (Node testNode in getInputNodes(childBranch))
                {
                    nodes.Add(testNode);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Creates one route per resolved input node, all from the same output node. Under the
        /// default Compile rule, each route that reaches a compile step compiles on its own, so a
        /// branch with three targets can compile three times.
        /// </summary>
        internal void createXBusWiresAndBlocks(Branch branch, compileRule rule = compileRule.Compile)
        {
            ArrayList inputNodes = getInputNodes(branch);
            Node outputNode = branch.getOutputNode();

            foreach (Node inputNode in inputNodes)
            {
                createXBusRoute(outputNode, inputNode, rule);
            }
        }

        /// <summary>
        /// Tears down the route to each resolved input node. The full input list is passed along,
        /// so targets on this same branch don't count as other XBus wires keeping a shared channel
        /// alive. NoCompile turns off route clearing in destroyXBusRoute.
        /// </summary>
        internal void disconnectXBusWire(Branch branch, compileRule rule)
        {
            ArrayList inputNodes = getInputNodes(branch);
            Node outputNode = branch.getOutputNode();

            bool clearRoutes = true;
            if (rule == compileRule.NoCompile)
            {
                clearRoutes = false;
            }

            foreach (Node inputNode in inputNodes)
            {
                destroyXBusRoute(outputNode, inputNode, inputNodes, rule, clearRoutes);
            }
        }

        /// <summary>
        /// Assigns a DSP node ID to a cascade input node. When the node's port hangs off the host,
        /// the ID comes from the HAL output numbering; port 2 sequence 2 gives 9 + 2 + 1 = 12.
        /// Otherwise a new upstream channel goes into bits 10–19 of the parameter and the ID is
        /// channel + 32; channel 4 gives parameter 4096 and node 36.
        /// </summary>
        internal void routeXBusCascadeInput(Node node, uint sequence, PeripheralParameter inputChannelPP)
        {
            UInt32 dspNodeID;

            if (node.AudioPort.ParentDevice.ParentPort.ParentDevice == _configMgr.ConfiguredHost)
            {
                dspNodeID = GetDSPNodeIDFromHAL1XRAD(node.AudioPort.ParentDevice.ParentPort.Sequence, sequence, AudioDirection.Output);
                node.DspNodeID = dspNodeID;
            }
            else
            {
                // Throws when all 1024 upstream channels are taken.
                int channel = getNextUpstreamChannel();
                inputChannelPP.setValue(channel << 10, false, true, true);
                node.DspNodeID = GetDSPNodeIDFromXBusChannel(channel, Direction.Upstream);
            }
        }

        /// <summary>
        /// Undoes routeXBusCascadeInput on an expansion unit: the upstream channel in the parameter
        /// is released and the parameter reset. Host-side nodes are left unchanged.
        /// </summary>
        internal void unrouteXBusCascadeInput(Node node, PeripheralParameter inputChannelPP)
        {

            if (node.AudioPort.ParentDevice.ParentPort.ParentDevice != _configMgr.ConfiguredHost)
            {
                int channel;
                // Shifting right by 10 drops the downstream field; e.g. parameter 3079 (3 << 10 |
                // 7) gives upstream channel 3.
                channel = inputChannelPP.IntegerValue >> 10;

                releaseChannel(channel, Direction.Upstream);

                inputChannelPP.reset(true);
            }
        }

        /// <summary>
        /// Re-points a cascade input after its source moved. The four cases split on whether the
        /// node's device and sourcePort's device are on the host. Route rows change only when the
        /// current row is found, and the non-host/non-host case only rewrites the channel
        /// parameter.
        /// </summary>
        internal void rerouteXBusCascadeInput(Node node, PeripheralParameter inputChannelPP, int channel, DevicePort sourcePort, uint sequence)
        {
            if (node.AudioPort.ParentDevice.ParentPort.ParentDevice == _configMgr.ConfiguredHost)
            {
                if (sourcePort.ParentDevice == _configMgr.ConfiguredHost)
                {
                    UInt32 dspNodeID = GetDSPNodeIDFromHAL1XRAD(sourcePort.Sequence, sequence, AudioDirection.Output);

                    // Offline, the current row is found from the node's existing DSP node ID;
                    // online, from the ID just computed for the new source.
                    UInt32 routeID = GetRouteFromDSPNodeID(node.DspNodeID);
                    if (_configMgr.ConnectionState == ConnectionStatus.Online)
                    {
                        routeID = GetRouteFromDSPNodeID(dspNodeID);
                    }

                    // GetRouteTableIndexFromID returns 2047 when no RouteTable entry matches, and
                    // the check below skips the update in that case.
                    UInt32 currentIndex = GetRouteTableIndexFromID(routeID);
                    // The new source is the HAL route ID of the node's own port and sequence; port
                    // 1 sequence 2 gives 1552 + 0 + 1 = 1553.
                    UInt32 newRoute = GetRouteTableIDFromHalRAD(node.AudioPort.ParentDevice.ParentPort.Sequence, sequence);
                    if (currentIndex < 2047)
                    {
                        updateRoute(currentIndex, newRoute, false);
                    }
                }
                else
                {
                    // The given channel is released from the upstream list and dbManager first,
                    // but its number is still used to compute the DSP node ID, channel + 32.
                    releaseChannel(channel, Direction.Upstream);
                    UInt32 dspNodeID = GetDSPNodeIDFromXBusChannel(channel, Direction.Upstream);

                    UInt32 routeID = GetRouteFromDSPNodeID(node.DspNodeID);
                    if (_configMgr.ConnectionState == ConnectionStatus.Online)
                    {
                        routeID = GetRouteFromDSPNodeID(dspNodeID);
                    }

                    UInt32 currentIndex = GetRouteTableIndexFromID(routeID);
                    UInt32 newRoute = GetRouteTableIDFromHalRAD(node.AudioPort.ParentDevice.ParentPort.Sequence, sequence);

                    if (currentIndex < 2047)
                    {
                        updateRoute(currentIndex, newRoute, false);
                    }
                }
            }
            else
            {
                if (sourcePort.ParentDevice == _configMgr.ConfiguredHost)
                {
                    UInt32 dspNodeID = GetDSPNodeIDFromHAL1XRAD(sourcePort.Sequence, sequence, AudioDirection.Output);

                    UInt32 routeID = GetRouteFromDSPNodeID(node.DspNodeID);
                    if (_configMgr.ConnectionState == ConnectionStatus.Online)
                    {
                        routeID = GetRouteFromDSPNodeID(dspNodeID);
                    }

                    UInt32 currentIndex = GetRouteTableIndexFromID(routeID);
                    // A new upstream channel is claimed before the index check, so it stays
                    // claimed and is written to the parameter even when no row is found. Its route
                    // ID uses the Downstream numbering, channel + 664 + 359.
                    int newChannel = getNextUpstreamChannel();
                    UInt32 newRoute = GetRouteTableIDFromXBusChannel(newChannel, Direction.Downstream);
                    if (currentIndex < 2047)
                    {
                        updateRoute(currentIndex, newRoute, false);
                    }
                    inputChannelPP.setValue(newChannel << 10, false, true, true);
                }
                else
                {
                    // For an expansion unit fed from another expansion unit, the parameter is
                    // overwritten with channel << 10, which zeroes its downstream field. Nothing
                    // is claimed and no row changes.
                    inputChannelPP.setValue(channel << 10, false, true, true);
                }
            }
        }

        /// <summary>
        /// Queues a RouteTableUpdate ops message into the current outgoing message while online;
        /// offline calls do nothing beyond the log line.
        /// </summary>
        internal void sendRouteUpdate()
        {
            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "Expansion Bus Routing Operation", "");
            if (_configMgr.ConnectionState == ConnectionStatus.Online)
            {
                // A missing active message is only logged as a warning; the update is still added.
                if (!MessageBuilder.Active())
                {
                    Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "", "MessageManager not active for route update");
                }

                // At most one RouteTableUpdate is queued per message, so many route changes inside
                // one StartMessage/SendMessage pair produce a single update.
                if (!MessageBuilder.HasMessage(OpsMessage.MessageType.RouteTableUpdate))
                {
                    Elsalix.common.messages.Envelope xEnvelope = new Elsalix.common.messages.Envelope();
                    xEnvelope.command = Elsalix.common.messages.Envelope.Command.SET;
                    xEnvelope.messageType = Elsalix.common.messages.Envelope.MessageType.ops;

                    Elsalix.common.messages.ops.OpsMessage opsMessage = new Elsalix.common.messages.ops.OpsMessage();
                    opsMessage.messageType = OpsMessage.MessageType.RouteTableUpdate;
                    Elsalix.common.messages.ops.RouteTableUpdate routeUpdate = new Elsalix.common.messages.ops.RouteTableUpdate();
                    routeUpdate.sql = "";
                    opsMessage.routeTableUpdate = routeUpdate;
                    xEnvelope.opsMessages.Add(opsMessage);
                    MessageBuilder.AddWriteMessage(opsMessage);
                }
            }
        }

        #endregion
        #region Private Methods
        #region Methods for updating/creating/clearing routes in the routing table

        /// <summary>
        /// Patches one wire's route rows from the compiled RouteTable. When the output block is not
        /// an XBus input, the rows use a type-144 block found on the output node's wires. When a
        /// non-XBus block feeds an XBus input, the row holding the input node's current route ID is
        /// re-pointed. Null nodes and XBus blocks on both ends are left alone.
        /// </summary>
        private void updateBranchRoutesAfterCompilation(Node outputNode, Node inputNode)
        {
            if (outputNode == null || inputNode == null)
            {
                return;
            }
            Block outputBlock = outputNode.ParentBlock;
            Block inputBlock = inputNode.ParentBlock;
            Device inputParentDevice = null;
            Device outputParentDevice = null;
            Device inputParentFPGA = null;
            Device outputParentFPGA = null;
            bool inputIsRAD = false;
            bool outputIsRAD = false;
            bool inputHasMoreXBusWires = false;
            // The ref arguments go in the opposite order from createXBusRoute. Here
            // inputParentDevice/FPGA describe outputBlock's device, set when it has XBusInput.
            // outputParentDevice/FPGA describe inputBlock's device, set when it has XBusOutput and
            // is not type 144. The code below uses them that way.
            _configMgr.XBusManager.setupXBusWiringVariables(outputNode, inputNode, null, outputNode.ParentBlock, inputNode.ParentBlock, ref inputParentDevice,
                ref outputParentDevice, ref inputParentFPGA, ref outputParentFPGA, ref inputIsRAD, ref outputIsRAD, ref inputHasMoreXBusWires);

            if (!outputBlock.XBusInput)
            {
                // outputParentFPGA is inputBlock's FPGA here. When it is the host, inputBlock's
                // HAL route row is set from a type-144 block on the output node's wires.
                if (outputParentFPGA == _configMgr.ConfiguredHost)
                {
                    Block passthruOutput = null;
                    Node passthruOutputNode = null;
                    // The break leaves only the inner loop, so when several wires reach a type-144
                    // block the last one wins. The node kept is the wire's own InputNode. A match
                    // must exist, since passthruOutputNode is dereferenced without a check.
                    foreach (Branch b in outputNode.ConnectedWires)
                    {
                        foreach (Node testNode in getInputNodes(b))
                        {
                            if (testNode.ParentBlock.BlockTypeID == 144u)
                            {
                                passthruOutputNode = b.InputNode;
                                break;
                            }
                        }
                    }
                    passthruOutput = passthruOutputNode.ParentBlock;
                    // Example: inputBlock's device on port 2 with first output sequence 1 gives
                    // row 1554. GetRouteTableIDFromDSPNodeID returns the value stored in
                    // RouteTable at the type-144 node's route ID, not the ID itself. The write
                    // goes to dbManager only, with no route message.
                    UInt32 routeIndex = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                    UInt32 route = GetRouteTableIDFromDSPNodeID(passthruOutput.OutputNodeGroups[0][0].DspNodeID);
                    _configMgr.dbManager.UpdateRouteTable(routeIndex, route, false);
                }
                else
                {
                    Block passthruInput = null;

                    // For an expansion-unit inputBlock with a single target nothing is written.
                    // When others share the output node, the downstream channel's row is pointed
                    // at the type-144 node's compiled value.
                    if (inputHasMoreXBusWires)
                    {
                        Node passthruInputNode = null;
                        foreach (Branch b in outputNode.ConnectedWires)
                        {
                            foreach (Node testNode in getInputNodes(b))
                            {
                                if (testNode.ParentBlock.BlockTypeID == 144u)
                                {
                                    passthruInputNode = b.InputNode;
                                    break;
                                }
                            }
                        }
                        passthruInput = passthruInputNode.ParentBlock;
                        int channel = 0;

                        // Write downstream route here
                        if (inputBlock.OutputXBusChannelPP != null)
                        {
                            channel = inputBlock.OutputXBusChannelPP.IntegerValue;
                        }
                        else
                        {
                            channel = _configMgr.XBusManager.GetXBusChannelFromDSPNodeID(passthruInput.OutputNodeGroups[0][0].DspNodeID, XBusManager.Direction.Downstream);
                        }
                        // Example: channel 3 gives route ID 3 + 664 + 359 = 1026.
                        UInt32 routeIndex = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);
                        UInt32 route = GetRouteTableIDFromDSPNodeID(passthruInput.OutputNodeGroups[0][0].DspNodeID);
                        _configMgr.dbManager.UpdateRouteTable(routeIndex, route, false);
                    }
                }
            }
            else if (!inputBlock.XBusOutput)
            {
                // The row to change is the RouteTable position holding the route ID of the input
                // node's DSP node.
                UInt32 dspNodeID = inputNode.DspNodeID;

                if (inputParentFPGA == _configMgr.ConfiguredHost)
                {
                    UInt32 route = GetRouteFromDSPNodeID(dspNodeID);
                    UInt32 currentIndex = GetRouteTableIndexFromID(route);
                    if (currentIndex < 2047)
                    {
                        // Example: outputBlock on port 1 with first input sequence 2 gives new
                        // route 1553. It is written only when the current ID was found (index
                        // below 2047).
                        UInt32 newRoute = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, outputNode.ParentBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                        _configMgr.dbManager.UpdateRouteTable(currentIndex, newRoute, false);
                    }
                }
                else
                {
                    PeripheralParameter inputChannelPP = outputBlock.InputXBusChannelPP;
                    // getCurrentUpstreamChannnel claims the upstream channel in bits 10–19 if
                    // missing and returns it still shifted. Shifting right by 10 yields the
                    // number: 3079 gives 3072 and then 3.
                    int inputChannel = _configMgr.XBusManager.getCurrentUpstreamChannnel(inputChannelPP.IntegerValue) >> 10;

                    UInt32 newDspNodeID = GetDSPNodeIDFromXBusChannel(inputChannel, Direction.Upstream);
                    // Upstream channel 3 gives DSP node 35 and route ID 35 + 991 = 1026.
                    UInt32 newRoute = GetRouteFromDSPNodeID(newDspNodeID);

                    UInt32 route = GetRouteFromDSPNodeID(dspNodeID);

                    UInt32 currentIndex = GetRouteTableIndexFromID(route);
                    // No write when the input node already uses that channel's DSP node or its
                    // current route ID is not in the table.
                    if (newDspNodeID != dspNodeID && currentIndex < 2047)
                    {
                        _configMgr.dbManager.UpdateRouteTable(currentIndex, newRoute, false);
                    }
                }
            }
        }
        #endregion
        #region Get/Release channel and route table methods
        /// <summary>
        /// Claims the lowest free downstream channel. With {1, 2, 4} in use it returns 3, adds it
        /// to the list and claims it in dbManager. When all of 1..1024 are taken it throws an
        /// ElsalixException of Information severity.
        /// </summary>
        private int getNextDownstreamChannel()
        {
            int channel = UNDEFINED_CHANNEL;
            for (int c = MIN_CHANNEL; c <= MAX_CHANNEL; c++)
            {
                if (!_downstreamChannels.Contains(c))
                {
                    channel = c;
                    _downstreamChannels.Add(channel);
                    _configMgr.dbManager.ClaimChannel(channel, XBusManager.Direction.Downstream);
                    break;
                }
            }
            if (channel == UNDEFINED_CHANNEL)
            {
                throw new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "out of downstream channels");
            }

            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "", "claimed downstream channel " + channel);
            RaisePropertyChanged("DownstreamChannelCount", true);
            return channel;
        }

        /// <summary>
        /// Same lowest-free scan over the upstream list, except dbManager is told before the list
        /// is updated.
        /// </summary>
        private int getNextUpstreamChannel()
        {
            int channel = UNDEFINED_CHANNEL;
            for (int c = MIN_CHANNEL; c <= MAX_CHANNEL; c++)
            {
                if (!_upstreamChannels.Contains(c))
                {
                    channel = c;
                    _configMgr.dbManager.ClaimChannel(channel, XBusManager.Direction.Upstream);
                    _upstreamChannels.Add(channel);
                    break;
                }
            }
            if (channel == UNDEFINED_CHANNEL)
            {
                throw new ElsalixException(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "out of upstream channels");
            }

            Logger.log(ElsalixException.Severity.Information, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, "", "claimed upstream channel " + channel);
            RaisePropertyChanged("UpstreamChannelCount", true);
            return channel;
        }
        #endregion
        #region Methods for getting DSP node IDs, routing table IDs, and actual indexes

        /// <summary>
        /// HAL DSP node numbering with two channels per port: outputs start at 9, inputs at 609,
        /// and each port adds 2. Port 3 channel 2 gives 9 + 4 + 1 = 14 as an output and 614 as an
        /// input; port and channel are 1-based.
        /// </summary>
        private UInt32 GetDSPNodeIDFromHAL1XRAD(UInt32 port, UInt32 channel, AudioDirection direction)
        {
            UInt32 dspNodeID = 0;
            if (direction == AudioDirection.Output)
            {
                dspNodeID = 9 + ((port - 1) * 2) + channel - 1;               
            }
            else
            {
                dspNodeID = 609 + ((port - 1) * 2) + channel - 1;                
            }
            return dspNodeID;
        }

        /// <summary>
        /// Classifies a wire by the FPGAs on each end. The source FPGA comes from the output node's
        /// block when it has XBusInput. The destination FPGA comes from the input node's block when
        /// it has XBusOutput and is not type 144. A RAD-family device is replaced by the device on
        /// its parent port. Host to unit gives Downstream; unit at position 2 to unit at position 1
        /// gives Upstream.
        /// </summary>
        private Direction getXBusDirection(Node outputNode, Node inputNode)
        {
            Direction direction = Direction.Downstream;
            Block sourceBlock = outputNode.ParentBlock;
            Block destinationBlock = inputNode.ParentBlock;
            Device outputParentFPGA = null;
            Device inputParentFPGA = null;
            if (sourceBlock.XBusInput)
            {
                if (((Device)sourceBlock.ParentDevice).FamilyID == (uint)FPGATypes.RAD)
                {
                    outputParentFPGA = ((Device)sourceBlock.ParentDevice).ParentPort.ParentDevice;
                }
                else
                {
                    outputParentFPGA = ((Device)sourceBlock.ParentDevice);
                }
            }
            if (destinationBlock.XBusOutput && destinationBlock.BlockTypeID != 144u)
            {
                if (((Device)destinationBlock.ParentDevice).FamilyID == (uint)FPGATypes.RAD)
                {
                    inputParentFPGA = ((Device)destinationBlock.ParentDevice).ParentPort.ParentDevice;
                }
                else
                {
                    inputParentFPGA = ((Device)destinationBlock.ParentDevice);
                }
            }
            // A missing FPGA counts as the host, so a wire with only one XBus end is Downstream or
            // Upstream relative to the host.
            if (outputParentFPGA == null || outputParentFPGA == _configMgr.ConfiguredHost)
            {
                if (inputParentFPGA == null || inputParentFPGA == _configMgr.ConfiguredHost)
                {
                    direction = Direction.Internal;
                }
                else
                {
                    direction = Direction.Downstream;
                }
            }
            else if (inputParentFPGA == null || inputParentFPGA == _configMgr.ConfiguredHost)
            {
                if (outputParentFPGA == null || outputParentFPGA == _configMgr.ConfiguredHost)
                {
                    direction = Direction.Internal;
                }
                else
                {
                    direction = Direction.Upstream;
                }
            }
            else
            {
                // With both ends on expansion units, getExpPosition orders them. Two devices
                // outside the chain both get 33 and are treated as Internal.
                int outputFPGAPosition = getExpPosition(outputParentFPGA);
                int inputFPGAPosition = getExpPosition(inputParentFPGA);
                if (outputFPGAPosition == inputFPGAPosition)
                {
                    direction = Direction.Internal;
                }
                else if (outputFPGAPosition > inputFPGAPosition)
                {
                    direction = Direction.Upstream;
                }
                else
                {
                    direction = Direction.Downstream;
                }
            }
            return direction;
        }


        /// <summary>
        /// The device's place in the chain of expansion units from the host (the host is 0, the
        /// unit on its expansion port 1, the unit on that unit's port 2, ...); 33 for a device
        /// not in the chain.
        /// </summary>
        private int getExpPosition(Device device)
        {
            // Each step follows the device on the current device's ExpX port. The bound of 32
            // stops the walk at 33 when the device is never reached, including after iterator
            // becomes null at the end of the chain.
            int position = 0;
            Device iterator = _configMgr.ConfiguredHost;
            while (iterator != device && position <= 32)
            {
                Device next = null;
                if (iterator != null)
                {
                    // When a device has several ExpX ports, the last one in Ports decides the next
                    // hop.
                    foreach (DevicePort port in iterator.Ports)
                    {
                        if (port.PortType == PortType.ExpX)
                        {
                            next = port.Device;
                        }
                    }
                }
                iterator = next;
                position++;
            }

            return position;
        }

        /// <summary>
        /// Returns the upstream field still shifted, e.g. 3079 gives 3072, and makes sure that
        /// channel is claimed in the list and dbManager. No count change is raised.
        /// </summary>
        private int getCurrentUpstreamChannnel(int route)
        {
            int channel = Convert.ToInt32(Convert.ToInt16((route & 0xFFC00) >> 10));
            int destinationRoute = channel << 10;
            if (!_upstreamChannels.Contains(channel))
            {
                _configMgr.dbManager.ClaimChannel(channel, XBusManager.Direction.Upstream);
                _upstreamChannels.Add(channel);
            }

            return destinationRoute;
        }

        /// <summary>
        /// Releases everything only when a list is non-empty; with both empty, neither
        /// dbManager.ReleaseAllChannels nor Clear runs.
        /// </summary>
        private void releaseAllChannels()
        {
            if (_upstreamChannels.Count > 0 || _downstreamChannels.Count > 0)
            {
                _configMgr.dbManager.ReleaseAllChannels();
                Clear();
            }
        }

        /// <summary>
        /// Upstream channel n maps to DSP node n + 32 and downstream to n + 664, so channel 1 gives
        /// 33 and 665; Internal gives 0.
        /// </summary>
        private UInt32 GetDSPNodeIDFromXBusChannel(int channel, Direction direction)
        {
            UInt32 nodeID = 0;
            switch (direction)
            {
                case Direction.Upstream:
                    nodeID = (uint)(channel + 32);
                    break;
                case Direction.Downstream:
                    nodeID = (uint)(channel + 664);
                    break;
                default:
                    break;
            }
            return nodeID;
        }

        /// <summary>
        /// Inverse of GetDSPNodeIDFromXBusChannel: subtracts 664 for Downstream and 32 otherwise,
        /// so Internal uses the upstream formula but is never claimed. A result outside 0..512
        /// returns 0 with nothing claimed. Otherwise the channel is claimed and counted if its list
        /// lacks it. Node 700 downstream gives 36.
        /// </summary>
        private int GetXBusChannelFromDSPNodeID(UInt32 dspNodeID, Direction direction)
        {
            int channel = 0;
            if (direction == Direction.Downstream)
            {
                channel = (int)dspNodeID - 664;
            }
            else
            {
                // Upstream node IDs are channel + 32 (GetDSPNodeIDFromXBusChannel).
                channel = (int)dspNodeID - 32;
            }
            if (channel > 512 || channel < 0)
            {
                channel = 0;
            }
            else if (direction == Direction.Downstream && !_downstreamChannels.Contains(channel))
            {
                _downstreamChannels.Add(channel);
                _configMgr.dbManager.ClaimChannel(channel, XBusManager.Direction.Downstream);
                RaisePropertyChanged("DownstreamChannelCount");
            }
            else if (direction == Direction.Upstream && !_upstreamChannels.Contains(channel))
            {
                _upstreamChannels.Add(channel);
                _configMgr.dbManager.ClaimChannel(channel, XBusManager.Direction.Upstream);
                RaisePropertyChanged("UpstreamChannelCount");
            }
            return channel;
        }

        /// <summary>
        /// HAL route IDs start at 1552 with two per port: port 1 channels 1–2 give 1552–1553 and
        /// port 2 gives 1554–1555. These equal GetRouteFromDSPNodeID of the matching HAL output
        /// node (9..16 plus 1543).
        /// </summary>
        private UInt32 GetRouteTableIDFromHalRAD(UInt32 port, UInt32 channel)
        {
            return 1552 + (port - 1) * 2 + channel - 1;
        }

        /// <summary>
        /// Turns a DSP node ID into a route ID by range. HAL outputs 9–16 add 1543, upstream
        /// channel nodes 33–544 add 991, HAL inputs 609–616 add 943 and downstream nodes 665–1144
        /// add 359. So 9 gives 1552, 33 gives 1024, 609 gives 1552 and 665 gives 1024. An ID
        /// outside every range comes back unchanged.
        /// </summary>
        private UInt32 GetRouteFromDSPNodeID(UInt32 dspNodeID)
        {
            UInt32 offset = 0;
            if (dspNodeID >= 9 && dspNodeID <= 16)
            {
                offset = 1543;
            }
            else if (dspNodeID >= 33 && dspNodeID <= 544)
            {
                offset = 991;
            }
            else if (dspNodeID >= 609 && dspNodeID <= 616)
            {
                offset = 943;
            }
            else if (dspNodeID >= 665 && dspNodeID <= 1144)
            {
                offset = 359;
            }
            return offset + dspNodeID;
        }

        /// <summary>
        /// Chooses the same offsets by thresholds (below 17, below 545, below 617, else). It
        /// returns the value stored in DSPManager.RouteTable at that route ID, not the ID itself.
        /// An ID at or past the table length throws IndexOutOfRangeException.
        /// </summary>
        private UInt32 GetRouteTableIDFromDSPNodeID(UInt32 dspNodeID)
        {
            UInt16[] routeTable = _configMgr.DSPManager.RouteTable;
            UInt32 offset = 0;
            if (dspNodeID < 17)
            {
                offset = 1543;
            }
            else if (dspNodeID < 545)
            {
                offset = 991;
            }
            else if (dspNodeID < 617)
            {
                offset = 943;
            }
            else
            {
                offset = 359;
            }
            UInt32 id = dspNodeID + offset;
            return routeTable[id];
        }

        /// <summary>
        /// Computes the same route ID as GetRouteTableIDFromDSPNodeID, then searches linearly for
        /// the first table position holding it, returning 2047 when absent. Node 33 gives ID 1024,
        /// and the result is the index of the first entry equal to 1024.
        /// </summary>
        private int GetRouteTableIndexFromDSPNodeID(UInt32 dspNodeID)
        {
            int index = 2047;
            UInt16[] routeTable = _configMgr.DSPManager.RouteTable;
            UInt32 offset = 0;
            if (dspNodeID < 17)
            {
                offset = 1543;
            }
            else if (dspNodeID < 545)
            {
                offset = 991;
            }
            else if (dspNodeID < 617)
            {
                offset = 943;
            }
            else
            {
                offset = 359;
            }
            UInt32 id = dspNodeID + offset;
            for (int ii = 0; ii < routeTable.Length; ii++)
            {
                if (routeTable[ii] == id)
                {
                    index = ii;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Linear search for the first position whose value equals ID; 2047 means not found, and
        /// several callers check for it before writing.
        /// </summary>
        private UInt32 GetRouteTableIndexFromID(UInt32 ID)
        {
            UInt16[] routeTable = _configMgr.DSPManager.RouteTable;
            for (int ii = 0; ii < routeTable.Length; ii++)
            {
                if (routeTable[ii] == ID)
                {
                    return (UInt32)ii;
                }
            }
            return 2047;
        }

        /// <summary>
        /// A channel's route ID is its DSP node plus the upstream (991) or downstream (359) offset.
        /// Upstream 3 gives 35 + 991 = 1026, and downstream 3 gives 667 + 359 = 1026. The 1543 and
        /// 943 offsets apply only when the node falls below 33 or 665, as for channel 0 or
        /// Internal.
        /// </summary>
        private UInt32 GetRouteTableIDFromXBusChannel(int channel, Direction direction)
        {
            UInt32 dspNodeID = GetDSPNodeIDFromXBusChannel(channel, direction);
            UInt32 offset = 0;
            if (direction == Direction.Upstream)
            {
                if (dspNodeID >= 33)
                {
                    offset = 991;
                }
                else
                {
                    offset = 1543;
                }
            }
            else
            {
                if (dspNodeID >= 665)
                {
                    offset = 359;
                }
                else
                {
                    offset = 943;
                }
            }
            return dspNodeID + offset;
        }

        #endregion
        #region Methods for creating and destroying XBus wires

        /// <summary>
        /// Fills the ref arguments for one node pair: the device and FPGA of the XBus-input block
        /// and of the non-type-144 XBus-output block, and whether each is a RAD. It also reports
        /// whether the output node feeds another target in the same direction. Refs stay as passed
        /// when a block does not qualify, and inputHasMoreXBusWires is only ever set to true, so
        /// callers start it at false.
        /// </summary>
        private void setupXBusWiringVariables(Node outputNode, Node inputNode, ArrayList inputNodesOnBranch, Block inputBlock, Block outputBlock, ref Device inputParentDevice, ref Device outputParentDevice,
            ref Device inputParentFPGA, ref Device outputParentFPGA, ref bool inputIsRAD, ref bool outputIsRAD, ref bool inputHasMoreXBusWires)
        {
            // Another target only counts when getXBusDirection gives it the same direction as this
            // pair.
            Direction xBusDir = getXBusDirection(outputNode, inputNode);

            ArrayList testNodes = new ArrayList();

            foreach (Branch testBranch in outputNode.ConnectedWires)
            {
                foreach (Node testNode in getInputNodes(testBranch))
                {
                    testNodes.Add(testNode);
                }
            }
            foreach (Node testNode in testNodes)
            {
                if (testNode != inputNode && getXBusDirection(outputNode, testNode) == xBusDir)
                {
                    // Nodes in inputNodesOnBranch are skipped, so when a whole branch is torn down
                    // its own targets don't count.
                    if (inputNodesOnBranch == null || !inputNodesOnBranch.Contains(testNode))
                    {
                        inputHasMoreXBusWires = true;
                        break;
                    }
                }
            }
            if (inputBlock.XBusInput)
            {
                inputParentDevice = ((Device)inputBlock.ParentDevice);

                // For a RAD-family device, the device on its parent port is taken as the FPGA, and
                // the IsRAD flag records the substitution.
                if (inputParentDevice.FamilyID == (uint)FPGATypes.RAD)
                {
                    inputIsRAD = true;
                    inputParentFPGA = inputParentDevice.ParentPort.ParentDevice;
                }
                else
                {
                    inputParentFPGA = inputParentDevice;
                }
            }
            if (outputBlock.XBusOutput && outputBlock.BlockTypeID != 144u)
            {
                outputParentDevice = ((Device)outputBlock.ParentDevice);
                if (outputParentDevice.FamilyID == (uint)FPGATypes.RAD)
                {
                    outputIsRAD = true;
                    outputParentFPGA = outputParentDevice.ParentPort.ParentDevice;
                }
                else
                {
                    outputParentFPGA = outputParentDevice;
                }
            }
        }

        /// <summary>
        /// Deletes every XBus internal branch whose input or output node belongs to a type-144
        /// block. It walks backwards so that, should delete(true) remove a branch from
        /// InternalBranches, the entries not yet visited keep their indices.
        /// </summary>
        private void deleteXBusHiddenWires()
        {
            for (int ii = _configMgr.InternalBranches.Count - 1; ii >= 0; ii--)
            {
                Branch b = _configMgr.InternalBranches[ii];
                if (b.XBus)
                {
                    if (b.InputNode != null && b.InputNode.ParentBlock.BlockTypeID == 144u)
                    {
                        b.delete(true);
                    }
                    else if (b.OutputNode != null
                        && b.OutputNode.ParentBlock.BlockTypeID == 144u)

                    {
                        b.delete(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every type-144 block, walking backwards for the same reason. Each is cast to
        /// BlockHALXPassthruOutput, so a type-144 block of any other class would throw
        /// InvalidCastException.
        /// </summary>
        private void deleteXBusPassthruBlocks()
        {
            for (int ii = _configMgr.Blocks.Count - 1; ii >= 0; ii--)
            {
                Block b = _configMgr.Blocks[ii];
                if (b.BlockTypeID == 144u)
                {
                    ((BlockHALXPassthruOutput)b).delete();
                }
            }
        }

        /// <summary>
        /// Every block's XBus parameter values are released through its own ReleaseXBusPPValues.
        /// </summary>
        private void releasePPChannels()
        {
            foreach (Block b in _configMgr.Blocks)
            {
                b.ReleaseXBusPPValues();
            }
        }

        /// <summary>
        /// Zeroes each node's XBusChannel, the per-node store createXBusRoute uses when a block has
        /// no channel parameter.
        /// </summary>
        private void releaseNodeXBusChannels()
        {
            foreach (Node n in _configMgr.Nodes.Values)
            {
                n.XBusChannel = 0;
            }
        }

        /// <summary>
        /// Recreates every XBus route with DelayedCompile: internal wires first, then the main
        /// branches, then each block's cascade inputs.
        /// </summary>
        private void recreateXBusRoutesForCompiler()
        {
            // InternalBranches with an output node are copied first. createXBusRoute can construct
            // type-144 blocks and new Branch objects while the loop runs, and enumerating the copy
            // keeps the loop independent of such additions.
            ArrayList xBranches = new ArrayList();
            foreach (Branch b in _configMgr.InternalBranches)
            {
                if (b.OutputNode != null)
                {
                    xBranches.Add(b);
                }
            }
            foreach (Branch b in xBranches)
            {
                if (b.XBus)
                {
                    _configMgr.XBusManager.createXBusWiresAndBlocks(b, compileRule.DelayedCompile);
                }
            }

            foreach (Branch b in _configMgr.Branches)
            {
                if (b.XBus)
                {
                    // Main branches whose output node sits on a type-167 block are skipped;
                    // internal branches have no such filter.
                    if (b.OutputNode != null && b.OutputNode.ParentBlock.BlockTypeID != 167u)
                    {
                        _configMgr.XBusManager.createXBusWiresAndBlocks(b, compileRule.DelayedCompile);
                    }
                }
            }
            // Runs after every branch has its channels, so each block re-routes its cascade inputs
            // against the new assignments.
            foreach (Block b in _configMgr.Blocks)
            {
                b.RerouteXBusCascadeInputs();
            }
        }

        /// <summary>
        /// Tears down every XBus route with NoCompile and clearRoutes false, main branches first.
        /// Only the branch's stored InputNode is handled, while the getInputNodes list is passed as
        /// the set of nodes on the same branch.
        /// </summary>
        private void cancelAllRoutes()
        {
            foreach (Branch b in _configMgr.Branches)
            {
                if (b.XBus)
                {
                    if (b.InputNode != null)
                    {
                        Node startNode = b.InputNode;
                        Node endNode = b.getOutputNode();
                        ArrayList inputNodes = getInputNodes(b);
                        destroyXBusRoute(endNode, startNode, inputNodes, compileRule.NoCompile, false);
                    }
                }
            }
            foreach (Branch b in _configMgr.InternalBranches)
            {
                if (b.XBus)
                {
                    if (b.InputNode != null)
                    {
                        Node startNode = b.InputNode;
                        Node endNode = b.getOutputNode();
                        ArrayList inputNodes = getInputNodes(b);
                        destroyXBusRoute(endNode, startNode, inputNodes, compileRule.NoCompile, false);
                    }
                }
            }
        }

        /// <summary>
        /// NoCompile rebuild: route rows are written immediately and queued as updates, and ripple
        /// wires reuse the type-144 blocks still present. A missing block makes createXBusRoute
        /// throw.
        /// </summary>
        private void recreateXBusRoutesOnline()
        {
            foreach (Branch b in _configMgr.InternalBranches)
            {
                if (b.XBus)
                {
                    if (b.OutputNode != null)
                    {
                        _configMgr.XBusManager.createXBusWiresAndBlocks(b, compileRule.NoCompile);
                    }
                }
            }

            foreach (Branch b in _configMgr.Branches)
            {
                if (b.XBus)
                {
                    if (b.OutputNode != null)
                    {
                        _configMgr.XBusManager.createXBusWiresAndBlocks(b, compileRule.NoCompile);
                    }
                }
            }
        }
        /// <summary>
        /// Writes one row through dbManager and queues a RouteTableUpdate when online; persistant
        /// is passed straight through.
        /// </summary>
        private void updateRoute(UInt32 dest, UInt32 source, bool persistant)
        {
            _configMgr.dbManager.UpdateRouteTable(dest, source, persistant);
            sendRouteUpdate();
        }

        private void clearRoute(UInt32 dest, UInt32 source)
        {
            // Clears the row through dbManager with 0x7FF, the same 2047 value the index lookups
            // return when nothing matches, then queues an update.
            _configMgr.dbManager.ClearRoute(dest, source, 0x7FF);
            sendRouteUpdate();
        }

        /// <summary>
        /// Sets up one XBus route from a node pair, with four cases: both blocks on the XBus; only
        /// the output node's block (XBusInput); only the input node's block, the ripple case routed
        /// through a type-144 block; or neither, which does nothing. Channels are reused from other
        /// targets where possible and otherwise newly claimed, which throws when a direction has
        /// none free.
        /// </summary>
        private void createXBusRoute(Node outputNode, Node inputNode, compileRule rule)
        {
            if (outputNode == null || inputNode == null)
            {
                return;
            }
            int channel = 0;
            Block outputBlock = outputNode.ParentBlock;
            Block inputBlock = inputNode.ParentBlock;
            Device outputParentDevice = null;
            Device inputParentDevice = null;
            Device outputParentFPGA = null;
            Device inputParentFPGA = null;
            bool outputIsRAD = false;
            bool inputIsRAD = false;
            bool inputHasMoreXBusWires = false;

            // Here the refs line up by name. outputParentDevice/FPGA describe outputBlock, set
            // when it has XBusInput. inputParentDevice/FPGA describe inputBlock, set when it has
            // XBusOutput and is not type 144. Otherwise they stay null.
            setupXBusWiringVariables(outputNode, inputNode, null, outputBlock, inputBlock, ref outputParentDevice, ref inputParentDevice,
                ref outputParentFPGA, ref inputParentFPGA, ref outputIsRAD, ref inputIsRAD, ref inputHasMoreXBusWires);

            if (outputBlock.XBusInput)
            {
                if (inputBlock.XBusOutput)
                {
                    // Both ends on one FPGA need no XBus channel.
                    if (outputParentFPGA == inputParentFPGA)
                    {
                        // On the host the two HAL route IDs are linked persistently. outputBlock
                        // on port 1 sequence 2 (1553) and inputBlock on port 3 sequence 1 (1556)
                        // call updateRoute(1556, 1553, true).
                        if (outputParentFPGA == _configMgr.ConfiguredHost)
                        {
                            UInt32 routeIndex = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                            UInt32 route = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                            updateRoute(route, routeIndex, true);
                        }
                        else
                        {
                            UInt32 sequence = outputBlock.InputNodeGroups[0][0].AudioPort.Sequence;
                            // On an expansion unit the stored value is ((port − 1) × 2 + sequence)
                            // << 20, above both channel fields; port 2 sequence 1 gives 3 << 20 =
                            // 3145728. No channel is claimed, so destroyXBusRoute only zeroes it.
                            UInt32 dspNodeID = (((outputBlock.InputNodeGroups[0][0].AudioPort.ParentDevice.ParentPort.Sequence - 1) * 2) + sequence) << 20;
                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                inputBlock.OutputXBusChannelPP.setValue((Int32)dspNodeID, false, true, true);
                            }
                            else
                            {
                                inputNode.XBusChannel = (int)dspNodeID;
                                inputBlock.SetXBusIndexValues();
                            }
                        }
                    }
                    else if (outputParentFPGA.Peripherals[0].Address.Net < inputParentFPGA.Peripherals[0].Address.Net)
                    {
                        // Host source: reuse the downstream channel another XBus target on the
                        // same output node already holds, when that target's unit has a higher net
                        // address; otherwise claim a new one.
                        if (outputParentFPGA == _configMgr.ConfiguredHost)
                        {
                            channel = 0;
                            if (inputHasMoreXBusWires)
                            {
                                foreach (Branch b in outputNode.ConnectedWires)
                                {
                                    ArrayList nodes = getInputNodes(b);
                                    Node bOut = b.getOutputNode();
                                    foreach (Node testNode in nodes)
                                    {
                                        if (testNode != inputNode && testNode.ParentBlock.XBusOutput)
                                        {
                                            // Compares the device above the wire's output block
                                            // with the device above the candidate target, each
                                            // reached through its parent port.
                                            if (((Device)bOut.ParentBlock.ParentDevice).ParentPort.ParentDevice.Peripherals[0].Address.Net < ((Device)testNode.ParentBlock.ParentDevice).ParentPort.ParentDevice.Peripherals[0].Address.Net)
                                            {
                                                if (testNode.ParentBlock.OutputXBusChannelPP != null)
                                                {
                                                    channel = testNode.ParentBlock.OutputXBusChannelPP.IntegerValue;
                                                    break;
                                                }
                                                else
                                                {
                                                    channel = testNode.XBusChannel;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (channel == 0)
                            {
                                channel = _configMgr.XBusManager.getNextDownstreamChannel();
                            }

                            // The channel goes into inputBlock's output parameter when it has one;
                            // otherwise it goes onto the node and SetXBusIndexValues is called.
                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                inputBlock.OutputXBusChannelPP.setValue(channel, false, true, true);
                            }
                            else
                            {
                                inputNode.XBusChannel = channel;
                                inputBlock.SetXBusIndexValues();
                            }

                            // Example: outputBlock on port 1 sequence 1 (1552) with downstream
                            // channel 2 (666 + 359 = 1025) calls updateRoute(1025, 1552, true).
                            UInt32 routeIndex = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                            UInt32 route = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);

                            updateRoute(route, routeIndex, true);
                        }
                        else
                        {
                            // Output block on an expansion unit: reuse the downstream channel in
                            // bits 0–9 of its input parameter. When that field is 0, a new channel
                            // is claimed and merged in.
                            int inputChannel = _configMgr.XBusManager.getDownstreamChannnel(outputBlock.InputXBusChannelPP.IntegerValue);
                            PeripheralParameter inputChannelPP = outputBlock.InputXBusChannelPP;
                            if (inputChannel == 0)
                            {
                                inputChannel = _configMgr.XBusManager.getNextDownstreamChannel();
                                // anyOtherChans decides whether the upstream field is kept. With
                                // other targets, any non-XBus target or any target on an FPGA with
                                // a lower net address than the output side sets it. With none, a
                                // parameter value of 1024 or more, meaning bits 10 and up are set,
                                // sets it.
                                bool anyOtherChans = false;
                                if (inputHasMoreXBusWires)
                                {
                                    foreach (Branch b in outputNode.ConnectedWires)
                                    {
                                        foreach (Node n in getInputNodes(b))
                                        {
                                            if (!n.ParentBlock.XBusOutput)
                                            {
                                                anyOtherChans = true;
                                                break;
                                            }
                                            else
                                            {
                                                Device thisDevice = ((Device)n.ParentBlock.ParentDevice);
                                                Device thisFPGA = null;

                                                if (thisDevice.FamilyID == (uint)FPGATypes.RAD)
                                                {
                                                    thisFPGA = thisDevice.ParentPort.ParentDevice;
                                                }
                                                else
                                                {
                                                    thisFPGA = thisDevice;
                                                }

                                                if (outputParentFPGA.Peripherals[0].Address.Net > thisFPGA.Peripherals[0].Address.Net)
                                                {
                                                    anyOtherChans = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (inputChannelPP.IntegerValue >= MAX_CHANNEL)
                                {
                                    anyOtherChans = true;
                                }
                                // Keep: OR the downstream channel into the low field, so 3072
                                // (upstream 3) with channel 7 becomes 3079. Drop: release the
                                // upstream channel held in bits 10 and up, then store the
                                // downstream channel alone.
                                if (anyOtherChans)
                                {
                                    inputChannelPP.setValue(inputChannelPP.IntegerValue | inputChannel, false, true, true);
                                }
                                else
                                {
                                    if (inputChannelPP.IntegerValue > 0)
                                    {
                                        releaseChannel(outputBlock.InputXBusChannelPP.IntegerValue >> 10, Direction.Upstream);
                                    }

                                    inputChannelPP.setValue(inputChannel, false, true, true);
                                }
                            }

                            // inputBlock takes the bare downstream channel number.
                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                inputBlock.OutputXBusChannelPP.setValue(inputChannel, false, true, true);
                            }
                            else
                            {
                                inputNode.XBusChannel = inputChannel;
                                inputBlock.SetXBusIndexValues();
                            }
                        }
                    }
                    else
                    {
                        // Output side at an equal or higher net address takes the upstream path.
                        // The upstream field stays shifted, so channel is that value shifted back
                        // down, and 0 means a new upstream channel is claimed.
                        int inputChannel = _configMgr.XBusManager.getUpstreamChannnel(outputBlock.InputXBusChannelPP.IntegerValue);
                        PeripheralParameter inputChannelPP = outputBlock.InputXBusChannelPP;
                        channel = inputChannel >> 10;
                        if (channel == 0)
                        {
                            channel = _configMgr.XBusManager.getNextUpstreamChannel();
                            bool anyOtherChans = false;
                            // Here anyOtherChans is set by any XBus target on an FPGA with a
                            // higher net address than the output side. When set, channel << 10 is
                            // ORed in and the downstream field kept.
                            if (inputHasMoreXBusWires)
                            {
                                foreach (Branch b in outputNode.ConnectedWires)
                                {
                                    foreach (Node n in getInputNodes(b))
                                    {
                                        if (n.ParentBlock.XBusOutput)
                                        {
                                            Device thisDevice = ((Device)n.ParentBlock.ParentDevice);
                                            Device thisFPGA = null;

                                            if (thisDevice.FamilyID == (uint)FPGATypes.RAD)
                                            {
                                                thisFPGA = thisDevice.ParentPort.ParentDevice;
                                            }
                                            else
                                            {
                                                thisFPGA = thisDevice;
                                            }

                                            if (outputParentFPGA.Peripherals[0].Address.Net < thisFPGA.Peripherals[0].Address.Net)
                                            {
                                                anyOtherChans = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (anyOtherChans)
                            {
                                inputChannelPP.setValue(inputChannelPP.IntegerValue | (channel << 10), false, true, true);
                            }
                            else
                            {
                                // Otherwise the parameter becomes channel << 10. A non-zero old
                                // value, whose bits 10–19 are zero on this path, is released whole
                                // as a downstream channel.
                                if (inputChannelPP.IntegerValue > 0)
                                {
                                    releaseChannel(inputChannelPP.IntegerValue, Direction.Downstream);
                                }

                                inputChannelPP.setValue(channel << 10, false, true, true);
                            }
                        }

                        // inputBlock on the host: its HAL route row is written persistently from
                        // the channel's route ID in Downstream numbering, and the node keeps the
                        // unshifted channel. On a unit the stored value is channel << 10.
                        if (inputParentFPGA == _configMgr.ConfiguredHost)
                        {
                            UInt32 routeIndex = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                            UInt32 route = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);

                            updateRoute(routeIndex, route, true);

                            inputNode.XBusChannel = channel;
                        }
                        else
                        {
                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                inputBlock.OutputXBusChannelPP.setValue(channel << 10, false, true, true);
                            }
                            else
                            {
                                inputNode.XBusChannel = (channel << 10);
                                inputBlock.SetXBusIndexValues();
                            }
                        }
                    }
                }
                else
                {
                    // inputBlock is not an XBus output, so only the output side's routing changes.
                    if (outputParentFPGA == _configMgr.ConfiguredHost)
                    {
                        // NoCompile immediately re-points the RouteTable position holding the
                        // input node's route ID to the output block's HAL route ID. The other
                        // rules instead set outputNode.DspNodeID from the HAL output numbering;
                        // port 2 sequence 1 gives 11.
                        if (rule == compileRule.NoCompile)
                        {
                            UInt32 outputSource = (UInt32)GetRouteTableIndexFromDSPNodeID(inputNode.DspNodeID);
                            UInt32 dest = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                            updateRoute(outputSource, dest, false);
                        }
                        else
                        {
                            UInt32 outputSource = GetDSPNodeIDFromHAL1XRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence, AudioDirection.Output);
                            outputNode.DspNodeID = outputSource;
                        }
                        // Only Compile compiles here; DelayedCompile leaves the new IDs for a
                        // later compile.
                        if (rule == compileRule.Compile)
                        {
                            _configMgr.DSPManager.Compile(false);
                        }
                    }
                    else
                    {
                        int inputChannel = 0;
                        PeripheralParameter inputChannelPP = outputBlock.InputXBusChannelPP;
                        // The upstream channel comes from bits 10–19 of the output block's input
                        // parameter. When zero, a new one is claimed and ORed in so the downstream
                        // field survives.
                        inputChannel = _configMgr.XBusManager.getUpstreamChannnel(inputChannelPP.IntegerValue) >> 10;
                        if (inputChannel == 0)
                        {
                            inputChannel = _configMgr.XBusManager.getNextUpstreamChannel();
                            inputChannelPP.setValue(inputChannelPP.IntegerValue | (inputChannel << 10), false, true, true);
                        }
                        if (rule == compileRule.NoCompile)
                        {
                            // NoCompile: the position holding the output node's current route ID
                            // gets the upstream channel's route ID, 1026 for channel 3. Otherwise
                            // the output node's DSP ID becomes channel + 32, 35 for channel 3.
                            UInt32 outputSource = (UInt32)GetRouteTableIndexFromDSPNodeID(outputNode.DspNodeID);
                            UInt32 dest = GetRouteTableIDFromXBusChannel(inputChannel, Direction.Upstream);
                            updateRoute(outputSource, dest, false);
                        }
                        else
                        {
                            UInt32 outputSource = GetDSPNodeIDFromXBusChannel(inputChannel, Direction.Upstream);
                            outputNode.DspNodeID = outputSource;
                        }
                        if (rule == compileRule.Compile)
                        {
                            _configMgr.DSPManager.Compile(false);
                        }
                    }
                }
            }
            else
            {
                // inputParentFPGA is set only when inputBlock is an XBus output other than type
                // 144; any other pair in this branch does nothing.
                if (inputParentFPGA != null)
                {
                    // Must be a Ripple XBUS
                    if (inputParentFPGA == _configMgr.ConfiguredHost)
                    {
                        Block rootOutputHALX = null;
                        // An existing type-144 block on the output node's wires is reused when
                        // other targets share the output node or under NoCompile. Otherwise a new
                        // one is created.
                        if (inputHasMoreXBusWires || rule == compileRule.NoCompile)
                        {

                            foreach (Branch b in outputNode.ConnectedWires)
                            {
                                if (b.InputNode != null && b.InputNode.ParentBlock.BlockTypeID == 144u)
                                {
                                    rootOutputHALX = b.InputNode.ParentBlock;
                                    break;
                                }
                            }
                        }
                        // NoCompile cannot build blocks, so a missing type-144 block throws an
                        // ElsalixException with Cause.UnExpected.
                        if (rootOutputHALX == null && rule == compileRule.NoCompile)
                        {
                            throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, ElsalixException.Cause.UnExpected);
                        }
                        if (rootOutputHALX == null)
                        {
                            // The new type-144 block's output node gets a DSP ID from the HAL
                            // input numbering for inputBlock's port and sequence; port 1 sequence
                            // 2 gives 610. A new Branch ties its first input node to outputNode.
                            rootOutputHALX = Block.CreateBlock(_configMgr, 144u, 0, 0, "");
                            rootOutputHALX.OutputNodeGroups[0][0].DspNodeID = GetDSPNodeIDFromHAL1XRAD(inputBlock.OutputNodeGroups[0][0].AudioPort.ParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence, AudioDirection.Input);
                            new Branch(_configMgr, rootOutputHALX.InputNodeGroups[0][0], outputNode, false);
                        }
                        // With shared targets, inputBlock's HAL route row is set to the RouteTable
                        // value for the type-144 node and an update is queued.
                        if (inputHasMoreXBusWires)
                        {
                            UInt32 outputSource = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                            UInt32 outputDest = GetRouteTableIDFromDSPNodeID(rootOutputHALX.OutputNodeGroups[0][0].DspNodeID);
                            _configMgr.dbManager.UpdateRouteTable(outputSource, outputDest, false);
                            sendRouteUpdate();
                        }
                    }
                    else
                    {
                        // Expansion-unit target: the route runs over a downstream channel carried
                        // by a type-144 block on the output node's wires.
                        Block rootOutputBlock = null;
                        Node rootOutputNode = null;
                        foreach (Branch b in outputNode.ConnectedWires)
                        {
                            if (b.InputNode != null && b.InputNode.ParentBlock.BlockTypeID == 144u)
                            {
                                rootOutputNode = b.InputNode;
                                break;
                            }
                        }
                        if (rootOutputNode != null)
                        {
                            rootOutputBlock = rootOutputNode.ParentBlock;
                            // The channel is recovered from the type-144 node's DSP ID minus 664
                            // and claimed if missing; a value outside 0..512 gives 0.
                            channel = GetXBusChannelFromDSPNodeID(rootOutputBlock.OutputNodeGroups[0][0].DspNodeID, XBusManager.Direction.Downstream);
                            if (channel == 0)
                            {
                                // Fallback: take the channel another XBus target already holds,
                                // from its parameter when above 0 or from its node's XBusChannel.
                                // continue moves to the next node, and the check after the inner
                                // loop ends the outer one once a channel is found.
                                foreach (Branch b in outputNode.ConnectedWires)
                                {
                                    foreach (Node n in getInputNodes(b))
                                    {
                                        if (n.ParentBlock.XBusOutput)
                                        {
                                            if (n.ParentBlock.OutputXBusChannelPP == null)
                                            {
                                                if (n.XBusChannel == 0)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    channel = n.XBusChannel;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (n.ParentBlock.OutputXBusChannelPP.IntegerValue > 0)
                                                {
                                                    channel = n.ParentBlock.OutputXBusChannelPP.IntegerValue;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (channel != 0)
                                    {
                                        break;
                                    }
                                }
                                // With no channel anywhere, a new one is claimed and stored on the
                                // input node.
                                if (channel == 0)
                                {
                                    channel = _configMgr.XBusManager.getNextDownstreamChannel();
                                    inputNode.XBusChannel = channel;
                                }
                            }
                            // The downstream channel's row gets the RouteTable value for the
                            // type-144 node, not persisted.
                            UInt32 outputSource = GetRouteTableIDFromDSPNodeID(rootOutputBlock.OutputNodeGroups[0][0].DspNodeID);
                            UInt32 outputDest = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);
                            updateRoute(outputDest, outputSource, false);
                        }
                        // No type-144 block was found, so a channel is claimed for the block about
                        // to be created.
                        if (channel == 0)
                        {
                            channel = _configMgr.XBusManager.getNextDownstreamChannel();
                        }

                        // Same NoCompile rule as on the host side: without an existing block, an
                        // exception.
                        if (rootOutputBlock == null && rule == compileRule.NoCompile)
                        {
                            throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, MethodInfo.GetCurrentMethod().Name, ElsalixException.Cause.UnExpected);
                        }
                        if (rootOutputBlock == null)
                        {
                            rootOutputBlock = Block.CreateBlock(_configMgr, 144u, 0, 0, "");
                            // Its output node is the downstream channel node, channel + 664;
                            // channel 3 gives 667.
                            rootOutputBlock.OutputNodeGroups[0][0].DspNodeID = GetDSPNodeIDFromXBusChannel(channel, XBusManager.Direction.Downstream);
                            new Branch(_configMgr, rootOutputBlock.InputNodeGroups[0][0], outputNode, false);
                        }
                        // The target keeps the bare downstream channel number.
                        if (inputBlock.OutputXBusChannelPP != null)
                        {
                            inputBlock.OutputXBusChannelPP.setValue(channel, false, true, true);
                        }
                        else
                        {
                            inputNode.XBusChannel = channel;
                            inputBlock.SetXBusIndexValues();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses createXBusRoute for one node pair along the same four cases. Shared channels
        /// and type-144 wiring stay while other same-direction targets remain. clearRoutes gates
        /// most row clears, and under Compile DSP IDs are zeroed and a compile runs.
        /// </summary>
        private void destroyXBusRoute(Node outputNode, Node inputNode, ArrayList inputNodesOnBranch, compileRule rule, bool clearRoutes)
        {
            if (outputNode == null || inputNode == null)
            {
                return;
            }
            int channel = 0;
            Block outputBlock = outputNode.ParentBlock;
            Block inputBlock = inputNode.ParentBlock;
            Device outputParentDevice = null;
            Device inputParentDevice = null;
            Device outputParentFPGA = null;
            Device inputParentFPGA = null;
            bool outputIsRAD = false;
            bool inputIsRAD = false;
            bool inputHasMoreXBusWires = false;

            // inputNodesOnBranch keeps this branch's own targets out of the other-wires test, so
            // tearing down a whole branch lets each call treat its target as the last one.
            setupXBusWiringVariables(outputNode, inputNode, inputNodesOnBranch, outputBlock, inputBlock, ref outputParentDevice, ref inputParentDevice,
                ref outputParentFPGA, ref inputParentFPGA, ref outputIsRAD, ref inputIsRAD, ref inputHasMoreXBusWires);

            if (outputBlock.XBusInput)
            {
                if (inputBlock.XBusOutput)
                {
                    // Same FPGA: on the host, the link between the two HAL route IDs is cleared.
                    // Elsewhere the packed value is zeroed, and since that case claimed no
                    // channel, nothing is released.
                    if (outputParentFPGA == inputParentFPGA)
                    {
                        if (outputParentFPGA == _configMgr.ConfiguredHost)
                        {
                            UInt32 routeIndex = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                            UInt32 route = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                            if (clearRoutes)
                            {
                                clearRoute(route, routeIndex);
                            }
                        }
                        else
                        {
                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                inputBlock.OutputXBusChannelPP.setValue(0, false, true, true);
                            }
                            else
                            {
                                inputNode.XBusChannel = 0;
                                inputBlock.SetXBusIndexValues();
                            }
                        }
                    }
                    else
                    {
                        // Direction here comes from chain position via getExpPosition, while
                        // createXBusRoute compares net addresses.
                        int outputPos = getExpPosition(outputParentFPGA);
                        int inputPos = getExpPosition(inputParentFPGA);
                        if (outputPos < inputPos)
                        {
                            if (outputParentFPGA == _configMgr.ConfiguredHost)
                            {

                                // The channel is read before the field is zeroed, because the row
                                // clear and the release below need it.
                                if (inputBlock.OutputXBusChannelPP != null)
                                {
                                    channel = inputBlock.OutputXBusChannelPP.IntegerValue;
                                    inputBlock.OutputXBusChannelPP.setValue(0, false, true, true);
                                }
                                else
                                {
                                    channel = inputNode.XBusChannel;
                                    inputNode.XBusChannel = 0;
                                    inputBlock.SetXBusIndexValues();
                                }
                                // Only the last same-direction target clears the row and releases
                                // the channel, since createXBusRoute hands the same channel to the
                                // others.
                                if (!inputHasMoreXBusWires)
                                {
                                    UInt32 routeIndex = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                                    UInt32 route = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);
                                    if (clearRoutes)
                                    {
                                        clearRoute(route, routeIndex);
                                    }
                                    _configMgr.XBusManager.releaseChannel(channel, XBusManager.Direction.Downstream);
                                }
                            }
                            else
                            {
                                if (inputBlock.OutputXBusChannelPP != null)
                                {
                                    channel = inputBlock.OutputXBusChannelPP.IntegerValue;
                                    inputBlock.OutputXBusChannelPP.setValue(0, false, true, true);
                                }
                                else
                                {
                                    channel = inputNode.XBusChannel;
                                    inputNode.XBusChannel = 0;
                                    inputBlock.SetXBusIndexValues();
                                }

                                if (!inputHasMoreXBusWires)
                                {
                                    // XOR removes the downstream field when it holds exactly this
                                    // channel: 3079 ^ 7 = 3072.
                                    outputBlock.InputXBusChannelPP.setValue(outputBlock.InputXBusChannelPP.IntegerValue ^ channel, false, true, true);
                                    _configMgr.XBusManager.releaseChannel(channel, XBusManager.Direction.Downstream);
                                }
                            }
                        }
                        else
                        {
                            // The upstream field stays in place, so XOR removes it (3079 ^ 3072 =
                            // 7), and shifting right by 10 gives the released channel, 3.
                            channel = _configMgr.XBusManager.getUpstreamChannnel(outputBlock.InputXBusChannelPP.IntegerValue);
                            if (!inputHasMoreXBusWires)
                            {
                                outputBlock.InputXBusChannelPP.setValue(outputBlock.InputXBusChannelPP.IntegerValue ^ channel, false, true, true);
                                _configMgr.XBusManager.releaseChannel(channel >> 10, XBusManager.Direction.Upstream);
                            }

                            // inputBlock on the host has the row from its HAL route ID cleared; on
                            // a unit, its channel store is zeroed instead.
                            if (inputParentFPGA == _configMgr.ConfiguredHost)
                            {
                                UInt32 route = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                                if (clearRoutes)
                                {
                                    clearRoute(route, (UInt32)channel);
                                }
                            }
                            else
                            {
                                if (inputBlock.OutputXBusChannelPP != null)
                                {
                                    inputBlock.OutputXBusChannelPP.setValue(0, false, true, true);
                                }
                                else
                                {
                                    inputNode.XBusChannel = 0;
                                    inputBlock.SetXBusIndexValues();
                                }

                            }
                        }
                    }
                }
                else
                {
                    // The input node's DSP ID is saved first, because Compile zeroes it and the
                    // row lookups below need the old value.
                    UInt32 dspNodeID = inputNode.DspNodeID;
                    if (rule == compileRule.Compile)
                    {
                        inputNode.DspNodeID = 0;
                    }
                    if (outputParentFPGA == _configMgr.ConfiguredHost)
                    {
                        // The row is found by the route ID of that saved DSP node; a missing ID
                        // gives 2047.
                        UInt32 route = GetRouteFromDSPNodeID(dspNodeID);
                        UInt32 routeIndex = GetRouteTableIndexFromID(route);
                        UInt32 dest = GetRouteTableIDFromHalRAD(outputParentDevice.ParentPort.Sequence, outputNode.ParentBlock.InputNodeGroups[0][0].AudioPort.Sequence);
                        if (clearRoutes)
                        {
                            clearRoute(routeIndex, dest);
                        }
                        if (rule == compileRule.Compile)
                        {
                            // The output node's DSP ID is kept while other targets remain.
                            if (!inputHasMoreXBusWires)
                            {
                                outputNode.DspNodeID = 0;
                            }
                            _configMgr.DSPManager.Compile(false);
                        }
                    }
                    else
                    {

                        // getUpstreamChannnel claims nothing. Shifting by 10 gives the channel
                        // number, whose route ID (channel + 32 + 991) is cleared from the input
                        // node's row.
                        channel = _configMgr.XBusManager.getUpstreamChannnel(outputBlock.InputXBusChannelPP.IntegerValue) >> 10;
                        UInt32 newDspNodeID = GetDSPNodeIDFromXBusChannel(channel, XBusManager.Direction.Upstream);

                        UInt32 oldRoute = GetRouteFromDSPNodeID(newDspNodeID);
                        UInt32 sourceRoute = GetRouteFromDSPNodeID(dspNodeID);
                        UInt32 sourceRouteIndex = GetRouteTableIndexFromID(sourceRoute);
                        // The non-short-circuit & evaluates both sides; both are plain values, so
                        // it behaves like &&.
                        if (sourceRouteIndex < 2047 & clearRoutes)
                        {
                            clearRoute(sourceRouteIndex, oldRoute);
                        }
                        // Last target only: release the upstream channel and XOR its field out of
                        // the parameter.
                        if (!inputHasMoreXBusWires)
                        {
                            _configMgr.XBusManager.releaseChannel(channel, Direction.Upstream);
                            outputBlock.InputXBusChannelPP.setValue(outputBlock.InputXBusChannelPP.IntegerValue ^ (channel << 10), false, true, true);
                        }

                        if (rule == compileRule.Compile)
                        {
                            _configMgr.DSPManager.Compile(false);
                        }
                    }
                }
            }
            else
            {
                if (inputParentFPGA != null)
                {
                    // Must be a Ripple XBUS
                    if (inputParentFPGA == _configMgr.ConfiguredHost)
                    {
                        // Host target with others remaining: inputBlock's HAL route row is set to
                        // 0x7FF and the shared type-144 block stays.
                        if (inputHasMoreXBusWires)
                        {
                            UInt32 outputSource = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                            updateRoute(outputSource, 0x7FF, false);
                        }
                        else
                        {
                            Branch rootBranch = null;
                            Block rootOutputHALX = null;
                            foreach (Branch b in outputNode.ConnectedWires)
                            {
                                if (b.InputNode != null && b.InputNode.ParentBlock.BlockTypeID == 144u)
                                {
                                    rootBranch = b;
                                    rootOutputHALX = rootBranch.InputNode.ParentBlock;
                                    break;
                                }
                            }
                            // Single target: NoCompile clears the row pointing at the type-144
                            // node's RouteTable value, which needs that block to exist. Compile
                            // deletes its branch and the block, and DelayedCompile deletes
                            // neither.
                            if (rule == compileRule.NoCompile)
                            {
                                UInt32 outputSource = GetRouteTableIDFromHalRAD(inputParentDevice.ParentPort.Sequence, inputBlock.OutputNodeGroups[0][0].AudioPort.Sequence);
                                UInt32 dest = GetRouteTableIDFromDSPNodeID(rootOutputHALX.OutputNodeGroups[0][0].DspNodeID);
                                if (clearRoutes)
                                {
                                    clearRoute(outputSource, dest);
                                }
                            }
                            if (rootBranch != null && rule == compileRule.Compile)
                            {
                                rootBranch.delete(false);
                            }
                            if (rootOutputHALX != null && rule == compileRule.Compile)
                            {
                                rootOutputHALX.Delete(false);
                            }
                        }
                    }
                    else
                    {
                        Branch rootBranch = null;
                        Block rootOutputBlock = null;
                        ArrayList nodeList = new ArrayList();
                        // Expansion-unit target that is last in its direction: clear the channel
                        // row, release the channel and possibly drop the branch to the type-144
                        // block.
                        if (!inputHasMoreXBusWires)
                        {
                            bool otherOutputsOfSourceBlock = false;
                            foreach (Branch b in outputNode.ConnectedWires)
                            {
                                foreach (Node node in getInputNodes(b))
                                {
                                    if (node != null)
                                    {
                                        nodeList.Add(node);
                                    }
                                }
                            }
                            foreach (Node n in nodeList)
                            {
                                if (n != inputNode)
                                {
                                    XBusManager.Direction dir = getXBusDirection(outputNode, n);
                                    // Other targets not on this branch that go Downstream, or
                                    // Internal on a device other than the host, count as other
                                    // outputs, so the branch to the type-144 block is kept.
                                    if (dir == XBusManager.Direction.Downstream
                                        || (dir == XBusManager.Direction.Internal
                                        && n.ParentBlock.ParentDevice != (Device)_configMgr.ConfiguredHost))
                                    {
                                        if (inputNodesOnBranch == null || !inputNodesOnBranch.Contains(n))
                                        {
                                            otherOutputsOfSourceBlock = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            foreach (Branch b in outputNode.ConnectedWires)
                            {
                                if (b.InputNode != null && b.InputNode.ParentBlock.BlockTypeID == 144u)
                                {
                                    rootBranch = b;
                                    rootOutputBlock = rootBranch.InputNode.ParentBlock;
                                    break;
                                }
                            }

                            if (inputBlock.OutputXBusChannelPP != null)
                            {
                                channel = inputBlock.OutputXBusChannelPP.IntegerValue;
                            }
                            else
                            {
                                channel = inputNode.XBusChannel;
                            }
                            // Example: channel 3 gives row 1026. dest is the RouteTable position
                            // holding the type-144 node's route ID, and the clear runs only when
                            // it was found, whether or not clearRoutes is set.
                            UInt32 routeIndex = GetRouteTableIDFromXBusChannel(channel, XBusManager.Direction.Downstream);
                            UInt32 dest = GetRouteTableIndexFromID(GetRouteFromDSPNodeID(rootOutputBlock.OutputNodeGroups[0][0].DspNodeID));
                            if (dest < 2047)
                            {
                                clearRoute(routeIndex, dest);
                            }
                            // The channel is released even when no row was found.
                            releaseChannel(channel, XBusManager.Direction.Downstream);
                            // The branch to the type-144 block is deleted only under Compile and
                            // only when no other outputs remain.
                            if (!otherOutputsOfSourceBlock && rootBranch != null && rule == compileRule.Compile)
                            {
                                rootBranch.delete(false);
                            }
                        }
                        // The target's channel store is zeroed in every case, even when other
                        // targets keep the channel.
                        if (inputBlock.OutputXBusChannelPP != null)
                        {
                            inputBlock.OutputXBusChannelPP.setValue(0, false, true, true);
                        }
                        else
                        {
                            inputNode.XBusChannel = 0;
                            inputBlock.SetXBusIndexValues();
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
