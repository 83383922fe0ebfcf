using System.Collections.Generic;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The parameters of a peripheral by key. A key that is read for the first time gets its
    /// parameter then: stored, with no value, and registered with ConfigManager by its id.
    /// </summary>
    public class PeripheralParameterList : Dictionary<uint, PeripheralParameter>
    {
        private ConfigManager _configMgr;
        private Peripheral _peripheral;

        internal PeripheralParameterList(ConfigManager configMgr, Peripheral peripheral)
        {
            _configMgr = configMgr;
            _peripheral = peripheral;
        }

        public new PeripheralParameter this[uint key]
        {
            get
            {
                PeripheralParameter pp;
                if (!TryGetValue(key, out pp))
                {
                    MsgDevice.PeripheralParameter ppMsg = new MsgDevice.PeripheralParameter();
                    ppMsg.peripheral = _peripheral.PeripheralID;
                    ppMsg.key = key;
                    ppMsg.peripheralParameterId = _configMgr.dbManager.CreatePeripheralParameter(
                        _peripheral.ParentDevice.DeviceID, _peripheral.PeripheralID, key, null);
                    pp = load(ppMsg);
                }
                return pp;
            }
        }

        /// <summary>
        /// Takes a stored parameter.
        /// </summary>
        internal PeripheralParameter load(MsgDevice.PeripheralParameter ppMsg)
        {
            PeripheralParameter pp = new PeripheralParameter(_configMgr, _peripheral, ppMsg);
            base[ppMsg.key] = pp;
            _configMgr.PeripheralParameters[pp.PeripheralParameterID] = pp;
            return pp;
        }
    }
}
