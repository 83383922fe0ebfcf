/*
 * Keeps the model for wires drawn between audio nodes, their two draggable endpoints, and a list
 * type that finds wires by harness ID. A Wire owns two EndPoint objects, stores its coordinates
 * and node IDs in a message persisted through the config manager's database manager, and
 * recompiles the DSP graph whenever its InputNode or OutputNode property is assigned. When an
 * endpoint moves it raises OnUpdatePosition, which the owning wire handles by writing the new
 * point into its message; the endpoint then detaches from a node it no longer sits on and tries to
 * attach to a node at its new spot through Wire.matchEndToNode. Wires built from a node pair or a
 * non-visible record get no endpoints, and the loops over the config manager's wire list read End1
 * and End2 only of wires whose Visible is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Runtime.Serialization;

using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.ElsalixFrame.Interfaces;
using MessageBuilder = Elsalix.Rooster.Comm.MessageBuilder;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A draggable end of a visible wire: it keeps its position, whether it is attached, the node
    /// it is attached to and the wire it belongs to. Moving it reports the new point through
    /// OnUpdatePosition and then re-evaluates node attachment for itself and for the wire's other
    /// end.
    /// </summary>
    public class EndPoint : ObservableObject
    {
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "EndPoint";
        private ConfigManager _configMgr;
        private Point _point;
        private bool _connected;

        /// <summary>
        /// The handler returns a string, which move appends to its result; the owning Wire's
        /// handlers return the database manager's UpdateWire result.
        /// </summary>
        internal delegate string UpdatePositionHandler(Point NewPosition);
        internal event UpdatePositionHandler OnUpdatePosition;

        /// <summary>
        /// Used for endpoints of live wires; the config manager is needed later by move,
        /// checkForConnection and checkOtherWires to scan nodes and wires.
        /// </summary>
        internal EndPoint( ConfigManager configMgr, Wire wireParent, Point point )
            : base( true ) 
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "constructor", "EndPoint Operation", "X: " + point.X.ToString () + ", Y: " + point.Y.ToString() + ", WireID: " 
                + wireParent.HarnessID );
                                            
            _configMgr = configMgr;
            ParentWire = wireParent;
            _point = point;
        }

        /// <summary>
        /// Coordinates only, with no config manager or parent wire; the deserializing Wire
        /// constructor builds its data-only endpoints this way.
        /// </summary>
        internal EndPoint( Point point )
            : base( true )
        {
            _point = point;
        }

        #region public properties
        /// <summary>
        /// Setting X or Y only changes the stored point and raises change notification; nothing is
        /// persisted until OnUpdatePosition is raised.
        /// </summary>
        public double X
        {
            get
            {
                return _point.X;
            }

            set
            {
                _point.X = value;
                RaisePropertyChanged("X");
            }
        }

        public double Y
        {
            get
            {
                return _point.Y;
            }

            set
            {
                _point.Y = value;
                RaisePropertyChanged("Y");
            }
        }

        public bool Connected
        {
            get
            {
                return _connected;
            }

            internal set
            {
                _connected = value;
                RaisePropertyChanged("Connected");
            }
        }
        #endregion public properties

        #region parent properties
        /// <summary>
        /// Set by Wire.matchEndToNode, and cleared by disconnect or when an Input node drops all
        /// its endpoints.
        /// </summary>
        public Node ParentNode
        {
            get;
            internal set;
        }

        public Wire ParentWire
        {
            get;
            private set;
        }
        #endregion parent properties

        #region internal methods

        /// <summary>
        /// Shifts the end by the offset, persists it through OnUpdatePosition, then re-attaches to
        /// nodes. noDelete skips the check that deletes a wire whose two ends land on the same
        /// point; goDeeper also nudges a single other wire left behind at the old position. Returns
        /// the handler result, or an empty string when the wire was deleted.
        /// </summary>
        internal string move (double OffsetX, double OffsetY, bool noDelete = false, bool goDeeper = true)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "move", "EndPoint Operation", "OffsetX: " + OffsetX.ToString() + ", OffsetY: " + OffsetY.ToString());
            StringBuilder str = new StringBuilder();

            // The pre-move position is kept for checkOtherWires, which looks for wires that shared
            // the old spot.
            double OriginalX = X;
            double OriginalY = Y;
            X += OffsetX;
            Y += OffsetY;
            if (!noDelete)
            {
                // A wire collapsed to one point is deleted unless both ends are attached to nodes
                // lying exactly at their ends. Example: ends at (40,40) and (40,40) with End2
                // unattached, so the wire is deleted and nothing further runs.
                if (ParentWire.End1.X == ParentWire.End2.X &&
                    ParentWire.End1.Y == ParentWire.End2.Y)
                {
                    //both ends are at the same position, delete the wire.
                    //if both ends are attached to the same node, don't delete the wire, then.
                    if (ParentWire.End1.ParentNode == null ||
                        ParentWire.End2.ParentNode == null ||
                        ParentWire.End1.ParentNode.X != ParentWire.End1.X ||
                        ParentWire.End1.ParentNode.Y != ParentWire.End1.Y ||
                        ParentWire.End2.ParentNode.X != ParentWire.End2.X ||
                        ParentWire.End2.ParentNode.Y != ParentWire.End2.Y
                        )
                    {
                        ParentWire.Delete();
                        return str.ToString();
                    }

                }
            }
            // Raised before the connection checks so the stored coordinates are already current
            // when nodes are re-matched.
            str.Append( OnUpdatePosition(new Point(X, Y)) );

            // Node matching is skipped while both ends coincide, which can only happen here when
            // noDelete was set or both ends sit on their nodes.
            if (ParentWire.End1.X != ParentWire.End2.X ||
                ParentWire.End1.Y != ParentWire.End2.Y)
            {
                //first disconnect from ParentNode if we no longer match a node.
                if (ParentNode != null)
                {
                    // The end is detached only when its node lies on neither end of the wire; the
                    // node's position is compared with both ends, not only with this one.
                    if (ParentNode.X != ParentWire.End1.X ||
                        ParentNode.Y != ParentWire.End1.Y)
                    {
                        if (ParentNode.X != ParentWire.End2.X ||
                            ParentNode.Y != ParentWire.End2.Y)
                        {
                            // Removed from the node's list here because disconnect does not touch
                            // the node's EndPoints.
                            ParentNode.EndPoints.Remove(this);
                            disconnect();
                        }
                    }
                }

                //now try to connect to any nodes.
                if (ParentNode == null)
                {
                    // Gathers every node at the new position; outputconnections counts those whose
                    // Direction is Input.
                    int connections = 0, outputconnections = 0;
                    ArrayList matchingNodes = new ArrayList();
                        foreach (Node node in _configMgr.Nodes.Values)
                        {
                            if (node.X == X &&
                                node.Y == Y)
                            {
                                connections++;
                                if (node.Direction == AudioDirection.Input)
                                {
                                    outputconnections++;
                                }
                                matchingNodes.Add(node);
                            }
                        }
                    bool res;
                    // Attachment is tried only when at most one Input node shares the spot. Each
                    // matching node is tried only if the other end is free or on a node of the
                    // opposite direction, so this path does not put both ends on nodes of one
                    // direction.
                    if (outputconnections <= 1)
                    {
                        foreach (Node node in matchingNodes)
                        {
                            if (ParentWire.otherEnd(this).ParentNode == null ||
                                ParentWire.otherEnd(this).ParentNode.Direction != node.Direction)
                            {
                                // On success the wire's node ID for that direction is stored and
                                // persisted through UpdateInputNode or UpdateOutputNode.
                                res = ParentWire.matchEndToNode(this, node);
                                if (res == true)
                                {
                                    if (node.Direction == AudioDirection.Input)
                                    {
                                        ParentWire.UpdateInputNode(node);
                                    }
                                    else
                                    {
                                        ParentWire.UpdateOutputNode(node);
                                    }
                                }
                                else
                                {
                                    // Goes through the InputNode setter, which recompiles, but
                                    // leaves the stored inputNodeID as it was.
                                    ParentWire.InputNode = null;
                                }
                            }
                        }
                    }
                }

            }
            // The other end may now be able to attach, for example after this end left a node, so
            // it re-scans its own position.
            if (ParentWire.otherEnd(this).Connected != true)
            {
                ParentWire.otherEnd(this).checkForConnection();
            }

            if (goDeeper)
            {
                // Uses the position before the move, so a wire that was joined to this end can
                // re-check its connection after being left behind.
                checkOtherWires(OriginalX, OriginalY);
            }

            return str.ToString();
        }

        /// <summary>
        /// Shifts the end and persists it without any of the attach, detach or delete checks of
        /// move. A zero offset returns at once without persisting.
        /// </summary>
        internal void moveWithNode(double OffsetX, double OffsetY)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "move", "EndPoint Operation", "OffsetX: " + OffsetX.ToString() + ", OffsetY: " + OffsetY.ToString());
            if (OffsetX == 0 && OffsetY == 0)
                return;
            X += OffsetX;
            Y += OffsetY;
            OnUpdatePosition(new Point(X, Y));
        }

        /// <summary>
        /// Clears the wire's node ID for the direction of the node this end was on (the output side
        /// when it had none), then detaches. It does not remove the end from the node's EndPoints
        /// list; move does that before calling it.
        /// </summary>
        internal void disconnect()
        {
            if (ParentNode != null)
            {
                if (ParentNode.Direction == AudioDirection.Input)
                {
                    //downstream input node disconnect - we need to do some cleanup
                    ParentWire.UpdateInputNode(null);

                    // When an input side is disconnected, the device owning the node's block
                    // clears its old routes, but only if the device and its parent port exist.
                    var d = (Device)ParentNode.ParentNodeGroup.ParentBlock.ParentDevice;
                    if (d != null && d.ParentPort != null)
                    {
                        d.clearOldRoutes(d.ParentPort);
                    }
                }
                else
                {
                    ParentWire.UpdateOutputNode(null);
                    //upstream output node disconnect
                }
            }
            else
            {
                ParentWire.UpdateOutputNode(null);
                //Unit didn't reconnect after being dragged away, we need to set end back, not node.
            }
            ParentNode = null;
            Connected = false;
        }

        /// <summary>
        /// Detaches the end from its node as part of Wire.delete; unlike disconnect it leaves the
        /// wire's node IDs, ParentNode and Connected alone, since the wire record is deleted right
        /// after.
        /// </summary>
        internal void delete()
        {
            if (ParentNode != null)
            {
                if (ParentNode.Direction == AudioDirection.Input)
                {
                    var d = (Device)ParentNode.ParentNodeGroup.ParentBlock.ParentDevice;
                    if (d != null && d.ParentPort != null)
                    {
                        d.clearOldRoutes(d.ParentPort);
                    }
                }

                ParentNode.EndPoints.Remove(this);
            }
        }
        #endregion internal methods

        #region private methods
        /// <summary>
        /// The attach part of move applied at the current position, with no move or detach first; a
        /// failed match just tries the next node.
        /// </summary>
        private void checkForConnection()
        {
                    int connections = 0, outputconnections = 0;
                    ArrayList matchingNodes = new ArrayList();
            foreach (Node node in _configMgr.Nodes.Values)
            {
                if (node.X == X &&
                    node.Y == Y)
                {
                    connections++;
                    if (node.Direction == AudioDirection.Input)
                    {
                        outputconnections++;
                    }
                            matchingNodes.Add(node);
                }
            }
                    // Same rules as in move: at most one Input node at the spot, and the other end
                    // must be free or on a node of the opposite direction.
                    if (outputconnections <= 1)
                    {
                        foreach (Node node in matchingNodes)
                        {
                            if (ParentWire.otherEnd(this).ParentNode == null ||
                                ParentWire.otherEnd(this).ParentNode.Direction != node.Direction)
                            {
                                if (!ParentWire.matchEndToNode(this, node))
                                    continue;
                                if (node.Direction == AudioDirection.Input)
                                {
                                    ParentWire.UpdateInputNode(node);
                                }
                                else
                                {
                                    ParentWire.UpdateOutputNode(node);
                                }
                            }
                            }
                        }
                    }

        /// <summary>
        /// After an end leaves a point, re-evaluates the one other visible wire that had an end at
        /// that point by moving it zero distance.
        /// </summary>
        private void checkOtherWires(double originalX, double originalY)
                {
            ArrayList connectedWires = new ArrayList();

            foreach (Wire wire in _configMgr.Wires)
                    {
                if (wire.Visible &&
                    wire != ParentWire)
                {
                    if((wire.End1.X == originalX &&
                        wire.End1.Y == originalY) ||
                        (wire.End2.X == originalX &&
                        wire.End2.Y == originalY))
                    {
                        connectedWires.Add(wire);
                }
                }
                    }
            // Only a single match is handled; with two or more wires at the old spot none is
            // touched.
            if (connectedWires.Count == 1)
            {
                Wire w = connectedWires[0] as Wire;
                // The third argument is Wire.move's goDeeper, so the nudged wire's ends move with
                // noDelete set and do not nudge further wires; the chain stops after one step.
                w.move(0.0, 0.0, false);
            }
        }


        #endregion private methods
    }

    /// <summary>
    /// Observable list of wires with lookups by HarnessID; both lookups scan the items in order and
    /// stop at the first match.
    /// </summary>
    public class WireList : ElsalixObservableCollection<Wire>
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WireList";

        public WireList()
            : base()
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Constructor", "Configured Device Operation", "WireList object created");
        }

        public bool ContainsKey(uint WireID)
        {
            bool retVal = false;
            foreach (Wire wire in this.Items)
            {
                if (wire.HarnessID == WireID)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the first wire with that harness ID, or null when none has it.
        /// </summary>
        public Wire this[uint WireID]
        {
            get
            {
                Wire retVal = null;
                foreach (Wire wire in this.Items)
                {
                    if (wire.HarnessID == WireID)
                    {
                        retVal = wire;
                        break;
                    }
                }
                return retVal;
            }
        }

        System.Exception _exception;
        /// <summary>
        /// Read-once: the getter returns the stored exception and clears it, so a second read
        /// returns null.
        /// </summary>
        public System.Exception exception
        {
            get
            {
                System.Exception retVal = null;
                if (_exception != null)
                {
                    retVal = _exception;
                }
                _exception = null;
                return retVal;
            }
            private set
            {
                _exception = value;
            }
        }
    }

    /// <summary>
    /// A wire with an input node and an output node, backed by a database wire message holding its
    /// two end coordinates, node IDs and visible flag.
    /// </summary>
    [Serializable]
    public class Wire : ObservableObject, IUndoable, ISerializable
    {
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Wire";
        private ConfigManager _configMgr;
        private Node _inputNode;
        private Node _outputNode;
        private EndPoint _end1;
        private EndPoint _end2;
        /// <summary>
        /// Set only by the deserializing constructor; delete then does nothing.
        /// </summary>
        private bool _dataOnly;
        private bool _end1Connected;
        private bool _end2Connected;
        /// <summary>
        /// The constructors that create records replace this with the message returned by the
        /// database manager.
        /// </summary>
        private Elsalix.common.messages.model.Wire _wireMessage = new Elsalix.common.messages.model.Wire();

        /// <summary>
        /// Creates a wire drawn in the GUI: builds both endpoints, attaches each end to a node at
        /// its position, creates the database record with the resulting node IDs, records an undo
        /// entry and compiles if both nodes were found.
        /// </summary>
        public Wire( ConfigManager configMgr, double X1, double Y1, double X2, double Y2 )
            : base( true ) 
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Wire constructor 1", "Processing View Wire Operation", "creating from GUI");

            _configMgr = configMgr;
            End1 = new EndPoint(configMgr, this, new Point( X1, Y1 ));
            End1.OnUpdatePosition += new EndPoint.UpdatePositionHandler(End1_OnUpdatePosition);
            End2 = new EndPoint(configMgr, this, new Point( X2, Y2 ));
            End2.OnUpdatePosition += new EndPoint.UpdatePositionHandler( End2_OnUpdatePosition );
            // Visible reads this flag, so the wire counts as visible from the moment it joins the
            // list until CreateWire replaces the message.
            _wireMessage.visible = true;
            _configMgr.Wires.Add(this);

            foreach (Node node in _configMgr.Nodes.Values)
            {
                if (node.X == X1 &&
                    node.Y == Y1)
                {
                    //first endpoint matches first node
                    matchEndToNode(End1, node);
                }
            }

            foreach (Node node in _configMgr.Nodes.Values)
            {
                if (node.X == X2 &&
                    node.Y == Y2)
                {
                    //second endpoint matches second node
                    if (End1.ParentNode == null || End1.ParentNode.Direction != node.Direction)
                    {
                        matchEndToNode(End2, node);
                    }
                }
            }

            // Read after matching, since matchEndToNode fills _inputNode or _outputNode through
            // the property setters; an unmatched side is sent as 0.
            uint inputNodeID = (uint)(_inputNode == null ? 0 : _inputNode.NodeID);
            uint outputNodeID = (uint)(_outputNode == null ? 0 : _outputNode.NodeID);
            _wireMessage = _configMgr.dbManager.CreateWire(inputNodeID, outputNodeID, X1, Y1, X2, Y2);

            ArrayList alMessages = new ArrayList();
            alMessages.Add(_wireMessage);
            // The new record is pushed as a RecordCreated undo entry with no prior state.
            _configMgr.AddCompoundEntryToUndoStack(null, alMessages, UndoOperation.RecordCreated);                            

            // Matching already compiled through the node setters; this extra compile runs only
            // when the wire joins two nodes.
            if (Valid == true)
            {
                _configMgr.DSPManager.Compile();
            }
        }

        /// <summary>
        /// Rebuilds a wire from a stored record. Visible wires get endpoints and are attached to
        /// the recorded nodes; non-visible wires get none and only link their node references.
        /// </summary>
        public Wire(ConfigManager configMgr, Elsalix.common.messages.model.Wire wire)
            : base( true )
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Wire constructor 2", "Processing View Wire Operation", "reading from config file");
            
            _configMgr = configMgr;
            _wireMessage = wire;
            if (_wireMessage.visible)
            {
                double X1 = wire.X1;
                double Y1 = wire.Y1;
                double X2 = wire.X2;
                double Y2 = wire.Y2;
                End1 = new EndPoint(configMgr, this, new Point(X1, Y1));
                End1.OnUpdatePosition += new EndPoint.UpdatePositionHandler(End1_OnUpdatePosition);
                End2 = new EndPoint(configMgr, this, new Point(X2, Y2));
                End2.OnUpdatePosition += new EndPoint.UpdatePositionHandler(End2_OnUpdatePosition);

                _configMgr.Wires.Add(this);


                // The recorded node goes to End1 if End1 sits exactly on it and otherwise to End2,
                // with checkValidity false so other wires at the same spot do not block the stored
                // link. An ID missing from Nodes leaves that side unset.
                if (_configMgr.Nodes.ContainsKey(wire.inputNodeID))
                {
                    Node node = _configMgr.Nodes[wire.inputNodeID];
                    if (End1.X == node.X &&
                        End1.Y == node.Y)
                    {
                        matchEndToNode(End1, node, false);
                    }
                    else
                    {
                        matchEndToNode(End2, node, false);
                    }
                }

                if (_configMgr.Nodes.ContainsKey(wire.outputNodeID))
                {
                    Node node = _configMgr.Nodes[wire.outputNodeID];
                    if (End1.X == node.X &&
                        End1.Y == node.Y)
                    {
                        matchEndToNode(End1, node, false);
                    }
                    else
                    {
                        matchEndToNode(End2, node, false);
                    }
                }
            }
            else
            {
                //link up to any non-visible nodes
                InputNode = _configMgr.Nodes[wire.inputNodeID];
                // Non-visible records join the wire list with node references but no End1 or End2.
                OutputNode = _configMgr.Nodes[wire.outputNodeID];
                _configMgr.Wires.Add(this);
            }         
        }

        /// <summary>
        /// Creates a node-to-node wire without endpoints; the node fields are set directly, so no
        /// recompile is triggered here.
        /// </summary>
        public Wire(ConfigManager configMgr, Node inputNode, Node outputNode)
            : base( true )
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Wire constructor 3", "Processing View Wire Operation", "creating from GUI");

            _configMgr = configMgr;
            _inputNode = inputNode;
            _outputNode = outputNode;
            _wireMessage = _configMgr.dbManager.CreateWire(inputNode.NodeID, outputNode.NodeID);
            _configMgr.Wires.Add(this);


        }

        /// <summary>
        /// Deserialization constructor paired with GetObjectData: only the message is restored. The
        /// wire has no config manager and is marked data-only, so Delete and delete do nothing for
        /// it.
        /// </summary>
        public Wire(SerializationInfo info, StreamingContext context) : base (true)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Wire constructor 4", "Processing View Wire Operation", "deserialize");
            _dataOnly = true;
            _wireMessage = (Elsalix.common.messages.model.Wire)info.GetValue("message", typeof(Elsalix.common.messages.model.Wire));
            _end1 = new EndPoint(new Point(_wireMessage.X1, _wireMessage.Y1));
            _end2 = new EndPoint(new Point(_wireMessage.X2, _wireMessage.Y2));
        }

        #region public properties
        /// <summary>
        /// Runs delete between MessageBuilder.StartMessage and SendMessage for the config manager;
        /// a wire without a config manager is ignored.
        /// </summary>
        public void Delete()
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "Delete", "Processing View Wire Operation", "");
            if (_configMgr != null)
            {
                MessageBuilder.StartMessage(MessageBuilderFlags.Normal);
                delete();
                MessageBuilder.SendMessage( _configMgr );
            }
        }

        public uint HarnessID
        {
            get
            {
                return _wireMessage.wiringHarnessID;
            }
        }

        public uint SegmentID
        {
            get
            {
                return _wireMessage.wireSegmentID;
            }
        }

        /// <summary>
        /// Each assignment disconnects for recompile, stores the node, notifies Valid and compiles;
        /// the stored inputNodeID is only updated by UpdateInputNode.
        /// </summary>
        public Node InputNode
        {
            get
            {
                return _inputNode;
            }

            internal set
            {
                _configMgr.disconnectForRecompile();
                _inputNode = value;
                RaisePropertyChanged("Valid");
                _configMgr.DSPManager.Compile();
            }
        }

        public Node OutputNode
        {
            get
            {
                return _outputNode;
            }

            internal set
            {
                _configMgr.disconnectForRecompile();
                _outputNode = value;
                RaisePropertyChanged("Valid");
                _configMgr.DSPManager.Compile();
            }
        }

        /// <summary>
        /// True only when both an input node and an output node are set.
        /// </summary>
        public bool Valid
        {
            get
            {
                return (InputNode != null) && (OutputNode != null);
            }
        }

        public EndPoint End1
        {
            get
            {
                return _end1;
            }

            private set
            {
                _end1 = value;
            }
        }

        public EndPoint End2
        {
            get
            {
                return _end2;
            }

            private set
            {
                _end2 = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _wireMessage.visible;
            }
        }
        #endregion public properties

        #region internal properties
        /// <summary>
        /// Detaches the endpoints from their nodes, deletes the record, drops the wire from the
        /// list, lets wires left at either end re-check, and recompiles if the wire had joined two
        /// nodes. Validity is read before any change so the disconnect and compile bracket the
        /// removal.
        /// </summary>
        internal void delete()
        {
            if (!_dataOnly)
            {
                var valid = Valid;
                if (valid)
                {
                    _configMgr.disconnectForRecompile();
                }
                if (_wireMessage.visible)
                {
                    End1.delete();
                    End2.delete();
                }

                _configMgr.dbManager.DeleteWire(_wireMessage);
                _configMgr.Wires.Remove(this);
                // Called after removal from the list so this wire is not counted; for a
                // non-visible wire the ends are null and the call does nothing.
                tryConnectOtherWires(End1);
                tryConnectOtherWires(End2);

                if (valid)
                {
                    _configMgr.DSPManager.Compile();
                }

                RaiseObjectDeleted(this);
            }
        }


        /// <summary>
        /// Moves both ends by the same offset with noDelete true. Without it the first end could
        /// land on the second: ends at (0,0) and (10,0) moved by (10,0) meet at (10,0) once End1
        /// has moved.
        /// </summary>
        internal string move (double OffsetX, double OffsetY, bool goDeeper = true)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "move", "Processing View Wire Operation", "OffsetX:" + OffsetX.ToString() + ", OffsetY:" + OffsetY.ToString() );
            string retVal = "";

            retVal += End1.move(OffsetX, OffsetY, true, goDeeper);
            retVal += End2.move(OffsetX, OffsetY, true, goDeeper);

            return retVal;
        }

        /// <summary>
        /// Stores the node ID (0 for null), assigns InputNode, which recompiles, then persists the
        /// message and notifies.
        /// </summary>
        internal void UpdateInputNode(Node node)
        {
            if (node != null)
            {
                _wireMessage.inputNodeID = node.NodeID;
            }
            else
            {
                _wireMessage.inputNodeID = 0;
            }

            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "UpdateInputNode", "Processing View Wire Operation", "NodeID: " + _wireMessage.inputNodeID.ToString());
            InputNode = node;
            _configMgr.dbManager.UpdateWire(_wireMessage);
            RaisePropertyChanged("InputNode");
            RaisePropertyChanged("Valid");
        }

        /// <summary>
        /// Output-side counterpart of UpdateInputNode.
        /// </summary>
        internal void UpdateOutputNode(Node node)
        {
            if (node != null)
            {
                _wireMessage.outputNodeID = node.NodeID;
            }
            else
            {
                _wireMessage.outputNodeID = 0;
            }

            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "UpdateOutputNode", "Processing View Wire Operation", "NodeID: " + _wireMessage.outputNodeID.ToString());
            OutputNode = node;
            _configMgr.dbManager.UpdateWire(_wireMessage);
            RaisePropertyChanged("OutputNode");
            RaisePropertyChanged("Valid");
        }


        /// <summary>
        /// Writes all four coordinates to the message and persists it; the EndPoint objects are
        /// left unchanged.
        /// </summary>
        internal void UpdatePosition(double newX1, double newY1, double newX2, double newY2)
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "UpdatePosition", "Processing View Wire Operation", "newX1:" + newX1.ToString() + ", newY1:" + newY1.ToString() +
                ", newX2:" + newX2.ToString() + ", newY2:" + newY2.ToString());
            _wireMessage.X1 = newX1;
            _wireMessage.Y1 = newY1;
            _wireMessage.X2 = newX2;
            _wireMessage.Y2 = newY2;
            _configMgr.dbManager.UpdateWire(_wireMessage);
        }

        /// <summary>
        /// Attaches end to node, or returns false when refused. Another node at the same position
        /// refuses outright. An Output node accepts any number of ends. An Input node takes one:
        /// with checkValidity, another visible wire ending here refuses, and a refusal or an
        /// already attached end clears every end from the node instead. The result reflects only
        /// the refusal checks, so it can be true with nothing attached.
        /// </summary>
        internal bool matchEndToNode(EndPoint end, Node node, bool checkValidity = true)
        {
            //check to see if this connection would be invalid
            foreach (Node n in _configMgr.Nodes.Values)
            {
                // Example: two nodes stacked at (50,20) means an end at (50,20) can attach to
                // neither.
                if (n != node &&
                    n.X == end.X &&
                    n.Y == end.Y)
                {
                    //this connection would be invalid

                    return false;
                }
            }



            bool retVal = true;
            //check to see if other wires are connected
            if (node.Direction == AudioDirection.Output)
            {
                //outputs don't have to be connected - just add to endpoints.
                node.EndPoints.Add(end);
                end.ParentNode = node;
                end.Connected = true;
                OutputNode = node;
            }
            else
            {
                // checkValidity is false when stored links are loaded, so other wires sharing the
                // point are ignored.
                if (checkValidity)
                {
                    foreach (Wire wire in _configMgr.Wires)
                    {
                        if (wire.Visible &&
                            wire != this)
                        {
                            if ((wire.End1.X == end.X &&
                                wire.End1.Y == end.Y) ||
                                (wire.End2.X == end.X &&
                                wire.End2.Y == end.Y))
                            {
                                retVal = false;
                            }
                        }
                    }
                }
                // Example: an Input node already holding one end is reached by a second wire; the
                // held end is reset, the node's list emptied and the new end stays unattached.
                if (node.EndPoints.Count > 0 || retVal == false)
                {
                    //disconnect all attached wires and nodes from the node
                    foreach (EndPoint ep in node.EndPoints)
                    {
                        ep.Connected = false;
                        // Only the other wire's InputNode property is cleared, which recompiles;
                        // its stored inputNodeID is unchanged.
                        ep.ParentWire.InputNode = null;
                        ep.ParentNode = null;
                    }
                    node.EndPoints.Clear();
                }
                else
                {
                    //it's not connected to something else yet . . . go.
                    node.EndPoints.Add(end);
                    end.ParentNode = node;
                    end.Connected = true;
                    InputNode = node;
                }
            }
            RaisePropertyChanged("Valid");
            return retVal;
        }

        /// <summary>
        /// Chooses by position, not identity: if the given end's coordinates equal End1's it
        /// returns End2, otherwise End1. When both ends coincide, End2 is returned for either.
        /// </summary>
        internal EndPoint otherEnd(EndPoint end)
        {
            if (End1.X == end.X &&
                End1.Y == end.Y)
            {
                return End2;
            }
            return End1;
        }

        internal Elsalix.common.messages.model.Wire wireMessage
        {
            get
            {
                // Returns a ProtoBuf deep copy, so changes to the result do not reach this wire's
                // message.
                return ProtoBuf.Serializer.DeepClone<Elsalix.common.messages.model.Wire>(_wireMessage);
            }
        }
        #endregion internal properties


        #region private methods
        /// <summary>
        /// Finds visible wires with an end at the given point, counting each wire once with End1
        /// checked first. If exactly one is found, that end moves by zero with noDelete false, so
        /// it re-runs attach checks and may delete its wire if it has collapsed to one point.
        /// </summary>
        private void tryConnectOtherWires(EndPoint end)
        {
            EndPoint returnEndPoint = null;
            int numofconnections = 0;
            foreach (Wire wire in _configMgr.Wires)
            {
                if (wire.Visible && end != null)
                {
                    if(wire.End1.X == end.X && wire.End1.Y == end.Y)
                    {
                        returnEndPoint = wire.End1;
                        numofconnections++;
                    }
                    else if(wire.End2.X == end.X && wire.End2.Y == end.Y)
                    {
                        returnEndPoint = wire.End2;
                        numofconnections++;
                    }
                }
            }

            if(numofconnections == 1)
            {
                returnEndPoint.move(0.0, 0.0, false, true);
            }
        }

        /// <summary>
        /// Handler for End1's OnUpdatePosition: copies the point into X1 and Y1 and returns the
        /// UpdateWire result.
        /// </summary>
        private string End1_OnUpdatePosition( Point NewEnd )
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "End1_OnUpdatePosition", "Processing View Wire Operation", "newX:" + NewEnd.X.ToString() + ", newY:" + NewEnd.Y.ToString());
            _wireMessage.X1 = NewEnd.X;
            _wireMessage.Y1 = NewEnd.Y;
            return _configMgr.dbManager.UpdateWire(_wireMessage);            
        }
        /// <summary>
        /// Same for End2, writing X2 and Y2.
        /// </summary>
        private string End2_OnUpdatePosition( Point NewEnd )
        {
            Logger.log(ElsalixException.Severity.Low, COMPONENT, CLASSNAME, "End2_OnUpdatePosition", "Processing View Wire Operation", "newX:" + NewEnd.X.ToString() + ", newY:" + NewEnd.Y.ToString());
            _wireMessage.X2 = NewEnd.X;
            _wireMessage.Y2 = NewEnd.Y;
            return _configMgr.dbManager.UpdateWire(_wireMessage);
        }
        #endregion private methods

        #region undo and redo
        #region interface IUndoable
        public void ApplyUndo(UndoStackItem usi)
        {
        }

        public void ApplyRedo(UndoStackItem usi)
        {
        }
        #endregion interface IUndoable
        #region interface ISerializable
        /// <summary>
        /// Stores only the message, under the key the deserializing constructor reads.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("message", _wireMessage);
        }
        #endregion interface ISerializable
        #endregion undo and redo
    }
}
