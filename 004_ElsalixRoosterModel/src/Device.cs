using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A device of the configuration: a HAL, or a unit on one of its ports (or on a port of such
    /// a unit). Each model has what its definition (GetDefinition) says: peripherals, ports and
    /// device controls. A device is always made through DeviceFactory: new on a port, from its
    /// stored message, as a copy, or pasted on a port.
    /// </summary>
    [Serializable]
    public abstract partial class Device : ObservableRenamable, ISerializable
    {
        #region Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Device";

        /// <summary>
        /// Model number of the RMI26, whose control lists sit on its mic input peripheral.
        /// </summary>
        public const uint RMI26 = (uint)DeviceModel.RAD26;
        #endregion

        #region Fields
        protected ConfigManager _configMgr;
        protected MsgDevice _deviceMessage;
        protected List<Peripheral> _peripherals = new List<Peripheral>();
        /// <summary>
        /// First route table entry of the expansion outputs; the HAL2 moves it.
        /// </summary>
        protected uint _firstExpOutARouteTableId;
        private DevicePort _parentPort;
        private List<DevicePort> _ports = new List<DevicePort>();
        private Dictionary<uint, DeviceControlList> _deviceControls = new Dictionary<uint, DeviceControlList>();
        private Dictionary<uint, Control> _controls = new Dictionary<uint, Control>();
        #endregion

        #region Constructors
        /// <summary>
        /// A new device of the model on the port: stored, then given the peripherals, ports and
        /// device controls of its model, each device control cloned from the factory's template.
        /// </summary>
        internal Device(ConfigManager configMgr, DevicePort parentPort, uint model, bool addSyncMessage = true) : base(true)
        {
            _configMgr = configMgr;
            _deviceMessage = new MsgDevice();
            _deviceMessage.model = model;
            _deviceMessage.name = ((DeviceModel)model).ToString();
            if (parentPort != null)
            {
                _deviceMessage.parentDeviceId = parentPort.ParentDevice.DeviceID;
                _deviceMessage.portNumber = parentPort.PortNumber;
            }
            configMgr.dbManager.CreateDevice(ref _deviceMessage);
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                "Configured Device Operation", "new " + _deviceMessage.name + ", DeviceID " + DeviceID);

            createPeripheralsAndPorts();
            addDeviceControls(addSyncMessage);
            addLinkBlocks();

            // On its port once complete: the port's watchers take the device with its controls.
            if (parentPort != null)
            {
                takePlaceOn(parentPort);
            }
        }

        /// <summary>
        /// A stored device, from its message: its peripheral parameters and device controls come
        /// back as stored, and it takes its place on its parent's port.
        /// </summary>
        internal Device(ConfigManager configMgr, MsgDevice deviceMessage) : base(true)
        {
            _configMgr = configMgr;
            _deviceMessage = deviceMessage;

            createPeripheralsAndPorts();
            if (deviceMessage.parentDeviceIdSpecified)
            {
                takePlaceOn(configMgr.FindDevice(deviceMessage.parentDeviceId).Ports[(int)deviceMessage.portNumber]);
            }
            foreach (MsgDevice.DeviceControl dcMsg in deviceMessage.deviceControls)
            {
                addDeviceControl(DeviceFactory.GetDeviceControlForRead(configMgr, dcMsg, this, dcMsg.sequence));
            }
        }

        /// <summary>
        /// A copy of a device, as the clipboard holds it: its message only (deep: the message is
        /// cloned, so later changes of the device do not reach the copy).
        /// </summary>
        internal Device(ConfigManager configMgr, Device deviceToCopy, bool deep) : base(true)
        {
            _configMgr = configMgr;
            _deviceMessage = deep ? ProtoBuf.Serializer.DeepClone(deviceToCopy.deviceMessage) : deviceToCopy.deviceMessage;
        }

        /// <summary>
        /// A device pasted on the port from a copied device's message: stored anew with all its
        /// parts, then built as the copy was, its controls renamed to stay unique.
        /// </summary>
        internal Device(ConfigManager configMgr, DevicePort parentPort, MsgDevice deviceMessage, bool paste) : base(true)
        {
            _configMgr = configMgr;
            _deviceMessage = ProtoBuf.Serializer.DeepClone(deviceMessage);
            _deviceMessage.parentDeviceId = parentPort.ParentDevice.DeviceID;
            _deviceMessage.portNumber = parentPort.PortNumber;
            configMgr.dbManager.StoreDeviceCopy(ref _deviceMessage);

            createPeripheralsAndPorts();

            bool started = MessageBuilder.StartMessage();
            List<MsgDevice.DeviceControl> dcMsgs = new List<MsgDevice.DeviceControl>(_deviceMessage.deviceControls);
            _deviceMessage.deviceControls.Clear();
            foreach (MsgDevice.DeviceControl dcMsg in dcMsgs)
            {
                addDeviceControl(DeviceFactory.GetDeviceControlForPaste(configMgr, this, ref _deviceMessage, dcMsg, dcMsg.sequence));
            }
            MessageBuilder.AddWriteMessage(getDeviceSyncMessage());
            MessageBuilder.SendMessage(configMgr, started);
            addLinkBlocks();
            takePlaceOn(parentPort);
        }

        protected Device(SerializationInfo info, StreamingContext context) : base(true)
        {
            _deviceMessage = (MsgDevice)info.GetValue("deviceMessage", typeof(MsgDevice));
        }
        #endregion

        #region Definition
        /// <summary>
        /// What a model has: its family, its number of peripherals, its ports (by type) and its
        /// device controls, each as { device control type, mode, how many }.
        /// </summary>
        internal class DeviceDefinition
        {
            public DeviceFamily Family;
            public int PeripheralCount = 1;
            public PortType[] Ports = new PortType[0];
            /// <summary>
            /// The audio channels the device sends to the processing (inputs) and takes from it
            /// (outputs), two to a RAD port.
            /// </summary>
            public uint AudioInputs;
            public uint AudioOutputs;
            public uint[][] DeviceControls = new uint[0][];
        }

        /// <summary>
        /// The definition of a model; a model not listed is a third-party device (SBR).
        /// </summary>
        internal static DeviceDefinition GetDefinition(uint model)
        {
            PortType[] hostPorts = { PortType.RAD, PortType.RAD, PortType.DR, PortType.DR, PortType.DR, PortType.DR,
                PortType.Exp, PortType.ExpX };
            // An expansion unit has RAD ports and a further expansion port, for the next unit of
            // the chain.
            PortType[] expansionXPorts = { PortType.RAD, PortType.RAD, PortType.ExpX };
            uint[][] hostControls = { new uint[] { DeviceControl.RELAY_OUT, 0, 4 }, new uint[] { DeviceControl.LOGIC_IN, 0, 4 },
                new uint[] { DeviceControl.EVENTS, 0, 1 } };
            switch ((DeviceModel)model)
            {
                case DeviceModel.HAL2:
                    return new DeviceDefinition { Family = DeviceFamily.Host, PeripheralCount = 3, Ports = hostPorts,
                        DeviceControls = new uint[][] { hostControls[0], hostControls[1], hostControls[2],
                            new uint[] { DeviceControl.HAL2_IR, 0, 1 } } };
                case DeviceModel.HAL1:
                case DeviceModel.HAL3:
                case DeviceModel.HAL1X:
                case DeviceModel.HAL4:
                case DeviceModel.HAL3s:
                    return new DeviceDefinition { Family = DeviceFamily.Host, PeripheralCount = 3, Ports = hostPorts,
                        DeviceControls = hostControls };
                case DeviceModel.EXP1:
                    return new DeviceDefinition { Family = DeviceFamily.Expansion, Ports = new PortType[] { PortType.RAD, PortType.RAD, PortType.Exp } };
                case DeviceModel.EXP1X:
                case DeviceModel.EXP2X:
                case DeviceModel.EXP5X:
                case DeviceModel.EXP7X:
                    return new DeviceDefinition { Family = DeviceFamily.ExpansionX, Ports = expansionXPorts };
                case DeviceModel.EXP3X:
                    return new DeviceDefinition { Family = DeviceFamily.ExpansionX, Ports = expansionXPorts,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.EXP3X_LOGIC_OUT, 0, 4 } } };
                case DeviceModel.DR1:
                    return new DeviceDefinition { Family = DeviceFamily.DR,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.DR1, 1, 1 } } };
                case DeviceModel.DR2:
                    return new DeviceDefinition { Family = DeviceFamily.DR,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.DR2, 2, 1 } } };
                case DeviceModel.DR3:
                    return new DeviceDefinition { Family = DeviceFamily.DR,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.DR3, 3, 1 } } };
                case DeviceModel.DR4:
                    return new DeviceDefinition { Family = DeviceFamily.DR,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.DR4_LOGIC_IN, 1, 1 },
                            new uint[] { DeviceControl.DR4_LOGIC_OUT, 1, 1 }, new uint[] { DeviceControl.DR4_LVLS, 1, 1 },
                            new uint[] { DeviceControl.DR4_IR, 1, 1 } } };
                case DeviceModel.DR5:
                    return new DeviceDefinition { Family = DeviceFamily.DR,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.DR5_LOGIC_IO, 1, 1 } } };
                case DeviceModel.DR6:
                case DeviceModel.AM1:
                case DeviceModel.AM2:
                case DeviceModel.Pager1:
                    return new DeviceDefinition { Family = DeviceFamily.DR };
                case DeviceModel.RAD16z:
                    return new DeviceDefinition { Family = DeviceFamily.RAD, AudioOutputs = 2,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.RAD16z_LOGIC_IN, 1, 1 },
                            new uint[] { DeviceControl.RAD16z_LOGIC_OUT, 1, 1 } } };
                case DeviceModel.RAD26:
                    return new DeviceDefinition { Family = DeviceFamily.RAD, PeripheralCount = 2, AudioInputs = 2,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.RAD26_GENERIC_LOGIC_IN, 1, 1 },
                            new uint[] { DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN, 1, 1 }, new uint[] { DeviceControl.RAD26_DISPLAY, 0, 1 },
                            new uint[] { DeviceControl.RAD26_LOGIC_OUT, 1, 1 }, new uint[] { DeviceControl.RAD26_DISPLAY_PARMS, 0, 1 },
                            new uint[] { DeviceControl.RAD26_INPUT_BLK_PARMS, 0, 1 }, new uint[] { DeviceControl.RAD26_OUTPUT_BLK_PARMS, 0, 1 } } };
                default:
                    return new DeviceDefinition { Family = DeviceFamily.RAD,
                        DeviceControls = new uint[][] { new uint[] { DeviceControl.THRD_PRTY, 0, 1 } } };
            }
        }

        /// <summary>
        /// The template of a device control type in a mode, as DeviceFactory's registry holds it.
        /// </summary>
        private static DeviceControl createTemplate(ConfigManager configMgr, uint typeId, uint mode)
        {
            switch (typeId)
            {
                case DeviceControl.RELAY_OUT: return CDeviceControl.createRelayOut(configMgr, mode);
                case DeviceControl.LOGIC_IN: return CDeviceControl.createLogicIn(configMgr, mode);
                case DeviceControl.DR1: return CDeviceControl.createDR1(configMgr);
                case DeviceControl.DR2: return CDeviceControl.createDR2Combo(configMgr, mode);
                case DeviceControl.DR3: return CDeviceControl.createDR3Combo(configMgr, mode);
                case DeviceControl.THRD_PRTY: return CDeviceControl.createThirdParty(configMgr, mode);
                case DeviceControl.DR4_LOGIC_IN: return CDeviceControl.createDR4LogicIns(configMgr);
                case DeviceControl.DR4_LOGIC_OUT: return CDeviceControl.createDR4LogicOuts(configMgr);
                case DeviceControl.DR4_LVLS: return CDeviceControl.createDR4Levels(configMgr);
                case DeviceControl.DR4_IR: return CDeviceControl.createDR4IRIns(configMgr);
                case DeviceControl.DR5_LOGIC_IO: return CDeviceControl.createDR5LogicIO(configMgr);
                case DeviceControl.HAL2_IR: return CDeviceControl.createHAL2IRIns(configMgr);
                case DeviceControl.RAD27_USB_CONNECT_STATUS: return CDeviceControl.createRAD27USBConnectStatus(configMgr);
                case DeviceControl.EXP3X_LOGIC_OUT: return CDeviceControl.createExp3xLogicOut(configMgr, mode);
                case DeviceControl.RAD16z_LOGIC_IN: return CDeviceControl.createRAD16zLogicIns(configMgr);
                case DeviceControl.RAD16z_LOGIC_OUT: return CDeviceControl.createRAD16zLogicOuts(configMgr);
                case DeviceControl.EVENTS: return CDeviceControl.createEvents(configMgr, mode);
                case DeviceControl.RAD26_GENERIC_LOGIC_IN: return CDeviceControl.createRAD26GenericLogicIns(configMgr);
                case DeviceControl.RAD26_PLUG_DETECT_LOGIC_IN: return CDeviceControl.createRAD26PlugDetectLogicIns(configMgr);
                case DeviceControl.RAD26_DISPLAY: return CDeviceControl.createRAD26Display(configMgr);
                case DeviceControl.RAD26_LOGIC_OUT: return CDeviceControl.createRAD26LogicOuts(configMgr);
                case DeviceControl.RAD26_DISPLAY_PARMS: return CDeviceControl.createRAD26DisplayParms(configMgr);
                case DeviceControl.RAD26_INPUT_BLK_PARMS: return CDeviceControl.createRAD26InputBlockParms(configMgr);
                default: return CDeviceControl.createRAD26OutputBlockParms(configMgr);
            }
        }
        #endregion

        #region Properties
        public uint DeviceID
        {
            get { return _deviceMessage.deviceId; }
        }

        public uint ModelID
        {
            get { return _deviceMessage.model; }
        }

        public DeviceModel Model
        {
            get { return (DeviceModel)_deviceMessage.model; }
        }

        public DeviceFamily Family
        {
            get { return GetDefinition(ModelID).Family; }
        }

        public uint FamilyID
        {
            get { return (uint)Family; }
        }

        public override string Name
        {
            get { return _deviceMessage.name; }
            set
            {
                _deviceMessage.name = value;
                _configMgr.dbManager.UpdateDeviceName(DeviceID, value);
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The port the device is on; null for the HAL.
        /// </summary>
        public DevicePort ParentPort
        {
            get { return _parentPort; }
            internal set { _parentPort = value; }
        }

        public List<DevicePort> Ports
        {
            get { return _ports; }
        }

        public List<Peripheral> Peripherals
        {
            get { return _peripherals; }
        }

        /// <summary>
        /// The device controls, by device control type.
        /// </summary>
        public Dictionary<uint, DeviceControlList> DeviceControls
        {
            get { return _deviceControls; }
        }

        /// <summary>
        /// Every control of the device, by control id.
        /// </summary>
        public Dictionary<uint, Control> Controls
        {
            get { return _controls; }
        }

        /// <summary>
        /// The device's whole message: its peripheral parameters and its device controls with
        /// their controls, as they stand now.
        /// </summary>
        internal MsgDevice deviceMessage
        {
            get
            {
                if (_peripherals.Count > 0)
                {
                    _deviceMessage.peripheralParameters.Clear();
                    foreach (Peripheral peripheral in _peripherals)
                    {
                        foreach (PeripheralParameter pp in peripheral.PeripheralParameters.Values)
                        {
                            _deviceMessage.peripheralParameters.Add(pp.getMessage());
                        }
                    }
                    _deviceMessage.deviceControls.Clear();
                    foreach (DeviceControlList dcl in _deviceControls.Values)
                    {
                        foreach (DeviceControl dc in dcl)
                        {
                            _deviceMessage.deviceControls.Add(dc.getMessage());
                        }
                    }
                }
                return _deviceMessage;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The message that tells the HAL to read the device again.
        /// </summary>
        internal Elsalix.common.messages.ops.OpsMessage getDeviceSyncMessage()
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = Elsalix.common.messages.ops.OpsMessage.MessageType.DEVICES;
            Elsalix.common.messages.ops.Device dm = new Elsalix.common.messages.ops.Device();
            dm.action = Elsalix.common.messages.ops.Device.Action.SET_UPDATE;
            dm.deviceId = DeviceID;
            om.devices.Add(dm);
            return om;
        }

        /// <summary>
        /// Tells the views that the numbers of the device's controls may have changed.
        /// </summary>
        internal void UpdateCounts()
        {
            RaisePropertyChanged("Controls");
            RaisePropertyChanged("DeviceControls");
        }

        /// <summary>
        /// Takes the values of another device of the same model: its peripheral parameters and
        /// its device controls' modes.
        /// </summary>
        internal void PasteValues(MsgDevice values)
        {
            bool started = MessageBuilder.StartMessage();
            foreach (MsgDevice.PeripheralParameter ppMsg in values.peripheralParameters)
            {
                if (ppMsg.valueSpecified && (int)ppMsg.peripheral < _peripherals.Count)
                {
                    _peripherals[(int)ppMsg.peripheral].PeripheralParameters[ppMsg.key].setValue(ppMsg.value);
                }
            }
            foreach (MsgDevice.DeviceControl dcMsg in values.deviceControls)
            {
                DeviceControlList dcl;
                if (_deviceControls.TryGetValue(dcMsg.deviceControlTypeId, out dcl))
                {
                    foreach (DeviceControl dc in dcl)
                    {
                        if (dc.Sequence == dcMsg.sequence && dc.SelectedModeIndex != dcMsg.mode)
                        {
                            dc.SelectedModeIndex = dcMsg.mode;
                        }
                    }
                }
            }
            MessageBuilder.SendMessage(_configMgr, started);
        }

        /// <summary>
        /// Removes the device, the devices on its ports first, with all its controls.
        /// </summary>
        public void Delete()
        {
            deleteLinkBlocks();
            foreach (DevicePort port in _ports)
            {
                if (port.Device != null)
                {
                    port.Device.Delete();
                }
            }
            foreach (DeviceControlList dcl in _deviceControls.Values)
            {
                foreach (DeviceControl dc in dcl)
                {
                    foreach (ControlList cl in dc.Controls.Values)
                    {
                        cl.clear(true);
                    }
                }
            }
            foreach (Peripheral peripheral in _peripherals)
            {
                foreach (PeripheralParameter pp in peripheral.PeripheralParameters.Values)
                {
                    _configMgr.PeripheralParameters.Remove(pp.PeripheralParameterID);
                }
            }
            _configMgr.dbManager.DeleteDevice(DeviceID);
            if (_parentPort != null)
            {
                _parentPort.detach();
            }
            RaiseObjectDeleted(this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("deviceMessage", deviceMessage);
        }

        /// <summary>
        /// Makes the peripherals and ports of the model, the peripherals with the parameters the
        /// device's message holds.
        /// </summary>
        private void createPeripheralsAndPorts()
        {
            DeviceDefinition definition = GetDefinition(ModelID);
            for (int i = 0; i < definition.PeripheralCount; i++)
            {
                _peripherals.Add(new Peripheral(_configMgr, this, (uint)i));
            }
            foreach (MsgDevice.PeripheralParameter ppMsg in _deviceMessage.peripheralParameters)
            {
                _peripherals[(int)ppMsg.peripheral].PeripheralParameters.load(ppMsg);
            }
            for (int i = 0; i < definition.Ports.Length; i++)
            {
                _ports.Add(new DevicePort(this, (uint)i, definition.Ports[i]));
            }
            createAudioPorts(definition);
        }

        /// <summary>
        /// Puts the device on the port and among the configuration's devices.
        /// </summary>
        private void takePlaceOn(DevicePort port)
        {
            port.attach(this);
            _configMgr.Devices.Add(this);
            setBusAddress();
        }

        /// <summary>
        /// Gives a new device the device controls of its model, each cloned from the factory's
        /// template, as one change.
        /// </summary>
        internal void addDeviceControls(bool addSyncMessage)
        {
            bool started = MessageBuilder.StartMessage();
            foreach (uint[] dc in GetDefinition(ModelID).DeviceControls)
            {
                for (uint sequence = 1; sequence <= dc[2]; sequence++)
                {
                    addDeviceControl(DeviceFactory.GetDeviceControlForAdd(_configMgr, createDeviceControl(dc[0], dc[1], sequence),
                        this, sequence, addSyncMessage));
                }
            }
            if (addSyncMessage)
            {
                MessageBuilder.AddWriteMessage(getDeviceSyncMessage());
            }
            MessageBuilder.SendMessage(_configMgr, started);
        }

        /// <summary>
        /// Stores a device control of the type and mode with the controls of its template, each
        /// with its parameters (an input for a list with inputs), and returns its message, ready
        /// for DeviceFactory to clone the template into.
        /// </summary>
        private MsgDevice.DeviceControl createDeviceControl(uint typeId, uint mode, uint sequence)
        {
            MsgDevice.DeviceControl dcMsg = new MsgDevice.DeviceControl();
            dcMsg.deviceControlTypeId = typeId;
            dcMsg.mode = mode;
            dcMsg.sequence = sequence;
            _configMgr.dbManager.CreateDeviceControl(DeviceID, ref dcMsg);

            DeviceControl template = createTemplate(_configMgr, typeId, mode);
            foreach (KeyValuePair<uint, ControlList> list in template.Controls)
            {
                uint position = 0;
                foreach (Control c in list.Value)
                {
                    MsgDevice.Control cMsg = new MsgDevice.Control();
                    cMsg.action = MsgDevice.Control.ControlAction.ADD;
                    cMsg.controlType = (uint)c.ControlTypeID;
                    cMsg.group = list.Key;
                    cMsg.@readonly = c.ReadOnly;
                    cMsg.typename = Control.getControlTypeString(c.ControlTypeID);
                    cMsg.name = cMsg.typename;
                    cMsg.sequence = position++;
                    _configMgr.dbManager.CreateControl(dcMsg.deviceControlId, ref cMsg, true);

                    // Panels of one control take their slot from their own sequence.
                    uint slot = (typeId == DeviceControl.RELAY_OUT || typeId == DeviceControl.LOGIC_IN ||
                        typeId == DeviceControl.HAL2_IR) ? sequence - 1 : cMsg.sequence;
                    uint readId = list.Value.getListItemInputPeriphParamId(this, slot);
                    _configMgr.dbManager.CreateControlParams(ref cMsg, typeId, 0, 0, 0, readId, "null");
                    foreach (ControlSelection selection in c.ControlSelections)
                    {
                        MsgDevice.Control.ControlSelection csMsg = new MsgDevice.Control.ControlSelection();
                        csMsg.name = selection.Name;
                        csMsg.sequence = (uint)cMsg.controlSelections.Count;
                        csMsg.controlSelectionId = _configMgr.dbManager.CreateControlSelection(cMsg.controlId, csMsg.name, csMsg.sequence);
                        cMsg.controlSelections.Add(csMsg);
                    }
                    dcMsg.controls.Add(cMsg);
                }
            }
            return dcMsg;
        }

        private void addDeviceControl(DeviceControl dc)
        {
            DeviceControlList dcl;
            if (!_deviceControls.TryGetValue(dc.DeviceControlTypeID, out dcl))
            {
                dcl = new DeviceControlList();
                _deviceControls.Add(dc.DeviceControlTypeID, dcl);
            }
            dcl.Add(dc);
        }
        #endregion
    }
}
