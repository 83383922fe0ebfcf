/*
 * Wraps a hardware model device, or stands in as an empty placeholder when there is none, and
 * exposes its name, model type, status flags and position to the hardware workspace and palettes.
 * The constructor stores the device, port and name source and subscribes to the device's move
 * event; only when it finishes does the lazy creation of property view models through
 * HardwareVMManager turn on. Replacing the name source rebuilds a Name_VM and an observer that
 * re-raises PaletteName whenever the name changes. Status flags are recomputed from
 * detected-device health by UpdateDeviceStatus. Cleanup must be called to drop the move
 * subscription, the name observer and the child view models.
 */
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.ElsalixFrame.MVVM;
using System;
using System.Collections.ObjectModel;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Base Device ViewModel.  This is not an accessible device.
    /// <see cref="HalBase_VM"/>
    /// <see cref="PhysicalBase_VM"/>
    /// </summary>
    public class Device_VM : BaseDevice_VM
    {
        #region Construction/Destruction

        /// <summary>
        /// _device is stored before NameSource is assigned because the NameSource setter copies
        /// _device into the new Name_VM. The property view model getters return null until
        /// _initInProgress is cleared on the last line.
        /// </summary>
        public Device_VM(DEVICE_MODEL model, Port_VM port, Elsalix.Rooster.Model.Device device, Elsalix.ElsalixFrame.Interfaces.IRenamable nameSource)
        {
            _device = device;
            Model = model;
            PortVM = port;
            // With a null nameSource this still raises PaletteName, and NameVM stays null, so
            // PaletteName falls back to the model text alone.
            NameSource = nameSource;
            
            if (_device != null)
            {
                // watch for device move
                _device.OnMove += device_OnMove;
            }
            // From here on, the first read of PropertyVM or ControlPropertyVM creates that view
            // model.
            _initInProgress = false;
        }

        /// <summary>
        /// Uses the != operator on the two view models, so with no overload it is a reference
        /// identity test; a null argument returns false.
        /// </summary>
        public bool IsMatchingVM(Device_VM deviceVM)
        {
            if (this != deviceVM)
                return false;

            return true;
        }

        /// <summary>
        /// device_OnMove react to the device's OnMove event so that Device_VM's ConnectedPosition gets updated.
        /// </summary>
        private void device_OnMove()
        {
            // ConnectedPosition is computed on read from the device's parent-port chain, so a move
            // only needs a change notification.
            RaisePropertyChanged("ConnectedPosition");
        }

        /// <summary>
        /// Clearing IsResourcesExceeded runs its setter, which recomputes DeviceStatus and updates
        /// the configuration's list before any subscription is removed.
        /// </summary>
        public override void Cleanup()
        {
            IsResourcesExceeded = false;
            VMLocator.ConfigurationStatic.UpdateResourcesExceededDevices(this);

            if (_device != null)
            {
                // Without this unsubscribe, later moves of the model device would keep raising
                // change notifications on this discarded view model.
                _device.OnMove -= device_OnMove;
            }

            if (_observerDeviceName != null)
            {
                // Removes the handler that refreshed PaletteName on name changes; NameVM itself is
                // cleaned up just below.
                _observerDeviceName.UnregisterHandler(n => n.Name);
            }

            if (ExpansionPortVM != null)
            {
                ExpansionPortVM.Cleanup();
            }

            if (NameVM != null)
            {
                NameVM.Cleanup();
            }

            // The base cleanup runs last, after this class has released everything it owns.
            base.Cleanup();
        }

        /// <summary>
        /// Both messages carry this view model as the parameter, so the listening windows can tell
        /// which device's property and controls windows to close.
        /// </summary>
        public virtual void CloseAllDialogs()
        {
            MessagingPayload messagingPayload = new MessagingPayload() { Parameter = this };

            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingPayload, "Close Device Window");
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingPayload, "Close Device Controls Window");
        }

        #endregion

        #region Properties

        /// <summary>
        /// The Device that this view model represents.
        /// Device_VM can represent a valid Device or be a place holder that represents no Device.
        /// I.e. Port_VM has no connected device
        /// </summary>
        protected Elsalix.Rooster.Model.Device _device;
        /// <summary>
        /// Null when this view model is a placeholder for an empty port slot.
        /// </summary>
        public Elsalix.Rooster.Model.Device Device { get { return _device; } }

        public bool HasLabels { get; set; }

        /// <summary>
        /// Name field (2 views)
        /// </summary>
        public Name_VM NameVM { get; set; }
        /// <summary>
        /// Dependent on the Name.Name to keep the Palette item title upto date.
        /// </summary>
        protected PropertyObserver<Name_VM> _observerDeviceName;
        /// <summary>
        /// The view model that supports renaming this Hardware device.
        /// Controls that need read/write will bind to NameVM instead.
        /// </summary>
        private Elsalix.ElsalixFrame.Interfaces.IRenamable _nameSource = null;
        /// <summary>
        /// Every assignment, including of the same instance, tears down the old observer and
        /// Name_VM and builds new ones.
        /// </summary>
        public Elsalix.ElsalixFrame.Interfaces.IRenamable NameSource
        {
            get { return _nameSource; }
            set
            {
                //clean up
                if (_observerDeviceName != null)
                {
                    _observerDeviceName.UnregisterHandler(n => n.Name);
                    _observerDeviceName = null;
                }
                if (NameVM != null)
                {
                    NameVM.Cleanup();
                    NameVM = null;
                }
                //replace
                if (value != null)
                {
                    NameVM = new Elsalix.Rooster.ViewModel.Common.Name_VM(value);
                    updateName(NameVM.Name);
                    NameVM.Device = _device;
                    // The observer re-raises PaletteName each time the Name_VM's Name changes,
                    // keeping palette titles current after a rename.
                    _observerDeviceName = new PropertyObserver<Name_VM>(NameVM).RegisterHandler(n => n.Name, n =>
                    {
                        updateName(n.Name);
                    });
                    // The backing field is set only after the new Name_VM and observer exist, so
                    // NameSource never reports a source without a matching NameVM.
                    _nameSource = value;
                    RaisePropertyChanged("NameSource");
                }
                else
                {
                    updateName(string.Empty);
                    _nameSource = value;
                    RaisePropertyChanged("NameSource");
                }
            }
        }

        /// <summary>
        /// Used by Port_VMs for grouping within a Module
        /// </summary>
        public ObservableCollection<PortGroup_VM> PortGroups { get; set; }

        /// <summary>
        /// The port groups, as the palettes' trees show them under the device.
        /// </summary>
        public ObservableCollection<PortGroup_VM> Children
        {
            // Returns the same PortGroups collection, so changes to PortGroups appear in the tree
            // directly.
            get { return PortGroups; }
        }

        /// <summary>
        /// For HalBase_VM the host device's name is used instead of its own; reading the host's
        /// PropertyVM here can create that view model lazily. Example: name "Stage Left" with model
        /// LogicIn yields "Stage Left - " followed by the LogicIn resource string; an empty name
        /// yields only the model text.
        /// </summary>
        public string PaletteName
        {
            get
            {
                string deviceName = string.Empty;

                if (this is HalBase_VM)
                {
                    if (VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.PropertyVM != null)
                    {
                        deviceName = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.NameVM.Name;
                    }
                }
                else if (NameVM != null)
                {
                    deviceName = NameVM.Name;
                }

                string deviceModel = string.Empty;

                // Only these four models use resource strings; any other model shows its enum
                // name.
                if (Model == DEVICE_MODEL.LogicIn)
                    deviceModel = ElsalixFrame.Utilities.SH.Get("String.Hardware.LogicIn");
                else if (Model == DEVICE_MODEL.RelayOut)
                    deviceModel = ElsalixFrame.Utilities.SH.Get("String.Hardware.RelayOut");
                else if (Model == DEVICE_MODEL.IR)
                    deviceModel = ElsalixFrame.Utilities.SH.Get("String.Hardware.IR");
                else if (Model == DEVICE_MODEL.LogicOut)
                    deviceModel = ElsalixFrame.Utilities.SH.Get("String.Hardware.LogicOut");
                else
                    deviceModel = Model.ToString();
                    

                if (string.IsNullOrEmpty(deviceName))
                {
                    return deviceModel;
                }
                else
                {
                    return ElsalixFrame.Utilities.SH.Format("{0} - {1}", deviceName, deviceModel);
                }
            }
        }

        /// <summary>
        /// Counts how many ports separate this device from the top of the chain. Example: a device
        /// whose parent port belongs to device A, and A has no parent port, loops once and returns
        /// "1"; a device with no parent port returns "0"; HalBase_VM or a null device returns an
        /// empty string.
        /// </summary>
        public virtual string ConnectedPosition
        {
            get
            {
                string position = string.Empty;

                if (!(this is HalBase_VM) && _device != null)
                {
                    Elsalix.Rooster.Model.DevicePort parentDevicePort = _device.ParentPort;
                    int numPortsAway = 0;

                    while (parentDevicePort != null)
                    {
                        // The walk assumes every parent port has a non-null ParentDevice.
                        parentDevicePort = parentDevicePort.ParentDevice.ParentPort;
                        numPortsAway++;
                    }

                    position = numPortsAway.ToString();
                }

                return position;
            }
        }

        private DEVICE_MODEL _model;
        /// <summary>
        /// The setter raises Model even when the value is unchanged.
        /// </summary>
        public DEVICE_MODEL Model 
        {
            get { return _model; }
            set
            {
                _model = value;
                base.RaisePropertyChanged("Model");
            }
        }

        public DEVICE_PROPERTYSET PropertySet { get; set; }
        private BaseHardwareProperty_VM _propertyVM;
        /// <summary>
        /// Returns null while construction is in progress; afterwards the first read asks
        /// HardwareVMManager to create the view model for this device. Only assigning null cleans
        /// up the current instance, and the next read then creates a fresh one.
        /// </summary>
        public BaseHardwareProperty_VM PropertyVM
        {
            get
            {
                if (!_initInProgress && _propertyVM == null)
                {
                    _propertyVM = HardwareVMManager.CreateDevicePropertyVM(this);
                }
                return _propertyVM;
            }
            set
            {
                if (value == null && _propertyVM != null)
                {
                    _propertyVM.Cleanup();
                }
                _propertyVM = value;
                base.RaisePropertyChanged("PropertyVM");
            }
        }
        private BaseHardwareProperty_VM _controlPropertyVM;
        /// <summary>
        /// Same lazy pattern as PropertyVM, built by the control-property factory method instead.
        /// </summary>
        public BaseHardwareProperty_VM ControlPropertyVM
        {
            get
            {
                if (!_initInProgress && _controlPropertyVM == null)
                {
                    _controlPropertyVM = HardwareVMManager.CreateDeviceControlPropertyVM(this);
                }
                return _controlPropertyVM;
            }
            set
            {
                if (value == null && _controlPropertyVM != null)
                {
                    _controlPropertyVM.Cleanup();
                }
                _controlPropertyVM = value;
                base.RaisePropertyChanged("ControlPropertyVM");
            }
        }
        /// <summary>
        /// Reads the backing field directly so that asking whether it exists does not trigger
        /// creation.
        /// </summary>
        public bool IsControlPropertyVMSet
        {
            get
            {
                return !_initInProgress && _controlPropertyVM != null;
            }
        }

        private DEVICE_STATUS _deviceStatus;
        /// <summary>
        /// Written by UpdateDeviceStatus as one combined set of flags.
        /// </summary>
        public DEVICE_STATUS DeviceStatus
        {
            get { return _deviceStatus; }
            set
            {
                _deviceStatus = value;
                base.RaisePropertyChanged("DeviceStatus");
            }
        }

        private ExpansionPort_VM _expansionPortVM;

        /// <summary>
        /// The previous expansion port view model is cleaned up before the new one is stored.
        /// </summary>
        public ExpansionPort_VM ExpansionPortVM
        {
            get { return _expansionPortVM; }
            set
            {
                if (_expansionPortVM != null)
                {
                    _expansionPortVM.Cleanup();
                }
                _expansionPortVM = value; 
                base.RaisePropertyChanged("ExpansionPortVM");
            }
        }

        private bool _isVisibleInWorkspace;
        public bool IsVisibleInWorkspace
        {
            get
            {
                return _isVisibleInWorkspace;
            }
            set
            {
                _isVisibleInWorkspace = value;
                base.RaisePropertyChanged("IsVisibleInWorkspace");
            }
        }

        private bool _isResourcesExceeded;

        /// <summary>
        /// The field is stored before UpdateDeviceStatus runs because that method reads
        /// IsResourcesExceeded to decide on DEVICE_RESOURCESEXCEEDED. The status is recomputed only
        /// when the port has a detected device.
        /// </summary>
        public bool IsResourcesExceeded
        {
            get
            {
                return _isResourcesExceeded;
            }

            set
            {
                _isResourcesExceeded = value;
                base.RaisePropertyChanged("IsResourcesExceeded");
                if (PortVM != null && PortVM.DetectedDeviceVM != null)
                {
                    Elsalix.Rooster.Model.DetectedDevice detectedDevice = PortVM.DetectedDeviceVM.DetectedDevice;
                    UpdateDeviceStatus(detectedDevice.Status, detectedDevice.DanteStatus, detectedDevice.RAD26AmpStatus, PortVM.DetectedDeviceVM);
                }
                // The configuration is updated on every assignment, whether or not the flag
                // changed.
                VMLocator.ConfigurationStatic.UpdateResourcesExceededDevices(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only ever sets the valid state; in every other case the current highlight is left as it
        /// is. A palette drag is valid only onto an empty slot (DEFAULT or EXP0) whose port family
        /// matches the source, or for a DR source over a RAD port. A workspace drag is never valid
        /// onto its own port. PortVM must be non-null.
        /// </summary>
        public virtual void HighlightAsDropTarget(string dragType, FAMILY_TYPE dragSourceDeviceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
            if (dragType == "HardwarePalette" && (this.Model == DEVICE_MODEL.DEFAULT || this.Model == DEVICE_MODEL.EXP0) && (dragSourceDeviceFamily == PortVM.Family || (dragSourceDeviceFamily == FAMILY_TYPE.DR && PortVM.Family == FAMILY_TYPE.RAD)))
            {
                UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
            }
            else if (dragType == "HardwareWorkspace")
            {
                if (dragSourcePortVM != PortVM)
                {
                    if (dragSourceDeviceFamily == PortVM.Family)
                    {
                        // For expansion drags within the workspace, an empty EXP0 slot is not a
                        // valid target.
                        if (dragSourceDeviceFamily == FAMILY_TYPE.EXP)
                        {
                            if (this.Model != DEVICE_MODEL.EXP0)
                            {
                                UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                            }
                        }
                        else
                        {
                            UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                        }
                    }
                    else if (dragSourceDeviceFamily == FAMILY_TYPE.DR && PortVM.Family == FAMILY_TYPE.RAD)
                    {
                        // A DR device dragged onto a RAD port is valid when the drag is of a RAD
                        // port. Otherwise it is valid only if this device is DR family or the slot
                        // is empty.
                        if (isRADPortDrag)
                        {
                            UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                        }
                        else
                        {
                            if (Family == FAMILY_TYPE.DR || this.Model == DEVICE_MODEL.DEFAULT)
                            {
                                UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets whatever state HighlightAsDropTarget set.
        /// </summary>
        public virtual void UnhighlightAsDropTarget()
        {
            UIDnDHighlightState = UI_DND_HIGHLIGHT_STATE.NORMAL;
        }

        /// <summary>
        /// Empty hook for derived view models that own further drop targets.
        /// </summary>
        public virtual void HighlightDropTargets(string dragType, FAMILY_TYPE dragSourceFamily, Port_VM dragSourcePortVM, bool isRADPortDrag)
        {
        }

        public virtual void UnhighlightDropTargets()
        {
        }

        /// <summary>
        /// Compares with the model device using the != operator; a placeholder with a null device
        /// matches only a null argument.
        /// </summary>
        public bool IsMatch(Elsalix.Rooster.Model.Device device)
        {
            if (_device != device)
                return false;

            return true;
        }

        /// <summary>
        /// Does nothing when there is no model device or the target port view model has no Port;
        /// portVM itself must be non-null. The move runs under a busy cursor, and expansion-family
        /// devices also have the workspace rearrange them. Failures are reported through GH.Oops
        /// and not rethrown.
        /// </summary>
        public void MoveDeviceToPort(Port_VM portVM)
        {
            if (_device != null && portVM.Port != null)
            {
                try
                {
                    PresentationHelper.ShowBusyCursor(() => _device.Move(portVM.Port));

                    if (this.Family == FAMILY_TYPE.EXP)
                    {
                        VMLocator.ConfigurationStatic.HardwareWorkspaceVM.MoveExpDevice(this as ExpansionBase_VM);
                    }
                }
                catch (Exception oopsException)
                {
                    ElsalixFrame.Utilities.GH.Oops("Model", "Device", "Move", "", oopsException, ElsalixFrame.Utilities.OOPS.Default);
                }
            }
        }

        /// <summary>
        /// Same flow as MoveDeviceToPort, but swaps the two model devices. If either view model is
        /// not an ExpansionBase_VM, the cast passes null to SwapExpDevices.
        /// </summary>
        public void SwapDevices(Device_VM deviceVM)
        {
            if (_device != null && deviceVM.Device != null)
            {
                try
                {
                    PresentationHelper.ShowBusyCursor(() => _device.Swap(deviceVM.Device));

                    if (this.Family == FAMILY_TYPE.EXP)
                    {
                        VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SwapExpDevices(this as ExpansionBase_VM, deviceVM as ExpansionBase_VM);
                    }
                }
                catch (Exception oopsException)
                {
                    ElsalixFrame.Utilities.GH.Oops("Model", "Device", "Swap", "", oopsException, ElsalixFrame.Utilities.OOPS.Default);
                }
            }
        }

        /// <summary>
        /// Null or OK health leaves DEFAULT. DeviceNotSupported wins outright, and a detected RAD
        /// device on a non-RAD port gives only INCOMPATIBLE; otherwise flags accumulate. Example:
        /// health ConfigurationMismatch | RADRxLockFailure on an empty DEFAULT slot gives
        /// UNEXPECTED | RAD_RX_LOCK_FAIL.
        /// </summary>
        public void UpdateDeviceStatus(Elsalix.Rooster.Model.DeviceHealth? deviceHealth, Elsalix.Rooster.Model.DanteModuleStatus? danteModuleStatus, Elsalix.Rooster.Model.RAD26AmpStatus? rad26AmpStatus, DetectedDevice_VM detectedDeviceVM)
        {
            DEVICE_STATUS deviceStatus = DEVICE_STATUS.DEFAULT;

            if (deviceHealth != null)
            {
                if (deviceHealth != Elsalix.Rooster.Model.DeviceHealth.OK)
                {
                    if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.DeviceNotSupported) == Elsalix.Rooster.Model.DeviceHealth.DeviceNotSupported)
                    {
                        deviceStatus |= DEVICE_STATUS.UNSUPPORTED;
                    }
                    else if (detectedDeviceVM.IsDeviceDetected && detectedDeviceVM.DeviceFamily == FAMILY_TYPE.RAD && this.PortVM.Family != FAMILY_TYPE.RAD)
                    {
                        deviceStatus |= DEVICE_STATUS.INCOMPATIBLE;
                    }
                    else
                    {
                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.PeripheralFirmwareUpdate) == Elsalix.Rooster.Model.DeviceHealth.PeripheralFirmwareUpdate)
                        {
                            deviceStatus |= DEVICE_STATUS.FIRMWARE_UPDATING;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.ConfigurationMismatch) == Elsalix.Rooster.Model.DeviceHealth.ConfigurationMismatch)
                        {
                            DEVICE_STATUS mismatchType = DEVICE_STATUS.MISMATCH;
                            // An empty configured slot with hardware present is UNEXPECTED. A
                            // configured device with nothing detected is MISSING. Two different
                            // models is a plain MISMATCH.
                            if (this.Model == DEVICE_MODEL.DEFAULT || this.Model == DEVICE_MODEL.EXP0)
                            {
                                mismatchType = DEVICE_STATUS.UNEXPECTED;
                            }
                            else if (detectedDeviceVM.DeviceModel == DEVICE_MODEL.DEFAULT)
                            {
                                mismatchType = DEVICE_STATUS.MISSING;
                            }
                            deviceStatus |= mismatchType;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.RADRxLockFailure) == Elsalix.Rooster.Model.DeviceHealth.RADRxLockFailure)
                        {
                            deviceStatus |= DEVICE_STATUS.RAD_RX_LOCK_FAIL;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.RADTxLockFailure) == Elsalix.Rooster.Model.DeviceHealth.RADTxLockFailure)
                        {
                            deviceStatus |= DEVICE_STATUS.RAD_TX_LOCK_FAIL;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.RemotePortPowerLow) == Elsalix.Rooster.Model.DeviceHealth.RemotePortPowerLow)
                        {
                            deviceStatus |= DEVICE_STATUS.REMOTE_PORT_POWER_LOW;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.RemotePowerLow) == Elsalix.Rooster.Model.DeviceHealth.RemotePowerLow)
                        {
                            deviceStatus |= DEVICE_STATUS.REMOTE_POWER_LOW;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.RPIPowerLow) == Elsalix.Rooster.Model.DeviceHealth.RPIPowerLow)
                        {
                            deviceStatus |= DEVICE_STATUS.RPI_POWER_LOW;
                        }

                        if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.OperationFailure) == Elsalix.Rooster.Model.DeviceHealth.OperationFailure)
                        {
                            deviceStatus |= DEVICE_STATUS.FAILURE;
                        }

                        // Dante module states are considered only for expansion-family devices
                        // that report one; OFF counts as booting only on EXP2x.
                        if (this.Family == FAMILY_TYPE.EXP && danteModuleStatus != null)
                        {
                            if (this.Model == DEVICE_MODEL.EXP2x && danteModuleStatus == Elsalix.Rooster.Model.DanteModuleStatus.OFF)
                            {
                                deviceStatus |= DEVICE_STATUS.DANTE_MODULE_BOOTING;
                            }

                            if (danteModuleStatus == Elsalix.Rooster.Model.DanteModuleStatus.RUNNING)
                            {
                                deviceStatus |= DEVICE_STATUS.DANTE_MODULE_RUNNING;
                            }

                            if (danteModuleStatus == Elsalix.Rooster.Model.DanteModuleStatus.FWUPDATING)
                            {
                                deviceStatus |= DEVICE_STATUS.DANTE_MODULE_FWUPDATING;
                            }

                            if (danteModuleStatus == Elsalix.Rooster.Model.DanteModuleStatus.ERROR)
                            {
                                deviceStatus |= DEVICE_STATUS.DANTE_MODULE_ERROR;
                            }

                            if (danteModuleStatus == Elsalix.Rooster.Model.DanteModuleStatus.FAILSAFE)
                            {
                                deviceStatus |= DEVICE_STATUS.DANTE_MODULE_FAILSAFE;
                            }
                        }

                        if (this.Model == DEVICE_MODEL.RAD26 && rad26AmpStatus != null)
                        {
                            if (rad26AmpStatus == Elsalix.Rooster.Model.RAD26AmpStatus.DCOffset)
                            {
                                deviceStatus |= DEVICE_STATUS.RAD26AMP_DCOFFSET;
                            }

                            if (rad26AmpStatus == Elsalix.Rooster.Model.RAD26AmpStatus.OverCurrent)
                            {
                                deviceStatus |= DEVICE_STATUS.RAD26AMP_OVERCURRENT;
                            }

                            if (rad26AmpStatus == Elsalix.Rooster.Model.RAD26AmpStatus.OverTemp)
                            {
                                deviceStatus |= DEVICE_STATUS.RAD26AMP_OVERTEMP;
                            }
                        }
                        else if ((deviceHealth & Elsalix.Rooster.Model.DeviceHealth.PeripheralFailure) == Elsalix.Rooster.Model.DeviceHealth.PeripheralFailure)
                        {
                            deviceStatus |= DEVICE_STATUS.FAILURE;
                        }
                        // Resource overrun is flagged only in this branch, so a device whose
                        // health is OK shows no overrun flag.
                        if (IsResourcesExceeded)
                            deviceStatus |= DEVICE_STATUS.DEVICE_RESOURCESEXCEEDED;

                    }
                }
            }

            // Assigned once at the end so bindings see a single DeviceStatus change.
            DeviceStatus = deviceStatus;
        }

        /// <summary>
        /// Lets callers refresh the position when the parent chain changes without this device's
        /// own move event firing.
        /// </summary>
        public void UpdateConnectedPosition()
        {
            RaisePropertyChanged("ConnectedPosition");
        }

        /// <summary>
        /// Starts true and is cleared at the end of the constructor, blocking lazy property view
        /// model creation during setup.
        /// </summary>
        protected bool _initInProgress = true;

        #endregion

        #region Private Methods

        /// <summary>
        /// PaletteName is computed on read from NameVM, so a change notification is all that is
        /// needed; the argument is not used.
        /// </summary>
        private void updateName(string name)
        {
            RaisePropertyChanged("PaletteName");
        }

        /// <summary>
        /// Recurses depth first, so nested child block windows are closed before their parent's
        /// window. A null ChildBlockVMs list is skipped.
        /// </summary>
        protected void closeProcessingDialog(Block_VM blockVMToClose)
        {
            // Close any child dialogs first.
            if (blockVMToClose.ChildBlockVMs != null)
            {
                foreach (Block_VM childBlockVM in blockVMToClose.ChildBlockVMs)
                {
                    closeProcessingDialog(childBlockVM);
                }
            }

            MessagingPayload messagingPayload = new MessagingPayload() { Parameter = blockVMToClose };
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingPayload, "Close DSPBlock Window");
        }

        #endregion
    }
}
