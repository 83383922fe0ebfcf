using System.Collections.Generic;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Comm;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One panel of a device (its relay outputs, logic inputs, levels, ...): a type, a mode, and
    /// its control lists keyed by group number. The templates that DeviceFactory keeps are
    /// cloned into each device.
    /// </summary>
    public abstract class DeviceControl : ObservableObject
    {
        #region Constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";

        // Device control type ids, as DeviceControlType numbers them.
        public const uint RELAY_OUT = (uint)DeviceControlType.RelayOut;
        public const uint LOGIC_IN = (uint)DeviceControlType.LogicIn;
        public const uint DR1 = (uint)DeviceControlType.DR1Level;
        public const uint DR2 = (uint)DeviceControlType.DR2Combo;
        public const uint DR3 = (uint)DeviceControlType.DR3Combo;
        public const uint THRD_PRTY = (uint)DeviceControlType.ThirdParty;
        public const uint DR4_LOGIC_IN = (uint)DeviceControlType.DR4LogicIns;
        public const uint DR4_LOGIC_OUT = (uint)DeviceControlType.DR4LogicOuts;
        public const uint DR4_LVLS = (uint)DeviceControlType.DR4Levels;
        public const uint DR4_IR = (uint)DeviceControlType.DR4IRIns;
        public const uint DR5_LOGIC_IO = (uint)DeviceControlType.DR5LogicIO;
        public const uint HAL2_IR = (uint)DeviceControlType.HAL2IRIns;
        public const uint RAD27_USB_CONNECT_STATUS = (uint)DeviceControlType.RAD27USBConnectionStatus;
        public const uint EXP3X_LOGIC_OUT = (uint)DeviceControlType.EXP3xLogicOut;
        public const uint RAD16z_LOGIC_IN = (uint)DeviceControlType.RAD16zLogicIns;
        public const uint RAD16z_LOGIC_OUT = (uint)DeviceControlType.RAD16zLogicOuts;
        public const uint EVENTS = (uint)DeviceControlType.ScheduledEvents;
        public const uint RAD26_GENERIC_LOGIC_IN = (uint)DeviceControlType.RAD26GenericLogicIns;
        public const uint RAD26_PLUG_DETECT_LOGIC_IN = (uint)DeviceControlType.RAD26PlugDetectLogicIns;
        public const uint RAD26_DISPLAY = (uint)DeviceControlType.RAD26Display;
        public const uint RAD26_LOGIC_OUT = (uint)DeviceControlType.RAD26LogicOuts;
        public const uint RAD26_DISPLAY_PARMS = (uint)DeviceControlType.RAD26DisplayParms;
        public const uint RAD26_INPUT_BLK_PARMS = (uint)DeviceControlType.RAD26InputBlockParms;
        public const uint RAD26_OUTPUT_BLK_PARMS = (uint)DeviceControlType.RAD26OutputBlockParms;
        #endregion

        #region Fields
        protected ConfigManager _configMgr;
        protected uint _dcTypeID;
        protected uint _mode;
        protected uint _deviceControlID;
        protected Device _parentDevice;
        protected uint _sequence;
        /// <summary>
        /// True for templates and copies, which stand for no stored device control.
        /// </summary>
        protected bool _dataOnly = true;
        private Dictionary<uint, ControlList> _controls = new Dictionary<uint, ControlList>();
        #endregion

        #region Constructors
        /// <summary>
        /// A template of the type in the mode.
        /// </summary>
        internal DeviceControl(ConfigManager configMgr, uint dcTypeId, uint mode) : base(true)
        {
            _configMgr = configMgr;
            _dcTypeID = dcTypeId;
            _mode = mode;
        }

        /// <summary>
        /// A device control of a pasted device, whose message the database has stored anew.
        /// </summary>
        internal DeviceControl(ConfigManager configMgr, Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence)
            : base(true)
        {
            _configMgr = configMgr;
            _dcTypeID = dcMsg.deviceControlTypeId;
            _mode = dcMsg.mode;
            _parentDevice = parentDevice;
            _sequence = sequence;
            _deviceControlID = dcMsg.deviceControlId;
        }
        #endregion

        #region Properties
        public uint DeviceControlTypeID
        {
            get { return _dcTypeID; }
        }

        public uint DeviceControlId
        {
            get { return _deviceControlID; }
        }

        /// <summary>
        /// 1-based position of the device control in its device.
        /// </summary>
        public uint Sequence
        {
            get { return _sequence; }
        }

        public Device ParentDevice
        {
            get { return _parentDevice; }
        }

        /// <summary>
        /// The control lists, keyed by group number.
        /// </summary>
        public Dictionary<uint, ControlList> Controls
        {
            get { return _controls; }
        }

        /// <summary>
        /// The mode; setting it rebuilds the controls for the new mode as one change.
        /// </summary>
        public uint SelectedModeIndex
        {
            get { return _mode; }
            set
            {
                bool started = MessageBuilder.StartMessage();
                setMode(value, true);
                MessageBuilder.SendMessage(_configMgr, started);
            }
        }
        #endregion

        #region Methods
        internal abstract DeviceControl cloneForRead(ConfigManager configMgr, MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence);
        internal abstract DeviceControl cloneForAdd(MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence, bool addSyncMessage = true);
        internal abstract DeviceControl cloneForPaste(Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence);
        protected abstract void setMode(uint mode, bool addToUndo);

        /// <summary>
        /// The device control's message, with the messages of its controls.
        /// </summary>
        internal MsgDevice.DeviceControl getMessage()
        {
            MsgDevice.DeviceControl dcMsg = new MsgDevice.DeviceControl();
            dcMsg.deviceControlId = _deviceControlID;
            dcMsg.deviceControlTypeId = _dcTypeID;
            dcMsg.mode = _mode;
            dcMsg.sequence = _sequence;
            foreach (ControlList cl in _controls.Values)
            {
                foreach (Control c in cl)
                {
                    dcMsg.controls.Add(c.ControlMessage);
                }
            }
            return dcMsg;
        }
        #endregion
    }
}
