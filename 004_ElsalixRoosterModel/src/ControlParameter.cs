using System;
using System.Globalization;

using Elsalix.ElsalixFrame.Interfaces;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One parameter of a control (its enabled state, label, value, input, ...). A parameter
    /// bound to a peripheral parameter takes its value from there and writes its value there;
    /// an unbound one keeps its value in its message.
    /// </summary>
    public class ControlParameter : ObservableObject, IControllable
    {
        #region Constants
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "ControlParameter";
        #endregion

        #region Fields
        private ConfigManager _configMgr;
        private Control _parentControl;
        private MsgDevice.ControlParameter _cpMessage;
        private PeripheralParameter _peripheralParameter;
        private bool _isReadOnly;
        private bool _isOverridden;
        private bool _isDynamicSelector;
        private bool _requireReadWrite;
        private int _selectionCount;
        private LinkList _controlLinks = new LinkList();
        private Link _activeLink;
        #endregion

        #region Constructors
        /// <summary>
        /// A parameter of a template control: it has a type and no id.
        /// </summary>
        internal ControlParameter(ConfigManager configMgr, Control parentControl, uint controlParameterTypeId, bool readOnly)
            : base(true)
        {
            _configMgr = configMgr;
            _parentControl = parentControl;
            _isReadOnly = readOnly;
            _cpMessage = new MsgDevice.ControlParameter();
            _cpMessage.controlParameterTypeId = controlParameterTypeId;
        }

        /// <summary>
        /// A stored parameter: bound to its peripheral parameter, if any, and registered with
        /// ConfigManager by its id.
        /// </summary>
        internal ControlParameter(ConfigManager configMgr, MsgDevice.ControlParameter cpMessage, Control parentControl)
            : base(true)
        {
            _configMgr = configMgr;
            _parentControl = parentControl;
            _cpMessage = cpMessage;
            _isReadOnly = parentControl.ReadOnly;

            if (cpMessage.peripheralParameterIdSpecified && cpMessage.peripheralParameterId != 0 &&
                configMgr.PeripheralParameters.ContainsKey(cpMessage.peripheralParameterId))
            {
                _peripheralParameter = configMgr.PeripheralParameters[cpMessage.peripheralParameterId];
            }
            configMgr.ControlParameters[cpMessage.controlParameterId] = this;
        }

        /// <summary>
        /// A parameter of a pasted device, whose message the database has stored anew: its
        /// statement goes into the device message's sql, for the HAL.
        /// </summary>
        internal ControlParameter(ConfigManager configMgr, MsgDevice.ControlParameter cpMessage, Control parentControl,
            ref MsgDevice deviceMessage)
            : this(configMgr, cpMessage, parentControl)
        {
            deviceMessage.sql += configMgr.dbManager.CreateControlParameter(parentControl.ControlID, cpMessage, false);
        }
        #endregion

        #region Properties
        public uint ControlParameterID
        {
            get { return _cpMessage.controlParameterId; }
        }

        public ControlParameterType ControlParameterTypeID
        {
            get { return (ControlParameterType)_cpMessage.controlParameterTypeId; }
        }

        internal MsgDevice.ControlParameter CPMessage
        {
            get { return _cpMessage; }
        }

        public Control ParentControl
        {
            get { return _parentControl; }
            internal set { _parentControl = value; }
        }

        /// <summary>
        /// The peripheral parameter this parameter is bound to; binding one records its id in
        /// the message.
        /// </summary>
        public PeripheralParameter PeripheralParameter
        {
            get { return _peripheralParameter; }
            set
            {
                _peripheralParameter = value;
                _cpMessage.peripheralParameterId = value == null ? 0 : value.PeripheralParameterID;
                RaisePropertyChanged("PeripheralParameter");
                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        /// The value, typed by the parameter's type: bool for a toggle's value, a command and
        /// Enabled, int for a selector's value, float for a level, text for the others. Null
        /// when nothing is stored.
        /// </summary>
        public object Value
        {
            get
            {
                string text = _peripheralParameter != null ? _peripheralParameter.Value
                    : (_cpMessage.valueSpecified ? _cpMessage.value : null);
                return typed(text);
            }
            set { setValue(value); }
        }

        public uint Number
        {
            get
            {
                uint number;
                return uint.TryParse(_cpMessage.resource, out number) ? number : 0;
            }
            set
            {
                _cpMessage.resource = value.ToString(CultureInfo.InvariantCulture);
                RaisePropertyChanged("Number");
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                RaisePropertyChanged("IsReadOnly");
            }
        }

        /// <summary>
        /// Whether the value is held by an override rather than by its links or presets.
        /// </summary>
        public bool IsOverridden
        {
            get { return _isOverridden; }
            set
            {
                _isOverridden = value;
                RaisePropertyChanged("IsOverridden");
            }
        }

        public bool IsDynamicSelector
        {
            get { return _isDynamicSelector; }
            set { _isDynamicSelector = value; }
        }

        public int SelectionCount
        {
            get { return _selectionCount; }
            set
            {
                _selectionCount = value;
                RaisePropertyChanged("SelectionCount");
            }
        }

        public int MaxSelectionCount
        {
            get { return _selectionCount; }
        }

        public LinkList ControlLinks
        {
            get { return _controlLinks; }
        }

        public Link ActiveLink
        {
            get { return _activeLink; }
        }

        public string Name
        {
            get { return _cpMessage.name; }
        }

        public string ParentName
        {
            get { return _parentControl == null ? "" : _parentControl.Name; }
        }

        public ControlLinkType LinkType
        {
            get { return ControlLinkType.ControlParameter; }
        }

        public bool RequireReadWrite
        {
            get { return _requireReadWrite; }
            set { _requireReadWrite = value; }
        }

        public bool IsLinkable
        {
            get { return !_isReadOnly; }
        }

        public bool IsInverted
        {
            get { return false; }
        }

        public IRenamable Parent
        {
            get { return _parentControl; }
        }

        public Type type
        {
            get { return typeof(ControlParameter); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the value: a bound parameter writes it to its peripheral parameter (and so to the
        /// HAL when send is true), an unbound one keeps it in its message.
        /// </summary>
        public void setValue(object value, bool send = true)
        {
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (_peripheralParameter != null)
            {
                _peripheralParameter.setValue(text, send);
            }
            if (text == null)
            {
                _cpMessage.valueSpecified = false;
            }
            else
            {
                _cpMessage.value = text;
            }
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// Takes a value reported by the HAL: kept, not written back.
        /// </summary>
        internal void receiveValue(string value)
        {
            _cpMessage.value = value;
            if (_peripheralParameter != null)
            {
                _peripheralParameter.setValue(value, false, false, false);
            }
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// Clears the value: a bound parameter clears its peripheral parameter.
        /// </summary>
        internal void clearValue(bool send)
        {
            if (_peripheralParameter != null)
            {
                _peripheralParameter.clearValue(send);
            }
            _cpMessage.valueSpecified = false;
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// Asks the HAL for the value again.
        /// </summary>
        internal void refreshValue()
        {
            if (_parentControl != null && _parentControl.parentList != null && _parentControl.parentList.ParentDevice != null)
            {
                MessageBuilder.AddWriteMessage(_parentControl.parentList.getControlParamReadMessage(_parentControl.ControlID, ControlParameterID));
            }
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// Rebinds the parameter to the peripheral parameter of the same role for another position
        /// in its list, as when its control moves.
        /// </summary>
        internal void remapPeriphParam(uint sequence)
        {
            ControlList list = _parentControl.parentList;
            Device device = list.ParentDevice;
            uint id = 0;
            switch (ControlParameterTypeID)
            {
                case ControlParameterType.Enabled:
                    id = list.getListItemTypePeriphParamId(device, sequence);
                    break;
                case ControlParameterType.Label:
                    id = list.getListItemLabelPeriphParamId(device, sequence);
                    break;
                case ControlParameterType.ReadOnlyInput:
                    id = list.getListItemInputPeriphParamId(device, sequence);
                    break;
                default:
                    id = list.getListItemValuePeriphParamId(device, sequence);
                    break;
            }
            PeripheralParameter = id == 0 ? null : _configMgr.PeripheralParameters[id];
            _configMgr.dbManager.UpdateControlParamPeriphParam(_cpMessage);
        }

        /// <summary>
        /// Records the link that now drives this parameter (0: none).
        /// </summary>
        internal void SetActiveLink(uint linkId)
        {
            _cpMessage.activeLinkId = linkId;
            _activeLink = null;
            foreach (Link link in _controlLinks)
            {
                if (link.LinkID == linkId)
                {
                    _activeLink = link;
                }
            }
            RaisePropertyChanged("ActiveLink");
        }

        /// <summary>
        /// Moves the parameter to the control whose message is given, as a lock moves with its
        /// control.
        /// </summary>
        internal void Update(MsgDevice.Control controlMessage)
        {
            _cpMessage.controlId = controlMessage.controlId;
            _configMgr.dbManager.UpdateControlParamControlID(_cpMessage);
        }

        /// <summary>
        /// The message that writes this parameter's value to the HAL.
        /// </summary>
        internal Elsalix.common.messages.ops.OpsMessage getControlParameterMessage(Elsalix.common.messages.ops.Device.Action action)
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = Elsalix.common.messages.ops.OpsMessage.MessageType.CONTROL;
            Elsalix.common.messages.ops.Device dm = new Elsalix.common.messages.ops.Device();
            dm.action = action;
            dm.deviceId = _parentControl.parentList.ParentDevice.DeviceID;
            Elsalix.common.messages.ops.Device.Control cm = new Elsalix.common.messages.ops.Device.Control();
            cm.controlId = _parentControl.ControlID;
            Elsalix.common.messages.ops.Device.Control.Parameter pm = new Elsalix.common.messages.ops.Device.Control.Parameter();
            pm.controlParameterId = ControlParameterID;
            if (Value != null)
            {
                pm.value = Convert.ToString(Value, CultureInfo.InvariantCulture);
            }
            cm.parameters.Add(pm);
            dm.controls.Add(cm);
            om.devices.Add(dm);
            return om;
        }

        /// <summary>
        /// A link joins linkable parameters of one kind only (a level to levels, a toggle's value
        /// to toggles' values).
        /// </summary>
        public bool CanCreateLink(IControllable controllable)
        {
            ControlParameter cp = controllable as ControlParameter;
            return cp != null && !ReferenceEquals(cp, this) && IsLinkable && cp.IsLinkable && cp.ControlParameterTypeID == ControlParameterTypeID;
        }

        /// <summary>
        /// Drops the parameter: it leaves its links and its peripheral parameter.
        /// </summary>
        internal void Delete()
        {
            _controlLinks.Clear();
            _activeLink = null;
            _peripheralParameter = null;
            RaiseObjectDeleted(this);
        }

        private object typed(string text)
        {
            if (text == null)
            {
                return null;
            }
            switch (ControlParameterTypeID)
            {
                case ControlParameterType.Enabled:
                case ControlParameterType.BooleanValue:
                case ControlParameterType.CommandValue:
                    bool flag;
                    if (bool.TryParse(text, out flag))
                    {
                        return flag;
                    }
                    int number;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)(number != 0) : null;
                case ControlParameterType.SelectorValue:
                    int selection;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out selection) ? (object)selection : null;
                case ControlParameterType.LevelValue:
                    float level;
                    return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out level) ? (object)level : null;
                default:
                    return text;
            }
        }
        #endregion
    }
}
