#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elsalix.common.messages.discovery
{

    /// <summary>
    /// A host as sent on the wire under the contract name HostRecord, with fields tagged 1 to 17.
    /// Only mac (1), hostModel (5) and version (6) are required. The others are optional, and each
    /// has its own presence flag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HostRecord")]
    public class HostRecord : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this parameterless constructor and then fills the
        /// fields it reads, so a fresh record starts with every optional field absent.
        /// </summary>
        public HostRecord() {}
        
        /// <summary>
        /// Required tag 1. It has no default value and its getter returns the raw field, so mac
        /// reads as null until something assigns it, unlike the optional strings below.
        /// </summary>
        private string _mac;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mac", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string mac
        {
            get { return _mac; }
            set { _mac = value; }
        }
        /// <summary>
        /// Null here means field 2 is absent. An assigned string, even an empty one, makes it
        /// present.
        /// </summary>
        private string _llAddress = default(string);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"llAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string llAddress
        {
            // An absent value reads as "", so callers cannot tell "not sent" from "sent empty" by
            // value alone; llAddressSpecified is the only way to tell them apart.
            get { return _llAddress ?? ""; }
            set { _llAddress = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool llAddressSpecified
        {
          // Presence is simply whether the backing field is non-null; nothing else tracks it.
          get { return _llAddress != null; }
          set 
          { 
            // The branch runs only when the requested state differs from the current one. For
            // example, asking for true while the field is null gives true == true, so the body
            // runs; asking for true while a value is present gives true == false, so the value is
            // kept.
            if (value == (_llAddress == null))
            {
              if (value)
              { 
                // Marking the field present with no value stores the getter's fallback, so it
                // becomes present as "".
                _llAddress = llAddress;
              }
              else 
              { 
                // Clearing drops the stored string, and later reads fall back to "".
                _llAddress = null;
              }
            }
          }
        }
        /// <summary>
        /// protobuf-net calls this before writing tag 2, so the field goes on the wire only when
        /// non-null; an explicit "" is still written.
        /// </summary>
        private bool ShouldSerializellAddress() { return llAddressSpecified; }
        /// <summary>
        /// protobuf-net calls this to reset the member, which makes it absent rather than setting
        /// it to "".
        /// </summary>
        private void ResetllAddress() { llAddressSpecified = false; }

        /// <summary>
        /// Optional tag 3, with the same presence rules as llAddress: null means absent, and reads
        /// fall back to "".
        /// </summary>
        private string _dhcpAddress = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"dhcpAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string dhcpAddress
        {
            get { return _dhcpAddress ?? ""; }
            set { _dhcpAddress = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dhcpAddressSpecified
        {
          // True only after a value has been assigned or read from the wire.
          get { return _dhcpAddress != null; }
          set 
          { 
            if (value == (_dhcpAddress == null))
            {
              if (value)
              { 
                // Makes the field present as "" when it had no value.
                _dhcpAddress = dhcpAddress;
              }
              else 
              { 
                _dhcpAddress = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 3 is written only while dhcpAddress is non-null.
        /// </summary>
        private bool ShouldSerializedhcpAddress() { return dhcpAddressSpecified; }
        private void ResetdhcpAddress() { dhcpAddressSpecified = false; }

        /// <summary>
        /// Repeated tag 4. The list exists from construction and has no setter, so callers and the
        /// deserialiser add items to this same instance. An empty list writes nothing, and the
        /// entries keep their order on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _staticAddresses = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"staticAddresses", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> staticAddresses
        {
            get { return _staticAddresses; }
        }

        /// <summary>
        /// Required, so it is always written, even when it is 0.
        /// </summary>
        private int _hostModel;
        /// <summary>
        /// ZigZag maps signed values to unsigned before varint encoding, so small negatives stay
        /// short. For example, 0 becomes 0, -1 becomes 1, 1 becomes 2 and -2 becomes 3, each taking
        /// one byte where a plain varint of -1 would take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = @"hostModel", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int hostModel
        {
            get { return _hostModel; }
            set { _hostModel = value; }
        }
        /// <summary>
        /// Required nested Version message (tag 6). It is null on a new record and must be assigned
        /// before the record is complete.
        /// </summary>
        private global::Elsalix.common.messages.discovery.Version _version;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::Elsalix.common.messages.discovery.Version version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Optional tag 7. It follows the same null-means-absent rule as the other optional
        /// strings.
        /// </summary>
        private string _displayName = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"displayName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string displayName
        {
            get { return _displayName ?? ""; }
            set { _displayName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool displayNameSpecified
        {
          // Distinguishes a name that was never set from one set to "".
          get { return _displayName != null; }
          set 
          { 
            if (value == (_displayName == null))
            {
              if (value)
              { 
                _displayName = displayName;
              }
              else 
              { 
                _displayName = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 7 is written only while displayName is non-null.
        /// </summary>
        private bool ShouldSerializedisplayName() { return displayNameSpecified; }
        private void ResetdisplayName() { displayNameSpecified = false; }

        /// <summary>
        /// A nullable enum, so "not reported" is kept apart from any actual state.
        /// </summary>
        private ConnectState? _connectState;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"connectState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ConnectState connectState
        {
            // An absent state reads as NotConnected, so a reader sees the same value whether the
            // sender reported NotConnected or left tag 8 out.
            get { return _connectState ?? ConnectState.NotConnected; }
            set { _connectState = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool connectStateSpecified
        {
          get { return _connectState != null; }
          set 
          { 
            // Asking for presence while absent stores NotConnected. Asking for absence while
            // present discards the value.
            if (value == (_connectState == null))
            {
              if (value)
              { 
                _connectState = connectState;
              }
              else 
              { 
                _connectState = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 8 is written as a varint of the enum's numeric value, and only when a state has been
        /// set.
        /// </summary>
        private bool ShouldSerializeconnectState() { return connectStateSpecified; }
        private void ResetconnectState() { connectStateSpecified = false; }

        /// <summary>
        /// A nullable uint, so absence is kept apart from a status of 0.
        /// </summary>
        private uint? _healthStatus;
        /// <summary>
        /// FixedSize writes exactly four bytes whatever the value, instead of a variable-length
        /// varint. 0 and 4294967295 both take four bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"healthStatus", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public uint healthStatus
        {
            // Absent reads as 0. Use healthStatusSpecified to tell it from an explicit 0.
            get { return _healthStatus ?? default(uint); }
            set { _healthStatus = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool healthStatusSpecified
        {
          get { return _healthStatus != null; }
          set 
          { 
            if (value == (_healthStatus == null))
            {
              if (value)
              { 
                // Marks it present with value 0 when nothing was stored.
                _healthStatus = healthStatus;
              }
              else 
              { 
                _healthStatus = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 9 is written only while a status is held.
        /// </summary>
        private bool ShouldSerializehealthStatus() { return healthStatusSpecified; }
        private void ResethealthStatus() { healthStatusSpecified = false; }

        /// <summary>
        /// Optional tag 10, with the usual presence rules: null is absent and reads fall back to
        /// "".
        /// </summary>
        private string _manualAddress = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"manualAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string manualAddress
        {
            get { return _manualAddress ?? ""; }
            set { _manualAddress = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool manualAddressSpecified
        {
          // Presence follows the backing field alone.
          get { return _manualAddress != null; }
          set 
          { 
            if (value == (_manualAddress == null))
            {
              if (value)
              { 
                _manualAddress = manualAddress;
              }
              else 
              { 
                _manualAddress = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 10 is written only while manualAddress is non-null.
        /// </summary>
        private bool ShouldSerializemanualAddress() { return manualAddressSpecified; }
        private void ResetmanualAddress() { manualAddressSpecified = false; }

        /// <summary>
        /// A nullable bool, so three states are kept: not reported, false and true.
        /// </summary>
        private bool? _dhcpEnabled;
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"dhcpEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool dhcpEnabled
        {
            // Absent reads as false. Only dhcpEnabledSpecified separates "disabled" from "not
            // reported".
            get { return _dhcpEnabled ?? default(bool); }
            set { _dhcpEnabled = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dhcpEnabledSpecified
        {
          get { return _dhcpEnabled != null; }
          set 
          { 
            if (value == (_dhcpEnabled == null))
            {
              if (value)
              { 
                // Marking it present without a value stores false.
                _dhcpEnabled = dhcpEnabled;
              }
              else 
              { 
                _dhcpEnabled = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 11 is written only while the flag holds a value, so an explicit false is still sent.
        /// </summary>
        private bool ShouldSerializedhcpEnabled() { return dhcpEnabledSpecified; }
        private void ResetdhcpEnabled() { dhcpEnabledSpecified = false; }

        /// <summary>
        /// Optional tag 12. Null means absent and reads fall back to "".
        /// </summary>
        private string _hostName = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"hostName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string hostName
        {
            get { return _hostName ?? ""; }
            set { _hostName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool hostNameSpecified
        {
          // True once a host name has been assigned or received, even an empty one.
          get { return _hostName != null; }
          set 
          { 
            if (value == (_hostName == null))
            {
              if (value)
              { 
                _hostName = hostName;
              }
              else 
              { 
                _hostName = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 12 is written only while hostName is non-null.
        /// </summary>
        private bool ShouldSerializehostName() { return hostNameSpecified; }
        private void ResethostName() { hostNameSpecified = false; }

        /// <summary>
        /// Optional tag 13, a free-form string; nothing here checks its format.
        /// </summary>
        private string _timeZone = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"timeZone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string timeZone
        {
            get { return _timeZone ?? ""; }
            set { _timeZone = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeZoneSpecified
        {
          // Presence follows whether the backing field is non-null.
          get { return _timeZone != null; }
          set 
          { 
            if (value == (_timeZone == null))
            {
              if (value)
              { 
                _timeZone = timeZone;
              }
              else 
              { 
                _timeZone = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 13 is written only while timeZone is non-null.
        /// </summary>
        private bool ShouldSerializetimeZone() { return timeZoneSpecified; }
        private void ResettimeZone() { timeZoneSpecified = false; }

        /// <summary>
        /// A nullable uint sent as a plain varint, so small values such as 1 take one byte.
        /// </summary>
        private uint? _clockMode;
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"clockMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint clockMode
        {
            // Absent reads as 0. Use clockModeSpecified to tell it from an explicit 0.
            get { return _clockMode ?? default(uint); }
            set { _clockMode = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool clockModeSpecified
        {
          get { return _clockMode != null; }
          set 
          { 
            if (value == (_clockMode == null))
            {
              if (value)
              { 
                // Marks it present with value 0 when nothing was stored.
                _clockMode = clockMode;
              }
              else 
              { 
                _clockMode = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 14 is written only while a mode is held.
        /// </summary>
        private bool ShouldSerializeclockMode() { return clockModeSpecified; }
        private void ResetclockMode() { clockModeSpecified = false; }

        /// <summary>
        /// Optional tag 15. Null means absent and reads fall back to "".
        /// </summary>
        private string _ntpServer = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"ntpServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ntpServer
        {
            get { return _ntpServer ?? ""; }
            set { _ntpServer = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ntpServerSpecified
        {
          // Presence follows whether the backing field is non-null.
          get { return _ntpServer != null; }
          set 
          { 
            if (value == (_ntpServer == null))
            {
              if (value)
              { 
                _ntpServer = ntpServer;
              }
              else 
              { 
                _ntpServer = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 15 is written only while ntpServer is non-null.
        /// </summary>
        private bool ShouldSerializentpServer() { return ntpServerSpecified; }
        private void ResetntpServer() { ntpServerSpecified = false; }

        /// <summary>
        /// Optional tag 16, one of two independent DNS slots. Setting or clearing it leaves dns2
        /// unchanged.
        /// </summary>
        private string _dns1 = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"dns1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string dns1
        {
            get { return _dns1 ?? ""; }
            set { _dns1 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dns1Specified
        {
          // Presence follows whether the backing field is non-null.
          get { return _dns1 != null; }
          set 
          { 
            if (value == (_dns1 == null))
            {
              if (value)
              { 
                _dns1 = dns1;
              }
              else 
              { 
                _dns1 = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 16 is written only while dns1 is non-null.
        /// </summary>
        private bool ShouldSerializedns1() { return dns1Specified; }
        private void Resetdns1() { dns1Specified = false; }

        /// <summary>
        /// Optional tag 17, the second DNS slot, with the same rules as dns1.
        /// </summary>
        private string _dns2 = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = @"dns2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string dns2
        {
            get { return _dns2 ?? ""; }
            set { _dns2 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool dns2Specified
        {
          // Presence follows whether the backing field is non-null.
          get { return _dns2 != null; }
          set 
          { 
            if (value == (_dns2 == null))
            {
              if (value)
              { 
                _dns2 = dns2;
              }
              else 
              { 
                _dns2 = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 17 is written only while dns2 is non-null.
        /// </summary>
        private bool ShouldSerializedns2() { return dns2Specified; }
        private void Resetdns2() { dns2Specified = false; }

        /// <summary>
        /// Holds fields that arrive with tags this class does not declare, so they can be kept and
        /// written back. It stays null until something asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// An explicit interface implementation, so it is reachable only through IExtensible. The
        /// library helper creates the extension object on first demand and stores it in the field
        /// through the ref.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A four-part version number. All four parts are required and are always written, even when 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Version")]
    public class Version : global::ProtoBuf.IExtensible
    {
        public Version() {}
        
        private uint _major;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"major", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint major
        {
            get { return _major; }
            set { _major = value; }
        }
        private uint _minor;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"minor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint minor
        {
            get { return _minor; }
            set { _minor = value; }
        }
        private uint _revision;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"revision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint revision
        {
            get { return _revision; }
            set { _revision = value; }
        }
        private uint _build;
        /// <summary>
        /// Tag 4, the last of the four required parts.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"build", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint build
        {
            get { return _build; }
            set { _build = value; }
        }
        /// <summary>
        /// Keeps any unknown tags received with a version.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A request carrying only the new display name.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Rename")]
    public class Rename : global::ProtoBuf.IExtensible
    {
        public Rename() {}
        
        /// <summary>
        /// Required tag 1. Its getter has no "" fallback, so it reads as null until assigned.
        /// </summary>
        private string _displayName;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"displayName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string displayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries no fields of its own: its meaning comes from the message type alone, and with no
    /// extension data it encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Locate")]
    public class Locate : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Another field-less message, identified only by its type, like Locate.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Delocate")]
    public class Delocate : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Adds a static address: the IP text is required and the subnet mask is optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AddStaticIP")]
    public class AddStaticIP : global::ProtoBuf.IExtensible
    {
        public AddStaticIP() {}
        
        /// <summary>
        /// Required tag 1. It reads as null until assigned, because the getter has no fallback.
        /// </summary>
        private string _ip;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// A nullable uint, so leaving the mask out is different from sending 0.
        /// </summary>
        private uint? _subnetMask;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"subnetMask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint subnetMask
        {
            // Absent reads as 0. Check subnetMaskSpecified before treating 0 as a real mask.
            get { return _subnetMask ?? default(uint); }
            set { _subnetMask = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool subnetMaskSpecified
        {
          get { return _subnetMask != null; }
          set 
          { 
            if (value == (_subnetMask == null))
            {
              if (value)
              { 
                // Marks the mask present with value 0 when none was stored.
                _subnetMask = subnetMask;
              }
              else 
              { 
                _subnetMask = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 2 is written only while a mask is held.
        /// </summary>
        private bool ShouldSerializesubnetMask() { return subnetMaskSpecified; }
        private void ResetsubnetMask() { subnetMaskSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same shape as AddStaticIP: a required IP text and an optional mask.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DeleteStaticIP")]
    public class DeleteStaticIP : global::ProtoBuf.IExtensible
    {
        public DeleteStaticIP() {}
        
        /// <summary>
        /// Required tag 1. It reads as null until assigned.
        /// </summary>
        private string _ip;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// Nullable, so the mask can be left out entirely.
        /// </summary>
        private uint? _subnetMask;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"subnetMask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint subnetMask
        {
            // Absent reads as 0, so use subnetMaskSpecified to tell the cases apart.
            get { return _subnetMask ?? default(uint); }
            set { _subnetMask = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool subnetMaskSpecified
        {
          get { return _subnetMask != null; }
          set 
          { 
            if (value == (_subnetMask == null))
            {
              if (value)
              { 
                _subnetMask = subnetMask;
              }
              else 
              { 
                _subnetMask = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 2 is written only while a mask is held.
        /// </summary>
        private bool ShouldSerializesubnetMask() { return subnetMaskSpecified; }
        private void ResetsubnetMask() { subnetMaskSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a list of static address entries as repeated tag 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GetStaticIPs")]
    public class GetStaticIPs : global::ProtoBuf.IExtensible
    {
        public GetStaticIPs() {}
        
        /// <summary>
        /// The list has no setter, so deserialised entries are appended to this instance in wire
        /// order. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GetStaticIPs.StaticIP> _staticIPs = new global::System.Collections.Generic.List<GetStaticIPs.StaticIP>();
        [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"staticIPs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GetStaticIPs.StaticIP> staticIPs
        {
            get { return _staticIPs; }
        }

        /// <summary>
        /// One entry of the list. Here both fields are required, so the mask has no presence flag.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StaticIP")]
        public class StaticIP : global::ProtoBuf.IExtensible
        {
            public StaticIP() {}
            
            /// <summary>
            /// Required tag 1. It reads as null until assigned.
            /// </summary>
            private string _ip;
            [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ip
            {
                get { return _ip; }
                set { _ip = value; }
            }
            /// <summary>
            /// A plain uint rather than a nullable one, so it is always written; an unset entry
            /// sends 0.
            /// </summary>
            private uint _subnetMask;
            [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"subnetMask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public uint subnetMask
            {
                get { return _subnetMask; }
                set { _subnetMask = value; }
            }
            /// <summary>
            /// Keeps unknown tags received inside each entry.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Keeps unknown tags received on the outer message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A field-less message whose type alone carries its meaning.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"EnableDHCP")]
    public class EnableDHCP : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Also field-less, identified only by its type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DisableDHCP")]
    public class DisableDHCP : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries one required gateway address as text.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SetGateway")]
    public class SetGateway : global::ProtoBuf.IExtensible
    {
        public SetGateway() {}
        
        /// <summary>
        /// Required tag 1. It reads as null until assigned.
        /// </summary>
        private string _ip;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A field-less message, identified only by its type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClearGateway")]
    public class ClearGateway : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries an optional gateway address, so a message of this type may hold no address at all.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GetGateway")]
    public class GetGateway : global::ProtoBuf.IExtensible
    {
        public GetGateway() {}
        
        /// <summary>
        /// Null means tag 1 is absent. Any assigned string makes it present.
        /// </summary>
        private string _ip = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ip
        {
            // An absent address reads as "". Use ipSpecified to tell it from one sent empty.
            get { return _ip ?? ""; }
            set { _ip = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ipSpecified
        {
          get { return _ip != null; }
          set 
          { 
            if (value == (_ip == null))
            {
              if (value)
              { 
                // Marks the address present as "" when none was stored.
                _ip = ip;
              }
              else 
              { 
                _ip = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 1 is written only while ip is non-null.
        /// </summary>
        private bool ShouldSerializeip() { return ipSpecified; }
        private void Resetip() { ipSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Names a DNS slot by index, an action from the nested enum, and an optional address.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DNSServer")]
    public class DNSServer : global::ProtoBuf.IExtensible
    {
        public DNSServer() {}
        
        /// <summary>
        /// Required unsigned varint. Nothing here limits its range.
        /// </summary>
        private uint _index;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Required. A new instance holds 0, which matches neither declared member, so callers must
        /// assign Add or Remove before sending.
        /// </summary>
        private DNSServer.Action _action;
        /// <summary>
        /// The enum is sent as a varint of its numeric value: Add as 1 and Remove as 2.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public DNSServer.Action action
        {
            get { return _action; }
            set { _action = value; }
        }
        /// <summary>
        /// Optional tag 3. Its name starts with a capital letter, unlike the other members of this
        /// file; reads fall back to "" when it is absent.
        /// </summary>
        private string _Address = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"Address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Address
        {
            get { return _Address ?? ""; }
            set { _Address = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AddressSpecified
        {
          // Presence follows whether the backing field is non-null.
          get { return _Address != null; }
          set 
          { 
            if (value == (_Address == null))
            {
              if (value)
              { 
                _Address = Address;
              }
              else 
              { 
                _Address = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 3 is written only while Address is non-null, so a message can name a slot and action
        /// without an address.
        /// </summary>
        private bool ShouldSerializeAddress() { return AddressSpecified; }
        private void ResetAddress() { AddressSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// The wire values match the C# values one for one, and neither member is 0.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"Action")]
        public enum Action
        {
            
            [global::ProtoBuf.ProtoEnum(Name = @"Add", Value = 1)]
            Add = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"Remove", Value = 2)]
            Remove = 2,
        }
        
    }

    /// <summary>
    /// Carries an optional time zone string and an optional raw local-time byte payload. Either one
    /// can be sent on its own.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SetTimeZone")]
    public class SetTimeZone : global::ProtoBuf.IExtensible
    {
        public SetTimeZone() {}
        
        /// <summary>
        /// Optional tag 1. Null means absent and reads fall back to "".
        /// </summary>
        private string _timeZone = default(string);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"timeZone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string timeZone
        {
            get { return _timeZone ?? ""; }
            set { _timeZone = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeZoneSpecified
        {
          // Presence follows whether the backing field is non-null.
          get { return _timeZone != null; }
          set 
          { 
            if (value == (_timeZone == null))
            {
              if (value)
              { 
                _timeZone = timeZone;
              }
              else 
              { 
                _timeZone = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 1 is written only while timeZone is non-null.
        /// </summary>
        private bool ShouldSerializetimeZone() { return timeZoneSpecified; }
        private void ResettimeZone() { timeZoneSpecified = false; }

        /// <summary>
        /// Optional bytes (tag 2). The array is stored as given, and nothing here interprets its
        /// contents.
        /// </summary>
        private byte[] _localTime = default(byte[]);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"localTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] localTime
        {
            // Unlike the string fields, there is no fallback: an absent value reads as null.
            get { return _localTime; }
            set { _localTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool localTimeSpecified
        {
          get { return _localTime != null; }
          set 
          { 
            if (value == (_localTime == null))
            {
              if (value)
              { 
                // Since the getter returns null when absent, setting localTimeSpecified to true at
                // that point assigns null back and leaves the field absent. Only assigning an
                // array, even an empty one, makes it present.
                _localTime = localTime;
              }
              else 
              { 
                _localTime = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 2 is written only while an array is assigned; an empty array is still written.
        /// </summary>
        private bool ShouldSerializelocalTime() { return localTimeSpecified; }
        private void ResetlocalTime() { localTimeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries one optional 64-bit time value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Time")]
    public class Time : global::ProtoBuf.IExtensible
    {
        public Time() {}
        
        /// <summary>
        /// A nullable ulong, so "no time given" is kept apart from 0.
        /// </summary>
        private ulong? _time;
        /// <summary>
        /// Sent as a plain varint, so the encoded length grows with the magnitude of the value, up
        /// to ten bytes for the largest values.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong time
        {
            // Absent reads as 0. Use timeSpecified before treating 0 as a real time.
            get { return _time ?? default(ulong); }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
          get { return _time != null; }
          set 
          { 
            if (value == (_time == null))
            {
              if (value)
              { 
                // Marks the time present with value 0 when none was stored.
                _time = time;
              }
              else 
              { 
                _time = null;
              }
            }
          }
        }
        /// <summary>
        /// Tag 1 is written only while a time is held.
        /// </summary>
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A field-less message whose type alone carries its meaning; it encodes to zero bytes unless
    /// it holds extension data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NTPUpdate")]
    public class NTPUpdate : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
