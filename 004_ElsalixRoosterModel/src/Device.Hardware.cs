using System;
using System.Collections.Generic;

using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A device's place in the hardware: moving it to another port, swapping it with another
    /// device, and its device controls in the order of its model's definition.
    /// </summary>
    public abstract partial class Device
    {
        public delegate void MoveHandler();

        /// <summary>
        /// Raised on the device and on every device under it after it moved to another port.
        /// </summary>
        public event MoveHandler OnMove;

        /// <summary>
        /// The device control lists by their position in the model's definition, from 0
        /// (DeviceControls holds the same lists by device control type).
        /// </summary>
        public Dictionary<uint, DeviceControlList> DeviceControlGroups
        {
            get
            {
                Dictionary<uint, DeviceControlList> groups = new Dictionary<uint, DeviceControlList>();
                foreach (uint[] dc in GetDefinition(ModelID).DeviceControls)
                {
                    DeviceControlList dcl;
                    if (_deviceControls.TryGetValue(dc[0], out dcl))
                    {
                        groups.Add((uint)groups.Count, dcl);
                    }
                }
                return groups;
            }
        }

        /// <summary>
        /// Moves the device, with the devices on its ports, to a free port.
        /// </summary>
        public void Move(DevicePort port)
        {
            if (port.Device != null)
            {
                throw new InvalidOperationException("Port " + port.PortNumber + " of " + port.ParentDevice.Name + " holds a device.");
            }
            bool started = MessageBuilder.StartMessage();
            _parentPort.detach();
            placeOn(port);
            MessageBuilder.SendMessage(_configMgr, started);
            raiseMoved();
        }

        /// <summary>
        /// Swaps the places of this device and another one.
        /// </summary>
        public void Swap(Device device)
        {
            DevicePort myPort = _parentPort;
            DevicePort otherPort = device.ParentPort;
            bool started = MessageBuilder.StartMessage();
            myPort.detach();
            otherPort.detach();
            placeOn(otherPort);
            device.placeOn(myPort);
            MessageBuilder.SendMessage(_configMgr, started);
            raiseMoved();
            device.raiseMoved();
        }

        /// <summary>
        /// Puts the device on the port, in the database and for the HAL too.
        /// </summary>
        private void placeOn(DevicePort port)
        {
            _deviceMessage.parentDeviceId = port.ParentDevice.DeviceID;
            _deviceMessage.portNumber = port.PortNumber;
            _configMgr.dbManager.UpdateDevicePort(DeviceID, port.ParentDevice.DeviceID, port.PortNumber);
            port.attach(this);
            MessageBuilder.AddWriteMessage(getDeviceSyncMessage());
        }

        private void raiseMoved()
        {
            if (OnMove != null)
            {
                OnMove();
            }
            foreach (DevicePort port in _ports)
            {
                if (port.Device != null)
                {
                    port.Device.raiseMoved();
                }
            }
        }
    }
}
