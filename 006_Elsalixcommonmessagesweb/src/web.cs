/*
 * Defines the protobuf-net contract for a web configuration message. WebMessage holds optional
 * WebServer settings and lists of Page, UserGroup and User records. Each record carries a required
 * action (Update or Delete) and a required numeric id. Pages contain elements, and elements
 * contain properties whose payload is an optional string. Optional fields keep a nullable or
 * null-able backing field together with an XxxSpecified property and ShouldSerializeXxx/ResetXxx
 * methods, so only fields that have been set are written. Collections are read-only and created up
 * front, so they are never null and deserialization appends to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elsalix.common.messages.web
{
	#region Messages
	[Serializable, ProtoContract(Name=@"WebMessage")]
	public class WebMessage : IExtensible
	{
		public WebMessage() {}
		
		/// <summary>
		/// Field 1 is optional and has no other default. If it is absent on the wire, webServer
		/// stays null, so readers must null-check it.
		/// </summary>
		private WebServer _webServer = null;
		[DefaultValue(null)]
		[ProtoMember(1, IsRequired = false, Name=@"webServer", DataFormat = DataFormat.Default)]
		public WebServer webServer
		{
			get { return _webServer; }
			set { _webServer = value; }
		}
		/// <summary>
		/// The list has a getter only and is created here. To change its contents, callers clear it
		/// or add to it rather than assigning a new list. protobuf-net fills the existing instance
		/// when deserializing.
		/// </summary>
		private readonly List<Page> _pages = new List<Page>();
		[ProtoMember(2, Name=@"pages", DataFormat = DataFormat.Default)]
		public List<Page> pages
		{
			get { return _pages; }
		}
		private readonly List<UserGroup> _userGroups = new List<UserGroup>();
		[ProtoMember(3, Name=@"userGroups", DataFormat = DataFormat.Default)]
		public List<UserGroup> userGroups
		{
			get { return _userGroups; }
		}
		private readonly List<User> _users = new List<User>();
		[ProtoMember(4, Name=@"users", DataFormat = DataFormat.Default)]
		public List<User> users
		{
			get { return _users; }
		}
		/// <summary>
		/// Holds fields read from the wire that this contract does not declare, so they survive a
		/// round trip. Extensible.GetExtensionObject creates the store lazily, only when
		/// createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
	
	[Serializable, ProtoContract(Name=@"WebServer")]
	public class WebServer : IExtensible
	{
		public WebServer() {}
		
		/// <summary>
		/// A null value means "not present". The getter turns it into false, so a reader cannot
		/// tell an unset flag from an explicit false without checking acEnabledSpecified.
		/// </summary>
		private bool? _acEnabled;
		[ProtoMember(1, IsRequired = false, Name=@"acEnabled", DataFormat = DataFormat.Default)]
		public bool acEnabled
		{
			get { return _acEnabled ?? default(bool); }
			set { _acEnabled = value; }
		}
		[Browsable(false)]
		[XmlIgnore]
		public bool acEnabledSpecified
		{
			get { return _acEnabled != null; }
			// The setter acts only when the requested presence differs from the current one.
			// Example: with _acEnabled null, setting true makes the condition true == true, so
			// _acEnabled becomes this.acEnabled, which is false. Setting true when a value is
			// already present changes nothing, and setting false clears the value to null.
			set {
				if(value == (_acEnabled == null))
					_acEnabled = value ? this.acEnabled : (bool?)null;
			}
		}
		/// <summary>
		/// These private methods are found by naming convention. ShouldSerialize decides whether
		/// the member is written, and Reset clears it back to "not present".
		/// </summary>
		private bool ShouldSerializeacEnabled() => acEnabledSpecified;
		private void ResetacEnabled() => acEnabledSpecified = false;
		
		private uint? _defaultPageId;
		/// <summary>
		/// TwosComplement writes the value as a plain varint. When the field is absent, the getter
		/// returns 0, so use defaultPageIdSpecified to tell "absent" from page 0.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"defaultPageId", DataFormat = DataFormat.TwosComplement)]
		public uint defaultPageId
		{
			get { return _defaultPageId ?? default(uint); }
			set { _defaultPageId = value; }
		}
		[Browsable(false)]
		[XmlIgnore]
		public bool defaultPageIdSpecified
		{
			get { return _defaultPageId != null; }
			set {
				if(value == (_defaultPageId == null))
					_defaultPageId = value ? this.defaultPageId : (uint?)null;
			}
		}
		private bool ShouldSerializedefaultPageId() => defaultPageIdSpecified;
		private void ResetdefaultPageId() => defaultPageIdSpecified = false;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
	
	[Serializable, ProtoContract(Name=@"Page")]
	public class Page : IExtensible
	{
		public Page() {}
		
		/// <summary>
		/// Because the field is marked IsRequired, action is always written. A new Page starts with
		/// action 0, which matches neither Update nor Delete, so set it before serializing.
		/// </summary>
		private Page.Action _action;
		[ProtoMember(1, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]
		public Page.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		private uint _pageId;
		[ProtoMember(2, IsRequired = true, Name=@"pageId", DataFormat = DataFormat.TwosComplement)]
		public uint pageId
		{
			get { return _pageId; }
			set { _pageId = value; }
		}
		private string _name;
		[ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			// The getter returns an empty string when no name is set. nameSpecified distinguishes
			// an absent name from one explicitly set to "".
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[Browsable(false)]
		[XmlIgnore]
		public bool nameSpecified
		{
			get { return _name != null; }
			set {
				if(value == (_name == null))
					_name = value ? this.name : (string)null;
			}
		}
		private bool ShouldSerializename() => nameSpecified;
		private void Resetname() => nameSpecified = false;
		
		/// <summary>
		/// Repeated varint fields (4 and 5). They are not marked packed, so each id is written as
		/// its own tagged entry.
		/// </summary>
		private readonly List<uint> _userGroupIds = new List<uint>();
		[ProtoMember(4, Name=@"userGroupIds", DataFormat = DataFormat.TwosComplement)]
		public List<uint> userGroupIds
		{
			get { return _userGroupIds; }
		}
		private readonly List<uint> _userIds = new List<uint>();
		[ProtoMember(5, Name=@"userIds", DataFormat = DataFormat.TwosComplement)]
		public List<uint> userIds
		{
			get { return _userIds; }
		}
		private readonly List<Page.Element> _elements = new List<Page.Element>();
		[ProtoMember(6, Name=@"elements", DataFormat = DataFormat.Default)]
		public List<Page.Element> elements
		{
			get { return _elements; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	  
		/// <summary>
		/// Nested under Page, so its contract name is Element but its C# type is Page.Element. Both
		/// ids are required and written even when zero.
		/// </summary>
		[Serializable, ProtoContract(Name=@"Element")]
		public class Element : IExtensible
		{
			public Element() {}
			
			private uint _elementId;
			[ProtoMember(1, IsRequired = true, Name=@"elementId", DataFormat = DataFormat.TwosComplement)]
			public uint elementId
			{
				get { return _elementId; }
				set { _elementId = value; }
			}
			private uint _elementTypeId;
			[ProtoMember(2, IsRequired = true, Name=@"elementTypeId", DataFormat = DataFormat.TwosComplement)]
			public uint elementTypeId
			{
				get { return _elementTypeId; }
				set { _elementTypeId = value; }
			}
			private readonly List<Page.Element.Property> _properties = new List<Page.Element.Property>();
			[ProtoMember(3, Name=@"properties", DataFormat = DataFormat.Default)]
			public List<Page.Element.Property> properties
			{
				get { return _properties; }
			}
			private IExtension extensionObject;
			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		  
			/// <summary>
			/// Both ids are required. data is optional: an absent value reads back as "" and
			/// dataSpecified is false.
			/// </summary>
			[Serializable, ProtoContract(Name=@"Property")]
			public class Property : IExtensible
			{
				public Property() {}
				
				private uint _propertyId;
				[ProtoMember(1, IsRequired = true, Name=@"propertyId", DataFormat = DataFormat.TwosComplement)]
				public uint propertyId
				{
					get { return _propertyId; }
					set { _propertyId = value; }
				}
				private uint _propertyTypeId;
				[ProtoMember(2, IsRequired = true, Name=@"propertyTypeId", DataFormat = DataFormat.TwosComplement)]
				public uint propertyTypeId
				{
					get { return _propertyTypeId; }
					set { _propertyTypeId = value; }
				}
				private string _data;
				[ProtoMember(3, IsRequired = false, Name=@"data", DataFormat = DataFormat.Default)]
				public string data
				{
					get { return _data ?? ""; }
					set { _data = value; }
				}
				[Browsable(false)]
				[XmlIgnore]
				public bool dataSpecified
				{
					get { return _data != null; }
					set {
						if(value == (_data == null))
							_data = value ? this.data : (string)null;
					}
				}
				private bool ShouldSerializedata() => dataSpecified;
				private void Resetdata() => dataSpecified = false;
				private IExtension extensionObject;
				IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
		
		/// <summary>
		/// The ProtoEnum values equal the C# values, so the wire carries 1 or 2. Page, UserGroup
		/// and User each declare their own Action enum, and these are distinct types that need a
		/// cast to convert between them.
		/// </summary>
		[ProtoContract(Name=@"Action")]
		public enum Action
		{
			[ProtoEnum(Name=@"Update", Value=1)]
			Update = 1,
			[ProtoEnum(Name=@"Delete", Value=2)]
			Delete = 2
		}
	}
	
	[Serializable, ProtoContract(Name=@"UserGroup")]
	public class UserGroup : IExtensible
	{
		public UserGroup() {}
		
		/// <summary>
		/// Same required action/id pattern as Page. A fresh instance holds action 0 until it is
		/// assigned.
		/// </summary>
		private UserGroup.Action _action;
		[ProtoMember(1, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]
		public UserGroup.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		private uint _userGroupId;
		[ProtoMember(2, IsRequired = true, Name=@"userGroupId", DataFormat = DataFormat.TwosComplement)]
		public uint userGroupId
		{
			get { return _userGroupId; }
			set { _userGroupId = value; }
		}
		private readonly List<uint> _userIds = new List<uint>();
		[ProtoMember(3, Name=@"userIds", DataFormat = DataFormat.TwosComplement)]
		public List<uint> userIds
		{
			get { return _userIds; }
		}
		/// <summary>
		/// Here the optional name uses field number 4, after userIds at 3. In Page, name is field
		/// 3, so field numbers are per type and not shared.
		/// </summary>
		private string _name;
		[ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[Browsable(false)]
		[XmlIgnore]
		public bool nameSpecified
		{
			get { return _name != null; }
			set {
				if(value == (_name == null))
					_name = value ? this.name : (string)null;
			}
		}
		private bool ShouldSerializename() => nameSpecified;
		private void Resetname() => nameSpecified = false;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	  
		[ProtoContract(Name=@"Action")]
		public enum Action
		{
			
			[ProtoEnum(Name=@"Update", Value=1)]
			Update = 1,
			[ProtoEnum(Name=@"Delete", Value=2)]
			Delete = 2
		}
		
	}
	
	[Serializable, ProtoContract(Name=@"User")]
	public class User : IExtensible
	{
		public User() {}
		
		/// <summary>
		/// Same required action/id pattern as Page and UserGroup, with its own nested Action enum.
		/// </summary>
		private User.Action _action;
		[ProtoMember(1, IsRequired = true, Name=@"action", DataFormat = DataFormat.TwosComplement)]
		public User.Action action
		{
			get { return _action; }
			set { _action = value; }
		}
		private uint _userId;
		[ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		public uint userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// Unlike Page and UserGroup, name here is a repeated string field. It may hold zero or
		/// more entries and has no Specified flag; an empty list means nothing is written.
		/// </summary>
		private readonly List<string> _name = new List<string>();
		[ProtoMember(3, Name=@"name", DataFormat = DataFormat.Default)]
		public List<string> name
		{
			get { return _name; }
		}
		private string _code;
		/// <summary>
		/// code follows the optional-string pattern: an unset value reads as "", and only
		/// codeSpecified shows whether it was present.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"code", DataFormat = DataFormat.Default)]
		public string code
		{
			get { return _code ?? ""; }
			set { _code = value; }
		}
		[Browsable(false)]
		[XmlIgnore]
		public bool codeSpecified
		{
			get { return _code != null; }
			set {
				// As with the other Specified setters, turning presence on stores the current
				// getter value. For an unset code, that stores "", which is then serialized.
				if(value == (_code == null))
					_code = value ? this.code : (string)null;
			}
		}
		private bool ShouldSerializecode() => codeSpecified;
		private void Resetcode() => codeSpecified = false;
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	  
		[ProtoContract(Name=@"Action")]
		public enum Action
		{
			
			[ProtoEnum(Name=@"Update", Value=1)]
			Update = 1,
			[ProtoEnum(Name=@"Delete", Value=2)]
			Delete = 2
		}
		
	}
	#endregion
}
