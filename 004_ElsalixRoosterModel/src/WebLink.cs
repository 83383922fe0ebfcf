/*
 * Models a link on a web page that points at another WebPage, holding position, width, size, text
 * and text colour as string-valued WebElementProperty objects, plus the target's page ID. A new
 * link takes its text from the target's name and stores the target ID. It subscribes to the
 * target's PropertyChanged and OnObjectDeleted and to the web manager's PropertyChanged. It is
 * then created in the database and added to its page between MessageBuilder.StartMessage and
 * SendMessage. A link rebuilt from stored data holds only the ID until loadWebLink resolves the
 * target page and hooks its events. URL is computed on each read and re-announced when the target,
 * its name or the manager's IPAddress changes, and the link deletes itself when its target page is
 * deleted.
 */
using System;
using System.Linq;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;
using System.Windows;

namespace Elsalix.Rooster.Model
{
	public class WebLink : WebElement
	{
		#region Constants and Fields

		private const string CLASSNAME = "WebLink";

		/// <summary>
		/// The resolved target page. In a link rebuilt from the database it stays null until
		/// loadWebLink runs, and TargetPage's setter, URL and delete all dereference it.
		/// </summary>
		private WebPage _targetPage;
		/// <summary>
		/// Stored form of the target, holding its WebPageID as text; loadWebLink parses it back
		/// with Convert.ToUInt32.
		/// </summary>
		private WebElementProperty _targetPageID;

		protected WebElementProperty _x;
		protected WebElementProperty _y;
		protected WebElementProperty _width;
		protected WebElementProperty _size;
		private WebElementProperty _text;
		private WebElementProperty _textColorUseTheme;
		private WebElementProperty _textColor;
		#endregion

		public WebLink(ConfigManager configMgr, WebPage page, WebPage targetPage, Point point, int height, int width, string textColor) : base(configMgr, page)
		{
			this._targetPage = targetPage;

			this._elementMessage.webElementTypeID = (uint)(WebElementType.Link);

			this._targetPageID = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TargetPageID);
			this._targetPageID.setValue(targetPage.WebPageID.ToString(), false);

			this._x = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.X);
			this._x.setValue(point.X.ToString(), false);

			this._y = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Y);
			this._y.setValue(point.Y.ToString(), false);

			this._width = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Width);
			this._width.setValue(width.ToString(), false);

			this._size = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Size);
			this._size.setValue(((int)Size.Medium).ToString(), false);

			this._text = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Text);
			// The text starts as the target page's name. A later rename of the target only raises
			// URL and does not rewrite this text.
			this._text.setValue(targetPage.Name, false);

			this._textColorUseTheme = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextColorUseTheme);
			this._textColorUseTheme.setValue("1", false);

			this._textColor = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextColor);
			this._textColor.setValue(textColor, false);

			// The TargetPage setter and delete remove these same handlers, so each subscription
			// made here has a matching removal.
			this._targetPage.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_targetPage_PropertyChanged);
			this._targetPage.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(_targetPage_OnObjectDeleted);

			this._configMgr.WebManager.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(WebManager_PropertyChanged);

			Elsalix.Rooster.Comm.MessageBuilder.StartMessage();
			// As with every new element, the database create, the page registration and the
			// content refresh run after all properties exist and between StartMessage and
			// SendMessage. page.WebElements must be a Collection<WebElement> for the cast on the
			// next line to succeed.
			this._configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
			(this._page.WebElements as System.Collections.ObjectModel.Collection<WebElement>).Add(this);
			this._configMgr.WebManager.UpdateWebPageContent(this._page, WebManager.WebContentAction.Update);

			Elsalix.Rooster.Comm.MessageBuilder.SendMessage(this._configMgr, false);

		}

		/// <summary>
		/// Constructor from database
		/// </summary>
		/// <param name="configMgr"></param>
		/// <param name="page"></param>
		/// <param name="elementMessage"></param>
		public WebLink(ConfigManager configMgr, WebPage page, common.messages.model.WebElement elementMessage)
			: base(configMgr, page, elementMessage)
		{
			// Each stored property is matched to its field by type ID. Unknown IDs are ignored, a
			// repeated ID keeps the last entry, and _targetPage is left unset here.
			foreach (common.messages.model.WebElementProperty wep in elementMessage.webElementProperties)
			{
				switch ((WebElement.WebElementPropertyType)wep.webElementPropertyTypeID)
				{
					case WebElement.WebElementPropertyType.TargetPageID:
						this._targetPageID = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.X:
						this._x = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Y:
						this._y = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Width:
						this._width = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Size:
						this._size = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Text:
						this._text = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextColorUseTheme:
						this._textColorUseTheme = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextColor:
						this._textColor = new WebElementProperty(this._configMgr, this, wep);
						break;
					default:
						break;               //Nothing to do here
				}
			}
			// Only the manager's event is hooked here, because the target page may not be loaded
			// yet; loadWebLink hooks the target page's.
			this._configMgr.WebManager.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(WebManager_PropertyChanged);
			(this._page.WebElements as System.Collections.ObjectModel.Collection<WebElement>).Add(this);
		}

		#region Properties and Events Interface
		/// <summary>
		/// Changing the target stores its ID and raises URL as well. The name and deletion handlers
		/// move from the previous target page to the new one.
		/// </summary>
		public WebPage TargetPage
		{
			get
			{
				return this._targetPage;
			}
			set
			{
				// The old target's handlers are removed before the field is replaced. Without
				// this, the previous page would keep raising URL changes here and could still
				// delete this link.
				this._targetPage.OnObjectDeleted -= _targetPage_OnObjectDeleted;
				this._targetPage.PropertyChanged -= _targetPage_PropertyChanged;
				this._targetPage = value;
				this._targetPage.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_targetPage_PropertyChanged);
				this._targetPage.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(_targetPage_OnObjectDeleted);
				_targetPageID.Value = this._targetPage.WebPageID.ToString();
				this.RaisePropertyChanged("TargetPage");
				this.RaisePropertyChanged("URL");
			}
		}
		public Double X
		{
			get
			{
				return Convert.ToDouble(_x.Value);
			}
			set
			{
				_x.Value = value.ToString();
				this.RaisePropertyChanged("X");
			}
		}
		public Double Y
		{
			get
			{
				return Convert.ToDouble(_y.Value);
			}
			set
			{
				_y.Value = value.ToString();
				this.RaisePropertyChanged("Y");
			}
		}
		public int Width
		{
			get
			{
				return Convert.ToInt32(_width.Value);
			}
			set
			{
				_width.Value = value.ToString();
				this.RaisePropertyChanged("Width");
			}
		}
		public Size Size
		{
			get
			{
				return (Size)Convert.ToInt32(_size.Value);
			}
			set
			{
				_size.Value = ((int)value).ToString();
				this.RaisePropertyChanged("Size");
			}
		}
		public string Text
		{
			get
			{
				return _text.Value;
			}
			set
			{
				_text.Value = value;
				this.RaisePropertyChanged("Text");
			}
		}
		public bool TextColorUseTheme
		{
			get
			{
				if (_textColorUseTheme.Value.ToLower() == "true" || _textColorUseTheme.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "TextColorUseTheme", "", value.ToString());
				if (value)
				{
					_textColorUseTheme.Value = "1";
				}
				else
				{
					_textColorUseTheme.Value = "0";
				}
				this.RaisePropertyChanged("TextColorUseTheme");
			}
		}
		public string TextColor
		{
			get
			{
				return _textColor.Value;
			}
			set
			{
				_textColor.Value = value;
				this.RaisePropertyChanged("TextColor");
			}
		}
		public string URL
		{
			get
			{
				return "http://" + this._configMgr.WebManager.IPAddress + "/" + this.TargetPage.Name + ".html";
			}
		}
		#endregion

		#region Business Logic

		/// <summary>
		/// Wraps the private delete in StartMessage and SendMessage. The target-deleted handler
		/// calls the private delete directly, without this pair.
		/// </summary>
		public override void Delete()
		{
			Elsalix.Rooster.Comm.MessageBuilder.StartMessage();
			this.delete();
			Elsalix.Rooster.Comm.MessageBuilder.SendMessage(this._configMgr, false);
		}

		/// <summary>
		/// Edge case for loading data from database
		/// </summary>
		internal void loadWebLink()
		{
			// Call this once, after the database constructor and after the manager's WebPages
			// holds the target. Each extra call adds the handlers again, so they would then fire
			// more than once. Convert.ToUInt32 throws if the stored ID is not an unsigned number.
			this._targetPage = this._configMgr.WebManager.WebPages.getByID(Convert.ToUInt32(this._targetPageID.Value));
			this._targetPage.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_targetPage_PropertyChanged);
			this._targetPage.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(_targetPage_OnObjectDeleted);
		}

		/// <summary>
		/// Validation comes first, and an invalid name throws ElsalixException with the result,
		/// leaving _text unchanged. Only the text write is bracketed by StartMessage and
		/// SendMessage, and "Name" is raised afterwards.
		/// </summary>
		private void setName(string newName)
		{
			string MethodName = "setName";
			NameValidation validName = this.NameIsValid(newName);
			if (validName != NameValidation.Valid)
			{
				throw new ElsalixException(ElsalixException.Severity.Normal, COMPONENT, CLASSNAME, MethodName, "Invalid Name: " + validName.ToString());
			}

			Elsalix.Rooster.Comm.MessageBuilder.StartMessage();
			this._text.Value = newName;
			Elsalix.Rooster.Comm.MessageBuilder.SendMessage(this._configMgr, false);
			this.RaisePropertyChanged("Name");
		}

		/// <summary>
		/// base.delete runs first. Then the handlers added by the constructors, loadWebLink and the
		/// TargetPage setter are removed, so this link stops reacting to its target and to the
		/// manager.
		/// </summary>
		private void delete()
		{
			//Cleanup our events and delete the object
			base.delete();
			this._targetPage.OnObjectDeleted -= _targetPage_OnObjectDeleted;
			this._targetPage.PropertyChanged -= _targetPage_PropertyChanged;
			this._configMgr.WebManager.PropertyChanged -= WebManager_PropertyChanged;
		}

		private void _targetPage_OnObjectDeleted(object sender)
		{
			// Only the current target's deletion removes this link. The cast throws
			// InvalidCastException if the sender is not a WebPage.
			if ((WebPage)sender == _targetPage)
			{
				delete();
			}
		}

		/// <summary>
		/// A rename of the target changes URL, so listeners on URL are told to refresh; other
		/// target properties are ignored.
		/// </summary>
		private void _targetPage_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Name")
			{
				this.RaisePropertyChanged("URL");
			}
		}

		/// <summary>
		/// URL embeds the manager's IPAddress, so a change to that property alone re-announces URL.
		/// </summary>
		private void WebManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IPAddress")
			{
				this.RaisePropertyChanged("URL");
			}
		}

		#endregion

		#region Validation and Data/Namespace Conversions

		/// <summary>
		/// Uses the same order of checks as the label: over 80 characters, then empty after
		/// trimming, then any character outside the pattern's allowed set.
		/// </summary>
		public override NameValidation NameIsValid(string name)
		{
			if (name.Length > this.MaxNameLength)
			{
				return NameValidation.MaximumNameLenthMet;
			}
			if (name.Trim().Length < this.MinNameLength)
			{
				return NameValidation.MinimumNameLenthMet;
			}
			if (System.Text.RegularExpressions.Regex.IsMatch(name, this.ValidNameChars))
			{
				return NameValidation.InvalidCharacters;
			}
			return NameValidation.Valid;
		}

		public override int MaxNameLength
		{
			get
			{
				return 80;
			}
		}

		public override int MinNameLength
		{
			get
			{
				return 1;
			}
		}

		public override string ValidNameChars
		{
			get
			{
				return @"[^\w\d\s@#$%^&*()\-_+={}[\]:;!?,./|'~<>`""\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬­®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]";
			}
		}
		#endregion

		#region Interfaces

		/// <summary>
		/// Name and Text share _text. An unchanged value returns at once; otherwise setName
		/// validates and may throw.
		/// </summary>
		public override string Name
		{
			get
			{
				return _text.Value;
			}
			set
			{
				if (_text.Value != value)
				{
					this.setName(value);
				}
			}
		}
		#endregion

	}
}
