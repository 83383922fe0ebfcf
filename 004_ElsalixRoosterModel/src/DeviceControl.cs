using System.Collections.Generic;

using Elsalix.ElsalixFrame.MVVM;

using MsgDevice = Elsalix.common.messages.model.Device;

namespace Elsalix.Rooster.Model
{
    public abstract class DeviceControl : ObservableObject
    {
        protected ConfigManager _configMgr;
        protected uint _dcTypeID;
        protected uint _mode;
        protected uint _deviceControlID;
        protected Device _parentDevice;
        protected uint _sequence;
        protected bool _dataOnly;

        internal DeviceControl(ConfigManager configMgr, uint dcTypeId, uint mode) : base(true)
        {
        }

        internal DeviceControl(ConfigManager configMgr, Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence) : base(true)
        {
        }

        internal abstract DeviceControl cloneForRead(ConfigManager configMgr, MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence);
        internal abstract DeviceControl cloneForAdd(MsgDevice.DeviceControl dcMsg, Device parentDevice, uint sequence, bool addSyncMessage = true);
        internal abstract DeviceControl cloneForPaste(Device parentDevice, ref MsgDevice dMsg, MsgDevice.DeviceControl dcMsg, uint sequence);
        protected abstract void setMode(uint mode, bool addToUndo);
    }
}
