/*
 * Defines the envelope for discovery traffic: a required messageType enum at tag 1, one optional
 * reference-typed slot per payload kind at tags 2 to 21, and an optional refId at tag 12. Each
 * slot is a plain field behind a property and stays null unless a caller sets it. Null slots are
 * left out of the encoding. Nothing in the class links messageType to which slot is filled, so
 * senders and readers must keep the two in step. refId uses a nullable backing field with a
 * Specified flag and ShouldSerialize/Reset hooks, so an absent id and an id of 0 stay distinct.
 * Unknown tags go to the extension store.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elsalix.common.messages.discovery
{
    [global::System.Serializable, ProtoContract(Name=@"HostDiscoveryMessage")]
    public class HostDiscoveryMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing value for tag 1. A new instance starts at BroadcastAnnouncement because that
        /// member is 0.
        /// </summary>
        private MessageType _messageType;

        /// <summary>
        /// IsRequired makes protobuf-net always write this field, even for the 0 member.
        /// TwosComplement encodes the enum's number as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"messageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        /// <summary>
        /// Tag numbers do not equal MessageType values. This slot is tag 2 while
        /// BroadcastAnnouncement is 0, and the offset stays 2 up to DisableDHCP, which is 9 at tag
        /// 11.
        /// </summary>
        private BroadcastAnnouncement _broadcastAnnouncement;

        /// <summary>
        /// DefaultValue(null) marks null as the unset state, so the field is not written while
        /// null. If several slots are set, each one is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"broadcastAnnouncement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public BroadcastAnnouncement broadcastAnnouncement
        {
            get { return _broadcastAnnouncement; }
            set { _broadcastAnnouncement = value; }
        }

        private ConnectionRequest _connectionRequest;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"connectionRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ConnectionRequest connectionRequest
        {
            get { return _connectionRequest; }
            set { _connectionRequest = value; }
        }

        private HostRecord _hostRecord;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"hostRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public HostRecord hostRecord
        {
            get { return _hostRecord; }
            set { _hostRecord = value; }
        }

        private Rename _rename;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"rename", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Rename rename
        {
            get { return _rename; }
            set { _rename = value; }
        }

        private Locate _locate;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"locate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Locate locate
        {
            get { return _locate; }
            set { _locate = value; }
        }

        private Delocate _delocate;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"delocate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Delocate delocate
        {
            get { return _delocate; }
            set { _delocate = value; }
        }

        private AddStaticIP _addStaticIP;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"addStaticIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AddStaticIP addStaticIP
        {
            get { return _addStaticIP; }
            set { _addStaticIP = value; }
        }

        private DeleteStaticIP _deleteStaticIP;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"deleteStaticIP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DeleteStaticIP deleteStaticIP
        {
            get { return _deleteStaticIP; }
            set { _deleteStaticIP = value; }
        }

        private EnableDHCP _enableDHCP;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"enableDHCP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public EnableDHCP enableDHCP
        {
            get { return _enableDHCP; }
            set { _enableDHCP = value; }
        }

        private DisableDHCP _disableDHCP;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"disableDHCP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DisableDHCP disableDHCP
        {
            get { return _disableDHCP; }
            set { _disableDHCP = value; }
        }

        /// <summary>
        /// Nullable so that "not sent" (null) differs from an id of 0. The refId getter hides this
        /// by returning 0 for both.
        /// </summary>
        private uint? _refId;

        /// <summary>
        /// Optional tag 12 sits between the payload slots. It is written only when
        /// ShouldSerializerefId reports it specified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"refId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint refId
        {
            // Yields 0 when unset, so check refIdSpecified before trusting a 0.
            get { return _refId ?? default(uint); }
            set { _refId = value; }
        }

        /// <summary>
        /// Flag view over _refId, hidden from XML serialization and property grids so it does not
        /// show as a separate value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool refIdSpecified
        {
            get { return _refId != null; }
            // Acts only when the flag changes: true on an unset id stores the getter's 0, and
            // false on a set id clears it to null; otherwise nothing happens. Example: with _refId
            // = 7, setting false gives null, and setting true again gives 0, not 7.
            set { if (value == (_refId == null)) _refId = value ? this.refId : (uint?)null; }
        }

        /// <summary>
        /// protobuf-net finds these by naming convention: the first decides whether tag 12 is
        /// written, and the second returns refId to unset.
        /// </summary>
        private bool ShouldSerializerefId() { return this.refIdSpecified; }
        private void ResetrefId() { this.refIdSpecified = false; }

        private GetStaticIPs _getStaticIPs;

        /// <summary>
        /// Because refId holds tag 12, from here each slot's tag is its MessageType value plus 3,
        /// e.g. GetStaticIPs 10 at tag 13 and SetClockSynch 18 at tag 21.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"getStaticIPs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetStaticIPs getStaticIPs
        {
            get { return _getStaticIPs; }
            set { _getStaticIPs = value; }
        }

        private SetGateway _setGateway;

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"setGateway", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SetGateway setGateway
        {
            get { return _setGateway; }
            set { _setGateway = value; }
        }

        private ClearGateway _clearGateway;

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"clearGateway", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ClearGateway clearGateway
        {
            get { return _clearGateway; }
            set { _clearGateway = value; }
        }

        private GetGateway _getGateway;

        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"getGateway", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GetGateway getGateway
        {
            get { return _getGateway; }
            set { _getGateway = value; }
        }

        private DNSServer _dnsServer;

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"dnsServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DNSServer dnsServer
        {
            get { return _dnsServer; }
            set { _dnsServer = value; }
        }

        private SetTimeZone _setTimeZone;

        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"setTimeZone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SetTimeZone setTimeZone
        {
            get { return _setTimeZone; }
            set { _setTimeZone = value; }
        }

        private Time _time;

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Time time
        {
            get { return _time; }
            set { _time = value; }
        }

        private NTPUpdate _ntpUpdate;

        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"ntpUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NTPUpdate ntpUpdate
        {
            get { return _ntpUpdate; }
            set { _ntpUpdate = value; }
        }

        private SetClockSynch _setClockSynch;

        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"setClockSynch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SetClockSynch setClockSynch
        {
            get { return _setClockSynch; }
            set { _setClockSynch = value; }
        }

        /// <summary>
        /// Holds tags this class does not declare, so they are carried along when the message is
        /// read and written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        #region IExtensible Members
        /// <summary>
        /// Passes the field by ref so the shared helper can store a new extension object in it when
        /// createIfMissing is true and none exists yet.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion

        /// <summary>
        /// ProtoEnum Value fixes each wire number. Changing one would make peers read a different
        /// kind of message for the same number.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"MessageType")]
        public enum MessageType
        {
            [global::ProtoBuf.ProtoEnum(Name = @"BroadcastAnnouncement", Value = 0)]
            BroadcastAnnouncement = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"ConnectionRequest", Value = 1)]
            ConnectionRequest = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"HostRecord", Value = 2)]
            HostRecord = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"Rename", Value = 3)]
            Rename = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"Locate", Value = 4)]
            Locate = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"Delocate", Value = 5)]
            Delocate = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"AddStaticIP", Value = 6)]
            AddStaticIP = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"DeleteStaticIP", Value = 7)]
            DeleteStaticIP = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"EnableDHCP", Value = 8)]
            EnableDHCP = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"DisableDHCP", Value = 9)]
            DisableDHCP = 9,
            [global::ProtoBuf.ProtoEnum(Name = @"GetStaticIPs", Value = 10)]
            GetStaticIPs = 10,
            [global::ProtoBuf.ProtoEnum(Name = @"SetGateway", Value = 11)]
            SetGateway = 11,
            [global::ProtoBuf.ProtoEnum(Name = @"ClearGateway", Value = 12)]
            ClearGateway = 12,
            [global::ProtoBuf.ProtoEnum(Name = @"GetGateway", Value = 13)]
            GetGateway = 13,
            [global::ProtoBuf.ProtoEnum(Name = @"DNSServer", Value = 14)]
            DNSServer = 14,
            [global::ProtoBuf.ProtoEnum(Name = @"SetTimeZone", Value = 15)]
            SetTimeZone = 15,
            [global::ProtoBuf.ProtoEnum(Name = @"Time", Value = 16)]
            Time = 16,
            [global::ProtoBuf.ProtoEnum(Name = @"NTPUpdate", Value = 17)]
            NTPUpdate = 17,
            [global::ProtoBuf.ProtoEnum(Name = @"SetClockSynch", Value = 18)]
            SetClockSynch = 18,
        }

    }
}
