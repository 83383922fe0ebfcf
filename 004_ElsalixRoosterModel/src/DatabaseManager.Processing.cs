/*
 * Persists the processing layout and reads it back as message objects. Blocks are stored with
 * their nodes, each node tagged with its group's index, and branches with their numbered vertices.
 * Each read first loads the parent rows in id order into a list and an id-keyed dictionary, then
 * attaches the child rows through that dictionary. Child rows whose parent was not read are
 * skipped. The routing part fills a caller's route array and lists the claimed expansion-bus
 * channels. Every method holds _lock for its statements, and CreateBranch also wraps its inserts
 * in a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;

using MsgBlock = Elsalix.common.messages.model.Block;
using MsgBranch = Elsalix.common.messages.model.Branch;
using MsgNodeGroup = Elsalix.common.messages.model.NodeGroup;
using XBusChannel = Elsalix.common.messages.model.XBusChannel;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The processing view's rows: blocks with their nodes, branches with their vertices, and
    /// the route table and expansion-bus channels as routing left them.
    /// </summary>
    public partial class DatabaseManager
    {
        #region Blocks

        /// <summary>
        /// Adds a block row from the message and sets bMsg.blockId.
        /// </summary>
        internal void CreateBlock(ref MsgBlock bMsg)
        {
            const string sql =
                "INSERT INTO Block (ParentBlockID, BlockTypeID, DeviceID, AudioPortID, Name, X, Y) " +
                "VALUES (@parentBlockId, @blockTypeId, @deviceId, @audioPortId, @name, @x, @y);";

            lock (_lock)
            {
                execute(nameof(CreateBlock), sql,
                    param("@parentBlockId", bMsg.parentBlockId),
                    param("@blockTypeId", bMsg.blockTypeId),
                    param("@deviceId", bMsg.deviceId),
                    param("@audioPortId", bMsg.audioPortId),
                    param("@name", bMsg.name),
                    param("@x", bMsg.x),
                    param("@y", bMsg.y));
                // The id is read under the same lock as the insert, so no other locked insert can
                // change the last id first. The ref parameter hands the id back to the caller's
                // message.
                bMsg.blockId = lastInsertId();
            }
        }

        /// <summary>
        /// Adds a node row for the block; groupSequence counts the block's node groups in the
        /// order the block makes them. Returns the node's id.
        /// </summary>
        internal uint CreateNode(uint blockId, uint nodeTypeId, uint groupSequence)
        {
            // ReadBlocks uses GroupSequence to rebuild the groups: nodes that share a value land
            // in the same group, at that index.
            const string sql = "INSERT INTO Node (BlockID, NodeTypeID, GroupSequence) VALUES (@blockId, @nodeTypeId, @groupSequence);";

            lock (_lock)
            {
                execute(nameof(CreateNode), sql,
                    param("@blockId", blockId),
                    param("@nodeTypeId", nodeTypeId),
                    param("@groupSequence", groupSequence));
                return lastInsertId();
            }
        }

        internal void UpdateBlock(MsgBlock bMsg)
        {
            // Only the name and the position change; the parent, type, device and port keep their
            // values from creation.
            const string sql = "UPDATE Block SET Name = @name, X = @x, Y = @y WHERE BlockID = @blockId;";

            lock (_lock)
            {
                execute(nameof(UpdateBlock), sql,
                    param("@name", bMsg.name),
                    param("@x", bMsg.x),
                    param("@y", bMsg.y),
                    param("@blockId", bMsg.blockId));
            }
        }

        /// <summary>
        /// Removes the block and its nodes.
        /// </summary>
        internal void DeleteBlock(uint blockId)
        {
            lock (_lock)
            {
                // Nodes are deleted before the block so that none is left naming a missing block.
                execute(nameof(DeleteBlock), "DELETE FROM Node WHERE BlockID = @blockId;", param("@blockId", blockId));
                execute(nameof(DeleteBlock), "DELETE FROM Block WHERE BlockID = @blockId;", param("@blockId", blockId));
            }
        }

        /// <summary>
        /// Every stored block in the order it was made (a block before the blocks in it), each
        /// with its node groups and their nodes.
        /// </summary>
        internal List<MsgBlock> ReadBlocks()
        {
            const string blocksSql =
                "SELECT BlockID, ParentBlockID, BlockTypeID, DeviceID, AudioPortID, Name, X, Y FROM Block ORDER BY BlockID;";
            const string nodesSql = "SELECT NodeID, BlockID, NodeTypeID, GroupSequence FROM Node ORDER BY NodeID;";

            List<MsgBlock> blocks = new List<MsgBlock>();
            // Holds the same objects as blocks, keyed by id, so each node row finds its block
            // without a list scan.
            Dictionary<uint, MsgBlock> blocksById = new Dictionary<uint, MsgBlock>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(blocksSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgBlock bMsg = new MsgBlock();
                        bMsg.blockId = readUInt(reader, 0) ?? 0;
                        bMsg.parentBlockId = readUInt(reader, 1) ?? 0;
                        bMsg.blockTypeId = readUInt(reader, 2) ?? 0;
                        bMsg.deviceId = readUInt(reader, 3) ?? 0;
                        bMsg.audioPortId = readUInt(reader, 4) ?? 0;
                        bMsg.name = readString(reader, 5);
                        bMsg.x = reader.IsDBNull(6) ? 0 : Convert.ToDouble(reader.GetValue(6));
                        bMsg.y = reader.IsDBNull(7) ? 0 : Convert.ToDouble(reader.GetValue(7));
                        blocks.Add(bMsg);
                        blocksById[bMsg.blockId] = bMsg;
                    }
                }

                using (SQLiteCommand command = createCommand(nodesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgBlock bMsg;
                        // A node whose block was not read (or whose BlockID is null, which looks
                        // up 0) is skipped.
                        if (!blocksById.TryGetValue(readUInt(reader, 1) ?? 0, out bMsg))
                        {
                            continue;
                        }
                        uint sequence = readUInt(reader, 3) ?? 0;
                        // Missing groups up to the node's index are created first. For example, a
                        // block with no groups that reads a node with GroupSequence 2 gets groups
                        // 0, 1 and 2, and later nodes fill groups 0 and 1.
                        while (bMsg.nodeGroups.Count <= sequence)
                        {
                            MsgNodeGroup gMsg = new MsgNodeGroup();
                            gMsg.sequence = (uint)bMsg.nodeGroups.Count;
                            bMsg.nodeGroups.Add(gMsg);
                        }
                        MsgNodeGroup.Node nMsg = new MsgNodeGroup.Node();
                        nMsg.nodeId = readUInt(reader, 0) ?? 0;
                        nMsg.nodeTypeId = readUInt(reader, 2) ?? 0;
                        // Each node placed in a group overwrites the group's type, so the group
                        // ends up with the type of its last node in NodeID order.
                        bMsg.nodeGroups[(int)sequence].nodeTypeID = nMsg.nodeTypeId;
                        bMsg.nodeGroups[(int)sequence].nodes.Add(nMsg);
                    }
                }
            }
            return blocks;
        }

        #endregion

        #region Branches

        /// <summary>
        /// Adds a branch row with its vertices and sets brMsg.branchId.
        /// </summary>
        internal void CreateBranch(ref MsgBranch brMsg)
        {
            const string sql =
                "INSERT INTO Branch (ParentBranchID, InputNodeID, OutputNodeID, Visible) " +
                "VALUES (@parentBranchId, @inputNodeId, @outputNodeId, @visible);";

            lock (_lock)
            {
                // The branch and its vertices commit together. If any insert throws, the
                // transaction is disposed without Commit and rolls the rows back.
                using (SQLiteTransaction transaction = _connection.BeginTransaction())
                {
                    execute(nameof(CreateBranch), sql,
                        param("@parentBranchId", brMsg.parentBranchId),
                        param("@inputNodeId", brMsg.inputNodeId),
                        param("@outputNodeId", brMsg.outputNodeId),
                        param("@visible", brMsg.visible));
                    brMsg.branchId = lastInsertId();
                    // Each vertex's Sequence is its list index (0, 1, 2 …), which is the value
                    // UpdateVertex matches and ReadBranches sorts by.
                    for (int ii = 0; ii < brMsg.vertices.Count; ii++)
                    {
                        execute(nameof(CreateBranch), "INSERT INTO Vertex (BranchID, Sequence, X, Y) VALUES (@branchId, @sequence, @x, @y);",
                            param("@branchId", brMsg.branchId),
                            param("@sequence", ii),
                            param("@x", brMsg.vertices[ii].x),
                            param("@y", brMsg.vertices[ii].y));
                    }
                    transaction.Commit();
                }
            }
        }

        internal void UpdateVertex(uint branchId, int sequence, double x, double y)
        {
            // The vertex is found by its branch and its index in the list given to CreateBranch. A
            // pair that matches no row changes nothing.
            const string sql = "UPDATE Vertex SET X = @x, Y = @y WHERE BranchID = @branchId AND Sequence = @sequence;";

            lock (_lock)
            {
                execute(nameof(UpdateVertex), sql,
                    param("@x", x),
                    param("@y", y),
                    param("@branchId", branchId),
                    param("@sequence", sequence));
            }
        }

        /// <summary>
        /// Removes the branch and its vertices.
        /// </summary>
        internal void DeleteBranch(uint branchId)
        {
            lock (_lock)
            {
                // Vertices are removed first so that no Vertex row outlives its branch.
                execute(nameof(DeleteBranch), "DELETE FROM Vertex WHERE BranchID = @branchId;", param("@branchId", branchId));
                execute(nameof(DeleteBranch), "DELETE FROM Branch WHERE BranchID = @branchId;", param("@branchId", branchId));
            }
        }

        /// <summary>
        /// Every stored branch in the order it was made (a branch before those hanging from it),
        /// each with its vertices.
        /// </summary>
        internal List<MsgBranch> ReadBranches()
        {
            const string branchesSql = "SELECT BranchID, ParentBranchID, InputNodeID, OutputNodeID, Visible FROM Branch ORDER BY BranchID;";
            // Sorting by BranchID and then Sequence hands each branch's vertices over in list
            // order, so appending them rebuilds the list CreateBranch stored.
            const string verticesSql = "SELECT BranchID, X, Y FROM Vertex ORDER BY BranchID, Sequence;";

            List<MsgBranch> branches = new List<MsgBranch>();
            Dictionary<uint, MsgBranch> branchesById = new Dictionary<uint, MsgBranch>();
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand(branchesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgBranch brMsg = new MsgBranch();
                        brMsg.branchId = readUInt(reader, 0) ?? 0;
                        brMsg.parentBranchId = readUInt(reader, 1) ?? 0;
                        brMsg.inputNodeId = readUInt(reader, 2) ?? 0;
                        brMsg.outputNodeId = readUInt(reader, 3) ?? 0;
                        // Any nonzero Visible counts as visible; null reads as hidden.
                        brMsg.visible = (readUInt(reader, 4) ?? 0) != 0;
                        branches.Add(brMsg);
                        branchesById[brMsg.branchId] = brMsg;
                    }
                }

                using (SQLiteCommand command = createCommand(verticesSql))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MsgBranch brMsg;
                        // A vertex whose branch was not read is skipped.
                        if (branchesById.TryGetValue(readUInt(reader, 0) ?? 0, out brMsg))
                        {
                            MsgBranch.Vertex vMsg = new MsgBranch.Vertex();
                            vMsg.x = Convert.ToDouble(reader.GetValue(1));
                            vMsg.y = Convert.ToDouble(reader.GetValue(2));
                            brMsg.vertices.Add(vMsg);
                        }
                    }
                }
            }
            return branches;
        }

        #endregion

        #region Routing

        /// <summary>
        /// Fills table from the RouteTable rows: entry i takes the value of row i, NO_ROUTE where
        /// there is none.
        /// </summary>
        internal void ReadRouteTable(UInt16[] table)
        {
            // Every entry is reset first, so an index without a row reads as NO_ROUTE and not as
            // whatever the array held before.
            for (int ii = 0; ii < table.Length; ii++)
            {
                table[ii] = DSPManager.NO_ROUTE;
            }
            lock (_lock)
            {
                using (SQLiteCommand command = createCommand("SELECT RouteIndex, Value FROM RouteTable;"))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A null RouteIndex reads as 0, and an index outside the array is ignored.
                        // For example, with a table of length 4 and rows (1, 7) and (9, 3), the
                        // result is NO_ROUTE, 7, NO_ROUTE, NO_ROUTE.
                        uint index = readUInt(reader, 0) ?? 0;
                        if (index < table.Length)
                        {
                            // A null Value stores NO_ROUTE.
                            table[index] = (UInt16)(readUInt(reader, 1) ?? DSPManager.NO_ROUTE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The claimed expansion-bus channels, as XBusManager.Load takes them.
        /// </summary>
        internal ArrayList ReadXBusChannels()
        {
            ArrayList channels = new ArrayList();
            lock (_lock)
            {
                // There is no ORDER BY, so the list follows whatever order SQLite returns the rows
                // in.
                using (SQLiteCommand command = createCommand("SELECT Channel, Direction FROM XBusChannel;"))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        XBusChannel c = new XBusChannel();
                        c.channel = Convert.ToInt32(reader.GetValue(0));
                        c.direction = Convert.ToInt32(reader.GetValue(1));
                        channels.Add(c);
                    }
                }
            }
            return channels;
        }

        #endregion
    }
}
