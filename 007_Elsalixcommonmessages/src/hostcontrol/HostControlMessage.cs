/*
 * Defines the protobuf-net contracts for reading and changing a HAL's own settings. A
 * HostControlMessage uses messageType to say which of its members matters: a DeviceSetup (names,
 * DHCP flag, addresses, gateways, name servers, time configuration), a DHCPStatus with its
 * DHCPLease, a TimeStatus, a clock time, or the empty OpenExclusiveConnection marker. Each
 * optional scalar sits in a nullable or reference field so that "absent" survives a round trip.
 * Its getter substitutes a default, its Specified property reports and toggles presence, and the
 * private ShouldSerialize and Reset methods let the serializer skip an absent value. Nested
 * messages and list wrappers show presence by being non-null. Nothing here checks that the members
 * filled in match messageType.
 */
namespace Elsalix.common.messages.hostcontrol {

  /// <summary>
  /// A HAL's own settings and state (network, clock, exclusive access), read with Envelope.Command.get and written with set; the answer carries the same refId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HostControlMessage")]
  public partial class HostControlMessage : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net builds each instance through this public parameterless constructor when
    /// reading, so each contract class here keeps one.
    /// </summary>
    public HostControlMessage() {}

    /// <summary>
    /// Null means the field was not on the wire or was never set. Keeping it nullable, rather than
    /// a plain enum, is what lets messageTypeSpecified tell "absent" from DeviceSetup, which is 0.
    /// </summary>
    private HostControlMessage.MessageType? _messageType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public HostControlMessage.MessageType messageType {
      // When the field is absent this returns DeviceSetup (0), so a reader that needs to know
      // whether a type was actually sent must test messageTypeSpecified first.
      get { return _messageType ?? default(HostControlMessage.MessageType); }
      set { _messageType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool messageTypeSpecified {
      get { return _messageType != null; }
      set {
        // This changes the field only when the requested presence differs from the current one.
        // Example: with _messageType null, setting true assigns this.messageType, which reads
        // DeviceSetup, so the field becomes present at 0. Setting true again changes nothing and
        // keeps the stored value. Setting false nulls it, and the getter returns DeviceSetup
        // again. The same logic appears in every Specified setter below.
        if (value == (_messageType == null))
          _messageType = value ? this.messageType : (HostControlMessage.MessageType?)null;
      }
    }
    /// <summary>
    /// protobuf-net and System.ComponentModel find ShouldSerializeX and ResetX by name through
    /// reflection even though they are private. Renaming the property without renaming these pairs
    /// breaks the link, and an absent value would no longer be skipped the same way.
    /// </summary>
    private bool ShouldSerializemessageType() { return messageTypeSpecified; }
    private void ResetmessageType() { messageTypeSpecified = false; }

    /// <summary>
    /// The nested messages signal presence by being non-null, and a null one is not written.
    /// DefaultValue(null) states the same default to component-model tools. A reader checks for
    /// null before use.
    /// </summary>
    private DeviceSetup _deviceSetup = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"deviceSetup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DeviceSetup deviceSetup {
      get { return _deviceSetup; }
      set { _deviceSetup = value; }
    }

    private DHCPStatus _dhcpStatus = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dhcpStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DHCPStatus dhcpStatus {
      get { return _dhcpStatus; }
      set { _dhcpStatus = value; }
    }

    private TimeStatus _timeStatus = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"timeStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TimeStatus timeStatus {
      get { return _timeStatus; }
      set { _timeStatus = value; }
    }

    /// <summary>
    /// time is a count of seconds of the HAL's local clock, carried as a varint. Absent reads as 0,
    /// which is the epoch itself, so use timeSpecified to tell "no time sent" from midnight
    /// 1970-01-01.
    /// </summary>
    private ulong? _time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong time {
      get { return _time ?? default(ulong); }
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeSpecified {
      get { return _time != null; }
      set {
        if (value == (_time == null))
          _time = value ? this.time : (ulong?)null;
      }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }

    /// <summary>
    /// OpenExclusiveConnection has no fields. Only a non-null instance puts field 6 on the wire, so
    /// a request must assign new OpenExclusiveConnection() and not just set messageType.
    /// </summary>
    private OpenExclusiveConnection _openExclusiveConnection = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"openExclusiveConnection", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public OpenExclusiveConnection openExclusiveConnection {
      get { return _openExclusiveConnection; }
      set { _openExclusiveConnection = value; }
    }

    /// <summary>
    /// Which member the message carries; DHCPRenew and NTPUpdate carry none. time is in seconds since 1970-01-01 of the HAL's local clock.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MessageType")]
    public enum MessageType {
      /// <summary>
      /// Values go over the wire as their numbers, so reordering or renumbering them breaks peers.
      /// DeviceSetup being 0 also makes it what an absent messageType reads as.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"DeviceSetup", Value=0)]
      DeviceSetup = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"DHCPStatus", Value=1)]
      DHCPStatus = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"TimeStatus", Value=2)]
      TimeStatus = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"ClockTime", Value=3)]
      ClockTime = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"DHCPRenew", Value=4)]
      DHCPRenew = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"OpenExclusiveConnection", Value=5)]
      OpenExclusiveConnection = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"NTPUpdate", Value=6)]
      NTPUpdate = 6
    }

    /// <summary>
    /// protobuf-net keeps fields it does not recognise in this object, creating it only when asked
    /// with createIfMissing, so they can travel on when the message is written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The HAL's network and clock settings. In a set, only the members present are changed; a list present replaces the whole list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DeviceSetup")]
  public partial class DeviceSetup : global::ProtoBuf.IExtensible {
    public DeviceSetup() {}

    /// <summary>
    /// In a set, leaving this null leaves the HAL's names untouched, because only present members
    /// are applied.
    /// </summary>
    private HostNames _hostNames = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hostNames", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public HostNames hostNames {
      get { return _hostNames; }
      set { _hostNames = value; }
    }

    /// <summary>
    /// The nullable backing lets a set say "turn DHCP off" (false and present) apart from "leave
    /// DHCP as is" (absent). Both read false through dhcpEnabled, so dhcpEnabledSpecified is the
    /// test.
    /// </summary>
    private bool? _dhcpEnabled;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dhcpEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dhcpEnabled {
      get { return _dhcpEnabled ?? default(bool); }
      set { _dhcpEnabled = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dhcpEnabledSpecified {
      get { return _dhcpEnabled != null; }
      set {
        if (value == (_dhcpEnabled == null))
          _dhcpEnabled = value ? this.dhcpEnabled : (bool?)null;
      }
    }
    private bool ShouldSerializedhcpEnabled() { return dhcpEnabledSpecified; }
    private void ResetdhcpEnabled() { dhcpEnabledSpecified = false; }

    /// <summary>
    /// Null means no change or no report. A LinkLocalIP whose ip is null still counts as present.
    /// </summary>
    private LinkLocalIP _linkLocalIP = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"linkLocalIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public LinkLocalIP linkLocalIP {
      get { return _linkLocalIP; }
      set { _linkLocalIP = value; }
    }

    /// <summary>
    /// The list sits inside a wrapper message so that presence and emptiness differ. A non-null
    /// StaticIPs with no entries is still written as an empty sub-message, which a set treats as
    /// replacing the list with nothing. Null means the list is not touched.
    /// </summary>
    private StaticIPs _staticIPs = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"staticIPs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public StaticIPs staticIPs {
      get { return _staticIPs; }
      set { _staticIPs = value; }
    }

    private StaticGateways _staticGateways = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"staticGateways", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public StaticGateways staticGateways {
      get { return _staticGateways; }
      set { _staticGateways = value; }
    }

    private StaticDNSs _staticDNSs = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"staticDNSs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public StaticDNSs staticDNSs {
      get { return _staticDNSs; }
      set { _staticDNSs = value; }
    }

    /// <summary>
    /// Null leaves the whole time configuration unchanged in a set. A present TimeConfig still
    /// applies only its own present members.
    /// </summary>
    private TimeConfig _timeConfig = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"timeConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TimeConfig timeConfig {
      get { return _timeConfig; }
      set { _timeConfig = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The HAL's host name (on the network) and display name (in the designer).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HostNames")]
  public partial class HostNames : global::ProtoBuf.IExtensible {
    public HostNames() {}

    /// <summary>
    /// The getter turns null into "", so an empty host name and a missing one read alike.
    /// hostNameSpecified is true for an explicitly set "" and false for null, and only the former
    /// is written.
    /// </summary>
    private string _hostName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hostName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string hostName {
      get { return _hostName ?? ""; }
      set { _hostName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool hostNameSpecified {
      get { return _hostName != null; }
      set {
        // Setting hostNameSpecified to true while the name is null stores "", the getter's
        // default, so an empty string is sent. Assigning hostName = null also clears presence.
        if (value == (_hostName == null))
          _hostName = value ? this.hostName : (string)null;
      }
    }
    private bool ShouldSerializehostName() { return hostNameSpecified; }
    private void ResethostName() { hostNameSpecified = false; }

    private string _displayName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"displayName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string displayName {
      get { return _displayName ?? ""; }
      set { _displayName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool displayNameSpecified {
      get { return _displayName != null; }
      set {
        if (value == (_displayName == null))
          _displayName = value ? this.displayName : (string)null;
      }
    }
    private bool ShouldSerializedisplayName() { return displayNameSpecified; }
    private void ResetdisplayName() { displayNameSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// An IPv4 address and its subnet mask as a prefix length (24 for 255.255.255.0).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IPAddress")]
  public partial class IPAddress : global::ProtoBuf.IExtensible {
    public IPAddress() {}

    /// <summary>
    /// ip is marked required, so protobuf-net writes it on each serialisation, with no Specified
    /// pair to suppress it. It is kept as text and not parsed or checked here.
    /// </summary>
    private string _ip;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ip {
      get { return _ip; }
      set { _ip = value; }
    }

    /// <summary>
    /// The prefix length is a varint. Absent reads as 0, the same as a /0 prefix, so
    /// subnetMaskSpecified tells the two apart.
    /// </summary>
    private uint? _subnetMask;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subnetMask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint subnetMask {
      get { return _subnetMask ?? default(uint); }
      set { _subnetMask = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool subnetMaskSpecified {
      get { return _subnetMask != null; }
      set {
        if (value == (_subnetMask == null))
          _subnetMask = value ? this.subnetMask : (uint?)null;
      }
    }
    private bool ShouldSerializesubnetMask() { return subnetMaskSpecified; }
    private void ResetsubnetMask() { subnetMaskSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The link-local address; present with no ip when the HAL has none.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LinkLocalIP")]
  public partial class LinkLocalIP : global::ProtoBuf.IExtensible {
    public LinkLocalIP() {}

    /// <summary>
    /// Null here is how a present LinkLocalIP reports that the HAL has no link-local address.
    /// </summary>
    private IPAddress _ip = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IPAddress ip {
      get { return _ip; }
      set { _ip = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The static addresses, in order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StaticIPs")]
  public partial class StaticIPs : global::ProtoBuf.IExtensible {
    public StaticIPs() {}

    /// <summary>
    /// The list is created once and exposed without a setter. Callers fill it with Add or Clear,
    /// and deserialisation appends into it, so reusing an instance for a second read adds to the
    /// old entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IPAddress> _ips = new global::System.Collections.Generic.List<IPAddress>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IPAddress> ips {
      get { return _ips; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The static gateways, in priority order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StaticGateways")]
  public partial class StaticGateways : global::ProtoBuf.IExtensible {
    public StaticGateways() {}

    /// <summary>
    /// Gateways are plain strings with no address type or check. The first entry has the highest
    /// priority.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ips = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ips {
      get { return _ips; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The static name servers, in priority order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StaticDNSs")]
  public partial class StaticDNSs : global::ProtoBuf.IExtensible {
    public StaticDNSs() {}

    /// <summary>
    /// The same readonly-list rules as StaticIPs.ips apply, with name servers in priority order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _ips = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> ips {
      get { return _ips; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// How the HAL keeps its clock: the sync mode (the Model's SyncType values), the NTP server and the time zone.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeConfig")]
  public partial class TimeConfig : global::ProtoBuf.IExtensible {
    public TimeConfig() {}

    /// <summary>
    /// mode is the sync mode as an unsigned number matching the Model's SyncType. Absent reads 0,
    /// so modeSpecified is needed to tell "not set" from mode 0.
    /// </summary>
    private uint? _mode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    /// <summary>
    /// Absent reads as "". A set that needs to clear the server sends "" with ntpServerSpecified
    /// true, while leaving it null keeps the current server.
    /// </summary>
    private string _ntpServer;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ntpServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ntpServer {
      get { return _ntpServer ?? ""; }
      set { _ntpServer = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ntpServerSpecified {
      get { return _ntpServer != null; }
      set {
        if (value == (_ntpServer == null))
          _ntpServer = value ? this.ntpServer : (string)null;
      }
    }
    private bool ShouldSerializentpServer() { return ntpServerSpecified; }
    private void ResetntpServer() { ntpServerSpecified = false; }

    /// <summary>
    /// zone is another nested message, so it is present only when non-null.
    /// </summary>
    private TimeZoneConfig _zone = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TimeZoneConfig zone {
      get { return _zone; }
      set { _zone = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A time zone by name (as in the zoneinfo database).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeZoneConfig")]
  public partial class TimeZoneConfig : global::ProtoBuf.IExtensible {
    public TimeZoneConfig() {}

    /// <summary>
    /// The zone name is passed through as text and not checked against any zone list here. Absent
    /// reads as "".
    /// </summary>
    private string _timeZone;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"timeZone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string timeZone {
      get { return _timeZone ?? ""; }
      set { _timeZone = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeZoneSpecified {
      get { return _timeZone != null; }
      set {
        if (value == (_timeZone == null))
          _timeZone = value ? this.timeZone : (string)null;
      }
    }
    private bool ShouldSerializetimeZone() { return timeZoneSpecified; }
    private void ResettimeZone() { timeZoneSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The state of the HAL's DHCP client; lease is present while the HAL holds one. timeStamp is when the state last changed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DHCPStatus")]
  public partial class DHCPStatus : global::ProtoBuf.IExtensible {
    public DHCPStatus() {}

    /// <summary>
    /// An absent state reads as Unknown (0), so an answer that omits the field looks the same as
    /// one that reports Unknown unless stateSpecified is checked.
    /// </summary>
    private DHCPStatus.State? _state;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public DHCPStatus.State state {
      get { return _state ?? default(DHCPStatus.State); }
      set { _state = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stateSpecified {
      get { return _state != null; }
      set {
        if (value == (_state == null))
          _state = value ? this.state : (DHCPStatus.State?)null;
      }
    }
    private bool ShouldSerializestate() { return stateSpecified; }
    private void Resetstate() { stateSpecified = false; }

    /// <summary>
    /// timeStamp is a varint. Absent reads as 0, and timeStampSpecified tells whether a change time
    /// was reported.
    /// </summary>
    private ulong? _timeStamp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong timeStamp {
      get { return _timeStamp ?? default(ulong); }
      set { _timeStamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeStampSpecified {
      get { return _timeStamp != null; }
      set {
        if (value == (_timeStamp == null))
          _timeStamp = value ? this.timeStamp : (ulong?)null;
      }
    }
    private bool ShouldSerializetimeStamp() { return timeStampSpecified; }
    private void ResettimeStamp() { timeStampSpecified = false; }

    /// <summary>
    /// A null lease goes with a state that holds no lease. Nothing here ties lease to state, so a
    /// reader checks both.
    /// </summary>
    private DHCPLease _lease = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lease", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DHCPLease lease {
      get { return _lease; }
      set { _lease = value; }
    }

    /// <summary>
    /// The same values as the Model's DHCPStatus.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State {
      /// <summary>
      /// Numbered to match the Model's DHCPStatus values, so changing a number here without the
      /// Model breaks that match.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Unknown", Value=0)]
      Unknown = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"Disabled", Value=1)]
      Disabled = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"Requesting", Value=2)]
      Requesting = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"Bound", Value=3)]
      Bound = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"Failed", Value=4)]
      Failed = 4
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// What the HAL's DHCP lease gave it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DHCPLease")]
  public partial class DHCPLease : global::ProtoBuf.IExtensible {
    public DHCPLease() {}

    /// <summary>
    /// Absent reads as "", and domainSpecified tells whether the lease named a domain at all.
    /// </summary>
    private string _domain;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"domain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string domain {
      get { return _domain ?? ""; }
      set { _domain = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool domainSpecified {
      get { return _domain != null; }
      set {
        if (value == (_domain == null))
          _domain = value ? this.domain : (string)null;
      }
    }
    private bool ShouldSerializedomain() { return domainSpecified; }
    private void Resetdomain() { domainSpecified = false; }

    /// <summary>
    /// The leased address and its prefix length. Null when the lease gave none.
    /// </summary>
    private IPAddress _address = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public IPAddress address {
      get { return _address; }
      set { _address = value; }
    }

    /// <summary>
    /// The gateways and name servers from the lease, as strings, use the same readonly-list rules
    /// as the static lists. Unlike those, they sit directly in the lease with no wrapper, so an
    /// empty list and an absent one look alike.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _gateways = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"gateways", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> gateways {
      get { return _gateways; }
    }

    private readonly global::System.Collections.Generic.List<string> _dnss = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(4, Name=@"dnss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> dnss {
      get { return _dnss; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The state of the HAL's clock, its time, and when the state last changed.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeStatus")]
  public partial class TimeStatus : global::ProtoBuf.IExtensible {
    public TimeStatus() {}

    /// <summary>
    /// As in DHCPStatus, an absent state reads as Unknown (0).
    /// </summary>
    private TimeStatus.State? _state;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public TimeStatus.State state {
      get { return _state ?? default(TimeStatus.State); }
      set { _state = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool stateSpecified {
      get { return _state != null; }
      set {
        if (value == (_state == null))
          _state = value ? this.state : (TimeStatus.State?)null;
      }
    }
    private bool ShouldSerializestate() { return stateSpecified; }
    private void Resetstate() { stateSpecified = false; }

    /// <summary>
    /// The HAL's clock reading as a varint. Absent reads 0, so timeSpecified separates "no reading"
    /// from the epoch.
    /// </summary>
    private ulong? _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong time {
      get { return _time ?? default(ulong); }
      set { _time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeSpecified {
      get { return _time != null; }
      set {
        if (value == (_time == null))
          _time = value ? this.time : (ulong?)null;
      }
    }
    private bool ShouldSerializetime() { return timeSpecified; }
    private void Resettime() { timeSpecified = false; }

    /// <summary>
    /// When the clock state last changed. timeStampSpecified tells whether it was sent.
    /// </summary>
    private ulong? _timeStamp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"timeStamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong timeStamp {
      get { return _timeStamp ?? default(ulong); }
      set { _timeStamp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool timeStampSpecified {
      get { return _timeStamp != null; }
      set {
        if (value == (_timeStamp == null))
          _timeStamp = value ? this.timeStamp : (ulong?)null;
      }
    }
    private bool ShouldSerializetimeStamp() { return timeStampSpecified; }
    private void ResettimeStamp() { timeStampSpecified = false; }

    /// <summary>
    /// Whether the clock has been synchronised.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State {
      /// <summary>
      /// Numbers go on the wire, so existing values keep their numbers. Unknown is also what an
      /// absent state reads as.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Unknown", Value=0)]
      Unknown = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"NotSynchronized", Value=1)]
      NotSynchronized = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"Synchronizing", Value=2)]
      Synchronizing = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"Synchronized", Value=3)]
      Synchronized = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"Failed", Value=4)]
      Failed = 4
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Asks for exclusive access to the HAL (for a firmware update); the answer is an Exception envelope when another connection holds it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OpenExclusiveConnection")]
  public partial class OpenExclusiveConnection : global::ProtoBuf.IExtensible {
    /// <summary>
    /// With no fields, the request is carried only by a non-null instance in
    /// HostControlMessage.openExclusiveConnection.
    /// </summary>
    public OpenExclusiveConnection() {}

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
