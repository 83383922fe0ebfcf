using System;
using System.Globalization;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Comm;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// One parameter of a peripheral: a setting or a state of the hardware, held as text. Its
    /// id is unique in the configuration.
    /// </summary>
    public class PeripheralParameter : ObservableObject
    {
        #region Fields
        private ConfigManager _configMgr;
        private Peripheral _peripheral;
        private MsgDevice.PeripheralParameter _message;
        #endregion

        internal PeripheralParameter(ConfigManager configMgr, Peripheral peripheral, MsgDevice.PeripheralParameter message)
            : base(true)
        {
            _configMgr = configMgr;
            _peripheral = peripheral;
            _message = message;
        }

        #region Properties
        public uint PeripheralParameterID
        {
            get { return _message.peripheralParameterId; }
        }

        public uint Key
        {
            get { return _message.key; }
        }

        public Peripheral Peripheral
        {
            get { return _peripheral; }
        }

        /// <summary>
        /// The value as text; null when none is set.
        /// </summary>
        public string Value
        {
            get { return _message.valueSpecified ? _message.value : null; }
        }

        /// <summary>
        /// The value as a number (0 when none is set); setting it writes it.
        /// </summary>
        public int IntegerValue
        {
            get
            {
                int value;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
            set { setValue(value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the value. store writes it to the database, send queues it for the HAL; force
        /// does both even when the value does not change. addToUndo is not recorded here.
        /// </summary>
        public void setValue(object value, bool send = true, bool addToUndo = false, bool store = true, bool force = false)
        {
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (text == Value && !force)
            {
                return;
            }
            if (text == null)
            {
                _message.valueSpecified = false;
            }
            else
            {
                _message.value = text;
            }
            if (store)
            {
                _configMgr.dbManager.UpdatePeripheralParameter(PeripheralParameterID, text);
            }
            if (send)
            {
                MessageBuilder.AddWriteMessage(getWriteMessage());
            }
            RaisePropertyChanged("Value");
        }

        /// <summary>
        /// Clears the value.
        /// </summary>
        public void clearValue(bool send)
        {
            setValue(null, send);
        }

        /// <summary>
        /// Sets the parameter back to no value, as a new one has.
        /// </summary>
        public void reset(bool send)
        {
            clearValue(send);
        }

        /// <summary>
        /// Reads the value from the HAL and stores it; offline, the value stays as it is.
        /// </summary>
        internal void readValueFromOps()
        {
            Elsalix.common.messages.ops.OpsMessage om = getWriteMessage();
            om.devices[0].action = Elsalix.common.messages.ops.Device.Action.READ_PARAMETER;
            om.devices[0].peripheralParameters[0].valueSpecified = false;
            Elsalix.common.messages.Envelope env = new Elsalix.common.messages.Envelope();
            env.command = Elsalix.common.messages.Envelope.Command.get;
            env.messageType = Elsalix.common.messages.Envelope.MessageType.OpsMessage;
            env.opsMessages.Add(om);
            Elsalix.common.messages.Envelope answer = _configMgr.adapter.SendSynchMsg(env);
            foreach (Elsalix.common.messages.ops.OpsMessage answerOm in answer.opsMessages)
                foreach (Elsalix.common.messages.ops.Device dm in answerOm.devices)
                    foreach (Elsalix.common.messages.ops.Device.PeripheralParameter pm in dm.peripheralParameters)
                        if (pm.peripheralParameterId == PeripheralParameterID && pm.valueSpecified)
                            setValue(pm.value, false);
        }

        internal MsgDevice.PeripheralParameter getMessage()
        {
            return _message;
        }

        private Elsalix.common.messages.ops.OpsMessage getWriteMessage()
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = Elsalix.common.messages.ops.OpsMessage.MessageType.PERIPHERAL;
            Elsalix.common.messages.ops.Device dm = new Elsalix.common.messages.ops.Device();
            dm.action = Elsalix.common.messages.ops.Device.Action.SET;
            dm.deviceId = _peripheral.ParentDevice.DeviceID;
            Elsalix.common.messages.ops.Device.PeripheralParameter pm = new Elsalix.common.messages.ops.Device.PeripheralParameter();
            pm.peripheralParameterId = PeripheralParameterID;
            if (_message.valueSpecified)
            {
                pm.value = _message.value;
            }
            dm.peripheralParameters.Add(pm);
            om.devices.Add(dm);
            return om;
        }
        #endregion
    }
}
