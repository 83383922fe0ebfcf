/*
 * Describes a device and the tree beneath it as protobuf-net contracts. A device holds device
 * controls and peripheral parameter values. Each device control holds controls, and each control
 * holds control parameters, selections and preset ids. Required fields sit in plain backing fields
 * and are always written. Optional ones sit in nullable fields or null strings, so "not sent" can
 * be told apart from 0 or "", and each has a Specified flag plus a ShouldSerialize/Reset pair that
 * the serializer finds by name. Child lists are fixed instances filled by appending.
 */
namespace Elsalix.common.messages.model {
  /// <summary>
  /// A device of a configuration: its model, its place on its parent's port, its device controls and the stored values of its peripheral parameters. sql carries the statements that create it on the HAL.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Device")]
  public partial class Device : global::ProtoBuf.IExtensible {
    public Device() {}

    private uint _deviceId;
    /// <summary>
    /// This field is required, so it is written on every serialization even when it is 0, unlike
    /// the optional members that follow.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint deviceId {
      get { return _deviceId; }
      set { _deviceId = value; }
    }

    private uint _model;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint model {
      get { return _model; }
      set { _model = value; }
    }

    private string _name;
    /// <summary>
    /// This string is optional, and a null backing field means it is not sent. The getter turns
    /// null into "", so reading name cannot tell an absent name from an empty one; nameSpecified
    /// can.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name ?? ""; }
      set { _name = value; }
    }
    /// <summary>
    /// The setter acts only when the flag would change. For example, with _name null, setting true
    /// stores this.name, which is "", so an empty name will now be sent. With _name "A", setting
    /// true does nothing, and setting false nulls it. XmlIgnore and Browsable(false) keep the flag
    /// out of XML output and property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified {
      get { return _name != null; }
      set {
        if (value == (_name == null))
          _name = value ? this.name : (string)null;
      }
    }
    /// <summary>
    /// protobuf-net finds these by the exact names ShouldSerialize and Reset followed by the member
    /// name, even though they are private. Renaming the property without renaming them stops them
    /// from being found.
    /// </summary>
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }

    /// <summary>
    /// An absent value reads as 0, so 0 alone cannot mean "no parent"; test
    /// parentDeviceIdSpecified. Assigning any value, 0 included, marks the field specified and
    /// sends it.
    /// </summary>
    private uint? _parentDeviceId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"parentDeviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint parentDeviceId {
      get { return _parentDeviceId ?? default(uint); }
      set { _parentDeviceId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool parentDeviceIdSpecified {
      get { return _parentDeviceId != null; }
      set {
        if (value == (_parentDeviceId == null))
          _parentDeviceId = value ? this.parentDeviceId : (uint?)null;
      }
    }
    private bool ShouldSerializeparentDeviceId() { return parentDeviceIdSpecified; }
    private void ResetparentDeviceId() { parentDeviceIdSpecified = false; }

    /// <summary>
    /// This follows the same optional scheme as parentDeviceId. Assigning 0 still sends field 5
    /// with value 0, while setting portNumberSpecified to false drops it from the message.
    /// </summary>
    private uint? _portNumber;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"portNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint portNumber {
      get { return _portNumber ?? default(uint); }
      set { _portNumber = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool portNumberSpecified {
      get { return _portNumber != null; }
      set {
        if (value == (_portNumber == null))
          _portNumber = value ? this.portNumber : (uint?)null;
      }
    }
    private bool ShouldSerializeportNumber() { return portNumberSpecified; }
    private void ResetportNumber() { portNumberSpecified = false; }

    /// <summary>
    /// This read-only list is handed out by reference, so callers change it in place. Merging a
    /// message into an existing Device appends to the controls it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Device.DeviceControl> _deviceControls = new global::System.Collections.Generic.List<Device.DeviceControl>();
    [global::ProtoBuf.ProtoMember(6, Name=@"deviceControls", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Device.DeviceControl> deviceControls {
      get { return _deviceControls; }
    }

    private readonly global::System.Collections.Generic.List<Device.PeripheralParameter> _peripheralParameters = new global::System.Collections.Generic.List<Device.PeripheralParameter>();
    /// <summary>
    /// Entries are written in list order. Nothing here stops two entries with the same
    /// peripheralParameterId, and both would be sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"peripheralParameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Device.PeripheralParameter> peripheralParameters {
      get { return _peripheralParameters; }
    }

    private string _sql;
    /// <summary>
    /// This field is optional. An explicitly set "" is still sent, while null, or sqlSpecified set
    /// to false, leaves field 8 out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sql {
      get { return _sql ?? ""; }
      set { _sql = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sqlSpecified {
      get { return _sql != null; }
      set {
        if (value == (_sql == null))
          _sql = value ? this.sql : (string)null;
      }
    }
    private bool ShouldSerializesql() { return sqlSpecified; }
    private void Resetsql() { sqlSpecified = false; }

    /// <summary>
    /// One panel of the device: its type and mode, and its controls.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceControl")]
    public partial class DeviceControl : global::ProtoBuf.IExtensible {
      public DeviceControl() {}

      private uint _deviceControlId;
      /// <summary>
      /// This id and deviceControlTypeId are the two required fields of a device control, and both
      /// are written even when 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deviceControlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint deviceControlId {
        get { return _deviceControlId; }
        set { _deviceControlId = value; }
      }

      private uint _deviceControlTypeId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"deviceControlTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint deviceControlTypeId {
        get { return _deviceControlTypeId; }
        set { _deviceControlTypeId = value; }
      }

      private uint? _mode;
      /// <summary>
      /// This field is optional and reads 0 when not sent. Setting modeSpecified to true on an
      /// absent mode stores 0, and that 0 is then sent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint mode {
        get { return _mode ?? default(uint); }
        set { _mode = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool modeSpecified {
        get { return _mode != null; }
        set {
          if (value == (_mode == null))
            _mode = value ? this.mode : (uint?)null;
        }
      }
      private bool ShouldSerializemode() { return modeSpecified; }
      private void Resetmode() { modeSpecified = false; }

      private uint? _sequence;
      /// <summary>
      /// This value is carried as data only. Serialization keeps the list order of deviceControls,
      /// and nothing here sorts by sequence.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint sequence {
        get { return _sequence ?? default(uint); }
        set { _sequence = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool sequenceSpecified {
        get { return _sequence != null; }
        set {
          if (value == (_sequence == null))
            _sequence = value ? this.sequence : (uint?)null;
        }
      }
      private bool ShouldSerializesequence() { return sequenceSpecified; }
      private void Resetsequence() { sequenceSpecified = false; }

      /// <summary>
      /// The element type is the sibling Device.Control, not a type nested inside DeviceControl.
      /// Controls are appended on read in wire order.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Device.Control> _controls = new global::System.Collections.Generic.List<Device.Control>();
      [global::ProtoBuf.ProtoMember(5, Name=@"controls", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Device.Control> controls {
        get { return _controls; }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One control of a device control, with its parameters, selections and the presets it belongs to.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Control")]
    public partial class Control : global::ProtoBuf.IExtensible {
      public Control() {}

      private uint _controlId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlId {
        get { return _controlId; }
        set { _controlId = value; }
      }

      private uint? _controlType;
      /// <summary>
      /// Every Control field except controlId is optional. Each reads as 0, "" or false when
      /// absent, so code that must know whether a value was sent checks its Specified flag.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"controlType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlType {
        get { return _controlType ?? default(uint); }
        set { _controlType = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool controlTypeSpecified {
        get { return _controlType != null; }
        set {
          if (value == (_controlType == null))
            _controlType = value ? this.controlType : (uint?)null;
        }
      }
      private bool ShouldSerializecontrolType() { return controlTypeSpecified; }
      private void ResetcontrolType() { controlTypeSpecified = false; }

      private uint? _group;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint group {
        get { return _group ?? default(uint); }
        set { _group = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool groupSpecified {
        get { return _group != null; }
        set {
          if (value == (_group == null))
            _group = value ? this.group : (uint?)null;
        }
      }
      private bool ShouldSerializegroup() { return groupSpecified; }
      private void Resetgroup() { groupSpecified = false; }

      private string _name;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string name {
        get { return _name ?? ""; }
        set { _name = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool nameSpecified {
        get { return _name != null; }
        set {
          if (value == (_name == null))
            _name = value ? this.name : (string)null;
        }
      }
      private bool ShouldSerializename() { return nameSpecified; }
      private void Resetname() { nameSpecified = false; }

      private string _typename;
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"typename", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string typename {
        get { return _typename ?? ""; }
        set { _typename = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool typenameSpecified {
        get { return _typename != null; }
        set {
          if (value == (_typename == null))
            _typename = value ? this.typename : (string)null;
        }
      }
      private bool ShouldSerializetypename() { return typenameSpecified; }
      private void Resettypename() { typenameSpecified = false; }

      private bool? _readonly;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"readonly", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool @readonly {
        get { return _readonly ?? default(bool); }
        set { _readonly = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool readonlySpecified {
        get { return _readonly != null; }
        set {
          if (value == (_readonly == null))
            _readonly = value ? this.@readonly : (bool?)null;
        }
      }
      private bool ShouldSerializereadonly() { return readonlySpecified; }
      private void Resetreadonly() { readonlySpecified = false; }

      private uint? _sequence;
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint sequence {
        get { return _sequence ?? default(uint); }
        set { _sequence = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool sequenceSpecified {
        get { return _sequence != null; }
        set {
          if (value == (_sequence == null))
            _sequence = value ? this.sequence : (uint?)null;
        }
      }
      private bool ShouldSerializesequence() { return sequenceSpecified; }
      private void Resetsequence() { sequenceSpecified = false; }

      private Device.Control.ControlAction? _action;
      /// <summary>
      /// The getter of this nullable enum returns default(ControlAction) when the field is absent.
      /// That default is NEW (0), so an unsent action reads as NEW. The value is written as its
      /// varint number, 0 or 1.
      /// </summary>
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public Device.Control.ControlAction action {
        get { return _action ?? default(Device.Control.ControlAction); }
        set { _action = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool actionSpecified {
        get { return _action != null; }
        set {
          if (value == (_action == null))
            _action = value ? this.action : (Device.Control.ControlAction?)null;
        }
      }
      private bool ShouldSerializeaction() { return actionSpecified; }
      private void Resetaction() { actionSpecified = false; }

      private readonly global::System.Collections.Generic.List<Device.ControlParameter> _controlParameters = new global::System.Collections.Generic.List<Device.ControlParameter>();
      /// <summary>
      /// Control parameters are kept and written in list order. Each one carries its own optional
      /// links and value.
      /// </summary>
      [global::ProtoBuf.ProtoMember(9, Name=@"controlParameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Device.ControlParameter> controlParameters {
        get { return _controlParameters; }
      }

      private readonly global::System.Collections.Generic.List<Device.Control.ControlSelection> _controlSelections = new global::System.Collections.Generic.List<Device.Control.ControlSelection>();
      /// <summary>
      /// Selections are kept in list order. Each selection has its own optional sequence, but this
      /// list is not ordered by it here.
      /// </summary>
      [global::ProtoBuf.ProtoMember(10, Name=@"controlSelections", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Device.Control.ControlSelection> controlSelections {
        get { return _controlSelections; }
      }

      private readonly global::System.Collections.Generic.List<uint> _presetIds = new global::System.Collections.Generic.List<uint>();
      /// <summary>
      /// This repeated uint has no IsPacked, so each id is written as its own field 11 entry. The
      /// order of the ids and any duplicates are kept as given.
      /// </summary>
      [global::ProtoBuf.ProtoMember(11, Name=@"presetIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<uint> presetIds {
        get { return _presetIds; }
      }

      private uint? _number;
      /// <summary>
      /// This field is declared after the lists, but its field number, 12, fixes its wire identity.
      /// It is optional and reads 0 when absent.
      /// </summary>
      [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint number {
        get { return _number ?? default(uint); }
        set { _number = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool numberSpecified {
        get { return _number != null; }
        set {
          if (value == (_number == null))
            _number = value ? this.number : (uint?)null;
        }
      }
      private bool ShouldSerializenumber() { return numberSpecified; }
      private void Resetnumber() { numberSpecified = false; }

      /// <summary>
      /// One choice of a selector control.
      /// </summary>
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ControlSelection")]
      public partial class ControlSelection : global::ProtoBuf.IExtensible {
        public ControlSelection() {}

        private uint _controlSelectionId;
        /// <summary>
        /// This id is the only required field of a selection, so it is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"controlSelectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint controlSelectionId {
          get { return _controlSelectionId; }
          set { _controlSelectionId = value; }
        }

        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name {
          get { return _name ?? ""; }
          set { _name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nameSpecified {
          get { return _name != null; }
          set {
            if (value == (_name == null))
              _name = value ? this.name : (string)null;
          }
        }
        private bool ShouldSerializename() { return nameSpecified; }
        private void Resetname() { nameSpecified = false; }

        private uint? _sequence;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sequence {
          get { return _sequence ?? default(uint); }
          set { _sequence = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool sequenceSpecified {
          get { return _sequence != null; }
          set {
            if (value == (_sequence == null))
              _sequence = value ? this.sequence : (uint?)null;
          }
        }
        private bool ShouldSerializesequence() { return sequenceSpecified; }
        private void Resetsequence() { sequenceSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }

      /// <summary>
      /// NEW: built for the designer only; ADD: to be created on the HAL too.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"ControlAction")]
      public enum ControlAction {
        /// <summary>
        /// Value fixes the number written for each member, NEW as 0 and ADD as 1. Changing either
        /// number changes how stored messages read back.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"NEW", Value=0)]
        NEW = 0,
        [global::ProtoBuf.ProtoEnum(Name=@"ADD", Value=1)]
        ADD = 1
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One parameter of a control and the peripheral parameter (or control) it is bound to.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ControlParameter")]
    public partial class ControlParameter : global::ProtoBuf.IExtensible {
      public ControlParameter() {}

      private uint _controlParameterId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"controlParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlParameterId {
        get { return _controlParameterId; }
        set { _controlParameterId = value; }
      }

      private uint _controlParameterTypeId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"controlParameterTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlParameterTypeId {
        get { return _controlParameterTypeId; }
        set { _controlParameterTypeId = value; }
      }

      private string _name;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string name {
        get { return _name ?? ""; }
        set { _name = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool nameSpecified {
        get { return _name != null; }
        set {
          if (value == (_name == null))
            _name = value ? this.name : (string)null;
        }
      }
      private bool ShouldSerializename() { return nameSpecified; }
      private void Resetname() { nameSpecified = false; }

      private string _value;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string value {
        // Inside this setter, value is the incoming string. In valueSpecified below, value is the
        // bool parameter, so the property has to be reached as this.value.
        get { return _value ?? ""; }
        set { _value = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool valueSpecified {
        get { return _value != null; }
        set {
          if (value == (_value == null))
            _value = value ? this.value : (string)null;
        }
      }
      private bool ShouldSerializevalue() { return valueSpecified; }
      private void Resetvalue() { valueSpecified = false; }

      private uint? _peripheralParameterId;
      /// <summary>
      /// This link is optional and reads 0 when absent. It and controlId each have their own flag,
      /// so both can be specified on the same parameter.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint peripheralParameterId {
        get { return _peripheralParameterId ?? default(uint); }
        set { _peripheralParameterId = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool peripheralParameterIdSpecified {
        get { return _peripheralParameterId != null; }
        set {
          if (value == (_peripheralParameterId == null))
            _peripheralParameterId = value ? this.peripheralParameterId : (uint?)null;
        }
      }
      private bool ShouldSerializeperipheralParameterId() { return peripheralParameterIdSpecified; }
      private void ResetperipheralParameterId() { peripheralParameterIdSpecified = false; }

      private uint? _controlId;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlId {
        get { return _controlId ?? default(uint); }
        set { _controlId = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool controlIdSpecified {
        get { return _controlId != null; }
        set {
          if (value == (_controlId == null))
            _controlId = value ? this.controlId : (uint?)null;
        }
      }
      private bool ShouldSerializecontrolId() { return controlIdSpecified; }
      private void ResetcontrolId() { controlIdSpecified = false; }

      private uint? _activeLinkId;
      /// <summary>
      /// This field is optional and reads 0 when absent, so check activeLinkIdSpecified before
      /// treating 0 as a real id.
      /// </summary>
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"activeLinkId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint activeLinkId {
        get { return _activeLinkId ?? default(uint); }
        set { _activeLinkId = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool activeLinkIdSpecified {
        get { return _activeLinkId != null; }
        set {
          if (value == (_activeLinkId == null))
            _activeLinkId = value ? this.activeLinkId : (uint?)null;
        }
      }
      private bool ShouldSerializeactiveLinkId() { return activeLinkIdSpecified; }
      private void ResetactiveLinkId() { activeLinkIdSpecified = false; }

      private string _resource;
      /// <summary>
      /// This string is optional. It reads "" when absent and is sent only while the backing field
      /// is non-null.
      /// </summary>
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string resource {
        get { return _resource ?? ""; }
        set { _resource = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool resourceSpecified {
        get { return _resource != null; }
        set {
          if (value == (_resource == null))
            _resource = value ? this.resource : (string)null;
        }
      }
      private bool ShouldSerializeresource() { return resourceSpecified; }
      private void Resetresource() { resourceSpecified = false; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The stored value of one peripheral parameter of the device.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PeripheralParameter")]
    public partial class PeripheralParameter : global::ProtoBuf.IExtensible {
      public PeripheralParameter() {}

      private uint _peripheralParameterId;
      /// <summary>
      /// This field is required and is written even when it is 0. The remaining fields of a
      /// peripheral parameter are optional.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint peripheralParameterId {
        get { return _peripheralParameterId; }
        set { _peripheralParameterId = value; }
      }

      private string _value;
      /// <summary>
      /// The value is held as text. An explicit "" is sent, but null is not.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string value {
        get { return _value ?? ""; }
        set { _value = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool valueSpecified {
        get { return _value != null; }
        set {
          if (value == (_value == null))
            _value = value ? this.value : (string)null;
        }
      }
      private bool ShouldSerializevalue() { return valueSpecified; }
      private void Resetvalue() { valueSpecified = false; }

      private uint? _peripheral;
      /// <summary>
      /// This field is optional and reads 0 when absent; peripheralSpecified tells a sent 0 from a
      /// missing value.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"peripheral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint peripheral {
        get { return _peripheral ?? default(uint); }
        set { _peripheral = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool peripheralSpecified {
        get { return _peripheral != null; }
        set {
          if (value == (_peripheral == null))
            _peripheral = value ? this.peripheral : (uint?)null;
        }
      }
      private bool ShouldSerializeperipheral() { return peripheralSpecified; }
      private void Resetperipheral() { peripheralSpecified = false; }

      private uint? _key;
      /// <summary>
      /// This key follows the same scheme as peripheral: it reads 0 when absent and is sent only
      /// when specified.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint key {
        get { return _key ?? default(uint); }
        set { _key = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool keySpecified {
        get { return _key != null; }
        set {
          if (value == (_key == null))
            _key = value ? this.key : (uint?)null;
        }
      }
      private bool ShouldSerializekey() { return keySpecified; }
      private void Resetkey() { keySpecified = false; }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// This object is created only when requested through createIfMissing. It holds the Device's
    /// unrecognised fields so they are written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
