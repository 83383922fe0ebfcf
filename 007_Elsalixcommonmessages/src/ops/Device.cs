/*
 * Describes, as a protobuf message, what one device operation touches: a required device id, an
 * optional action, a list of controls that each carry their own parameter list, and a list of
 * peripheral parameters. Control, Parameter and PeripheralParameter follow the outer type's
 * pattern: required ids are always written, optional values keep null for absent and read back a
 * default, and each type keeps its own store for unknown fields. Nothing here checks that the
 * filled lists fit the chosen action.
 */
namespace Elsalix.common.messages.ops {
  /// <summary>
  /// The operations on one device: which controls and parameters they touch.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Device")]
  public partial class Device : global::ProtoBuf.IExtensible {
    public Device() {}

    /// <summary>
    /// Because this field is required, it is written on every serialize, even when it is 0.
    /// </summary>
    private uint _deviceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint deviceId {
      get { return _deviceId; }
      set { _deviceId = value; }
    }

    private Device.Action? _action;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Device.Action action {
      // An unset action reads as READ, the enum's zero, and only actionSpecified tells it from an
      // explicit READ.
      get { return _action ?? default(Device.Action); }
      set { _action = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actionSpecified {
      get { return _action != null; }
      set {
        // This changes state only when presence flips. True on an unset action stores READ so that
        // it gets written, false clears it, and a repeated setting is ignored.
        if (value == (_action == null))
          _action = value ? this.action : (Device.Action?)null;
      }
    }
    private bool ShouldSerializeaction() { return actionSpecified; }
    private void Resetaction() { actionSpecified = false; }

    /// <summary>
    /// The list is created once and is readonly with no setter, so it is never null. Callers and
    /// the deserializer add to this same instance, and an empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Device.Control> _controls = new global::System.Collections.Generic.List<Device.Control>();
    [global::ProtoBuf.ProtoMember(3, Name=@"controls", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Device.Control> controls {
      get { return _controls; }
    }

    /// <summary>
    /// This list has the same ownership as controls, and each entry pairs a peripheral parameter id
    /// with a value string.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Device.PeripheralParameter> _peripheralParameters = new global::System.Collections.Generic.List<Device.PeripheralParameter>();
    [global::ProtoBuf.ProtoMember(4, Name=@"peripheralParameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Device.PeripheralParameter> peripheralParameters {
      get { return _peripheralParameters; }
    }

    /// <summary>
    /// One control of the operation; sql carries the statements that go with it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Control")]
    public partial class Control : global::ProtoBuf.IExtensible {
      public Control() {}

      /// <summary>
      /// Because this id is required, it is written even when it is 0.
      /// </summary>
      private uint _controlId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"controlId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint controlId {
        get { return _controlId; }
        set { _controlId = value; }
      }

      private string _sql;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string sql {
        // Absent sql reads as an empty string, so sqlSpecified is the only test for whether
        // statements came with the control.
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
      /// Each control owns its own parameter list, in the same way that the device owns controls.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Device.Control.Parameter> _parameters = new global::System.Collections.Generic.List<Device.Control.Parameter>();
      [global::ProtoBuf.ProtoMember(3, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Device.Control.Parameter> parameters {
        get { return _parameters; }
      }

      /// <summary>
      /// One control parameter and its value.
      /// </summary>
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Parameter")]
      public partial class Parameter : global::ProtoBuf.IExtensible {
        public Parameter() {}

        private uint _controlParameterId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"controlParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint controlParameterId {
          get { return _controlParameterId; }
          set { _controlParameterId = value; }
        }

        /// <summary>
        /// Values travel as strings whatever the parameter's kind. An absent value reads as empty,
        /// and only valueSpecified tells the two apart.
        /// </summary>
        private string _value;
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
            // Here the bare value is the setter's bool argument, while this.value reads the string
            // property. So setting true on an absent value stores and later writes an empty
            // string.
            if (value == (_value == null))
              _value = value ? this.value : (string)null;
          }
        }
        private bool ShouldSerializevalue() { return valueSpecified; }
        private void Resetvalue() { valueSpecified = false; }

        /// <summary>
        /// This holds fields read from a message that this type has no member for. It is created
        /// only when GetExtensionObject is called with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One peripheral parameter and its value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PeripheralParameter")]
    public partial class PeripheralParameter : global::ProtoBuf.IExtensible {
      public PeripheralParameter() {}

      private uint _peripheralParameterId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"peripheralParameterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint peripheralParameterId {
        get { return _peripheralParameterId; }
        set { _peripheralParameterId = value; }
      }

      private string _value;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string value {
        // As with control parameters, an absent value reads as empty, and setting valueSpecified
        // to true then writes that empty string.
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

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// What the HAL does with the device's controls.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Action")]
    public enum Action {
      /// <summary>
      /// The reading side shares wire numbers 0 to 5, so keep them unchanged when adding actions.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"READ", Value=0)]
      READ = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"SET", Value=1)]
      SET = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"SET_UPDATE", Value=2)]
      SET_UPDATE = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"READ_PARAMETER", Value=3)]
      READ_PARAMETER = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"CANCEL_OVERRIDE", Value=4)]
      CANCEL_OVERRIDE = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"paste", Value=5)]
      paste = 5
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
