/*
 * Models one device control as an in-memory object backed by a protobuf control message, a set of
 * ControlParameter objects sorted by parameter type, and database calls made through the
 * ConfigManager's dbManager. The constructors build a control in one of three ways: from a host
 * message, as a brand-new single-port control, or as a data-only copy used for undo and redo
 * snapshots. Editing operations include rename, type change, move, port count, selector type,
 * selection count and switch type. Each one wraps its database writes and its messages for the
 * device, the control and the control's links between MessageBuilder.StartMessage and SendMessage,
 * so they leave as one batch. Moving and removing both rely on swap, which exchanges two list
 * neighbours' peripheral-parameter mappings, values, lock and sequence. queueSql keeps only the
 * newest sync SQL and hands it to a background delegate that updates active links.
 */
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Interfaces;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Getters read straight from _controlMessage or from the ControlParameter fields. Setters on a
    /// live object validate, persist through _configMgr.dbManager and queue host messages. The
    /// IUndoable contract is met by ApplyUndo and ApplyRedo at the end of the class, which replay
    /// name, type and move operations.
    /// </summary>
    public class Control : ObservableRenamable, IUndoable
    {
        /// <summary>
        /// Every log entry and ElsalixException raised in this class is tagged with this component
        /// name and this class name.
        /// </summary>
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Control";

        /// <summary>
        /// Shared config manager. Its dbManager does all persistence, its Controls and
        /// ControlParameters maps index live objects by id, and its adapter sends synchronous host
        /// messages.
        /// </summary>
        private ConfigManager _configMgr = null;
        private ControlList _parentList = null;
        private Device _parentDevice = null;
        private DeviceControl _parentDeviceControl = null;
        /// <summary>
        /// Protobuf message holding the id, type, sequence, name, read-only flag, preset ids and
        /// parameter messages. Most properties read directly from it, and ControlMessage hands out
        /// a deep clone of it.
        /// </summary>
        private common.messages.model.Device.Control _controlMessage = null;
        /// <summary>
        /// Set only by the copy constructor. When true, the Name, ControlTypeID and Sequence
        /// setters write to the message alone, with no database or host traffic, which is how undo
        /// and redo snapshots are filled.
        /// </summary>
        private bool                    _dataOnly = false; 

        /// <summary>
        /// Enabled, Label and Value are the parameters every constructor except the copy
        /// constructor sets up. Value's parameter type follows the control type: BooleanValue,
        /// CommandValue, SelectorValue or LevelValue.
        /// </summary>
        private ControlParameter _cpEnabled = null;
        private ControlParameter _cpLabel = null;
        private ControlParameter _cpValue = null;

        /// <summary>
        /// The optional parameters below stay null unless the host or created message lists a
        /// parameter of that type. remove and the accessors that tolerate absence test each one for
        /// null before use.
        /// </summary>
        private ControlParameter _cpActivate = null;
        private ControlParameter _cpDeactivate = null;

        private ControlParameter _cpToggleType = null;
        private ControlParameter _cpBinary = null;
        private ControlParameter _cpSelectionCount = null;
        private ControlParameter _cpReadOnlyInput = null;
        private ControlParameter _cpLock = null;

        private ControlParameter _cpForegroundColor = null;
        private ControlParameter _cpBackgroundColor = null;
        private ControlParameter _cpScreenColor = null;
        private ControlParameter _cpItemColor = null;
        private ControlParameter _cpTheme = null;
        private ControlParameter _cpFontSize = null;
        private ControlParameter _cpAuxMono = null;
        private ControlParameter _cpAmpMute = null;
        private ControlParameter _cpLineMute = null;
        private ControlParameter _cpHeadphoneMute = null;

        /// <summary>
        /// Holds a bit field that ColorUseTheme and ItemColorUseTheme read and write as
        /// RAD26ElementBits.
        /// </summary>
        private ControlParameter _cpElements;

        /// <summary>
        /// Holds one ReadOnlyInput parameter per port for a Selector under a GPIO, GPIOPULLUP, XLR
        /// or GPIORELAY device control; its Count is PortCount. Any other control keeps its single
        /// input in _cpReadOnlyInput instead.
        /// </summary>
        private ControlParameterList _cplReadOnlyInputs = new ControlParameterList();
        /// <summary>
        /// Child selection entries of a Selector. setSelectionCount and setSelectorType grow or
        /// shrink this list one entry at a time to match the stored selection count.
        /// </summary>
        private ControlSelectionList _controlSelections = new ControlSelectionList();
        /// <summary>
        /// Presets that contain this control. addPreset and removePreset keep this list in step
        /// with _controlMessage.presetIds.
        /// </summary>
        private PresetList _presets = new PresetList();
        private Preset _activePreset = null;
        /// <summary>
        /// Exposed through Ports. moveInputs reads other selectors' Ports.Count to know how many
        /// port positions each of them occupies.
        /// </summary>
        private ObservableCollection<int> _ports = new ObservableCollection<int>();
        
        /// <summary>
        /// State for background sync. _queuedSql holds only the newest SQL passed to queueSql.
        /// _processingQueuedSql records that a processQueuedSql run was started and has not
        /// finished. _queueMutex guards every read and write of _queuedSql.
        /// </summary>
        private bool _processingQueuedSql = false;
        private string _queuedSql = "";
        private Mutex _queueMutex = new Mutex();
        /// <summary>
        /// Bound to processQueuedSql by every constructor except the copy constructor. queueSql and
        /// processQueuedSql start it with BeginInvoke, so the sync work runs off the caller's
        /// thread.
        /// </summary>
        private queueSqlProcessor _queueSqlProcessor;
        private delegate void queueSqlProcessor();

        /// <summary>
        /// Construct a copy of an existing object
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="controlToCopy"></param>
        internal Control(ConfigManager configMgr, Control controlToCopy) : base(true)
        {
            // A data-only copy gets only the message: it has no parameters, no parent list and no
            // sync delegate. So only the message-backed properties (Name, ControlTypeID, Sequence,
            // ControlID, ReadOnly) are meaningful on it.
            _dataOnly       = true; 
            _configMgr      = configMgr;
            // ControlMessage returns a ProtoBuf deep clone, so writes through the copy's setters
            // never reach the source control's message.
            _controlMessage = controlToCopy.ControlMessage;
        }

        /// <summary>
        /// Construct a new single-port Control of the specified type
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="parentList"></param>
        /// <param name="parentDC"></param>
        /// <param name="type"></param>
        /// <param name="readOnly"></param>
        internal Control(ConfigManager configMgr, ControlList parentList, DeviceControl parentDC, ControlType type, bool readOnly) : base(true)
        {
            // The new control has no parent device and is not placed in any list or id map. A
            // caller that needs those must add it itself.
            _configMgr          = configMgr;
            _parentList         = parentList;
            _parentDeviceControl= parentDC;
            _parentDevice       = null;

            //Create the new control message
            _controlMessage                 = new common.messages.model.Device.Control();
            // Only the type and the read-only flag are written into the fresh message. Id, name
            // and sequence keep the message's defaults.
            _controlMessage.controlType     = (uint)type;
            _controlMessage.@readonly       = readOnly;
            
            // Enabled and Label take the same read-only flag as the control itself.
            _cpEnabled  = new ControlParameter(configMgr, this, (uint)ControlParameterType.Enabled, readOnly);
            _cpLabel    = new ControlParameter(configMgr, this, (uint)ControlParameterType.Label, readOnly);

            ControlParameterType cpType;
            // The value parameter's type is picked from the control type; for example, Toggle gets
            // BooleanValue and Level gets LevelValue. Any other type, such as Label or Line,
            // throws here, before _cpValue or the sync delegate is assigned.
            switch (type)
            {
                case ControlType.Toggle:
                    cpType = ControlParameterType.BooleanValue;
                    break;
                case ControlType.Command:
                    cpType = ControlParameterType.CommandValue;
                    break;
                case ControlType.Selector:
                    cpType = ControlParameterType.SelectorValue;
                    break;
                case ControlType.Level:
                    cpType = ControlParameterType.LevelValue;
                    break;
                default:
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                                            COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                                            "unknown control type");
            }
            // The value parameter is built last, with the type chosen above and the same read-only
            // flag.
            _cpValue = new ControlParameter(configMgr, this, (uint)cpType, readOnly);

            // Without this delegate, queueSql could not start background processing for this
            // control.
            _queueSqlProcessor = new queueSqlProcessor(this.processQueuedSql);
        }

        /// <summary>
        /// Construct a Control from a message from the host.
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="ParentList"></param>
        /// <param name="ParentDevice"></param>
        /// <param name="controlMessage"></param>
        internal Control(ConfigManager configMgr, ControlList ParentList, Device ParentDevice, DeviceControl ParentDeviceControl, common.messages.model.Device.Control controlMessage) : base(true)
        {
            // Wraps an existing host message. The control registers itself in the parent device's
            // and config manager's Controls maps, keyed by controlId, but it is not added to
            // ParentList here, unlike the creating constructor below.
            _configMgr = configMgr;
            _parentList = ParentList;
            _parentDevice = ParentDevice;
            _parentDeviceControl = ParentDeviceControl;
            _controlMessage = controlMessage;

            _queueSqlProcessor = new queueSqlProcessor(this.processQueuedSql);

            // Each parameter message becomes a ControlParameter and is routed to a field by its
            // type id. A type with no case is still constructed but not stored. If a type appears
            // twice, the later message wins.
            foreach (common.messages.model.Device.ControlParameter controlParameter in _controlMessage.controlParameters)
            {
                ControlParameter addCP = new ControlParameter(configMgr, controlParameter, this);

                switch ((ControlParameterType)controlParameter.controlParameterTypeId)
                {
                    // mandatory
                    case ControlParameterType.Enabled:
                        _cpEnabled = addCP;
                        break;
                    case ControlParameterType.Label:
                        _cpLabel = addCP;
                        break;
                    // All four value types share _cpValue. Which one applies depends on the
                    // control's type in the message.
                    case ControlParameterType.BooleanValue:
                    case ControlParameterType.CommandValue:
                    case ControlParameterType.SelectorValue:
                    case ControlParameterType.LevelValue:
                        _cpValue = addCP;
                        break;

                    // optional
                    case ControlParameterType.ToggleType:
                        _cpToggleType = addCP;
                        break;
                    case ControlParameterType.Binary:
                        _cpBinary = addCP;
                        break;
                    case ControlParameterType.SelectionCount:
                        _cpSelectionCount = addCP;
                        break;
                    // test is temporary until 6.2.0 host support
                    case ControlParameterType.ReadOnlyInput:
                        // A Selector under one of these four device-control types collects each
                        // ReadOnlyInput into the port list. For example, an XLR Selector with
                        // three ReadOnlyInput messages gets PortCount 3. The break inside the if
                        // leaves the switch before the single-input field is set.
                        if ((_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO)       ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIOPULLUP) ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.XLR)        ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
                           )
                        {
                            if (_controlMessage.controlType == (uint)ControlType.Selector)
                            {
                                _cplReadOnlyInputs.Add(addCP);
                                break;
                            }
                        }
                        // Every other case keeps one input; a Toggle under GPIO lands here too. A
                        // second ReadOnlyInput message replaces the first.
                        _cpReadOnlyInput = addCP;
                        break;
                    case ControlParameterType.Lock:
                        _cpLock = addCP;
                        break;
                    case ControlParameterType.Activate:
                        _cpActivate = addCP;
                        break;
                    case ControlParameterType.Deactivate:
                        _cpDeactivate = addCP;
                        break;

                    case ControlParameterType.ForegroundColor:
                        _cpForegroundColor = addCP;
                        break;
                    case ControlParameterType.BackroundColor:
                        _cpBackgroundColor = addCP;
                        break;
                    case ControlParameterType.ScreenColor:
                        _cpScreenColor = addCP;
                        break;
                    case ControlParameterType.ItemColor:
                        _cpItemColor = addCP;
                        break;
                    case ControlParameterType.Theme:
                        _cpTheme = addCP;
                        break;
                    case ControlParameterType.FontSize:
                        _cpFontSize = addCP;
                        break;
                    case ControlParameterType.AuxMono:
                        _cpAuxMono = addCP;
                        break;
                    case ControlParameterType.AmpMute:
                        _cpAmpMute = addCP;
                        break;
                    case ControlParameterType.LineMute:
                        _cpLineMute = addCP;
                        break;
                    case ControlParameterType.HeadphoneMute:
                        _cpHeadphoneMute = addCP;
                        break;

                    case ControlParameterType.Elements:
                        _cpElements = addCP;
                        break;

                    default:
                        break;
                }
            }

            // Registration happens only after all parameters are built, using the controlId
            // carried in the host message.
            ParentDevice.Controls.Add(_controlMessage.controlId, this);
            _configMgr.Controls.Add(_controlMessage.controlId, this);
        }
        
        /// <summary>
        /// Construct a new Control and add the creation json to the Device creation message.
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="ParentList"></param>
        /// <param name="ParentDevice"></param>
        /// <param name="controlMessage"></param>
        internal Control(ConfigManager configMgr, ControlList ParentList, Device ParentDevice, ref common.messages.model.Device deviceMessage, DeviceControl ParentDeviceControl, common.messages.model.Device.Control controlMessage) : base(true)
        {
            // Creates a brand-new control while a device creation message is being assembled. The
            // database SQL for the control and for each parameter is appended to deviceMessage,
            // and the device message is passed by ref so every step extends the same message.
            _configMgr = configMgr;
            _parentList = ParentList;
            _parentDevice = ParentDevice;
            _parentDeviceControl = ParentDeviceControl;
            _controlMessage = controlMessage;
            _queueSqlProcessor = new queueSqlProcessor(this.processQueuedSql);

            // _controlMessage is passed by ref to CreateControl. The controlId used for
            // registration just below is whatever the message holds after that call.
            deviceMessage.sql += _configMgr.dbManager.CreateControl(ParentDeviceControl.DeviceControlId, ref _controlMessage, false);

            // Registration in the parent list and both id maps happens before the parameters are
            // built, which is the reverse of the host-message constructor.
            _parentList.Add(this);
            _parentDevice.Controls.Add(_controlMessage.controlId, this);
            _configMgr.Controls.Add(_controlMessage.controlId, this);

            foreach (common.messages.model.Device.ControlParameter controlParameter in _controlMessage.controlParameters)
            {
                // Each parameter also gets deviceMessage by ref, so it can add its own SQL to the
                // same device message.
                ControlParameter addCP = new ControlParameter(configMgr, controlParameter, this, ref deviceMessage);

                switch ((ControlParameterType)controlParameter.controlParameterTypeId)
                {
                    // mandatory
                    case ControlParameterType.Enabled:
                        _cpEnabled = addCP;
                        break;
                    case ControlParameterType.Label:
                        _cpLabel = addCP;
                        break;
                    case ControlParameterType.BooleanValue:
                    case ControlParameterType.CommandValue:
                    case ControlParameterType.SelectorValue:
                    case ControlParameterType.LevelValue:
                        _cpValue = addCP;
                        break;

                    // optional
                    case ControlParameterType.ToggleType:
                        _cpToggleType = addCP;
                        break;
                    case ControlParameterType.Binary:
                        _cpBinary = addCP;
                        break;
                    case ControlParameterType.SelectionCount:
                        _cpSelectionCount = addCP;
                        break;
                    // test is temporary until 6.2.0 host support
                    case ControlParameterType.ReadOnlyInput:
                        if ((_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO)       ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIOPULLUP) ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.XLR)        ||
                            (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
                           )
                        {
                            if (_controlMessage.controlType == (uint)ControlType.Selector)
                            {
                                _cplReadOnlyInputs.Add(addCP);
                                break;
                            }
                        }
                        _cpReadOnlyInput = addCP;
                        break;
                    case ControlParameterType.Lock:
                        _cpLock = addCP;
                        break;
                    case ControlParameterType.Activate:
                        _cpActivate = addCP;
                        break;
                    case ControlParameterType.Deactivate:
                        _cpDeactivate = addCP;
                        break;

                    case ControlParameterType.ForegroundColor:
                        _cpForegroundColor = addCP;
                        break;
                    case ControlParameterType.BackroundColor:
                        _cpBackgroundColor = addCP;
                        break;
                    case ControlParameterType.ScreenColor:
                        _cpScreenColor = addCP;
                        break;
                    case ControlParameterType.ItemColor:
                        _cpItemColor = addCP;
                        break;
                    case ControlParameterType.Theme:
                        _cpTheme = addCP;
                        break;
                    case ControlParameterType.FontSize:
                        _cpFontSize = addCP;
                        break;
                    case ControlParameterType.AuxMono:
                        _cpAuxMono = addCP;
                        break;
                    case ControlParameterType.AmpMute:
                        _cpAmpMute = addCP;
                        break;
                    case ControlParameterType.LineMute:
                        _cpLineMute = addCP;
                        break;
                    case ControlParameterType.HeadphoneMute:
                        _cpHeadphoneMute = addCP;
                        break;

                    case ControlParameterType.Elements:
                        _cpElements = addCP;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Remove this Control from the config
        /// </summary>
        /// <param name="addToUndo"></param>
        public void Remove(bool addToUndo = true)
        {
            // Logged at warning level with an empty detail, like the other editing entry points.
            Logger.log(ElsalixException.Severity.SEVERITY_WARN,
                       COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "");

            // StartMessage's result is handed back to SendMessage, so when Remove runs inside an
            // outer batch, the messages added by remove join that batch.
            bool started = MessageBuilder.StartMessage();
            remove(false);
            MessageBuilder.SendMessage(_configMgr, started);

            // After removal, the parent list re-evaluates whether another control may be added,
            // since one place has just been freed.
            _parentList.checkAddControlEnabled();
        }

        public void MoveUp(bool addToUndo = true)
        {
            Logger.log(ElsalixException.Severity.SEVERITY_WARN,
                       COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "");

            // Sequence 0 is the first place in the list, so there is nothing above it to swap
            // with.
            if (_controlMessage.sequence == 0)
            {
                return;
            }

            // The device sync message is queued before swap adds its control messages, so the
            // batch carries the device first.
            bool started = MessageBuilder.StartMessage();
            MessageBuilder.AddWriteMessage(_parentDevice.getDeviceSyncMessage());
            // Swaps with the control at Sequence - 1; for example, a control at 3 trades places
            // with the one at 2. The second argument of 0 means neither control is treated as
            // being deleted, unless one of them has ControlID 0.
            swap(Sequence - 1, 0);
            // Port numbers are reassigned after the order changes, because port positions follow
            // list order.
            _parentList.setPorts();
            MessageBuilder.SendMessage(_configMgr, started);
        }

        public void MoveDown(bool addToUndo = true)
        {
            Logger.log(ElsalixException.Severity.SEVERITY_WARN,
                       COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "");

            // The last place is Count - 1; in a list of 5, a control at sequence 4 stays put.
            if (_controlMessage.sequence >= _parentList.Count - 1)
            {
                return;
            }

            bool started = MessageBuilder.StartMessage();
            MessageBuilder.AddWriteMessage(_parentDevice.getDeviceSyncMessage());
            swap(Sequence + 1, 0);
            _parentList.setPorts();
            MessageBuilder.SendMessage(_configMgr, started);
        }

        public bool IsControlNumberUnique(int number)
        {
            // Negative numbers are rejected before the cast to uint, so a value such as -1 can
            // never wrap to a huge control number.
            if (number < 0)
            {
                return false;
            }
            else if (_configMgr.dbManager.IsControlNumberUnique((uint)number))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //---------------
        // Properties
        //---------------
        public uint ControlID
        {
            get { return _controlMessage.controlId; }
        }

        public ControlType ControlTypeID 
        { 
            get 
            { 
                return (ControlType)_controlMessage.controlType; 
            }
            set 
            {
                // Setting the current type is a no-op in both branches.
                if (_controlMessage.controlType != (uint)value)
                {
                    // A data-only snapshot just records the type, so an undo or redo entry can
                    // later hand it to setType.
                    if (_dataOnly)              // whole block
                    { 
                        _controlMessage.controlType = (uint)value;
                    }
                    else 
                    { 
                        // setType deletes this control and builds a replacement of the new type,
                        // all inside one message batch.
                        bool started = MessageBuilder.StartMessage(); 
                        setType(value, true);
                        MessageBuilder.SendMessage(_configMgr, started);

                        // Name is also raised because setType can rename the control to a default
                        // for the new type.
                        RaisePropertyChanged("Name");
                        RaisePropertyChanged("ControlTypeID");
                    }
                }
            }
        }

        public uint Sequence
        {
            get { return _controlMessage.sequence; }         
            internal set
            {
                // Assigning the sequence a control already has is accepted silently, even on a
                // live control.
                if (_controlMessage.sequence != value)
                {
                    if (_dataOnly)  // whole block  
                    { 
                        _controlMessage.sequence = value;
                    }
                    else
                    {
                        // A live control changes place only through swap, which calls setSequence
                        // to persist the value and notify listeners.
                        throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                                                COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Setting Sequence property is only allowed for data-only Control objects.");
                    }
                }
            }
        }

        public bool ReadOnly
        {
            get { return _controlMessage.@readonly; }
        }

        public ControlParameter Enabled
        {
            get { return _cpEnabled; }
        }

        public ControlParameter Label
        {
            get { return _cpLabel; }
        }

        public ControlParameter Value
        {
            get { return _cpValue; }
        }

        public ControlParameter Activate
        {
            get { return _cpActivate; }
        }

        public ControlParameter Deactivate
        {
            get { return _cpDeactivate; }
        }


        public ControlParameter ForegroundColor
        {
            get { return _cpForegroundColor; }
        }

        public ControlParameter BackgroundColor
        {
            get { return _cpBackgroundColor; }
        }

        public ControlParameter ScreenColor
        {
            get { return _cpScreenColor; }
        }

        public ControlParameter Theme
        {
            get { return _cpTheme; }
        }

        public ControlParameter FontSize
        {
            get { return _cpFontSize; }
        }

        public ControlParameter AuxMono
        {
            get { return _cpAuxMono; }
        }

        public ControlParameter AmpMute
        {
            get { return _cpAmpMute; }
        }

        public ControlParameter LineMute
        {
            get { return _cpLineMute; }
        }

        public ControlParameter HeadphoneMute
        {
            get { return _cpHeadphoneMute; }
        }

        public ControlParameter Elements
        {
            get { return _cpElements; }
        }

        public SwitchType SwitchType
        {
            get 
            {
                // Only controls that carry a ToggleType parameter have a switch type. Reading it
                // on any other control throws instead of returning a default.
                if (_cpToggleType == null)
                {
                    throw new NotSupportedException("Don't do that!");
                }
                return (SwitchType)Convert.ToUInt32(_cpToggleType.Value); 
            }
            set
            {
                // Refused while isEditEnabled is false, for example for a Momentary toggle whose
                // value is under an exclusive link.
                if (!IsEditEnabled)
                {
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN, 
                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, 
                        new InvalidOperationException());
                }

                bool started = MessageBuilder.StartMessage();
                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(((Device)ParentDevice).DeviceID,ControlID));

                // Switching to Momentary first drives the value to false.
                if (value == SwitchType.Momentary)
                {
                    _cpValue.setValue(false);
                }

                // Fixed makes both the control and its value read-only. Every other type clears
                // read-only and clears the value's override flag.
                if (value == SwitchType.Fixed)
                {
                    setReadOnly(true);
                    _cpValue.IsReadOnly = true;
                }
                else
                {
                    setReadOnly(false);
                    _cpValue.IsReadOnly = false;
                    _cpValue.IsOverridden = false;
                }

                // The switch type is stored as the decimal string of its enum value.
                _cpToggleType.setValue(((int)value).ToString());
               
                RaisePropertyChanged("SwitchType");

                // A Fixed toggle is taken out of every preset. Any other type is offered to the
                // baseline preset, if the preset manager and baseline exist and CanAddControl
                // accepts this control.
                if (value == SwitchType.Fixed)
                {
                    // Walks the list from its end, so the loop stays valid if removeControl takes
                    // the preset out of _presets.
                    for (int i = _presets.Count - 1; i >= 0; i--)
                    {
                        _presets[i].removeControl(this, false);
                    }
                }
                else if (_configMgr != null && _configMgr.PresetManager != null && _configMgr.PresetManager.BaselinePreset != null && _configMgr.PresetManager.BaselinePreset.CanAddControl(this))
                {
                    _configMgr.PresetManager.BaselinePreset.addControl(this, false);
                }

                // Each link on the value gets its message resent and its participants' edit state
                // rechecked, since read-only and switch type feed into both.
                foreach (Link link in _cpValue.ControlLinks)
                {
                    MessageBuilder.AddWriteMessage(link.getLinkMessage());

                    // The exclusivity check runs once per link here; with no links it does not run
                    // at all.
                    _configMgr.LinkManager.checkExclusiveControl();

                    link.checkParticipantsIsEditEnabled();
                }

                MessageBuilder.SendMessage(_configMgr, started);
            }
        }

        public ControlSelectionList ControlSelections
        {
            get { return _controlSelections; }
        }

        /// <summary>
        /// Queues every link message on the value. Each link is cast to SelectorLink, so a link of
        /// any other type throws InvalidCastException.
        /// </summary>
        private void updateSelectorLinks()
        {
            for (int i = 0; i < Value.ControlLinks.Count; i++)
            {
                SelectorLink selectorLink = (SelectorLink)Value.ControlLinks[i];

                MessageBuilder.AddWriteMessage(selectorLink.getLinkMessage());
            }
        }

        /// <summary>
        /// Runs the link manager's exclusivity check once per link on the value, after the same
        /// SelectorLink cast. With no links, nothing is checked.
        /// </summary>
        private void checkSelectorLinks()
        {
            for (int i = 0; i < Value.ControlLinks.Count; i++)
            {
                SelectorLink selectorLink = (SelectorLink)Value.ControlLinks[i];
                _configMgr.LinkManager.checkExclusiveControl();
            }
        }

        public SelectorType SelectorType
        {
            get
            {
                // A control without a Binary parameter reports Binary. The stored value is read as
                // an int.
                if (_cpBinary == null)
                {
                    return SelectorType.Binary;
                }
                return (SelectorType)Convert.ToInt32(_cpBinary.Value);
            }
            set
            {
                if (!IsEditEnabled)
                {
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN,
                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                        new InvalidOperationException());
                }

                // Choosing the current type sends nothing.
                if (value != SelectorType)
                {
                    bool started = MessageBuilder.StartMessage();

                    // Going to OneOf first resets the value to selection 0.
                    if (value == SelectorType.OneOf)
                    {
                        _cpValue.setValue(0);
                    } 

                    // The control and link messages are queued before setSelectorType changes
                    // anything, so the batch describes the links as they stand.
                    MessageBuilder.AddWriteMessage(ControlList.getControlMessage(((Device)ParentDevice).DeviceID, ControlID));
                    updateSelectorLinks();

                    // setSelectorType throws NotSupportedException unless this is a Selector under
                    // a GPIO, GPIOPULLUP, XLR or GPIORELAY device control.
                    setSelectorType(value);

                    checkSelectorLinks();
                    
                    // The Control is signalled RaisePropsChanged("SelectionCountMin","SelectionCountMax","SelectionCount") in setSelectionCount method

                    MessageBuilder.SendMessage(_configMgr, started);
                }
            }
        }

        public uint SelectionCount
        {
            get 
            {
                // A control without a SelectionCount parameter reports 0.
                if (_cpSelectionCount != null)
                {
                    return Convert.ToUInt32(_cpSelectionCount.Value);
                }
                return 0;
            }
            set
            {
                Logger.log(ElsalixException.Severity.SEVERITY_WARN, COMPONENT, CLASSNAME,
                           MethodBase.GetCurrentMethod().Name, "", value.ToString());

                if (!IsEditEnabled)
                {
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN,
                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                        new InvalidOperationException());
                }
                // Same ordering as SelectorType: queue the control and link messages, change the
                // count, then recheck link exclusivity.
                if (value != SelectionCount)
                {
                    bool started = MessageBuilder.StartMessage();
                    MessageBuilder.AddWriteMessage(ControlList.getControlMessage(((Device)ParentDevice).DeviceID, ControlID));
                    updateSelectorLinks();
                    
                    setSelectionCount(value);
                    
                    checkSelectorLinks();

                    MessageBuilder.SendMessage(_configMgr, started);
                }
            }
        }

        private void setSelectionCount(uint count)
        {
            // The count must not exceed SelectionCountMax. For example, a Binary selector with 2
            // ports allows at most 4 selections, or fewer if a linked partner allows fewer.
            if (count > SelectionCountMax)
            {
                throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "count = " + count + " exceeds SelectionCountMax = " + SelectionCountMax);
            }

            if (count != SelectionCount)
            {
                // After storing the count, the selection list is brought to the same size. With 2
                // selections and a count of 4, addSelection runs twice; with 3 selections and a
                // count of 1, deleteSelection runs twice.
                _cpSelectionCount.setValue(count);
                // A count equal to the current number of selections leaves the list untouched.
                if (count < ControlSelections.Count)
                {
                    while (ControlSelections.Count > count)
                    {
                        ControlSelections.deleteSelection();
                    }
                } else if (count > ControlSelections.Count)
                {
                    while (ControlSelections.Count < count)
                    {
                        ControlSelections.addSelection();
                    }
                }
                SelectionCountParameter.setValue(count);
                RaisePropertyChanged("SelectionCount");
            }
        }

        public uint SelectionCountMin
        {
            get
            {
                // Binary needs at least 2 selections. OneOf needs one per port; for example, 3
                // ports give a minimum of 3.
                if (SelectorType == SelectorType.Binary)
                {
                    return 2;
                }
                else
                {
                    return PortCount;
                }
            }
        }

        public uint SelectionCountMax
        { 
            get 
            {
                // For Binary this is 2^PortCount
                // For OneOf this is PortCount
                uint maxCount;
                // The result starts at one selection per port for OneOf. Binary raises it to
                // 2^PortCount; for example, 3 ports give 8.
                maxCount = PortCount;

                if (SelectorType == SelectorType.Binary)
                {
                    // Math.Pow returns a double, which is cast back to uint.
                    maxCount = (uint)(Math.Pow(2, PortCount));
                }

                // The maximum selection count is restricted
                // to the maximum selection count of any of its partners 
                foreach (Link link in _cpValue.ControlLinks)
                {
                    foreach (Participant participant in link.Participants)
                    {
                        // The cap is the smallest MaxSelectionCount among the other
                        // ControlParameter participants of the value's links. For example, a
                        // Binary selector with 3 ports (8) linked to a partner whose maximum is 4
                        // yields 4.
                        if ((!object.ReferenceEquals(participant.Controllable,_cpValue)) && (participant.Controllable.type == typeof(ControlParameter)))
                        {
                            if ((uint)((ControlParameter)participant.Controllable).MaxSelectionCount < maxCount)
                            {
                                maxCount = (uint)((ControlParameter)participant.Controllable).MaxSelectionCount;
                            }
                        }
                    }
                }
                return maxCount;
            }
        }
        public uint PortCount
        {
            get
            {
                // Counts only the port list, so a control whose single input sits in
                // _cpReadOnlyInput reports 0.
                return (uint)_cplReadOnlyInputs.Count;
            }
            set
            {
                Logger.log(ElsalixException.Severity.SEVERITY_WARN, COMPONENT, CLASSNAME,
                           MethodBase.GetCurrentMethod().Name, "", value.ToString());

                // Refused while isEditEnabled is false, the same as the other selector setters.
                if (!IsEditEnabled)
                {
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN,
                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name,
                        new InvalidOperationException());
                }

                bool started = MessageBuilder.StartMessage();

                // portsToChange is positive for growth and negative for shrinking; going from 2 to
                // 4 ports gives 2.
                uint currentSelectionCount = SelectionCount;
                int currentPortCount = _cplReadOnlyInputs.Count;
                int portsToChange = (int)value - currentPortCount;

                // While adding/deleting ports, the link needs to be in OneOf mode. (It gets put back to current mode
                //  at the end of this method, using setSelectorType.) Need to do the following to enable the change:
                //  -Set in/exclude value to zero.
                //  -Update links
                //  -Update config message

                if ((currentPortCount == 1) && (portsToChange > 0))
                {
                    // Growing from a single port first resets the value to 0, matching the switch
                    // to OneOf further down.
                    _cpValue.setValue(0);
                }

                // The device sync, control and link messages are queued before any port changes.
                MessageBuilder.AddWriteMessage(_parentDevice.getDeviceSyncMessage());
                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(_parentDevice.DeviceID, this.ControlID));
                updateSelectorLinks();

                if (portsToChange > 0)
                {
                    for (int i = 0; i < portsToChange; i++)
                    {
                        // Each new port needs room below PortCountMax. If the limit is reached
                        // partway, the method throws and the ports already added in this loop
                        // remain.
                        if (PortCountMax > PortCount)
                        {
                                // The new input's position comes from getNextDR4LIPortNumber for
                                // this control's sequence, plus i for each further port in the
                                // same call. Its peripheral parameter id is looked up from that
                                // position.
                                uint nextPort = (uint)_parentList.getNextDR4LIPortNumber(this.Sequence);  // Add inputs below the highest port number if this isn't the first one.
                                uint pPPId = _parentList.getListItemInputPeriphParamId(_parentDevice, (uint)(nextPort + i));
                                // CreateControlParmMessage appends a ReadOnlyInput parameter
                                // message to _controlMessage. The next lines take that last
                                // element as the new port.
                                _configMgr.dbManager.CreateControlParmMessage(ref _controlMessage, ControlParameterType.ReadOnlyInput, pPPId, "ReadOnlyInput", false, ControlTypeID, "null", "null", false);
                                common.messages.model.Device.ControlParameter controlParameter;
                                controlParameter = _controlMessage.controlParameters[_controlMessage.controlParameters.Count - 1];
                                ControlParameter inputPort = new ControlParameter(_configMgr, controlParameter, this);
                                _cplReadOnlyInputs.Add(inputPort);
                                _parentList.checkAddControlEnabled();
                        }
                        else
                        {
                            // Reached when the port count would exceed PortCountMax.
                            throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                                        COMPONENT, CLASSNAME, "PortCount: set", "value = " + value);
                        }
                    }
                    // The minimum and maximum are recomputed from the new port count before the
                    // selection count is set to the maximum.
                    RaisePropertyChanged("SelectionCountMin");
                    RaisePropertyChanged("SelectionCountMax");
                    if (currentPortCount == 1)
                    {
                        setSelectorType(SelectorType.OneOf);
                    }
                    // The selection count is always driven to the new maximum; for example, OneOf
                    // with 4 ports gives 4 selections.
                    setSelectionCount(SelectionCountMax);
                } 
                else if (value > 0)
                {
                    // Ports are removed from the highest index down to the requested count; going
                    // from 4 to 2 removes index 3, then index 2. Each one is deleted from the
                    // database, deleted as an object, and dropped from both the list and the
                    // config map.
                    for (int i = currentPortCount - 1; i >= (int)value; i--)
                    {
                        uint pPID = _cplReadOnlyInputs[i].ControlParameterID;
                        _configMgr.dbManager.DeleteControlParameter(pPID);
                        _cplReadOnlyInputs[i].Delete();
                        _cplReadOnlyInputs.RemoveAt(i);
                        _configMgr.ControlParameters.Remove(pPID);
                    }
                    _parentList.checkAddControlEnabled();
                    RaisePropertyChanged("SelectionCountMin");
                    RaisePropertyChanged("SelectionCountMax");
                    // Shrinking to one port switches the selector back to Binary, whose maximum
                    // for one port is 2^1 = 2.
                    if (value == 1)
                    {
                        setSelectorType(SelectorType.Binary);
                    }
                    // When value equals the current count, this branch also runs: the loop removes
                    // nothing, but the selection count is still reset to the maximum.
                    setSelectionCount(SelectionCountMax);
                }
                else
                {
                    // Zero ports is never allowed.
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR, 
                                        COMPONENT, CLASSNAME, "PortCount: set", "value = " + value);
                }
                // Port numbers across the list are reassigned, and link exclusivity is rechecked,
                // before the batch is sent.
                _parentList.setPorts();
                checkSelectorLinks();
                MessageBuilder.SendMessage(_configMgr, started);
            }
        }

        public uint PortCountMin
        {
            // At least one port is always required.
            get { return 1; }
        }

        public uint PortCountMax
        {
            get 
            {
                // The budget starts at 8, or at 2 for GPIOPULLUP and GPIORELAY, or 3 for XLR. Each
                // other control in the device control's first list then takes its share: a
                // Selector takes its PortCount, anything else takes 1. For example, an XLR with
                // one other Toggle leaves 3 - 1 = 2.
                uint total = 8;  // max Selector ports
                if ((_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIOPULLUP) ||
                    (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY))
                {
                    total = 2;
                }
                else if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.XLR)
                {
                    total = 3;
                }
                // Only the first control list of the parent device control is counted.
                foreach (Control control in _parentDeviceControl.Controls[0])
                {
                    if (!object.ReferenceEquals(control, this)) // subtract other places
                    {
                        if (control.ControlTypeID == ControlType.Selector)
                        {
                            total -= control.PortCount;
                        }
                        else
                        {
                            total--;
                        }
                    }
                }
                return total;
            }
        }

        public bool IsEditEnabled
        {
            // Recomputed on every read, since it depends on the current links and switch type.
            get { return isEditEnabled(); }
        }

        public ObservableCollection<int> Ports
        {
            get { return _ports; }
        }

        public PresetList Presets
        {
            get 
            {
                return _presets;
            }
        }

        public Preset ActivePreset
        {
            get
            {
                return _activePreset;
            }
            set
            {
                _activePreset = value;
                RaisePropertyChanged("ActivePreset");
            }
        }

        public int Number
        {
            get
            {
                // The control number is stored on the value parameter.
                return (int)Value.Number;
            }
            set
            {
                Logger.log(ElsalixException.Severity.SEVERITY_WARN, COMPONENT, CLASSNAME,
                           MethodBase.GetCurrentMethod().Name, "", value.ToString());

                // Only 0 to 999 is accepted. setNumber then also requires the number to be unique
                // in the database.
                if ((value < 0) || (value > 999))
                {
                    throw new ArgumentOutOfRangeException();
                }
                setNumber((uint)value);
            }
        }

        public ObservableRenamable ParentDevice
        {
            get { return _parentDevice; }
        }

        public DeviceControl ParentDeviceControl
        {
            get { return _parentDeviceControl; }
        }

        public bool IsThirdParty
        {
            get
            {
              // True only when the parent device control is a CONTROLSINK.
              if ( ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.CONTROLSINK )
              {
                    return true;
              }
              else
              {
                    return false;
              }
            }
        }
      
        public string Color
        {
            get
            {
                // The getter dereferences the foreground color parameter without a null test, so
                // it needs that parameter to exist.
                return _cpForegroundColor.Value.ToString();
            }
            set
            {
                // The setter skips the write when the parameter is absent, but it raises the
                // change notification either way.
                if (_cpForegroundColor != null) { 
                    _cpForegroundColor.Value = value;
                }
                RaisePropertyChanged("Color");
            }
        }

        public string ItemColor
        {
            get
            {
                return _cpItemColor.Value.ToString();
            }
            set
            {
                if (_cpItemColor != null)
                {
                    _cpItemColor.Value = value;
                }
                RaisePropertyChanged("ItemColor");
            }
        }

        public LineStyle LineStyle
        {
            get
            {
                // For these controls, the value parameter holds the line style as an int. Without
                // a value parameter the style reads as None.
                if (_cpValue != null)
                {
                    return (LineStyle)Convert.ToInt32(_cpValue.Value);
                }
                return LineStyle.None;
            }
            set
            {
                if (_cpValue != null)
                {
                    _cpValue.Value = (int)value;
                }
                RaisePropertyChanged("LineStyle");
            }
        }

        public bool ColorUseTheme
        {
            get
            {
                if (_cpElements != null)
                {
                    // Tests the ItemForegroundUseTheme bit of the Elements bit field. Without an
                    // Elements parameter it reads false.
                    RAD26ElementBits elements = (RAD26ElementBits)Convert.ToInt32(_cpElements.Value);
                    return elements.HasFlag(RAD26ElementBits.ItemForegroundUseTheme);                        
                }
                return false;
            }
            set
            {
                // Sets or clears only this bit with |= or &= ~, then writes the whole field back
                // as an int, so other element bits keep their state.
                RAD26ElementBits elements = (RAD26ElementBits)Convert.ToInt32(_cpElements.Value);
                if (value)
                {
                    elements |= RAD26ElementBits.ItemForegroundUseTheme;
                }
                else
                {
                    elements &= ~RAD26ElementBits.ItemForegroundUseTheme;
                }
                _cpElements.Value = (int)elements;
                RaisePropertyChanged("ColorUseTheme");
            }
        }

        public bool ItemColorUseTheme
        {
            get
            {
                if (_cpElements != null)
                {
                    RAD26ElementBits elements = (RAD26ElementBits)Convert.ToInt32(_cpElements.Value);
                    return elements.HasFlag(RAD26ElementBits.SelItemForegroundUseTheme);
                }
                return false;
            }
            set
            {
                RAD26ElementBits elements = (RAD26ElementBits)Convert.ToInt32(_cpElements.Value);
                if (value)
                {
                    elements |= RAD26ElementBits.SelItemForegroundUseTheme;
                }
                else
                {
                    elements &= ~RAD26ElementBits.SelItemForegroundUseTheme;
                }
                _cpElements.Value = (int)elements;
                RaisePropertyChanged("ItemColorUseTheme");
            }
        }

        internal void Clear()
        {
            // Empties the in-memory selections and presets and notifies listeners, without
            // touching the database or the id maps.
            _controlSelections.Clear();
            _presets.Clear();
            RaiseObjectDeleted(this);
        }

        internal void ChangeTypeNonDestructive(ControlType controlType)
        {
            if (controlType != this.ControlTypeID)
            {
                //Find current control parameter in list.
                common.messages.model.Device.ControlParameter protoCP = null;
                // Finds the value parameter's message by id. Only the value parameter is replaced;
                // Label, Enabled and every other parameter stay as they are.
                foreach (common.messages.model.Device.ControlParameter cp in _controlMessage.controlParameters)
                {
                    if (cp.controlParameterId == this._cpValue.ControlParameterID)
                    {
                        protoCP = cp;
                        break;
                    }
                }

                //Remove current CP from protoBuf.
                _controlMessage.controlParameters.Remove(protoCP);

                //Remove current CP from configMgr.
                _configMgr.ControlParameters.Remove(this._cpValue.ControlParameterID);

                //Remove from database.
                _configMgr.dbManager.DeleteControlParameter(this._cpValue.ControlParameterID);

                //Deletes current CP.
                _cpValue.Delete();

                //Create new CP message for database (source and destination device have a value parameter with
                //a different type than the parent control).
                _configMgr.dbManager.CreateControlParmMessage(ref _controlMessage, (ControlParameterType)controlType, 0, "Value", true, controlType, "null", "0", true);

                //Instantiate new CP, add to this Control.
                common.messages.model.Device.ControlParameter newProtoCP;
                // CreateControlParmMessage appended the new value parameter message, so the last
                // element is taken. Its parameter type was formed by casting the ControlType value
                // directly to ControlParameterType.
                newProtoCP = _controlMessage.controlParameters[_controlMessage.controlParameters.Count - 1];

                // A new ControlParameter wraps that message and becomes the control's value.
                _cpValue = new ControlParameter(_configMgr, newProtoCP, this);

                //Update value in control message.
                _controlMessage.controlType = (uint)controlType;

                //Change type of "Value" (parameter) while leaving value of type on control.

                if (controlType == ControlType.Selector)
                {
                    // A control changed to a Selector gets two selections, "Inactive" and
                    // "Active", and a selection count of 2.
                    ControlSelection.CreateControlSelection(_configMgr, this, "Inactive");
                    ControlSelection.CreateControlSelection(_configMgr, this, "Active");
                    _cpValue.SelectionCount = 2;
                }

                // The database row and the host message are refreshed only after the parameter
                // swap and the type change are complete.
                _configMgr.dbManager.UpdateControl(_controlMessage);

                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(((Device)ParentDevice).DeviceID, this.ControlID));
                RaisePropertyChanged("ControlTypeID");
                RaisePropertyChanged("Value");
            }
        }


        internal static string getControlTypeString(ControlType controlType)
        {
            switch (controlType)
            {
                case ControlType.Uncontrollable:
                    return "Uncontrollable";
                case ControlType.Level:
                    return "Level";
                case ControlType.Selector:
                    return "Selector";
                case ControlType.Toggle:
                    return "Toggle";
                case ControlType.Command:
                    return "Command";
                case ControlType.Label:
                    return "Label";
                // Line reports as "Separator". Every other listed type returns its enum name, and
                // setType uses these strings for typename and default names.
                case ControlType.Line:
                    return "Separator";
                case ControlType.DisplayParms:
                    return "DisplayParms";
                // Any type not listed, such as an unknown numeric value, throws.
                default: 
                    throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR, 
                                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Unexpected controlType="+controlType);
            }
        }

        // Parameters:
        //  targetSequence - The position (Sequence) the control should have if swap were done multiple times.
        //                   - Used in UndoRemove - Undoing a remove, all moves are done first, then all swaps are done,
        //                     so need to remove them produce the same results.
        //  controlToBeDeleted - The control ID of this control if it is to be deleted.
        internal void swap(uint targetSequence, uint controlToBeDeleted)
        {
            //Lower sequence moves down. Higher sequence moves up.

            //This control moving down, target needs to move up.

            uint sequence = this.Sequence;

            //If Control needs to move down, swap moves it past its peer, replacing its position in sequence.
            //If Control needs to move up, starts one position above its current location, and swaps
            //with its peer, pushing peer back to the current Control's location.
            Control targetControl = _parentList[(int)targetSequence];

            // Save off old types
            ControlType oldType = this.ControlTypeID;
            // Exchanges this control with the one at targetSequence in _parentList. The steps are:
            // update the HOST type slots, queue messages, snapshot both controls' values, remap
            // both controls' peripheral parameters and inputs, restore the values, persist the
            // parameter mappings, move the lock, then swap the sequences and list positions.
            ControlType oldTargetType = targetControl.ControlTypeID;

            //Save old values.
            bool oldBoolValue           = false; //0
            // The values are snapshotted before remapping, because remapping points each parameter
            // at the other position's peripheral parameter.
            int oldSelectorValue        = 0;     //1
            float oldLevelValue         = 0.0f;  //2
            uint oldInputCount          = 0;

            // Under a HOST device control, each position's list-item type slot receives the type
            // of the control that will occupy it. A slot id of 0 means that position has no type
            // slot.
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.HOST)
            {
                // The slot at this control's current position gets the target's old type.
                uint curPeriphParamId = _parentList.getListItemTypePeriphParamId(_parentDevice, sequence);

                if (curPeriphParamId != 0)
                {
                    PeripheralParameter ctrlTypePP = _configMgr.PeripheralParameters[curPeriphParamId];
                    // When both controls are Selectors, writing Selector over Selector would
                    // change nothing. So the slot is first set to 0 and flushed in its own
                    // message, and a new batch is started before the type is written back.
                    if ((oldTargetType == ControlType.Selector) && (oldTargetType == oldType))
                    {
                        ctrlTypePP.setValue(0);
                        MessageBuilder.SendMessage(_configMgr, true);
                        MessageBuilder.StartMessage();
                    }
                    ctrlTypePP.IntegerValue = (int)oldTargetType;
                }
                curPeriphParamId = _parentList.getListItemTypePeriphParamId(_parentDevice, targetSequence);

                if (curPeriphParamId != 0)
                {
                    PeripheralParameter ctrlTypePP = _configMgr.PeripheralParameters[curPeriphParamId];
                    // The target's slot gets this control's old type, or 0 when the target is the
                    // control being deleted.
                    if (controlToBeDeleted == targetControl.ControlID)
                    {
                        ctrlTypePP.IntegerValue = 0;
                    }
                    else {

                        if ((oldType == ControlType.Selector) && (oldTargetType == oldType))
                        {
                            ctrlTypePP.setValue(0);
                            MessageBuilder.SendMessage(_configMgr, true);
                            MessageBuilder.StartMessage();
                        }
                        ctrlTypePP.IntegerValue = (int)oldType;
                    }
                }
            }

            // When the target holds the lock, both control messages are queued, target first.
            // Otherwise this control's message is skipped when it is the one being deleted.
            if ((targetControl._cpLock != null))
            {
                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(targetControl.parentList.ParentDevice.DeviceID, targetControl.ControlID));
                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(this.parentList.ParentDevice.DeviceID, this.ControlID));
            }
            else
            {
                if (ControlID != controlToBeDeleted)
                {
                    MessageBuilder.AddWriteMessage(ControlList.getControlMessage(this.parentList.ParentDevice.DeviceID, this.ControlID));
                }
                MessageBuilder.AddWriteMessage(ControlList.getControlMessage(targetControl.parentList.ParentDevice.DeviceID, targetControl.ControlID));
            }

            // Read-only controls additionally queue a read of their value parameter.
            if (ReadOnly && ControlID != controlToBeDeleted)
            {
                MessageBuilder.AddWriteMessage(_parentList.getControlParamReadMessage(this.ControlID, this.Value.ControlParameterID));
            }

            if (targetControl.ReadOnly)
            {
                MessageBuilder.AddWriteMessage(targetControl.parentList.getControlParamReadMessage(targetControl.ControlID, targetControl.Value.ControlParameterID));
            }

            //Input
            if (Input != null)
            {
                // A single input counts as one port. Otherwise the port list's size is used, so a
                // Selector with 3 ports counts 3 and a control with neither counts 0.
                oldInputCount = 1;
            } else if (_cplReadOnlyInputs != null) {
                oldInputCount = (uint)_cplReadOnlyInputs.Count;
            }

            if ((Value != null) && (Value.Value != null))
            {
                // Only Toggle, Selector and Level values are snapshotted, as bool, int and float
                // respectively. Other types restore nothing.
                switch (oldType)
                {
                    case ControlType.Toggle:
                        oldBoolValue = (bool)Value.Value;
                        break;
                    case ControlType.Selector:
                        oldSelectorValue = Convert.ToInt32(Value.Value);
                        break;
                    case ControlType.Level:
                        oldLevelValue = (float)Value.Value;
                        break;
                    default:
                        break;
                }
            }

            // When no label is set, an empty string is restored.
            string oldLabel = string.Empty;
            if (Label.Value != null)
            {
                oldLabel = Label.Value.ToString();
            }

            // When no enabled value is set, true is restored.
            bool oldEnabled  = true;
            if (Enabled.Value != null)
            {
                oldEnabled = (bool)Enabled.Value;
            }

            //Save old values for the target control (So we can swap them if needed.)
            bool oldTargetBoolValue     = false;
            int oldTargetSelectorValue  = 0;
            float oldTargetLevelValue   = 0.0f;
            uint oldTargetInputCount = 0;

            //Input
            if (targetControl.Input != null)
            {
                oldTargetInputCount = 1;
            }
            else if (targetControl._cplReadOnlyInputs != null)
            {
                oldTargetInputCount = (uint)targetControl._cplReadOnlyInputs.Count;
            }

            if ((targetControl.Value != null) && (targetControl.Value.Value != null))
            {
                switch (oldTargetType)
                {
                    case ControlType.Toggle:
                        oldTargetBoolValue = (bool)targetControl.Value.Value;
                        break;
                    case ControlType.Selector:
                        oldTargetSelectorValue = Convert.ToInt32(targetControl.Value.Value);
                        break;
                    case ControlType.Level:
                        oldTargetLevelValue = (float)targetControl.Value.Value;
                        break;
                    default:
                        break;
                }
            }
            
            string oldTargetLabel = string.Empty;
            if (targetControl.Label.Value != null)
            {
                oldTargetLabel = targetControl.Label.Value.ToString();
            }

            bool oldTargetEnabled  = true;
            if (targetControl.Enabled.Value != null)
            {
                oldTargetEnabled = (bool)targetControl.Enabled.Value;
            }

            //Re-Map "this" Control's periph params.
            if (Label != null)
            {
                // This control's Label, Enabled and Value are remapped to the target position.
                Label.remapPeriphParam(targetSequence);
            }

            if (Enabled != null)
            {
                Enabled.remapPeriphParam(targetSequence);
            }

            if (Value != null)
            {
                Value.remapPeriphParam(targetSequence);
            }
            if (oldInputCount > 0)
            {
                // Inputs shift by the other control's port count. For example, a control at 3
                // swapping with a 3-port Selector at 2 moves up, so its inputs shift by -3.
                if (sequence > targetSequence)
                {
                    moveInputsUp(oldTargetInputCount);
                }
                else
                {
                    moveInputsDown(oldTargetInputCount);
                }
            }

            //Re-Map targetControl's periph params.
            if (targetControl.Label != null)
            {
                // The target takes over this control's old position, and its inputs shift by this
                // control's port count in the opposite direction.
                targetControl.Label.remapPeriphParam(sequence);
            }

            if (targetControl.Enabled != null)
            {
                targetControl.Enabled.remapPeriphParam(sequence);
            }

            if (targetControl.Value != null)
            {
                targetControl.Value.remapPeriphParam(sequence);
            }
            if (oldTargetInputCount > 0)
            {
                if (targetSequence > sequence)
                {
                    targetControl.moveInputsUp(oldInputCount);
                }
                else
                {
                    targetControl.moveInputsDown(oldInputCount);
                }
            }

            //There's some weirdness if one of the two swapped controls is the one that needs to be
            //Deleted - after that happens, the Peripheral parameters of the alive control are screwed up
            //and can't be set.
            if (ControlID != controlToBeDeleted)
            {
                //CP Values may have been mapped to a different PP (meaning the value had to be read from the value in the PP, which will
                //create data constraint errors when trying to write the value back to the PP). Need to set value back, but only if the Value
                //was found in a PP really (as opposed to just being set with the default param values because nothing was found in the PP).
                if (!ReadOnly && (Value != null) && (Value.Value != null) && (Value.PeripheralParameter != null))
                {
                    // Old values are pushed into the newly mapped peripheral parameters with
                    // setValue. This happens only for writable controls whose value was read from
                    // a peripheral parameter, and never for the control being deleted.
                    switch (oldType)
                    {
                        case ControlType.Toggle:
                            Value.setValue(oldBoolValue);
                            break;
                        case ControlType.Selector:
                            Value.setValue(oldSelectorValue);
                            break;
                        case ControlType.Level:
                            Value.setValue(oldLevelValue);
                            break;
                        default:
                            break;
                    }
                }   
                
                //Label, and Enabled went through a different mapping operation, so only set if they're found
                //in a PP.
                if ((Label != null) && (Label.PeripheralParameter != null))
                {
                    Label.setValue(oldLabel);
                }

                if ((Enabled != null) && (Enabled.PeripheralParameter != null))
                {
                    Enabled.setValue(oldEnabled);
                }
            }
            if (targetControl.ControlID != controlToBeDeleted)
            {
                //Same as above for target control.
                if (!targetControl.ReadOnly && (targetControl.Value != null) && (targetControl.Value.Value != null) && (targetControl.Value.PeripheralParameter != null))
                {
                     switch (oldTargetType)
                     {
                        case ControlType.Toggle:
                            targetControl.Value.setValue(oldTargetBoolValue);
                            break;
                        case ControlType.Selector:
                            targetControl.Value.setValue(oldTargetSelectorValue);
                            break;
                        case ControlType.Level:
                            targetControl.Value.setValue(oldTargetLevelValue);
                            break;
                        default:
                            break;
                    }
                }   
                //Label, and Enabled went through a different mapping operation, so only set if they're found
                //in a PP.
                if ((targetControl.Label != null) && (targetControl.Label.PeripheralParameter != null))
                {
                    targetControl.Label.setValue(oldTargetLabel);
                }

                if ((targetControl.Enabled != null) && (targetControl.Enabled.PeripheralParameter != null))
                {
                    targetControl.Enabled.setValue(oldTargetEnabled);
                }
			}
            
            //Update (parameters link PPi to CPi - PPi isn't changing here, but the controls
            //(and therefor current params) have changed.) Note this gets PARAMETERS linked to periph params,
            //have no relationship with CP <--> PP mapping.
            if (Input != null)
            {
                // Persists which peripheral parameter each parameter of this control now points
                // at.
                _configMgr.dbManager.UpdateControlParamPeriphParam(Input.CPMessage);
            }

            if (Value != null)
            {
                _configMgr.dbManager.UpdateControlParamPeriphParam(Value.CPMessage);
            }

            _configMgr.dbManager.UpdateControlParamPeriphParam(Label.CPMessage);
            _configMgr.dbManager.UpdateControlParamPeriphParam(Enabled.CPMessage);

            if (targetControl.Input != null)
            {
                _configMgr.dbManager.UpdateControlParamPeriphParam(targetControl.Input.CPMessage);
            }

            if (targetControl.Value != null)
            {
                _configMgr.dbManager.UpdateControlParamPeriphParam(targetControl.Value.CPMessage);
            }

            _configMgr.dbManager.UpdateControlParamPeriphParam(targetControl.Label.CPMessage);
            _configMgr.dbManager.UpdateControlParamPeriphParam(targetControl.Enabled.CPMessage);

            // The port inputs of both controls are persisted too, because moveInputs may have
            // repointed them.
            foreach (ControlParameter inputPort in _cplReadOnlyInputs)
            {
                _configMgr.dbManager.UpdateControlParamPeriphParam(inputPort.CPMessage);
            }

            foreach (ControlParameter inputPort in targetControl._cplReadOnlyInputs)
            {
                _configMgr.dbManager.UpdateControlParamPeriphParam(inputPort.CPMessage);
            }

            //Only one of the two controls can have a lock
            //Unlock
            if (Lock != null)
            {
                // Target.Lock is assigned first. The null setter that follows needs this._cpLock
                // still set in order to find the parameter message to remove.
                targetControl.Lock = Lock;
                this.Lock = null;
                targetControl.Lock.ParentControl = targetControl;
                _configMgr.dbManager.UpdateControlParamControlID(targetControl.Lock.CPMessage);

            }
            else if (targetControl.Lock != null)
            {
                // The mirror case moves the lock from the target to this control, with the same
                // ordering.
                Lock = targetControl.Lock;
                targetControl.Lock = null;
                Lock.ParentControl = this;
                _configMgr.dbManager.UpdateControlParamControlID(Lock.CPMessage);
            }

            // The sequences are exchanged and persisted. Then the list entry is moved from the old
            // index to the target index.
            setSequence(targetSequence);
            targetControl.setSequence(sequence);
            _parentList.Move((int)sequence, (int)targetSequence);
        }

        // Delete the control that Deletes eveything tied to it
        internal void remove(bool deletingDevice)
        {
            // The control and each of its parameters are unregistered from the config manager's id
            // maps first.
            _configMgr.Controls.Remove(this.ControlID);

            if (_cpEnabled != null) _configMgr.ControlParameters.Remove(this._cpEnabled.ControlParameterID);
            if (_cpValue != null)   _configMgr.ControlParameters.Remove(this._cpValue.ControlParameterID);
            if (_cpLabel != null)   _configMgr.ControlParameters.Remove(this._cpLabel.ControlParameterID);

            if (_cpToggleType       != null) _configMgr.ControlParameters.Remove(_cpToggleType.ControlParameterID);
            if (_cpBinary           != null) _configMgr.ControlParameters.Remove(_cpBinary.ControlParameterID);
            if (_cpReadOnlyInput    != null) _configMgr.ControlParameters.Remove(_cpReadOnlyInput.ControlParameterID);
            if (_cpLock             != null) _configMgr.ControlParameters.Remove(_cpLock.ControlParameterID);
            if (_cpSelectionCount   != null) _configMgr.ControlParameters.Remove(_cpSelectionCount.ControlParameterID);

            if (_cpActivate         != null) _configMgr.ControlParameters.Remove(_cpActivate.ControlParameterID);
            if (_cpDeactivate       != null) _configMgr.ControlParameters.Remove(_cpDeactivate.ControlParameterID);

            if (_cpForegroundColor  != null) _configMgr.ControlParameters.Remove(_cpForegroundColor.ControlParameterID);
            if (_cpBackgroundColor  != null) _configMgr.ControlParameters.Remove(_cpBackgroundColor.ControlParameterID);
            if (_cpScreenColor      != null) _configMgr.ControlParameters.Remove(_cpScreenColor.ControlParameterID);
            if (_cpItemColor        != null) _configMgr.ControlParameters.Remove(_cpItemColor.ControlParameterID);
            if (_cpTheme            != null) _configMgr.ControlParameters.Remove(_cpTheme.ControlParameterID);
            if (_cpFontSize         != null) _configMgr.ControlParameters.Remove(_cpFontSize.ControlParameterID);
            if (_cpAuxMono          != null) _configMgr.ControlParameters.Remove(_cpAuxMono.ControlParameterID);
            if (_cpAmpMute          != null) _configMgr.ControlParameters.Remove(_cpAmpMute.ControlParameterID);
            if (_cpLineMute         != null) _configMgr.ControlParameters.Remove(_cpLineMute.ControlParameterID);
            if (_cpHeadphoneMute    != null) _configMgr.ControlParameters.Remove(_cpHeadphoneMute.ControlParameterID);

            if (_cpElements         != null) _configMgr.ControlParameters.Remove(_cpElements.ControlParameterID);

            // Each port input is unregistered as well.
            if (_cplReadOnlyInputs.Count > 0)
            {
                foreach (ControlParameter inputPort in _cplReadOnlyInputs) {
                    _configMgr.ControlParameters.Remove(inputPort.ControlParameterID);
                }
            }

            // The control is removed from the parent device's map. Then it is taken out of every
            // preset, walking from the end so the loop stays valid if removeControl also shrinks
            // _presets.
            _parentDevice.Controls.Remove(this.ControlID);

            for (int j = _presets.Count - 1; j >= 0; j--)
            {
                _presets[j].removeControl(this, false);
            }

            // An ops message is built: a SET_UPDATE for the parent device that lists only this
            // control id.
            common.messages.ops.Device.Control   ctrldev  = new common.messages.ops.Device.Control();
            ctrldev.controlId           = this.ControlID;

            common.messages.ops.Device      dev     = new common.messages.ops.Device();
            dev.action       = common.messages.ops.Device.Action.SET_UPDATE;
            dev.deviceId     = this._parentDevice.DeviceID;
            dev.controls.Add(ctrldev);
            
            common.messages.ops.OpsMessage        om      = new common.messages.ops.OpsMessage();
            om.messageType  = common.messages.ops.OpsMessage.MessageType.DEVICES;
            om.devices.Add(dev);
            // When the whole device is being deleted, this per-control message is not queued.
            if (!deletingDevice)
            {
                MessageBuilder.AddWriteMessage(om);
            }

            // CONTROLSINK and EVENTS controls are removed directly from their own list. They are
            // also removed from the configured host's matching list, chosen by model index.
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.CONTROLSINK)
            {
                _parentList.Remove(this);
                uint hostModelControlIndex;

                // For example, a sink on a HAL3 uses host index 1, and one on a HAL4 uses index 0.
                // Any other model throws after the ops message and the list removal have already
                // happened.
                switch ((DeviceModel)_parentDevice.ModelID)
                {
                    case DeviceModel.HAL1:
                    case DeviceModel.HAL2:
                    case DeviceModel.HAL1X:
                        hostModelControlIndex = 2;
                        break;
                    case DeviceModel.HAL3:
                    case DeviceModel.HAL3s:
                        hostModelControlIndex = 1;
                        break;
                    case DeviceModel.HAL4:
                        hostModelControlIndex = 0;
                        break;
                    default:
                        throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN,
                                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Undefined host model");
                }
                // The control is removed from the first list of the first mode of that host device
                // control.
                _configMgr.ConfiguredHost.DeviceControls[hostModelControlIndex][0].Controls[0].Remove(this);

            }
            else if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.EVENTS)
            {
                // EVENTS use the next host index up: 3, 2 or 1 for the same model groups.
                _parentList.Remove(this);
                uint hostModelControlIndex;

                switch ((DeviceModel)_parentDevice.ModelID)
                {
                    case DeviceModel.HAL1:
                    case DeviceModel.HAL2:
                    case DeviceModel.HAL1X:
                        hostModelControlIndex = 3;
                        break;
                    case DeviceModel.HAL3:
                    case DeviceModel.HAL3s:
                        hostModelControlIndex = 2;
                        break;
                    case DeviceModel.HAL4:
                        hostModelControlIndex = 1;
                        break;
                    default:
                        throw new ElsalixException(ElsalixException.Severity.SEVERITY_WARN,
                                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Undefined host model");
                }
                _configMgr.ConfiguredHost.DeviceControls[hostModelControlIndex][0].Controls[0].Remove(this);

            }
            else
            {
                // Any other control is bubbled to the end through swaps. In a list of 4, a control
                // at 1 swaps with 2, then with 3, and the last entry is dropped.
                for (int i = (int)Sequence; i < (_parentList.Count - 1); i++)
                {
                    _parentList[i].swap((uint)(i + 1), this.ControlID);
                }
                // After the swaps, the deleted control is the last entry in the list.
                _parentList.RemoveAt(_parentList.Count - 1);
            }
           
            // The database row is left alone when the whole device is being deleted.
            if (!deletingDevice)
            {
                _configMgr.dbManager.DeleteControl(_controlMessage.controlId);
            }
            // Every parameter object is deleted, including each port input.
            if (this._cpEnabled != null)        this._cpEnabled.Delete();
            if (this._cpLabel != null)          this._cpLabel.Delete();
            if (this._cpValue != null)          this._cpValue.Delete();
            if (_cpToggleType != null)          _cpToggleType.Delete();
            if (_cpBinary != null)              _cpBinary.Delete();
            if (_cpReadOnlyInput != null)       _cpReadOnlyInput.Delete();
            if (_cpLock != null)                _cpLock.Delete();
            if (_cpSelectionCount != null)      _cpSelectionCount.Delete();

            if (_cplReadOnlyInputs != null && _cplReadOnlyInputs.Count > 0) 
            {
                foreach (ControlParameter pin in _cplReadOnlyInputs)
                {
                    pin.Delete();
                }
            }
            
            if (_cpForegroundColor != null)     _cpForegroundColor.Delete();
            if (_cpBackgroundColor != null)     _cpBackgroundColor.Delete();
            if (_cpScreenColor != null)         _cpScreenColor.Delete();
            if (_cpItemColor != null)           _cpItemColor.Delete();
            if (_cpTheme != null)               _cpTheme.Delete();
            if (_cpFontSize != null)            _cpFontSize.Delete();
            if (_cpAuxMono != null)             _cpAuxMono.Delete();
            if (_cpAmpMute != null)             _cpAmpMute.Delete();
            if (_cpLineMute != null)            _cpLineMute.Delete();
            if (_cpHeadphoneMute != null)       _cpHeadphoneMute.Delete();

            if (_cpElements != null)            _cpElements.Delete();

            // Peripheral values are cleared only after the parameters are deleted. The value and
            // input slots are cleared only for writable controls.
            if (this._cpEnabled != null && this._cpEnabled.PeripheralParameter != null)
                this._cpEnabled.PeripheralParameter.clearValue(true);

            if (this._cpLabel != null && this._cpLabel.PeripheralParameter != null)
                this._cpLabel.PeripheralParameter.clearValue(true);

            // A read-only control keeps its value and input peripheral values.
            if (this._cpValue != null && this._cpValue.PeripheralParameter != null && !this.ReadOnly)
                this._cpValue.PeripheralParameter.clearValue(true);

            // Input
            if (_cpReadOnlyInput != null && _cpReadOnlyInput.PeripheralParameter != null && !this.ReadOnly)
                _cpReadOnlyInput.PeripheralParameter.clearValue(true);

            if (_cplReadOnlyInputs != null && _cplReadOnlyInputs.Count > 0)
            {
                if (!this.ReadOnly)
                {
                    foreach (ControlParameter pin in _cplReadOnlyInputs)
                    {
                        pin.PeripheralParameter.clearValue(true);
                    }
                }
                // The port list is emptied whether or not its peripheral values were cleared.
                _cplReadOnlyInputs.Clear();
            }

            if (_cpActivate != null)
                _cpActivate.Delete();

            if (_cpDeactivate != null)
                _cpDeactivate.Delete();
            // Ports are reassigned only when the device itself survives.
            if (!deletingDevice)
            {
                _parentList.setPorts();
            }
            if (_parentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.HOST)
            {
                // For a HOST control, the swaps above left it at the last index, so that
                // position's type slot is the one reset to 0.
                uint host_marked = _parentList.getListItemTypePeriphParamId(_parentDevice, Sequence);
                if (host_marked != 0)
                {
                    _configMgr.PeripheralParameters[host_marked].IntegerValue = 0;
                }

            }

            // Listeners are told about the deletion last, after every map, list and parameter has
            // been cleaned up.
            RaiseObjectDeleted(this);
        }

        internal void addPreset(Preset preset)
        {
            // Only a positive priority can become active, and a lower number wins. With active
            // priority 3, a new preset of priority 1 takes over; priority 0 never does.
            if (preset.Priority > 0)
            {
                if ((ActivePreset == null) || (preset.Priority < ActivePreset.Priority))
                {
                    ActivePreset = preset;
                }
            }
            // The preset is added to both the list and the message's preset ids, whatever its
            // priority.
            _presets.Add(preset);
            _controlMessage.presetIds.Add(preset.PresetID);
        }

        internal void removePreset(Preset preset)
        {
            // Removes the preset from both the list and the message's preset ids.
            _presets.Remove(preset);
            _controlMessage.presetIds.Remove(preset.PresetID);
        }

        internal void queueSql(string sql)
        {
            // Newer SQL overwrites older, unprocessed SQL. If A, B and C arrive before the
            // processor reads the queue, only C is synced.
            _queueMutex.WaitOne();
            _queuedSql = sql;
            _queueMutex.ReleaseMutex();
            // A background run is started only when none is marked as running.
            if (!_processingQueuedSql)
            {
                _processingQueuedSql = true;
                _queueSqlProcessor.BeginInvoke(
                    null,
                    null);
            }
        }

        private void processQueuedSql()
        {
            // The pending SQL is taken and cleared under the mutex, so text queued during the sync
            // waits for the next pass.
            _queueMutex.WaitOne();
            string sql = _queuedSql;
            _queuedSql = "";
            _queueMutex.ReleaseMutex();

            // Empty SQL skips the database sync.
            if (sql.Length > 0)
            {
                common.messages.model.Device.Control cMessage;
                // SyncControl returns a control message. Only active link ids are applied, for the
                // value, Enabled and mute parameters.
                cMessage = _configMgr.dbManager.SyncControl(_controlMessage.controlId, sql);
                foreach (common.messages.model.Device.ControlParameter cpMessage in cMessage.controlParameters)
                {
                        switch ((ControlParameterType)cpMessage.controlParameterTypeId)
                        {
                            case ControlParameterType.BooleanValue:
                            case ControlParameterType.CommandValue:
                            case ControlParameterType.SelectorValue:
                            case ControlParameterType.LevelValue:
                                _cpValue.SetActiveLink(cpMessage.activeLinkId);
                                break;
                            case ControlParameterType.Enabled:
                                _cpEnabled.SetActiveLink(cpMessage.activeLinkId);
                                // Enabled also takes the synced value, but only when the message
                                // marks it as specified and non-empty.
                                if (cpMessage.valueSpecified && cpMessage.value != string.Empty)
                                {
                                    _cpEnabled.receiveValue(cpMessage.value);
                                }
                                break;

                            case ControlParameterType.AmpMute:
                                _cpAmpMute.SetActiveLink(cpMessage.activeLinkId);
                                break;
                            case ControlParameterType.HeadphoneMute:
                                _cpHeadphoneMute.SetActiveLink(cpMessage.activeLinkId);
                                break;
                            case ControlParameterType.LineMute:
                                _cpLineMute.SetActiveLink(cpMessage.activeLinkId);
                                break;

                            default:
                                break;
                        }
                }
            }
            // The recheck and the flag reset happen under the mutex. If more SQL arrived, the
            // processor starts itself again; otherwise the running flag is cleared.
            _queueMutex.WaitOne();
            sql = _queuedSql;
            if (sql.Length > 0)
            {
                _queueSqlProcessor.BeginInvoke(null,null);
            }
            else
            {
                _processingQueuedSql = false;
            }
            _queueMutex.ReleaseMutex();
        }

        internal void raisePortCountMaxChanged()
        {
            RaisePropertyChanged("PortCountMax");
        }

        internal void raiseIsEditEnabled()
        {
            RaisePropertyChanged("IsEditEnabled");
        }

        internal void raiseSelectionCountMaxChanged()
        {
            // Only Selectors under GPIO, GPIOPULLUP, XLR or GPIORELAY device controls raise the
            // change, since only they compute a port-based maximum.
            if (ControlTypeID == ControlType.Selector)
            {
                switch (_parentDeviceControl.DeviceControlTypeID)
                {
                    case (uint)DeviceControlType.GPIO:
                    case (uint)DeviceControlType.GPIOPULLUP:
                    case (uint)DeviceControlType.XLR:
                    case (uint)DeviceControlType.GPIORELAY:
                        RaisePropertyChanged("SelectionCountMax");
                        break;
                }
            }
        }

        internal common.messages.model.Device.Control ControlMessage
        {
            get
            {
                // Callers get a deep clone, so changing it does not alter this control.
                return ProtoBuf.Serializer.DeepClone<common.messages.model.Device.Control>(_controlMessage);
            }
        }

        internal ControlList parentList
        {
            get { return _parentList; }
            set { _parentList = value; }
        }

        internal ControlParameter ToggleType
        {
            get { return _cpToggleType; }
        }

        internal ControlParameter Binary
        {
            get { return _cpBinary; }
        }

        internal ControlParameter SelectionCountParameter
        {
            get { return _cpSelectionCount; }
        }

        internal ControlParameter Input
        {
            get { return _cpReadOnlyInput; }
        }

        internal ControlParameter Lock
        {
            get { return _cpLock; }
            set 
            {
                //Remove if null
                if (value == null)
                {
                    // Clearing the lock removes the matching parameter message by id, and at most
                    // one message is removed. This reads _cpLock's id, so the lock must be set
                    // before it is cleared.
                    for (int i = 0; i < _controlMessage.controlParameters.Count; i++)
                    {
                        if (_controlMessage.controlParameters[i].controlParameterId == _cpLock.ControlParameterID)
                        {
                            _controlMessage.controlParameters.RemoveAt(i);
                            break;
                        }
                    }
                    _cpLock = null;
                }
                else
                {
                    // A new lock is stamped with this control's id, appended to this message, and
                    // updated against it.
                    _cpLock = value; 
                    common.messages.model.Device.ControlParameter control;
                    control = _cpLock.CPMessage;
                    control.controlId = this.ControlID;
                    _controlMessage.controlParameters.Add(control);
                    // Update receives this control's message after the lock's parameter message
                    // has been appended to it.
                    _cpLock.Update(_controlMessage);
                }
            }
        }

        internal ControlParameterList Pins
        {
            // The same list as the port inputs that PortCount counts.
            get { return _cplReadOnlyInputs; }
        }

        private void setReadOnly(bool value)
        {
            // The value's read-only state and the control's flag change together. Linked
            // participants are then rechecked, since read-only affects whether they may edit.
            this._cpValue.IsReadOnly = value;

            foreach (Link link in this._cpValue.ControlLinks)
            {
                link.checkParticipantsIsEditEnabled();
            }

            _controlMessage.@readonly = value;
            RaisePropertyChanged("ReadOnly");
            
            // Persists through a deep clone of the message.
            _configMgr.dbManager.UpdateControlReadOnly(this.ControlMessage);
        }

        private void setSequence(uint newSequence)
        {
            // Each sequence change is stored in the message, announced, and persisted right away.
            _controlMessage.sequence = newSequence;
            RaisePropertyChanged("Sequence");
            _configMgr.dbManager.UpdateControlSequence(_controlMessage);
        }

        //
        // Name
        //
        private void setName(string newName, bool addToUndo)
        {
            // Validation runs before any database work; an invalid name throws with the reason.
            NameValidation result = NameIsValid(newName);
            if (result != NameValidation.VALID)
                throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                        COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Invalid Name: " + result.ToString());

            //May be equal upper/lowercase versions are now allowed, but only for events and devices.
            if (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.EVENTS)
            {
                // Event controls use the event-name uniquifier. All others are made unique per
                // control type, so the stored name may differ from the one requested.
                newName = _configMgr.dbManager.UniquifyEventName(newName, false);
            }
            else
            {
                newName = _configMgr.dbManager.UniquifyControlName(newName, ControlTypeID, false);
            }

            // The rename SQL is sent synchronously. Nothing local changes unless the reply has no
            // exception message.
            string sql = _configMgr.dbManager.UpdateControlName(_controlMessage.controlId, newName);
            common.messages.Envelope syncMsg = _configMgr.adapter.CreateSyncUpdateMsg(sql);

            if ((_configMgr.adapter.SendSynchMsg(syncMsg).exceptionMessage) == null)
            {
                if (addToUndo)
                {
                    // The undo entry holds two data-only copies, one with the old name and one
                    // with the new. Their Name setters only write their own messages.
                    Control undo = new Control(_configMgr, this);
                    undo.Name = _controlMessage.name;
                    Control redo = new Control(_configMgr, this);
                    redo.Name = newName;
                    _configMgr.AddSimpleEntryToUndoStack(
                                _controlMessage.controlId,
                                Elsalix.ElsalixFrame.Utilities.UndoObjectType.CONTROL,
                                undo,
                                redo,
                                Elsalix.ElsalixFrame.Utilities.UndoOperation.NAME);
                }
                // The local name is updated only after the host has accepted it.
                _controlMessage.name = (string.Copy(newName));
                RaisePropertyChanged("Name");
            }
        }

        // 
        // type
        //
        private void setType(ControlType newType, bool addToUndo)
        {
            // Choosing the current type does nothing.
            if (newType == ControlTypeID)   return;

            // Throw exception if new type is one of the limited number that Points of Access can use
            if (!_parentList.SupportedControlTypes.Contains(newType))
            {
                // The new type must be one the parent list supports.
                throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR, COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Invalid Control Type");
            }

            //Remove all parameters from presets - all of them are being deleted. If controls and parameters are switched in
            //indexes, wrong parameters will be removed from preset.
            for (int i = _presets.Count - 1; i >= 0; i--)
            {
                // The control is taken out of every preset before its parameters are deleted.
                _presets[i].removeControl(this, true);
            }

            //Send off pending messages for this control (Only necessary messages for changing the links that are created upon
            //control creation - Any links made to this control automatically are put into the batch message.)
            MessageBuilder.AddWriteMessage(ControlList.getControlMessage(_parentDevice.DeviceID, this.ControlID));

            // now delete all of the data that controls this control type
            _configMgr.dbManager.DeleteControl(this.ControlID);
            
            // The old control is fully torn down: database row, map entries, list entry, then
            // parameter objects. This object is not reused as the replacement.
            if (this._cpEnabled != null)        _configMgr.ControlParameters.Remove(this._cpEnabled.ControlParameterID);
            if (this._cpLabel != null)          _configMgr.ControlParameters.Remove(this._cpLabel.ControlParameterID);
            if (this._cpValue != null)          _configMgr.ControlParameters.Remove(this._cpValue.ControlParameterID);
            if (this._cpToggleType != null)     _configMgr.ControlParameters.Remove(this._cpToggleType.ControlParameterID);

            if (this._cplReadOnlyInputs.Count > 0)
            {
                foreach (ControlParameter inputPort in _cplReadOnlyInputs)
                {
                     _configMgr.ControlParameters.Remove(inputPort.ControlParameterID);
                }
            }

            if (this._cpBinary != null)         _configMgr.ControlParameters.Remove(this._cpBinary.ControlParameterID);
            if (this._cpSelectionCount != null) _configMgr.ControlParameters.Remove(this._cpSelectionCount.ControlParameterID);
            if (this._cpReadOnlyInput != null)  _configMgr.ControlParameters.Remove(this._cpReadOnlyInput.ControlParameterID);
            if (this._cpLock != null)           _configMgr.ControlParameters.Remove(this._cpLock.ControlParameterID);

            // Unregistered by id from the config manager and the parent device.
            _configMgr.Controls.Remove(this.ControlID);
            _parentDevice.Controls.Remove(this.ControlID); 

            // Removed from the list. The replacement is later inserted at this object's sequence.
            _parentList.Remove(this);

            // The parameter objects are deleted after every map and list entry is gone.
            if (this._cpEnabled != null)        this._cpEnabled.Delete();
            if (this._cpLabel != null)          this._cpLabel.Delete();
            if (this._cpValue != null)          this._cpValue.Delete();
            if (this._cpToggleType != null)     this._cpToggleType.Delete();

            if (this._cplReadOnlyInputs.Count > 0)
            {
                foreach (ControlParameter inputPort in _cplReadOnlyInputs)
                {
                    inputPort.Delete();
                }
            }

            if (this._cpBinary != null)         _cpBinary.Delete();
            if (this._cpSelectionCount != null) _cpSelectionCount.Delete();
            if (this._cpReadOnlyInput != null)  _cpReadOnlyInput.Delete();
            if (this._cpLock != null)           _cpLock.Delete();
            
            // Listeners drop this object; the replacement is a different Control instance.
            RaiseObjectDeleted(this);

            // and save the message
            _controlMessage.action = common.messages.model.Device.Control.ControlAction.NEW;
            // The old message is reused as a NEW control with the new type and its typename
            // string.
            _controlMessage.controlType = (uint)newType;
            _controlMessage.typename = getControlTypeString(newType);

            // rename the control
            if (!_controlMessage.name.StartsWith(((ControlType)_controlMessage.controlType).ToString()))
            {
                // A name that does not start with the new type's enum name is replaced with a
                // unique default. For example, "Level 3" switched to Selector becomes a uniquified
                // "Selector".
                _controlMessage.name = _configMgr.dbManager.UniquifyControlName(getControlTypeString(newType), newType, true);
            }

            // add initial control parms
            // but first clear any old ones from the message
            _controlMessage.controlParameters.Clear();

            // Under GPIO, GPIOPULLUP, XLR, GPIORELAY and CONTACTCLOSURE, Toggle, Command and
            // Selector become read-only. Every other combination is writable.
            switch (ParentDeviceControl.DeviceControlTypeID)
            {
                case (uint)DeviceControlType.GPIO:
                case (uint)DeviceControlType.GPIOPULLUP:
                case (uint)DeviceControlType.XLR:
                case (uint)DeviceControlType.GPIORELAY:
                case (uint)DeviceControlType.CONTACTCLOSURE:
                    // Level and other types under these device controls stay writable.
                    if ((newType == ControlType.Toggle) 
                        || (newType == ControlType.Command) 
                        || (newType == ControlType.Selector))
                    {
                        _controlMessage.@readonly = true;
                    }
                    else
                    {
                        _controlMessage.@readonly = false;
                    }
                    break;
                default:
                    _controlMessage.@readonly = false;
                    break;
            }

            // ControlList.createControl builds the replacement from the reused message, for the
            // parent device control's selected mode.
            Control createdControl = ControlList.createControl(_configMgr, _parentDevice, _parentDeviceControl, _parentDeviceControl.SelectedModeIndex, _parentList, _controlMessage);

            MessageBuilder.AddWriteMessage(ControlList.getControlMessage(_parentDevice.DeviceID, createdControl.ControlID));

            // -  selector controls need to have selection children
            if (newType == ControlType.Selector)
            {
                // A new Selector starts with two selections: "Plug Out" and "Plug In" under
                // GPIORELAY, otherwise "Selection 1" and "Selection 2".
                if (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
                {
                    ControlSelection.CreateControlSelection(_configMgr, createdControl, "Plug Out");
                    ControlSelection.CreateControlSelection(_configMgr, createdControl, "Plug In");
                    
                }
                else
                {
                    ControlSelection.CreateControlSelection(_configMgr, createdControl, "Selection 1");
                    ControlSelection.CreateControlSelection(_configMgr, createdControl, "Selection 2");
                }

                // Under these device control types, the value's selection count is also set to 2.
                if ((_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.CONTROLSOURCE) || 
                    (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.CONTROLDESTINATION) ||
                    (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.STATSDISPLAY) ||
                    (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
                   )
                {
                    createdControl.Value.SelectionCount = 2;
                }
            }

            // The replacement takes the sequence stored in the reused message, which is the old
            // control's place.
            _parentList.Insert((int)this.Sequence, createdControl);

            if ((_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO) ||
                (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIOPULLUP) ||
                (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.XLR) ||
                (_parentList.ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
               )
            {
                _parentList.setPorts();
            }

            // The replacement joins the baseline preset when the manager exists and accepts it.
            if (_configMgr != null && _configMgr.PresetManager != null && _configMgr.PresetManager.BaselinePreset != null && _configMgr.PresetManager.BaselinePreset.CanAddControl(createdControl))
            {
                _configMgr.PresetManager.BaselinePreset.addControl(createdControl, true);
            }

            _parentList.checkAddControlEnabled();
        }

        private void setNumber(uint number)
        {
            // A number already in use throws before anything is sent.
            if (!_configMgr.dbManager.IsControlNumberUnique(number))
            {
                throw new ElsalixException(ElsalixException.Severity.SEVERITY_ERROR,
                    COMPONENT, CLASSNAME, MethodBase.GetCurrentMethod().Name, "Control Number not Unique: " + number);
            }

            // The database SQL and the ops envelope go out together as one synchronous message.
            string sql = _configMgr.dbManager.UpdateControlNumber(ControlID, number);
            common.messages.Envelope ctlNebr = getControlNumberMsg(number, sql);

            // Nothing local changes unless the reply carries no exception message.
            if ((_configMgr.adapter.SendSynchMsg(ctlNebr).exceptionMessage) == null)
            {
                // Value, Enabled and Label all carry the same control number.
                Value.Number = number;     // update value with control number
                Enabled.Number = number; // update enabled with control number
                Label.Number = number;     // update label with control number
                RaisePropertyChanged("Number");
            }
        }

        private common.messages.Envelope getControlNumberMsg(uint number, string sql)
        {
            // create an envelope
            common.messages.Envelope env = new Elsalix.common.messages.Envelope();
            // A raw operational envelope wraps one ops message with a fresh reference id from the
            // adapter.
            env.command = common.messages.Envelope.Command.RAW_MESSAGE;
            env.messageType = common.messages.Envelope.MessageType.OPERATIONAL;

            common.messages.ops.OpsMessage ops = new common.messages.ops.OpsMessage();
            // The reference id is drawn from the adapter for each envelope built.
            ops.refId = _configMgr.adapter.GetNextRefId();
            ops.messageType = common.messages.ops.OpsMessage.MessageType.DEVICES;

            // and add a device
            common.messages.ops.Device dev = new common.messages.ops.Device();
            dev.action = common.messages.ops.Device.Action.SET_UPDATE;
            dev.deviceId = this._parentDevice.DeviceID;

            // and add the control
            common.messages.ops.Device.Control ctl = new common.messages.ops.Device.Control();
            ctl.controlId = this.ControlID;
            ctl.sql = sql;

            // and parameters
            if (Value != null && Value.ControlParameterID > 0)
            {
                // A parameter entry is added only for Value, Label and Enabled, and only when each
                // exists with an id above 0.
                common.messages.ops.Device.Control.Parameter cpv = new Elsalix.common.messages.ops.Device.Control.Parameter();
                cpv.controlParameterId = Value.ControlParameterID;
                ctl.parameters.Add(cpv);
            }

            if (Label != null && Label.ControlParameterID > 0)
            {
                common.messages.ops.Device.Control.Parameter cpl = new Elsalix.common.messages.ops.Device.Control.Parameter();
                cpl.controlParameterId = Label.ControlParameterID;
                ctl.parameters.Add(cpl);
            }

            if (Enabled != null && Enabled.ControlParameterID > 0)
            {
                common.messages.ops.Device.Control.Parameter cpe = new Elsalix.common.messages.ops.Device.Control.Parameter();
                cpe.controlParameterId = Enabled.ControlParameterID;
                ctl.parameters.Add(cpe);
            }

            // add all the merged bits together
            dev.controls.Add(ctl);
            ops.devices.Add(dev);
            env.opsMessages.Add(ops);
            return env;
        }

        private bool isEditEnabled()
        {
            // Controls that are neither a Momentary toggle nor a Selector are always editable.
            bool enabled = true;
            // Fixed and other toggle types skip the link test and stay editable.
            if ((this._controlMessage.controlType == (uint)ControlType.Toggle) && (this._cpToggleType != null) 
                  && (this.SwitchType == SwitchType.Momentary))
            {
                // Edit ability is defined by whether the Value is controlled over an Exclusive link
                foreach (Link link in this._cpValue.ControlLinks)
                {
                    // A Momentary toggle is locked as soon as any link on its value is under
                    // exclusive control.
                    if (link.IsUnderExclusiveControl)
                    {
                        enabled = false;
                        break;
                    }
                }
            }
            else if (this._controlMessage.controlType == (uint)ControlType.Selector)
            {
                // Edit ability is defined by whether the Value can be enabled by at least one Y or X participant in any Non exclusive link
                // Not sufficient to check whether Controllable is dynamic selector, because it could be controlled by a Dynamic Selector in a different device.
                foreach (Link link in this._cpValue.ControlLinks)
                {
                    foreach (Participant participant in link.Participants)
                    {
                        // A Selector is locked when any link has a participant that is not one of
                        // its own parameters and is not a dynamic selector. The inner break leaves
                        // only that link, but the result stays false.
                        if ((participant.ControllableType != typeof(ControlParameter)) || ((ControlParameter)participant.Controllable).ParentControl != this)
                        {
                            if (!participant.Controllable.IsDynamicSelector)
                            {
                                enabled = false;
                                break;
                            }
                        }
                    }
                }
            }

            return enabled;
        }

        // Called when adding or deleting a destination Selector control, and added the addition ControlParameters Below the current Control, offset positions above it.
        private void moveInputsUp(uint pinCount) {
            // A negative offset moves the inputs to earlier port positions.
            moveInputs(-(int)pinCount);
        }

        // Called when adding or deleting a destination Selector control, and added the addition ControlParameters Below the current Control, offset positions below it.
        private void moveInputsDown(uint pinCount)
        {
            moveInputs((int)pinCount);
        }

        // positive offset offsets the inputs after the current control, negative offset offsets the ones before.
        private void moveInputs(int offset) {
            // Port positions are counted by walking the list in order. A Selector advances by its
            // Ports count, or by 1 when that is empty; every other control advances by 1.
            int currentPort = 0;
            foreach (Control currentControl in _parentList)
            {
                if (object.ReferenceEquals(currentControl, this))
                {
                    if (Input != null)
                    {
                        // A single input maps to the position at currentPort + offset. For
                        // example, after a Toggle and a 2-port Selector, currentPort is 3, and an
                        // offset of -1 gives 2.
                        uint nextPort = (uint)(currentPort + offset);
                        uint pPId = _parentList.getListItemInputPeriphParamId(_parentDevice, nextPort);
                        PeripheralParameter targetPP = _configMgr.PeripheralParameters[pPId];
                        Input.PeripheralParameter = targetPP;
                    }
                    else
                    {
                        if (_cplReadOnlyInputs.Count > 0)
                        {
                            // Port inputs take consecutive positions, starting at currentPort +
                            // offset.
                            foreach (ControlParameter inputPort in _cplReadOnlyInputs)
                            {
                                uint nextPort = (uint)(currentPort + offset);
                                uint pPId = _parentList.getListItemInputPeriphParamId(_parentDevice, nextPort);
                                PeripheralParameter targetPP = _configMgr.PeripheralParameters[pPId];
                                inputPort.PeripheralParameter = targetPP;
                                currentPort++;
                            }
                        }
                    }
                    break;
                }
                else if (currentControl.ControlTypeID == ControlType.Selector)
                {
                    // Ports is assumed to hold this Selector's assigned port numbers, which
                    // setPorts keeps up to date.
                    if (currentControl.Ports.Count > 0)
                    {
                        currentPort += (int)currentControl.Ports.Count;
                    }
                    else
                    {
                        currentPort++;
                    }
                }
                else
                {
                    currentPort++;
                }
            }
        }

        private void setSelectorType(SelectorType type)
        {
            // Only Selectors under GPIO, GPIOPULLUP, XLR or GPIORELAY may change type. Anything
            // else ends with NotSupportedException.
            if ((ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIO) ||
                (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIOPULLUP) ||
                (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.XLR) ||
                (ParentDeviceControl.DeviceControlTypeID == (uint)DeviceControlType.GPIORELAY)
               )
            {
                if (this.ControlTypeID == ControlType.Selector)
                {
                    if (type != SelectorType)
                    {
                        // The type is stored as the decimal string of its enum value.
                        this._cpBinary.Value = ((int)type).ToString();

                        if (type == SelectorType.Binary)
                        {
                            // wanna make 2^m inputs using n ports
                            uint count = (uint)Math.Pow(2, PortCount);
                            // The target is 2^PortCount, capped at SelectionCountMax; for example,
                            // 3 ports with a partner maximum of 4 gives 4.
                            if (count > SelectionCountMax)
                            {
                                count = SelectionCountMax;
                            }
                            // Binary only adds selections here; it never deletes down to the
                            // target.
                            while (ControlSelections.Count < count)
                            {
                                ControlSelections.addSelection();
                            }
                            // A Binary selector becomes read-only and leaves every preset.
                            setReadOnly(true);
                            this._cpValue.IsReadOnly = true;

                            for (int i = _presets.Count - 1; i >= 0; i--)
                            {
                                _presets[i].removeControl(this, false);
                            }
                        }
                        else
                        {
                            // Deletes one selection for each index from SelectionCount - 1 down to
                            // PortCount. With 8 selections and 3 ports, that is five deletions.
                            // Selections are then added up to PortCount.
                            for (uint i = SelectionCount-1; i >= PortCount; i--)
                            {
                                ControlSelections.deleteSelection();
                            }
                            while (ControlSelections.Count < PortCount)
                            {
                                ControlSelections.addSelection();
                            }
                            setReadOnly(false);
                            this._cpValue.IsReadOnly = false;
                            if (_configMgr != null && _configMgr.PresetManager != null && _configMgr.PresetManager.BaselinePreset != null && _configMgr.PresetManager.BaselinePreset.CanAddControl(this))
                            {
                                _configMgr.PresetManager.BaselinePreset.addControl(this, false);
                            }
                        }
                        // The stored selection count is set to the actual number of selections.
                        _cpSelectionCount.Value = ControlSelections.Count.ToString();

                    }
                    // The notifications are raised even when the type did not change.
                    RaisePropertyChanged("SelectorType");
                    RaisePropertyChanged("SelectionCountMin");
                    RaisePropertyChanged("SelectionCountMax");
                    RaisePropertyChanged("SelectionCount");
                    return;
                }
            }
            // Reached by any control that is not a Selector under the four device control types.
            throw new NotSupportedException("Don't do that!");
        }

        //
        // IRenamable members
        //
        public override NameValidation NameIsValid(string name)
        {
            // The untrimmed length is tested against 80 first. Then the trimmed length must reach
            // 1, so "   " is too short.
            if (name.Length > MaxNameLength)
                return NameValidation.TOO_LONG;
            if (name.Trim().Length < MinNameLength)
                return NameValidation.TOO_SHORT;

            // ValidNameChars is a negated character class, so IsMatch is true when the name holds
            // any character outside the allowed set.
            bool invalid = Regex.IsMatch(name, ValidNameChars);
            return (invalid ? NameValidation.INVALID_CHARACTERS : NameValidation.VALID);
        }

        /// <summary>
        /// Limits used by NameIsValid.
        /// </summary>
        public override int MaxNameLength { get { return 80; } }
        public override int MinNameLength { get { return 1; } }
        /// <summary>
        /// Everything inside the brackets is allowed. A match therefore marks an invalid character.
        /// </summary>
        public override string ValidNameChars { get { return "[^\\w\\d\\s@#$%^&*()\\-_+={}[\\]:;!?,./|'~<>`\"\\\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬\u00AD®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]"; } }
        public override string Name
        {
            get
            {
                return _controlMessage.name;
            }
            set
            {
                // Setting the current name does nothing.
                if (_controlMessage.name != value)
                {
                    // A snapshot only records the name; a live control renames through setName
                    // with an undo entry.
                    if (_dataOnly)              // whole block
                    { 
                        _controlMessage.name = value;
                    }
                    else 
                    { 
                        setName(value, true);
                    }
                }
            }
        }

        //
        // IUndoable
        //
        public void ApplyUndo(UndoStackItem usi)
        {
            // The data-only snapshots stored by setName supply the old name or type. Undo passes
            // false so that replaying does not push a new undo entry.
            UndoOperation operation = usi.operation;
            switch (operation)
            {
                // Restores the snapshot's old name through the full rename path, including
                // uniquifying and the synchronous host send.
                case UndoOperation.NAME:
                    string oldName = ((Control)usi.OldData).Name;
                    setName(oldName, false);
                    break;

                case UndoOperation.DEVICE_CONTROL_TYPE:
                    ControlType oldType = ((Control)usi.OldData).ControlTypeID;
                    setType(oldType, false);
                    break;

                case UndoOperation.RESOURCE:
                    break;

                // A move is undone by moving the opposite way.
                case UndoOperation.CONTROL_MOVE_UP:
                    this.MoveDown(false);
                    break;

                case UndoOperation.CONTROL_MOVE_DOWN:
                    this.MoveUp(false);
                    break;

                // RESOURCE and unknown operations change nothing.
                default: return;
            }
        }
        public void ApplyRedo(UndoStackItem usi)
        {
            // Redo reads the new name or type from the snapshot and repeats the operation, again
            // without adding an undo entry.
            UndoOperation operation = usi.operation;
            switch (operation)
            {
                case UndoOperation.NAME:
                    string newName = ((Control)usi.NewData).Name;
                    setName(newName, false);
                    break;

                case UndoOperation.DEVICE_CONTROL_TYPE:
                    ControlType newType = ((Control)usi.NewData).ControlTypeID;
                    setType(newType, false);
                    break;

                case UndoOperation.RESOURCE:
                    break;

                // A move is redone in its original direction.
                case UndoOperation.CONTROL_MOVE_UP:
                    this.MoveUp(false);
                    break;

                case UndoOperation.CONTROL_MOVE_DOWN:
                    this.MoveDown(false);
                    break;
               
                default: return;
            }
        }
    }
}
