using GalaSoft.MvvmLight;
using Elsalix.BridaNix.DnD;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// A port of a device in the hardware workspace and what stands on it: the configured
    /// device's view model (a placeholder when the port is free) and the device the HAL finds
    /// there. A port of the HAL's logic and relay connections has no Model port; its view model
    /// is given. The device on it is dragged to another port ("HardwareWorkspace"); a palette
    /// device or a moved one is dropped on it where its device VM's HighlightAsDropTarget allows.
    /// </summary>
    public class Port_VM : ViewModelBase, IDragSource, IDropTarget
    {
        #region Fields
        private readonly DevicePort _port;
        private readonly PropertyObserver<DevicePort> _observer;
        private BaseDevice_VM _configuredDeviceVM;
        #endregion

        #region Construction
        public Port_VM(DevicePort port, FAMILY_TYPE family, Device_VM parentDeviceVM)
        {
            _port = port;
            Family = family;
            ParentDeviceVM = parentDeviceVM;
            if (_port != null)
            {
                DetectedDeviceVM = new DetectedDevice_VM(_port.DetectedDevice, this);
                _observer = new PropertyObserver<DevicePort>(_port).RegisterHandler(n => n.Device, n => updateConfiguredDeviceVM());
            }
            updateConfiguredDeviceVM();
        }

        /// <summary>
        /// A port that holds a given view model (the HAL's logic and relay connections).
        /// </summary>
        public Port_VM(FAMILY_TYPE family, Device_VM parentDeviceVM, BaseDevice_VM configuredDeviceVM)
        {
            Family = family;
            ParentDeviceVM = parentDeviceVM;
            _configuredDeviceVM = configuredDeviceVM;
            configuredDeviceVM.PortVM = this;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The Model's port; null for a logic or relay connection.
        /// </summary>
        public DevicePort Port
        {
            get { return _port; }
        }

        public FAMILY_TYPE Family { get; private set; }

        /// <summary>
        /// The device the port belongs to.
        /// </summary>
        public Device_VM ParentDeviceVM { get; private set; }

        /// <summary>
        /// The view model of what the configuration puts on the port.
        /// </summary>
        public BaseDevice_VM ConfiguredDeviceVM
        {
            get { return _configuredDeviceVM; }
            set
            {
                _configuredDeviceVM = value;
                RaisePropertyChanged("ConfiguredDeviceVM");
            }
        }

        public DetectedDevice_VM DetectedDeviceVM { get; private set; }

        /// <summary>
        /// The port's title: its number among its device's ports of its type (an audio port's or
        /// a logic or relay connection's own number when it has no Model port).
        /// </summary>
        public string Name
        {
            get
            {
                AudioPort_VM audioPortVM = _configuredDeviceVM as AudioPort_VM;
                LogicRelayIO_VM ioVM = _configuredDeviceVM as LogicRelayIO_VM;
                if (_port != null)
                {
                    return _port.Sequence.ToString();
                }
                if (audioPortVM != null)
                {
                    return audioPortVM.AudioPort.Sequence.ToString();
                }
                return ioVM != null && ioVM.DeviceControl != null ? ioVM.DeviceControl.Sequence.ToString() : string.Empty;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new device of the model on the free port.
        /// </summary>
        public Device AddDevice(DEVICE_MODEL model)
        {
            return _port.AddDevice(Model_IDConverters.GetModelID(model), VMLocator.ConfigurationStatic.ConfigManager);
        }

        /// <summary>
        /// Removes the device on the port, with the devices on its ports; an expansion leaves the
        /// workspace's chain.
        /// </summary>
        public void RemoveDevice()
        {
            if (_port != null && _port.Device != null)
            {
                _port.Device.Delete();
                if (Family == FAMILY_TYPE.EXP)
                {
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.UpdateTopLevelDevices();
                }
            }
        }

        public override void Cleanup()
        {
            if (_observer != null)
            {
                _observer.UnregisterHandler(n => n.Device);
            }
            if (DetectedDeviceVM != null)
            {
                DetectedDeviceVM.Cleanup();
            }
            if (_configuredDeviceVM != null)
            {
                _configuredDeviceVM.Cleanup();
            }
            base.Cleanup();
        }

        #region IDragSource
        /// <summary>
        /// Only a device configured on a Model port is dragged; the property windows hide while
        /// the drag lasts.
        /// </summary>
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            Device_VM deviceVM = _configuredDeviceVM as Device_VM;
            if (_port == null || deviceVM == null || deviceVM.Device == null)
            {
                return;
            }
            dragSourceInfo.Operation = DragDropOp.Move;
            dragSourceInfo.Name = "HardwareWorkspace";
            dragSourceInfo.Data = this;
            VMLocator.MainStatic.IsDragInProgress = true;

            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Hide All Properties during drag");
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            if (dragSourceInfo.Data == null)
            {
                return;
            }
            VMLocator.MainStatic.IsDragInProgress = false;

            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Show All Properties after drag");
        }
        #endregion

        #region IDropTarget
        public void DragOver(DropTargetInfo dropInfo)
        {
            if (dropInfo.DragSourceInfo != null)
            {
                dropInfo.DragSourceInfo.Operation = highlightAsDropTarget(dropInfo.DragSourceInfo.Name, dropInfo.Data);
            }
        }

        public void DragLeave(DropTargetInfo dropInfo)
        {
            Device_VM deviceVM = _configuredDeviceVM as Device_VM;
            if (deviceVM != null)
            {
                deviceVM.UnhighlightAsDropTarget();
            }
        }

        /// <summary>
        /// A palette device is added on this port; a dragged device moves to it when it is free,
        /// else swaps with the device on it.
        /// </summary>
        public void Drop(DropTargetInfo dropInfo)
        {
            Device_VM targetVM = _configuredDeviceVM as Device_VM;
            if (dropInfo.DragSourceInfo == null || highlightAsDropTarget(dropInfo.DragSourceInfo.Name, dropInfo.Data) == DragDropOp.None)
            {
                return;
            }
            targetVM.UnhighlightAsDropTarget();
            HardwarePaletteDevice_VM paletteVM = dropInfo.Data as HardwarePaletteDevice_VM;
            Device_VM sourceVM = paletteVM != null ? null : (dropInfo.Data as Port_VM).ConfiguredDeviceVM as Device_VM;
            if (paletteVM != null && Family == FAMILY_TYPE.EXP)
            {
                // the chain's one free expansion port is this one; the workspace lists the chain again
                VMLocator.ConfigurationStatic.HardwareWorkspaceVM.AddDevice(paletteVM.Model);
            }
            else if (paletteVM != null)
            {
                AddDevice(paletteVM.Model);
            }
            else if (targetVM.Device == null)
            {
                sourceVM.MoveDeviceToPort(this);
            }
            else
            {
                sourceVM.SwapDevices(targetVM);
            }
        }

        /// <summary>
        /// Lets the device VM on the port say whether the drag may drop here (a RAD port drag
        /// being one from a RAD port); the operation it may drop with, None when not.
        /// </summary>
        private DragDropOp highlightAsDropTarget(string dragType, object data)
        {
            Device_VM targetVM = _configuredDeviceVM as Device_VM;
            HardwarePaletteDevice_VM paletteVM = data as HardwarePaletteDevice_VM;
            Port_VM sourcePortVM = data as Port_VM;
            Device_VM sourceVM = sourcePortVM == null ? null : sourcePortVM.ConfiguredDeviceVM as Device_VM;
            if (targetVM == null || _port == null || (paletteVM == null && sourceVM == null))
            {
                return DragDropOp.None;
            }
            targetVM.HighlightAsDropTarget(dragType, paletteVM != null ? paletteVM.Family : sourceVM.Family, sourcePortVM,
                sourcePortVM != null && sourcePortVM.Family == FAMILY_TYPE.RAD);
            if (targetVM.UIDnDHighlightState != UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID)
            {
                return DragDropOp.None;
            }
            return paletteVM != null ? DragDropOp.Copy : DragDropOp.Move;
        }
        #endregion

        /// <summary>
        /// Makes the view model of the device now on the port, closing the old one's windows.
        /// </summary>
        private void updateConfiguredDeviceVM()
        {
            Device_VM oldVM = _configuredDeviceVM as Device_VM;
            if (oldVM != null)
            {
                oldVM.CloseAllDialogs();
                oldVM.Cleanup();
            }
            ConfiguredDeviceVM = HardwareVMManager.CreateDeviceVM(this, _port != null ? _port.Device : null);
        }
        #endregion
    }
}
