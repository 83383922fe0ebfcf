/*
 * Keeps the ordered list of controls that belong to one device control of a device. It creates,
 * duplicates, clones and clears those controls together with their database rows and their
 * peripheral parameter bindings. Adding or duplicating a control opens a MessageBuilder batch and
 * writes the control through dbManager. It then binds the control's Enabled, Label, Value, Input
 * or pin parameters to peripheral parameters found by index arithmetic on the parent peripheral
 * and appends the control to the list. After that it renumbers ports for GPIO-style parents,
 * offers the control to the baseline preset, refreshes the device counts, sends the batch and
 * re-checks whether more controls may be added. Mode changes build a fresh list through cloneEmpty
 * and cloneForModeChange, and the peripheral index fields set by the long constructor steer every
 * index-based lookup, with zero meaning that parameter is absent.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Elsalix.ElsalixFrame.Interfaces;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// this is the control list class
    /// </summary>
    public class ControlList : ElsalixObservableCollection<Control>, IUndoable
    {
        /// <summary>
        /// Component and class names passed to the logger and to each ElsalixException this class
        /// throws.
        /// </summary>
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "ControlList";

        /// <summary>
        /// Gives access to dbManager, PeripheralParameters and PresetManager; only the
        /// parameterless constructor leaves it null.
        /// </summary>
        private ConfigManager _configMgr = null;
        private Exception _exception = null;
        private ControlType _defaultCtrlType;               // the default control type for this list
        /// <summary>
        /// Constructors that take a supported-types list store the caller's instance, not a copy.
        /// The prototype constructor builds a one-entry list. The configMgr-only and parameterless
        /// constructors keep this empty list.
        /// </summary>
        private List<ControlType> _supportedControlTypes = new List<ControlType>();
        /// <summary>
        /// Stays null after the third-party constructor until cloneEmpty, setParentDevice or the
        /// ParentDevice setter assigns it; AddControl and DuplicateControl dereference it.
        /// </summary>
        private Device _parentDevice;                       // parent device
        private DeviceControl _parentDeviceControl;         // parent device control
        private uint _group;                                // Allows control to only be viewable from a certain mode
        /// <summary>
        /// 0 disables the limit in the capacity checks. Constructors that never set it (the
        /// standalone five-argument, configMgr-only and parameterless ones) leave this initial 1,
        /// so such a list accepts a single control.
        /// </summary>
        private uint _capacity = 1;                         // maximum number of controls in list
        private bool _readonly;                             // control is read only
        /// <summary>
        /// Backs AddControlEnabled; checkAddControlEnabled writes the flag on the first list of the
        /// parent device control, not necessarily on this list.
        /// </summary>
        private bool _addControlEnabled = true;

        /// <summary>
        /// Indexes into the parent peripheral's PeripheralParameters for the list-wide Enabled,
        /// Value and Label parameters. Zero means the list has no such parameter and its lookup
        /// returns 0. Only the third-party constructor assigns them.
        /// </summary>
        private uint _enabledIndex;
        private uint _valueIndex;
        private uint _labelIndex;
        /// <summary>
        /// Start indexes for per-item parameters: item n's parameter sits at start + n * 256, so
        /// start 40 and sequence 2 give index 552. A zero start makes the matching lookup return 0.
        /// </summary>
        private uint _typeStartIndex;
        private uint _valueStartIndex;
        private uint _labelStartIndex;
        private uint _inputStartIndex;

        /// <summary>
        /// Chains to the five-argument constructor for the parents and types, then sets group,
        /// read-only flag and capacity. The peripheral index fields stay 0, so the lookups that
        /// read them return 0 for this list.
        /// </summary>
        public ControlList(ConfigManager configMgr, Device ParentDevice, DeviceControl ParentDeviceControl, ControlType DefaultControlType, List<ControlType> SupportedControlTypes, uint Group, bool ReadOnly, uint Capacity)
            : this(configMgr, ParentDevice, ParentDeviceControl, DefaultControlType, SupportedControlTypes)
        {
            _group = Group;
            _readonly = ReadOnly;
            _capacity = Capacity;
        }

        /// <summary>
        /// The DeviceControl argument becomes the parent device control, while the parent device is
        /// passed on as null. It has to be supplied before controls are added, because AddControl
        /// calls _parentDevice.UpdateCounts; cloneEmpty sets it in its object initializer. Group is
        /// forced to 0.
        /// </summary>
        public ControlList(ConfigManager configMgr, DeviceControl parentDevice, List<ControlType> supportedControlTypes, ControlType defaultControlType, bool readOnly, uint capacity, 
            uint enabledIndex, uint valueIndex, uint labelIndex, uint typeStartIndex, uint valueStartIndex, uint labelStartIndex, uint inputStartIndex)
            : this(configMgr, null, parentDevice, defaultControlType, supportedControlTypes)
        {
            // constructor is used for 3rd party control (because it doesn't have a Parent Device)
            _group = 0;
            // Read-only flag and capacity are copied verbatim, so capacity 0 here means an
            // unlimited list.
            _readonly = readOnly;
            _capacity = capacity;
            // These index fields feed the get...PeriphParamId lookups. cloneEmpty copies them
            // unchanged, so a mode clone resolves the same parameter slots on its own parent
            // device.
            _enabledIndex = enabledIndex;
            _valueIndex = valueIndex;
            _labelIndex = labelIndex;
            _typeStartIndex = typeStartIndex;
            _valueStartIndex = valueStartIndex;
            _labelStartIndex = labelStartIndex;
            _inputStartIndex = inputStartIndex;
        }

        /// <summary>
        /// Base constructor that logs the creation and stores the manager, default type, supported
        /// types and both parents. Group, read-only flag, capacity and index fields keep their
        /// field defaults (0, false, 1, 0) unless a chaining constructor overrides them.
        /// </summary>
        public ControlList(ConfigManager configMgr, Device ParentDevice, DeviceControl ParentDeviceControl, ControlType DefaultControlType, List<ControlType> SupportedControlTypes)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Constructor", "Configured Device Operation", "ControlList object created");

            _configMgr = configMgr;
            _defaultCtrlType = DefaultControlType;
            _supportedControlTypes = SupportedControlTypes;
            _parentDevice = ParentDevice;
            _parentDeviceControl = ParentDeviceControl;
        }

        /// <summary>
        /// prototype constructor
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="DefaultControlType"></param>
        public ControlList(ConfigManager configMgr, ControlType DefaultControlType)
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Constructor", "Configured Device Operation", "ControlList object created");

            // Prototype list with no parent device or parent device control set.
            _configMgr = configMgr;
            _defaultCtrlType = DefaultControlType;
            _group = 0;
            _readonly = false;
            // Capacity 0 turns the limit check off, so a prototype list accepts any number of
            // controls.
            _capacity = 0;

            // The supported-types list holds only the default type.
            List<ControlType> list = new List<ControlType>();
            list.Add(DefaultControlType);
            _supportedControlTypes = list;
        }

        /// <summary>
        /// prototype constructor
        /// </summary>
        /// <param name="configMgr"></param>
        public ControlList(ConfigManager configMgr)
        {
            // Only the manager is set; the default control type stays the enum's default value,
            // and capacity stays 1.
            _configMgr = configMgr;
        }

        /// <summary>
        /// function for deserialization
        /// </summary>
        public ControlList() { }

        /// <summary>
        /// this function creates a new Control with the File's default type and adds it to the list
        /// </summary>
        /// <returns></returns>
        public Control AddControl()
        {
            // Uses the list's default type, so capacity, naming and port rules are the same as for
            // an explicit type.
            return AddControl(_defaultCtrlType);
        }

        /// <summary>
        /// this function creates a new Control with the specified type and adds it to the list
        /// </summary>
        /// <param name="controlType"></param>
        /// <returns></returns>
        public Control AddControl(ControlType controlType)
        {
            // Capacity check where 0 means no limit. With capacity 4 and 4 controls present, the
            // fifth add throws before anything reaches the database or the message batch.
            if (_capacity > 0 && this.Count >= _capacity)
                throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, System.Reflection.MethodBase.GetCurrentMethod().Name, "Control collection is over capacity.");

            // StartMessage reports whether this call opened the batch, and that flag is handed
            // back to SendMessage at the end so the start and send of this batch stay paired.
            bool startedMessage = MessageBuilder.StartMessage();

            // create control message for model update
            common.messages.model.Device.Control cModelMsg = new common.messages.model.Device.Control();
            cModelMsg.action = common.messages.model.Device.Control.ControlAction.ADD;
            cModelMsg.controlType = (uint)controlType;
            cModelMsg.group = _group;

            // if its an event list control we can make a new event
            // otherwise its a another type of control
            if (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.EVENT_LIST)
                cModelMsg.name = _configMgr.dbManager.UniquifyEventName("Event", true);
            else
                cModelMsg.name = _configMgr.dbManager.UniquifyControlName(Control.getControlTypeString(controlType), controlType, true);
            
            // The new control takes the list's read-only flag and its group from _group.
            cModelMsg.@readonly = _readonly;

            cModelMsg.typename = controlType.ToString();

            // set the control's sequence to the end of the current list
            cModelMsg.sequence = (uint)this.Count;

            // The sequence is the count before the add, for example 3 for a list holding items 0
            // to 2, and it selects the per-item peripheral slots (start + 3 * 256). The mode
            // passed is the parent's selected mode index.
            Control ctrl = createControl(_configMgr, _parentDevice, _parentDeviceControl, _parentDeviceControl.SelectedModeIndex, this, cModelMsg);

            // GPIO-style parents (DTP_4R, GPIO, RP22_GPIO, RMI50 GPIO) map each control onto ports
            // and input parameters, so the whole list is renumbered after the add.
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DTP_4R ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RP22_GPIO ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
            {
                //add the control, so the control id is known in order to correctly create the read message
                MessageBuilder.AddWriteMessage(getControlMessage(ctrl.parentList.ParentDevice.DeviceID, ctrl.ControlID));

                // A selector on these parents starts with two selections, created before it joins
                // the list.
                if (controlType == ControlType.Selector)
                {
                    ControlSelection.CreateControlSelection(_configMgr, ctrl, "Selection 1");                   
                    ControlSelection.CreateControlSelection(_configMgr, ctrl, "Selection 2");
                }// have to have at least 2 selections

                // The add must come before setPorts, which walks Items; the new control has to be
                // in the list to receive its port and input parameter.
                base.Add(ctrl);

                setPorts();
            }
            else
                base.Add(ctrl);

            //check the configuration state of the preset controls and add the control to the preset(s) if specified
            if (_configMgr != null && _configMgr.PresetManager != null && _configMgr.PresetManager.BaselinePreset != null)
            {
                // The baseline preset takes the control only when its CanAddControl accepts it; a
                // missing manager, preset manager or baseline preset skips this step.
                if (_configMgr.PresetManager.BaselinePreset.CanAddControl(ctrl))
                {
                    _configMgr.PresetManager.BaselinePreset.addControl(ctrl, false);
                }
            }

            // Lets the parent device recount its controls; this requires _parentDevice to be set.
            _parentDevice.UpdateCounts();

            // Sends the batch collected since StartMessage, including the read messages queued
            // above, as long as this call opened it.
            MessageBuilder.SendMessage(_configMgr, startedMessage, false);

            // Re-evaluated after every add, because the new control may use up the last free port.
            checkAddControlEnabled();

            return ctrl;
        }

        /// <summary>
        /// Calls each control's Clear, then empties the list through base.ClearItems. This bypasses
        /// the override below, so no control is also passed to remove.
        /// </summary>
        internal void clear()
        {
            // Walking from the end keeps the indexes of controls not yet visited valid, even if a
            // control drops out of the list during its own teardown.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this[i].Clear();
            }
            base.ClearItems();
        }

        /// <summary>
        /// this function deletes all the controls from the database
        /// </summary>
        internal void clear(bool deletingDevice)
        {
            // Each control's remove receives deletingDevice. As in clear(), base.ClearItems is
            // called directly so the override does not call remove a second time.
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this[i].remove(deletingDevice);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Runs for Collection.Clear(). Each control is removed with deletingDevice false before
        /// the items are dropped.
        /// </summary>
        protected override void ClearItems()
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                this[i].remove(false);
            }
            base.ClearItems();
        }

        #region Accessors

        /// <summary>
        /// Read-once error slot: the getter returns the stored exception and resets it to null, so
        /// a second read returns null until the private setter stores another one.
        /// </summary>
        public Exception exception
        {
            get
            {
                Exception ret = null;
                if (_exception != null)
                {
                    ret = _exception;
                }
                _exception = null;
                return ret;
            }
            private set { _exception = value; }
        }

        /// <summary>
        /// list of Control types currently supported
        /// </summary>
        internal List<ControlType> SupportedControlTypes
        {
            get { return _supportedControlTypes; }
        }

        internal ControlType DefaultControlType
        {
            get { return _defaultCtrlType; }
        }

        /// <summary>
        /// Settable so that a list built without a parent device, such as one from the third-party
        /// constructor, can be attached later; setParentDevice does the same.
        /// </summary>
        internal Device ParentDevice
        {
            get { return _parentDevice; }
            set { _parentDevice = value; }
        }

        internal DeviceControl ParentDeviceControl
        {
            get { return _parentDeviceControl; }
            set { _parentDeviceControl = value; }
        }

        /// <summary>
        /// The most controls the list holds; 0 for no limit.
        /// </summary>
        public uint Capacity
        {
            get { return _capacity; }
        }

        public bool AddControlEnabled
        {
            get { return _addControlEnabled; }
            // Raises PropertyChanged so bindings see the change; checkAddControlEnabled is the
            // setter's caller here.
            internal set
            {
                _addControlEnabled = value;
                RaisePropertyChanged("AddControlEnabled");
            }
        }
        #endregion
        
        #region Creating Controls
        /// <summary>
        /// this function creates an Event in test mode and adds it to this list.
        /// </summary>
        /// <param name="originalEvent"></param>
        /// <returns></returns>
        internal Control DuplicateControl(Event originalEvent)
        {
            // Same guard as AddControl: 0 means unlimited, and a full list throws before any batch
            // starts.
            if (_capacity > 0 && this.Count >= _capacity)
                throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, System.Reflection.MethodBase.GetCurrentMethod().Name, "Control collection is over capacity.");

            bool startedMessage = MessageBuilder.StartMessage();

            // duplicateControl builds and stores the control from the event. There is no RAD26
            // branch here, so the normal parameter binding is used whatever the parent type.
            Control ctrl = duplicateControl(_configMgr, _parentDevice, _parentDeviceControl, _parentDeviceControl.SelectedModeIndex, this, originalEvent);

            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DTP_4R ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RP22_GPIO ||
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
            {
                //add the control, so the control id is known in order to correctly create the read message
                MessageBuilder.AddWriteMessage(getControlMessage(ctrl.parentList.ParentDevice.DeviceID, ctrl.ControlID));

                // A selector event gets the two starting selections before the new control joins
                // the list.
                if (originalEvent.ControlType == EventControlMode.Select)
                {
                    ControlSelection.CreateControlSelection(_configMgr, ctrl, "Selection 1");
                    ControlSelection.CreateControlSelection(_configMgr, ctrl, "Selection 2");
                }// have to have at least 2 selections

                // Added before setPorts for the same reason as in AddControl: setPorts numbers
                // only the controls already in Items.
                base.Add(ctrl);

                setPorts();
            }
            else
                base.Add(ctrl);

            //check the configuration state of the preset controls and add the control to the preset(s) if specified
            if (_configMgr != null && _configMgr.PresetManager != null && _configMgr.PresetManager.BaselinePreset != null)
            {
                // The preset offer, count update, batch send and add-enabled check follow the same
                // order as in AddControl.
                if (_configMgr.PresetManager.BaselinePreset.CanAddControl(ctrl))
                    _configMgr.PresetManager.BaselinePreset.addControl(ctrl, false);
            }

            _parentDevice.UpdateCounts();

            MessageBuilder.SendMessage(_configMgr, startedMessage, false);
            checkAddControlEnabled();

            return ctrl;
        }

        /// <summary>
        /// load a third party control
        /// </summary>
        /// <param name="control"></param>
        internal void LoadThirdPartyControl(Control control)
        {
            // Third-party controls are appended with no database write, message or port
            // renumbering; the control's back-reference is set after the add.
            base.Add(control);
            control.parentList = this;
        }

        /// <summary>
        /// Creates a cloned ControlList with the same control collection type and capacity.
        /// </summary>
        /// <returns></returns>
        internal ControlList cloneEmpty(Device parentDevice, DeviceControl parentDeviceControl)
        {
            // Returns an empty list with the same types, capacity, read-only flag and peripheral
            // indexes, and group 0. The object initializer fills the private parent device field,
            // which the third-party constructor leaves null.
            return new ControlList(_configMgr, parentDeviceControl, _supportedControlTypes, _defaultCtrlType, _readonly, _capacity, _enabledIndex, _valueIndex, _labelIndex, _typeStartIndex, 
                _valueStartIndex, _labelStartIndex, _inputStartIndex) { _parentDevice = parentDevice };
        }

        /// <summary>
        /// this function clones the controls of a device's control list and creates the newly cloned controls in a new device's control list
        /// this function is called due to changing modes within one product file or loading of an xml with a newly-added 3rd party control
        /// </summary>
        /// <param name="parentDevice"></param>
        /// <param name="parentDeviceControl"></param>
        /// <param name="targetMode">mode being accessed and will contain new controls</param>
        /// <param name="group"></param>
        /// <returns></returns>
        internal ControlList cloneForModeChange(Device parentDevice, DeviceControl parentDeviceControl, uint targetMode, uint group)
        {
            //create empty clone
            ControlList clone = cloneEmpty(parentDevice, parentDeviceControl);

            // this index keeps track of the sequence of the clone
            // the sequence of the controls don't change when copying to a different mode
            uint seqIndex = 0;

            // Each source control is recreated under targetMode. The copy keeps its type and
            // read-only flag, gets a fresh unique name from its type string and takes the group
            // passed in.
            foreach (Control control in this)
            {
                // create control structure
                common.messages.model.Device.Control modelMsg = new common.messages.model.Device.Control();
                modelMsg.action = common.messages.model.Device.Control.ControlAction.ADD;
                modelMsg.controlType = (uint)control.ControlTypeID;
                modelMsg.group = group;
                modelMsg.typename = Control.getControlTypeString(control.ControlTypeID);
                modelMsg.name = _configMgr.dbManager.UniquifyControlName(modelMsg.typename, control.ControlTypeID, true);
                modelMsg.@readonly = control.ReadOnly;

                // Parents with type ID 15, or with an ID of 2 or less, put every control at the
                // parent's Sequence minus 1, so Sequence 3 gives 2 for all of them. Other parents
                // number the controls 0, 1, 2 in list order.
                if (parentDeviceControl.DeviceControlTypeID == 15)
                    modelMsg.sequence = (parentDeviceControl.Sequence - 1);
                else if (parentDeviceControl.DeviceControlTypeID > 2)
                    modelMsg.sequence = seqIndex;
                else
                    modelMsg.sequence = (parentDeviceControl.Sequence - 1);

                // create control and add it to the clone list
                Control c = createControl(_configMgr, parentDevice, parentDeviceControl, targetMode, clone, modelMsg);
                // Selection count and selection names carry over; a read message for the new
                // control is queued once per selection.
                c.Value.SelectionCount = control.Value.SelectionCount;

                foreach (ControlSelection selectionName in control.ControlSelections)
                {
                    MessageBuilder.AddWriteMessage(getControlMessage(parentDevice.DeviceID, modelMsg.controlId));
                    ControlSelection.CreateControlSelection(_configMgr, c, selectionName.Name);
                }

                // seqIndex advances only after the control is added, matching the order of the
                // source list.
                clone.Add(c);

                seqIndex++;
            }

            // now that all the controls are setup, flip the enabled flag back on
            foreach (Control control in clone)
            {
                // Second pass once every control exists: each bound Enabled is set true, each
                // bound Label gets the control's name, and each bound Value is cleared.
                if (control.Enabled.PeripheralParameter != null)
                {

                    control.Enabled.setValue(true);
                }


                if (control.Label.PeripheralParameter != null)
                {
                    control.Label.setValue(control.Name);
                }
                if (control.Value.PeripheralParameter != null)
                {
                    control.Value.clearValue(true);
                }
            }
            // The list-wide Enabled slot is found through this list's indexes, which the clone
            // shares, on the new parent device. A result of 0 means no slot is configured and
            // nothing is written.
            uint seqNum = getEnabledPeriphParamId(parentDevice);
            if (seqNum != 0)
            {
                _configMgr.PeripheralParameters[seqNum].setValue(true, true, false);
            }

            return clone;
        }

        /// <summary>
        /// this function creates an RAD26ComboControl
        /// </summary>
        /// <param name="cModelMsg"></param>
        /// <returns></returns>
        internal static Control createRAD26ComboControl(ConfigManager configMgr, Device parentDevice, DeviceControl parentDeviceControl, uint mode, ControlList cl, common.messages.model.Device.Control cModelMsg)
        {
            // RAD26 path: creates the control row and queues its read message, then binds a type
            // parameter, an enabled parameter and possibly a value parameter, each at sequence *
            // 256 past its base.
            uint parentDeviceControlID = parentDeviceControl.DeviceControlTypeID;
            configMgr.dbManager.CreateControl(parentDeviceControl, ref cModelMsg);
            MessageBuilder.AddWriteMessage(getControlMessage(parentDevice.DeviceID, cModelMsg.controlId));

            uint typeInstID = 0;
            uint enabledInstID = 0;
            uint valueInstID = 0;

            // The value slot depends on the type: RAD26Level uses the level-value offset,
            // RAD26Other gets no value parameter, and any other type uses the list's value start
            // index.
            typeInstID = cl.getListItemTypePeriphParamId(parentDevice, cModelMsg.sequence);
            enabledInstID = cl.getListItemRAD26EnabledPeriphParamId(parentDevice, cModelMsg.sequence);
            if (cModelMsg.controlType == (uint)ControlType.RAD26Level)
            {
                valueInstID = cl.getListItemRAD26LevelValuePeriphParamId(parentDevice, cModelMsg.sequence);
            }
            else if (cModelMsg.controlType != (uint)ControlType.RAD26Other)
            {
                valueInstID = cl.getListItemValuePeriphParamId(parentDevice, cModelMsg.sequence);
            }

            // The label and read parameter IDs are passed as 0, and the resource is the literal
            // "null".
            configMgr.dbManager.CreateControlParams(ref cModelMsg, parentDeviceControl.DeviceControlTypeID, enabledInstID, 0, valueInstID, 0, "null");

            Control c = new Control(configMgr, cl, parentDevice, parentDeviceControl, cModelMsg);

            // The item's type parameter receives the control type as an integer.
            configMgr.PeripheralParameters[typeInstID].IntegerValue = (int)cModelMsg.controlType;

            if (enabledInstID != 0)
            {
                c.Enabled.PeripheralParameter = configMgr.PeripheralParameters[enabledInstID];
            }
            if (valueInstID != 0)
            {
                c.Value.PeripheralParameter = configMgr.PeripheralParameters[valueInstID];
            }

            // Starts enabled and carrying its unique name. Type code 6 starts with value 1, and
            // any other type starts with a cleared value.
            c.Enabled.setValue(true);
            if (c.Label != null)
                c.Label.setValue(cModelMsg.name);
            if (cModelMsg.controlType == 6)
                c.Value.setValue(1u);
            else if (c.Value != null)
                c.Value.clearValue(true);

            // RAD26 selectors are always dynamic, without the static-selector exception used in
            // createNormalControl.
            if (cModelMsg.controlType == (uint)ControlType.Selector)
            {
                c.Value.IsDynamicSelector = true;
            }

            return c;
        }

        /// <summary>
        /// this function creates a standard control
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="parentDevice"></param>
        /// <param name="parentDeviceControl"></param>
        /// <param name="mode">NOTE:  make sure that this mode is the sequence of the TargetMode that this control is being added to</param>
        /// <param name="cl"> </param>
        /// <param name="cModelMsg"></param>
        /// <returns></returns>
        internal static Control createNormalControl(ConfigManager configMgr, Device parentDevice, DeviceControl parentDeviceControl, uint mode, ControlList cl, common.messages.model.Device.Control cModelMsg)
        {
            // Creates the control row, which fills controlId through the ref message, and queues a
            // read message before any parameters are bound.
            uint parentDeviceControlID = parentDeviceControl.DeviceControlTypeID;
            configMgr.dbManager.CreateControl(parentDeviceControl, ref cModelMsg);
            MessageBuilder.AddWriteMessage(getControlMessage(parentDevice.DeviceID, cModelMsg.controlId));

            // isControlListItem chooses between per-item parameters found by sequence and
            // list-wide parameters at fixed indexes. In the per-item case, the item's type slot is
            // what gets bound as the control's Enabled parameter.
            uint enabledInstID = 0;
            uint labelInstID = 0;
            uint valueInstID = 0;
            uint readInstID = 0;

            // variables needed to get parameter ids
            if (CDeviceControl.isControlListItem(configMgr, parentDeviceControl.DeviceControlTypeID, mode, (ControlType)cModelMsg.controlType))
            {
                // get peripheral parameter id of control list type
                enabledInstID = cl.getListItemTypePeriphParamId(parentDevice, cModelMsg.sequence);

                // get peripheral parameter id of control list label
                labelInstID = cl.getListItemLabelPeriphParamId(parentDevice, cModelMsg.sequence);

                // The per-item input slot is chosen by sequence. GPIO-style parents replace it
                // with the slot of the next port number and get no value parameter.
                readInstID = cl.getListItemInputPeriphParamId(parentDevice, cModelMsg.sequence);

                if (parentDeviceControlID == (uint)DeviceControlType.DTP_4R ||
                    parentDeviceControlID == (uint)DeviceControlType.GPIO ||
                    parentDeviceControlID == (uint)DeviceControlType.RP22_GPIO ||
                    parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
                {
                    // The port number counts the ports of controls with a sequence up to this one;
                    // a plain control plus a two-pin selector give 3, so the slot is input start +
                    // 3 * 256. setPorts later reassigns inputs for these parents.
                    readInstID = (cl.getListItemInputPeriphParamId(parentDevice, cl.getNextDR4LIPortNumber(cModelMsg.sequence)));
                }
                else
                {
                    valueInstID = cl.getListItemValuePeriphParamId(parentDevice, cModelMsg.sequence);
                }
            }
            else
            {
                // List-wide case: enabled and label come from the fixed indexes, and selectors get
                // no single value parameter.
                enabledInstID = cl.getEnabledPeriphParamId(parentDevice);
                labelInstID = cl.getLabelPeriphParamId(parentDevice);

                // selectors will have to get their values in a different way because there might be more than 1
                // in one instance (control), the valueIDs will need to be looked up in the controlParam table.
                if (cModelMsg.controlType != (uint)ControlType.Selector)
                    valueInstID = cl.getValuePeriphParamId(parentDevice);
            }

            //create the params (unset mode id and adminparam id for now).  NOTE:  all these should be instanced off of newID, the newly created Control ID.
            string resource = "null";
            // Only DSIO onboard GPIO parents get a resource, which is the next control number as
            // text; every other parent passes "null".
            if (parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_DSIO_ONBOARD_GPIO)
                resource = configMgr.dbManager.GetNextControlNumber().ToString();

            configMgr.dbManager.CreateControlParams(ref cModelMsg, parentDeviceControl.DeviceControlTypeID, enabledInstID, labelInstID, valueInstID, readInstID, resource);
            // The bindings below attach only non-zero IDs, so a slot that is not configured leaves
            // that parameter unbound.
            Control c = new Control(configMgr, cl, parentDevice, parentDeviceControl, cModelMsg);

            if (enabledInstID != 0)
            {
                c.Enabled.PeripheralParameter = configMgr.PeripheralParameters[enabledInstID];
            }
            if (labelInstID != 0)
            {
                c.Label.PeripheralParameter = configMgr.PeripheralParameters[labelInstID];
            }
            if (valueInstID != 0)
            {
                c.Value.PeripheralParameter = configMgr.PeripheralParameters[valueInstID];
            }
            // On GPIO-style parents, selectors read through their first pin and other controls
            // read through Input when an ID exists; all other parents bind Input whenever an ID
            // exists.
            if (parentDeviceControlID == (uint)DeviceControlType.DTP_4R ||
                parentDeviceControlID == (uint)DeviceControlType.GPIO ||
                parentDeviceControlID == (uint)DeviceControlType.RP22_GPIO ||
                parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
            {
                if (cModelMsg.controlType == (uint)ControlType.Selector)
                {
                    c.Pins[0].PeripheralParameter = configMgr.PeripheralParameters[readInstID];
                }
                else
                {
                    if (readInstID != 0)
                    {
                        c.Input.PeripheralParameter = configMgr.PeripheralParameters[readInstID];
                    }
                } 
            }
            else if (readInstID != 0)
            {
                c.Input.PeripheralParameter = configMgr.PeripheralParameters[readInstID];
            }

            //set values for device control types with dynamic control values
            c.Enabled.setValue(true);

            // The label takes the unique name and the value is cleared only when bound; after that
            // the input, or else the first pin, is refreshed.
            if (c.Label != null)
                c.Label.setValue(cModelMsg.name);
            if (c.Value != null && c.Value.PeripheralParameter != null)
                c.Value.clearValue(true);

            if (c.Input != null)
            {
                c.Input.refreshValue();
            }
            else if (c.Pins.Count > 0)
            {
                c.Pins[0].refreshValue();
            }

            // Selectors are dynamic unless the parent type appears in staticSelDeviceControlIDs.
            if (cModelMsg.controlType == (uint)ControlType.Selector && !CDeviceControl.staticSelDeviceControlIDs.Contains(parentDeviceControlID))
            {
                c.Value.IsDynamicSelector = true;
            }

            return c;
        }

        /// <summary>
        /// RAD26 ICVLINX RFID parents go to the combo path and all others to the normal path.
        /// Neither path adds the control to cl; callers do that.
        /// </summary>
        internal static Control createControl(ConfigManager configMgr, Device parentDevice, DeviceControl parentDeviceControl, uint mode, ControlList cl, common.messages.model.Device.Control cModelMsg)
        {
            if (parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RAD26_ICVLINX_RFID)
            {
                return createRAD26ComboControl(configMgr, parentDevice, parentDeviceControl, mode, cl, cModelMsg);
            }
            return createNormalControl(configMgr, parentDevice, parentDeviceControl, mode, cl, cModelMsg);
        }

        /// <summary>
        /// Follows AddControl's message building and createNormalControl's binding, but reads the
        /// control type and enabled state from the event.
        /// </summary>
        internal static Control duplicateControl(ConfigManager configMgr, Device parentDevice, DeviceControl parentDeviceControl, uint mode, ControlList cl, Event originalEvent)
        {
            // create core control structure
            common.messages.model.Device.Control cModelMsg = new common.messages.model.Device.Control();
            cModelMsg.action = common.messages.model.Device.Control.ControlAction.ADD;
            cModelMsg.controlType = (uint)originalEvent.ControlType;
            // Group and read-only flag come from the target list, not from the event.
            cModelMsg.group = cl._group;

            // if its an event list control we can make a new event
            // otherwise its a another type of control
            if (cl.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.EVENT_LIST)
                cModelMsg.name = configMgr.dbManager.UniquifyEventName("Event", true);
            else
                cModelMsg.name = configMgr.dbManager.UniquifyControlName(Control.getControlTypeString((ControlType)originalEvent.ControlType), (ControlType)originalEvent.ControlType, true);

            // Duplicated events take the list's read-only setting, as AddControl's do.
            cModelMsg.@readonly = cl._readonly;
            cModelMsg.typename = Control.getControlTypeString((ControlType)originalEvent.ControlType);

            // set the control's sequence to the end of the current list
            cModelMsg.sequence = (uint)cl.Count;

            // The sequence was set to the list count before the add, so per-item slots are the
            // next free ones, as in AddControl.
            uint parentDeviceControlID = parentDeviceControl.DeviceControlTypeID;
            configMgr.dbManager.CreateControl(parentDeviceControl, ref cModelMsg);
            MessageBuilder.AddWriteMessage(getControlMessage(parentDevice.DeviceID, cModelMsg.controlId));

            uint enabledInstID = 0;
            uint labelInstID = 0;
            uint valueInstID = 0;
            uint readInstID = 0;

            // variables needed to get parameter ids
            if (CDeviceControl.isControlListItem(configMgr, parentDeviceControl.DeviceControlTypeID, mode, (ControlType)cModelMsg.controlType))
            {
                // get peripheral parameter id of control list type
                enabledInstID = cl.getListItemTypePeriphParamId(parentDevice, cModelMsg.sequence);

                // get peripheral parameter id of control list label
                labelInstID = cl.getListItemLabelPeriphParamId(parentDevice, cModelMsg.sequence);

                // Per-item lookup is identical to createNormalControl, including the port-based
                // input slot for GPIO-style parents.
                readInstID = cl.getListItemInputPeriphParamId(parentDevice, cModelMsg.sequence);

                if (parentDeviceControlID == (uint)DeviceControlType.DTP_4R ||
                    parentDeviceControlID == (uint)DeviceControlType.GPIO ||
                    parentDeviceControlID == (uint)DeviceControlType.RP22_GPIO ||
                    parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
                {
                    readInstID = (cl.getListItemInputPeriphParamId(parentDevice, cl.getNextDR4LIPortNumber(cModelMsg.sequence)));
                }
                else
                {
                    valueInstID = cl.getListItemValuePeriphParamId(parentDevice, cModelMsg.sequence);
                }
            }
            else
            {
                enabledInstID = cl.getEnabledPeriphParamId(parentDevice);
                labelInstID = cl.getLabelPeriphParamId(parentDevice);

                // selectors will have to get their values in a different way because there might be more than 1
                // in one instance (control), the valueIDs will need to be looked up in the controlParam table.
                if (cModelMsg.controlType != (uint)ControlType.Selector)
                    valueInstID = cl.getValuePeriphParamId(parentDevice);
            }

            //create the params (unset mode id and adminparam id for now).  NOTE:  all these should be instanced off of newID, the newly created Control ID.
            string resource = "null";
            if (parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_DSIO_ONBOARD_GPIO)
                resource = configMgr.dbManager.GetNextControlNumber().ToString();

            configMgr.dbManager.CreateControlParams(ref cModelMsg, parentDeviceControl.DeviceControlTypeID, enabledInstID, labelInstID, valueInstID, readInstID, resource);
            Control c = new Control(configMgr, cl, parentDevice, parentDeviceControl, cModelMsg);

            if (enabledInstID != 0)
            {
                c.Enabled.PeripheralParameter = configMgr.PeripheralParameters[enabledInstID];
            }
            if (labelInstID != 0)
            {
                c.Label.PeripheralParameter = configMgr.PeripheralParameters[labelInstID];
            }
            if (valueInstID != 0)
            {
                c.Value.PeripheralParameter = configMgr.PeripheralParameters[valueInstID];
            }
            if (parentDeviceControlID == (uint)DeviceControlType.DTP_4R ||
                parentDeviceControlID == (uint)DeviceControlType.GPIO ||
                parentDeviceControlID == (uint)DeviceControlType.RP22_GPIO ||
                parentDeviceControlID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
            {
                if (cModelMsg.controlType == (uint)ControlType.Selector)
                {
                    c.Pins[0].PeripheralParameter = configMgr.PeripheralParameters[readInstID];
                }
                else
                {
                    if (readInstID != 0)
                    {
                        c.Input.PeripheralParameter = configMgr.PeripheralParameters[readInstID];
                    }
                }
            }
            else if (readInstID != 0)
            {
                c.Input.PeripheralParameter = configMgr.PeripheralParameters[readInstID];
            }

            // Enabled copies the event's enabled flag instead of always being set to true.
            c.Enabled.setValue(originalEvent.message.enabled);
            if (c.Label != null)
                c.Label.setValue(cModelMsg.name);

            // The value is cleared only when it has a bound peripheral parameter; the input or
            // first pin is then refreshed as in createNormalControl.
            if (c.Value.PeripheralParameter != null)
                c.Value.clearValue(true);

            if (c.Input != null)
                c.Input.refreshValue();
            else if (c.Pins.Count > 0)
                c.Pins[0].refreshValue();

            if (cModelMsg.controlType == (uint)ControlType.Selector && !CDeviceControl.staticSelDeviceControlIDs.Contains(parentDeviceControlID))
            {
                c.Value.IsDynamicSelector = true;
            }
            
            return c;
        }

        /// <summary>
        /// Same effect as the ParentDevice setter; used when a list is attached to a device after
        /// construction.
        /// </summary>
        internal void setParentDevice(Device parentDevice)
        {
            _parentDevice = parentDevice;
        }
        #endregion

        #region Peripheral Parameter IDs
        /// <summary>
        /// List-wide lookups: index 0 means not configured and returns 0; otherwise the result is
        /// the ID of the parameter at that index on the parent peripheral.
        /// </summary>
        internal uint getEnabledPeriphParamId(Device parentDevice)
        {
            uint id = 0;
            if (_enabledIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_enabledIndex].PeripheralParameterID;
            }
            return id;
        }

        internal uint getLabelPeriphParamId(Device parentDevice)
        {
            uint id = 0;
            if (_labelIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_labelIndex].PeripheralParameterID;
            }
            return id;
        }

        internal uint getValuePeriphParamId(Device parentDevice)
        {
            uint id = 0;
            if (_valueIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_valueIndex].PeripheralParameterID;
            }
            return id;
        }

        /// <summary>
        /// Per-item lookups step 256 slots per sequence, so type start 10 with sequence 3 reads
        /// index 778; a zero start returns 0.
        /// </summary>
        internal uint getListItemTypePeriphParamId(Device parentDevice, uint sequence)
        {
            uint id = 0;
            if (_typeStartIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_typeStartIndex + (sequence * 256)].PeripheralParameterID;
            }
            return id;
        }

        internal uint getListItemLabelPeriphParamId(Device parentDevice, uint sequence)
        {
            uint id = 0;
            if (_labelStartIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_labelStartIndex + (sequence * 256)].PeripheralParameterID;
            }
            return id;
        }

        internal uint getListItemValuePeriphParamId(Device parentDevice, uint sequence)
        {
            uint id = 0;
            if (_valueStartIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_valueStartIndex + (sequence * 256)].PeripheralParameterID;
            }
            return id;
        }

        /// <summary>
        /// RAD26 per-item lookups use fixed offsets from RAD26sIndex instead of the list's index
        /// fields and always index the peripheral. This one goes through getParentPeriph.
        /// </summary>
        internal uint getListItemRAD26EnabledPeriphParamId(Device parentDevice, uint sequence)
        {
            return getParentPeriph(parentDevice).PeripheralParameters[(uint)RAD26sIndex.TYPE_ENABLED_OFFSET + (sequence * 256)].PeripheralParameterID;           
        }

        /// <summary>
        /// Reads Peripherals[0] directly rather than going through getParentPeriph.
        /// </summary>
        internal uint getListItemRAD26LevelValuePeriphParamId(Device parentDevice, uint sequence)
        {
            return parentDevice.Peripherals[0].PeripheralParameters[(uint)RAD26sIndex.TYPE_LEVEL_VALUE_OFFSET + (sequence * 256)].PeripheralParameterID;
        }

        /// <summary>
        /// Also called by getNextDR4LIPortNumber users and setPorts with a port number in place of
        /// a sequence.
        /// </summary>
        internal uint getListItemInputPeriphParamId(Device parentDevice, uint sequence)
        {
            uint id = 0;
            if (_inputStartIndex != 0)
            {
                id = getParentPeriph(parentDevice).PeripheralParameters[_inputStartIndex + (sequence * 256)].PeripheralParameterID;
            }
            return id;
        }
        #endregion

        /// <summary>
        /// Port budget for DTP_4R (8), GPIO and RAD26 (their PortCount values) and RP22_GPIO (3).
        /// Selectors count their PortCount except under RAD26, other controls count 1, and adding
        /// turns off once the total reaches the budget. DTP_4R with two 3-port selectors and two
        /// plain controls uses 8 ports and disables adding. Other parent types leave the flag
        /// untouched.
        /// </summary>
        internal void checkAddControlEnabled()
        {
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DTP_4R || _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO || 
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RP22_GPIO || _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RAD26_ICVLINX_RFID)
            {
                uint portCountMax = 8;
                if(_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO)
                    portCountMax = (uint)DeviceControlType.GPIO_PortCount;
                else if(_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RP22_GPIO)
                    portCountMax = 3;
                else if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RAD26_ICVLINX_RFID)
                    portCountMax = (uint)DeviceControlType.RAD26_ICVLINX_RFID_PortCount;

                uint usedPorts = 0;
                foreach (Control c in Items)
                {
                    // check for selector controls
                    if (c.ControlTypeID == ControlType.Selector && _parentDeviceControl.DeviceControlTypeID != (uint)DeviceControlType.RAD26_ICVLINX_RFID)
                    {
                        usedPorts += c.PortCount;
                        // Each selector is told its port maximum may have changed, since the free
                        // port count shifts with every add.
                        c.raisePortCountMaxChanged();
                    }
                    else
                        usedPorts++;
                }

                if (usedPorts >= portCountMax)
                {
                    // The flag is written on the first list of the parent device control.
                    _parentDeviceControl.Controls[0].AddControlEnabled = false;
                }
                else
                {
                    _parentDeviceControl.Controls[0].AddControlEnabled = true;
                }
            }
            return;
        }

        /// <summary>
        /// Renumbers GPIO-style lists in list order: input parameter IDs run consecutively from
        /// item 0's input slot, and ports run from 1, with a selector taking one of each per pin.
        /// Plain, a 2-pin selector, then plain gives IDs p to p+3 and ports 1, 2-3, 4.
        /// </summary>
        internal void setPorts()
        {
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DTP_4R || _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO || 
                _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.RP22_GPIO || _parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.DEVICE_CONTROL_RMI50_GPIO)
            {
                int port = 1;
                // The following IDs are reached by incrementing, so the input parameters must be
                // consecutive in PeripheralParameters.
                uint periphID = getListItemInputPeriphParamId(_parentDevice, 0);

                foreach (Control control in Items)
                {
                    if (control.ControlTypeID == ControlType.Selector)
                    {
                        foreach (ControlParameter pin in control.Pins)
                        {
                            // The database row is updated only when the binding actually changes.
                            if (pin.PeripheralParameter == null || pin.PeripheralParameter.PeripheralParameterID != periphID)
                            {
                                pin.PeripheralParameter = _configMgr.PeripheralParameters[periphID];
                                _configMgr.dbManager.UpdateControlParam(pin.CPMessage);
                            }
                            periphID++;
                        }

                        // A port list whose size differs from the pin count is rebuilt; one
                        // starting at the wrong port is shifted in place; otherwise the counter
                        // simply skips past it.
                        if (control.Ports.Count != control.Pins.Count)
                        {   
                            control.Ports.Clear();
                            for(int i=0; i < control.Pins.Count; i++)
                            {
                                control.Ports.Add(port);
                                port++;
                            }
                        }
                        else if (control.Ports[0] != port)
                        {
                            for (int i = 0; i < control.Pins.Count; i++)
                            {
                                control.Ports[i] = port;
                                port++;
                            }
                        }
                        else
                            port += control.Ports.Count;
                    }
                    else
                    {
                        // A plain control takes one input parameter and exactly one port.
                        if (control.Input.PeripheralParameter == null || control.Input.PeripheralParameter.PeripheralParameterID != periphID)
                        {
                            control.Input.PeripheralParameter = _configMgr.PeripheralParameters[periphID];
                            _configMgr.dbManager.UpdateControlParam(control.Input.CPMessage);
                        }
                        periphID++;

                        if (control.Ports.Count != 1)
                        {
                            control.Ports.Clear();
                            control.Ports.Add(port);
                        }
                        else if (control.Ports[0] != port)
                            control.Ports[0] = port;
                        port++;
                    }

                    // Read messages are queued only while a batch is open, such as the one
                    // AddControl starts.
                    if (MessageBuilder.Active() == true)
                    {                  
                        MessageBuilder.AddWriteMessage(getControlMessage(_parentDevice.DeviceID, control.ControlID));
                    }
                }
            }
        }

        /// <summary>
        /// Counts the ports of controls in list order until one has a sequence above the given one:
        /// selectors add their Ports count and other controls add 1. Relies on Items being ordered
        /// by sequence.
        /// </summary>
        internal uint getNextDR4LIPortNumber(uint sequence)
        {
            uint portNumber = 0;
            foreach (Control ctrl in Items)
            {
                if (ctrl.Sequence > sequence)
                    break;

                if (ctrl.ControlTypeID == ControlType.Selector)
                    portNumber += (uint)ctrl.Ports.Count;
                else
                    portNumber++;
            }

            return portNumber;
        }

        #region UI only get message methods
        /// <summary>
        /// Builds a CONTROL ops message asking the device to READ one control; it is static so the
        /// creation helpers can queue it.
        /// </summary>
        internal static Elsalix.common.messages.ops.OpsMessage getControlMessage(uint deviceID, uint controlID)
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = common.messages.ops.OpsMessage.MessageType.CONTROL;
            common.messages.ops.Device sm = new common.messages.ops.Device();
            sm.action = common.messages.ops.Device.Action.READ;
            sm.deviceId = deviceID;
            common.messages.ops.Device.Control cm = new common.messages.ops.Device.Control();
            cm.controlId = controlID;
            sm.controls.Add(cm);
            om.devices.Add(sm);
            return om;
        }

        /// <summary>
        /// READ_PARAMETER request for one parameter of one control on this list's parent device.
        /// </summary>
        internal Elsalix.common.messages.ops.OpsMessage getControlParamReadMessage(uint controlID, uint paramID)
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = common.messages.ops.OpsMessage.MessageType.CONTROL;
            common.messages.ops.Device sm = new common.messages.ops.Device();
            sm.action = common.messages.ops.Device.Action.READ_PARAMETER;
            sm.deviceId = _parentDevice.DeviceID;
            common.messages.ops.Device.Control cm = new common.messages.ops.Device.Control();
            cm.controlId = controlID;
            common.messages.ops.Device.Control.Parameter pm = new common.messages.ops.Device.Control.Parameter();
            pm.controlParameterId = paramID;
            cm.parameters.Add(pm);
            sm.controls.Add(cm);
            om.devices.Add(sm);
            return om;
        }

        /// <summary>
        /// CANCEL_OVERRIDE request for one control on this list's parent device.
        /// </summary>
        internal Elsalix.common.messages.ops.OpsMessage getControlCancelOverrideMessage(uint controlID)
        {
            Elsalix.common.messages.ops.OpsMessage om = new Elsalix.common.messages.ops.OpsMessage();
            om.messageType = common.messages.ops.OpsMessage.MessageType.CONTROL;
            common.messages.ops.Device sm = new common.messages.ops.Device();
            sm.action = common.messages.ops.Device.Action.CANCEL_OVERRIDE;
            sm.deviceId = _parentDevice.DeviceID;
            common.messages.ops.Device.Control cm = new common.messages.ops.Device.Control();
            cm.controlId = controlID;
            sm.controls.Add(cm);
            om.devices.Add(sm);
            return om;
        }
        #endregion

        /// <summary>
        /// RMI26 devices keep these parameters on the MIC_INPUT_ID peripheral; other models keep
        /// them on their first peripheral.
        /// </summary>
        internal static Peripheral getParentPeriph(Device parentDevice)
        {
            if (parentDevice.ModelID == Device.RMI26)
            {
                return parentDevice.Peripherals[Peripheral.MIC_INPUT_ID];
            }
            else
            {
                return parentDevice.Peripherals[0];
            }
        }

        #region IUndoable Members
        public void ApplyUndo(UndoStackItem usi)
        {
            switch (usi.operation)
            {
                case (UndoOperation.ControlAdded):
                    break;
                default: break;
            }
        }

        public void ApplyRedo(UndoStackItem usi)
        {
            switch (usi.operation)
            {
                case (UndoOperation.ControlAdded):
                    break;
                default: break;
            }
        }

        #endregion
    }
}
