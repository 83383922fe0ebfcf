/*
 *   OBJECT FUNCTION: OpsMsgSendQueue
 *
 *          ops message send queue class, used to
 *          form ops message work req envelope so
 *          it can be sent to mDSP.
 *
 *      This class uses composition, not inheritance, because available inheritable
 *      methodology did not meet requirements for this class.
 *
 */

using System;
using System.Collections.Generic;
using Elsalix.common.messages;
using Elsalix.common.messages.ops;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Comm
{
    /// <summary>
    /// Collects outgoing ops messages for one send cycle into at most one write-request envelope
    /// and one read-request envelope. Each Queue method is get-or-create, so repeated calls for the
    /// same target merge into a single entry that the caller fills in. Send then flushes the
    /// envelopes in the order they were first requested and resets every cache.
    /// </summary>
    internal class OpsMsgSendQueue
    {
        #region constants declarations

        private const string COMPONENT = "Elsalix.Rooster.Comm";
        private const string CLASSNAME = "OpsMsgSendQueue";

        #endregion

        #region class variables declarations

        private Adapter _adapter;

        /// <summary>
        /// Cached write envelope. It is also held in _envQueue, and stays null until the first
        /// write request after a reset.
        /// </summary>
        private Envelope _writeReqEnv;

        /// <summary>
        /// Per-type shortcuts to the OpsMessage inside the write envelope; QueueWriteReqMsg would
        /// find the same message by scanning, and these avoid repeating that scan.
        /// </summary>
        private OpsMessage _deviceMsg;
        private OpsMessage _periphMsg;
        private OpsMessage _linkMsg;
        private OpsMessage _presetMsg;
        private OpsMessage _routeMsg;
        private OpsMessage _syncMsg;
        private OpsMessage _swapMsg;

        private Envelope _readReqEnv;

        /// <summary>
        /// Only device reads have a cached shortcut; other read types go through QueueReadReqMsg
        /// each time.
        /// </summary>
        private OpsMessage _readDeviceMsg;

        /// <summary>
        /// Holds envelopes in first-request order; since each cached envelope is enqueued only when
        /// created, it holds at most two.
        /// </summary>
        private Queue<Envelope> _envQueue;

        #endregion

        /// <summary>
        /// Nothing is queued until a Queue method is called.
        /// </summary>
        internal OpsMsgSendQueue(Adapter adapter)
        {
            _adapter = adapter;

            _writeReqEnv = null;
            _deviceMsg = null;
            _periphMsg = null;
            _linkMsg = null;
            _presetMsg = null;
            _routeMsg = null;
            _syncMsg = null;
            _swapMsg = null;

            _readReqEnv = null;
            _readDeviceMsg = null;

            _envQueue = new Queue<Envelope>();
        }

        #region access queued messages methods

        // Envelope

        internal Envelope QueueWriteReqEnv()
        {
            // Created and enqueued once per cycle. If a read request is queued first, the write
            // envelope is sent second.
            if (_writeReqEnv == null)
            {
                _writeReqEnv = new Envelope();
                _writeReqEnv.command = Envelope.Command.WRITE_REQ;
                _writeReqEnv.messageType = Envelope.MessageType.OPS;
                _envQueue.Enqueue(_writeReqEnv);
            }

            return _writeReqEnv;
        }

        // work req and ops messages

        internal OpsMessage QueueWriteReqMsg(OpsMessage.MessageType type)
        {
            OpsMessage opsMsg;
            Envelope env = QueueWriteReqEnv();

            // Each envelope holds at most one OpsMessage per message type; a new one takes a fresh
            // ref id from the adapter, so ids are consumed only when a message is actually
            // created.
            foreach (OpsMessage msg in env.opsMessages)
            {
                if (msg.messageType == type)
                {
                    return msg;
                }
            }

            opsMsg = new OpsMessage();
            opsMsg.messageType = type;
            opsMsg.refId = _adapter.GetNextRefId();
            env.opsMessages.Add(opsMsg);

            return opsMsg;
        }

        internal Device QueueDeviceWriteReqMsg(uint deviceId, Device.Action action)
        {
            Device device;

            if (_deviceMsg == null)
            {
                _deviceMsg = QueueWriteReqMsg(OpsMessage.MessageType.DEVICE);
            }

            // Entries are matched on the pair of device id and action. Queuing device 5 with
            // action A twice returns the same entry, while device 5 with action B adds a second
            // entry.
            foreach (Device dev in _deviceMsg.devices)
            {
                if ((dev.deviceId == deviceId) && (dev.action == action))
                {
                    return dev;
                }
            }

            device = new Device();
            device.deviceId = deviceId;
            device.action = action;
            _deviceMsg.devices.Add(device);

            return device;
        }

        internal Device.Control QueueControlWriteReqMsg(uint deviceId, uint controlId, Device.Action action)
        {
            Device.Control control;
            // The control is looked up by controlId only, inside the device entry chosen by
            // deviceId and action.
            Device device = QueueDeviceWriteReqMsg(deviceId, action);

            foreach (Device.Control ctrl in device.controls)
            {
                if (ctrl.controlId == controlId)
                {
                    return ctrl;
                }
            }

            control = new Device.Control();
            control.controlId = controlId;
            device.controls.Add(control);

            return control;
        }

        internal Device.Control.Parameter QueueControlParamWriteReqMsg(uint deviceId, uint controlId, uint paramId, Device.Action action)
        {
            Device.Control.Parameter param;
            // Builds the chain device, control, parameter, creating only the missing levels; the
            // caller sets values on the returned parameter.
            Device.Control control = QueueControlWriteReqMsg(deviceId, controlId, action);

            foreach (Device.Control.Parameter prm in control.parameters)
            {
                if (prm.controlParameterId == paramId)
                {
                    return prm;
                }
            }

            param = new Device.Control.Parameter();
            param.controlParameterId = paramId;
            control.parameters.Add(param);

            return param;
        }

        internal Device.Port QueueDevicePortWriteReqMsg(uint deviceId, uint portId, Device.Action action)
        {
            Device.Port port;
            // Ports are matched by portId within the device entry for that deviceId and action.
            Device device = QueueDeviceWriteReqMsg(deviceId, action);

            foreach (Device.Port prt in device.ports)
            {
                if (prt.portId == portId)
                {
                    return prt;
                }
            }

            port = new Device.Port();
            port.portId = portId;
            device.ports.Add(port);

            return port;
        }

        internal Peripheral QueuePeriphWriteReqMsg(uint periphId, Peripheral.Action action)
        {
            Peripheral peripheral;

            if (_periphMsg == null)
            {
                _periphMsg = QueueWriteReqMsg(OpsMessage.MessageType.PERIPHERAL);
            }

            foreach (Peripheral peri in _periphMsg.peripherals)
            {
                // Peripherals, and below them links and presets, use the same id-plus-action
                // matching as devices.
                if ((peri.peripheralId == periphId) && (peri.action == action))
                {
                    return peri;
                }
            }

            peripheral = new Peripheral();
            peripheral.peripheralId = periphId;
            peripheral.action = action;
            _periphMsg.peripherals.Add(peripheral);

            return peripheral;
        }

        internal Peripheral.Parameter QueuePeriphParamWriteReqMsg(uint periphId, uint paramId, Peripheral.Action action)
        {
            Peripheral.Parameter param;
            Peripheral periph = QueuePeriphWriteReqMsg(periphId, action);

            foreach (Peripheral.Parameter prm in periph.parameters)
            {
                if (prm.peripheralParameterId == paramId)
                {
                    return prm;
                }
            }

            param = new Peripheral.Parameter();
            param.peripheralParameterId = paramId;
            periph.parameters.Add(param);

            return param;
        }

        internal Link QueueLinkWriteReqMsg(uint linkId, Link.Action action)
        {
            Link link;

            if (_linkMsg == null)
            {
                _linkMsg = QueueWriteReqMsg(OpsMessage.MessageType.LINK);
            }

            foreach (Link ln in _linkMsg.links)
            {
                if ((ln.linkId == linkId) && (ln.action == action))
                {
                    return ln;
                }
            }

            link = new Link();
            link.linkId = linkId;
            link.action = action;
            _linkMsg.links.Add(link);

            return link;
        }

        internal Preset QueuePresetWriteReqMsg(uint presetId, Preset.Action action)
        {
            Preset preset;

            if (_presetMsg == null)
            {
                _presetMsg = QueueWriteReqMsg(OpsMessage.MessageType.PRESET);
            }

            foreach (Preset prs in _presetMsg.presets)
            {
                if ((prs.presetId == presetId) && (prs.action == action))
                {
                    return prs;
                }
            }

            preset = new Preset();
            preset.presetId = presetId;
            preset.action = action;
            _presetMsg.presets.Add(preset);

            return preset;
        }

        internal RouteTableUpdate QueueRouteTableUpdateWriteReqMsg()
        {
            if (_routeMsg == null)
            {
                _routeMsg = QueueWriteReqMsg(OpsMessage.MessageType.ROUTE_TABLE_UPDATE);
            }

            // A route-table message carries a single update object; later calls return and extend
            // the same one.
            if (_routeMsg.routeTableUpdate != null)
            {
                return _routeMsg.routeTableUpdate;
            }

            RouteTableUpdate routeTable = new RouteTableUpdate();
            _routeMsg.routeTableUpdate = routeTable;

            return routeTable;
        }

        internal SyncUpdate QueueSyncUpdateWriteReqMsg()
        {
            if (_syncMsg == null)
            {
                _syncMsg = QueueWriteReqMsg(OpsMessage.MessageType.SYNC_UPDATE);
            }

            // Unlike the other methods, each call appends a new SyncUpdate with no merging, so
            // three calls produce three entries in one message.
            SyncUpdate syncUpdate = new SyncUpdate();
            _syncMsg.syncUpdates.Add(syncUpdate);

            return syncUpdate;
        }

        internal DeviceSwap QueueDeviceSwapWriteReqMsg()
        {
            if (_swapMsg == null)
            {
                _swapMsg = QueueWriteReqMsg(OpsMessage.MessageType.DEVICE_SWAP);
            }

            // A swap message carries a single DeviceSwap; repeated calls share it.
            if (_swapMsg.deviceswap != null)
                return _swapMsg.deviceswap;

            DeviceSwap swap = new DeviceSwap();
            _swapMsg.deviceswap = swap;

            return swap;
        }

        #endregion

        #region access queued read request messages methods

        // Envelope

        internal Envelope QueueReadReqEnv()
        {
            // The read envelope is separate from the write envelope but follows the same
            // create-once-and-enqueue pattern.
            if (_readReqEnv == null)
            {
                _readReqEnv = new Envelope();
                _readReqEnv.command = Envelope.Command.READ_REQ;
                _readReqEnv.messageType = Envelope.MessageType.OPS;
                _envQueue.Enqueue(_readReqEnv);
            }

            return _readReqEnv;
        }

        // work req and ops messages

        internal OpsMessage QueueReadReqMsg(OpsMessage.MessageType type)
        {
            OpsMessage opsMsg;
            Envelope env = QueueReadReqEnv();

            foreach (OpsMessage msg in env.opsMessages)
            {
                if (msg.messageType == type)
                {
                    return msg;
                }
            }

            opsMsg = new OpsMessage();
            opsMsg.messageType = type;
            opsMsg.refId = _adapter.GetNextRefId();
            env.opsMessages.Add(opsMsg);

            return opsMsg;
        }

        internal Device QueueDeviceReadReqMsg(uint deviceId, Device.Action action)
        {
            Device device;

            if (_readDeviceMsg == null)
            {
                _readDeviceMsg = QueueReadReqMsg(OpsMessage.MessageType.DEVICE);
            }

            // Read requests are matched on device id and action, as for writes.
            foreach (Device dev in _readDeviceMsg.devices)
            {
                if ((dev.deviceId == deviceId) && (dev.action == action))
                {
                    return dev;
                }
            }

            device = new Device();
            device.deviceId = deviceId;
            device.action = action;
            _readDeviceMsg.devices.Add(device);

            return device;
        }

        internal Device.Control QueueControlReadReqMsg(uint deviceId, uint controlId, Device.Action action)
        {
            Device.Control control;
            Device device = QueueDeviceReadReqMsg(deviceId, action);

            foreach (Device.Control ctrl in device.controls)
            {
                if (ctrl.controlId == controlId)
                {
                    return ctrl;
                }
            }

            control = new Device.Control();
            control.controlId = controlId;
            device.controls.Add(control);

            return control;
        }

        internal Device.Control.Parameter QueueControlParamReadReqMsg(uint deviceId, uint controlId, uint paramId, Device.Action action)
        {
            Device.Control.Parameter param;
            Device.Control control = QueueControlReadReqMsg(deviceId, controlId, action);

            foreach (Device.Control.Parameter prm in control.parameters)
            {
                if (prm.controlParameterId == paramId)
                {
                    return prm;
                }
            }

            param = new Device.Control.Parameter();
            param.controlParameterId = paramId;
            control.parameters.Add(param);

            return param;
        }

        #endregion

        internal void Send()
        {
            const string METHODNAME = "Send";

            // Drains the queue first-in first-out, sending each envelope synchronously and waiting
            // for its response before the next.
            while (_envQueue.Count != 0)
            {
                Envelope env = _envQueue.Dequeue();
                Envelope rspEnv = null;

                try
                {
                    rspEnv = _adapter.SendSynchMsg(env);
                }
                catch (Exception ex)
                {
                    // A send that throws is logged and the remaining envelopes are still sent.
                    Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, METHODNAME, "comm", ex.Message);
                }

                // A response carrying an exceptionMessage is logged only; the envelope is not
                // retried and sending continues.
                if (rspEnv != null && rspEnv.exceptionMessage != null)
                {
                    Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, METHODNAME, "comm", rspEnv.exceptionMessage.ToString());
                }
            }

            // After draining, the caches are cleared so the next Queue call starts a new envelope;
            // objects returned before Send are no longer linked to anything that will be sent.
            resetQueue();
        }

        internal void Dispose()
        {
            // Clearing the adapter and the queue discards any envelopes still unsent.
            _adapter = null;

            resetQueue();
        }

        private void resetQueue()
        {
            // Caches and queue are cleared together so no cached reference points at an envelope
            // that is no longer queued.
            _writeReqEnv = null;

            _deviceMsg = null;
            _periphMsg = null;
            _linkMsg = null;
            _presetMsg = null;
            _routeMsg = null;
            _syncMsg = null;
            _swapMsg = null;

            _readReqEnv = null;

            _readDeviceMsg = null;

            _envQueue.Clear();
        }
    }
}
