/*
 * Models a positioned text label on a web page, keeping each setting (position, size, text,
 * colours, border, background, font styling and alignment) as its own WebElementProperty holding a
 * string. One constructor builds a new label from defaults and the caller's colours. It then
 * records the label with the database manager, adds it to the page's element collection and asks
 * the web manager to update the page content, all between MessageBuilder.StartMessage and
 * SendMessage. The other constructor rebuilds the properties from a stored element message and
 * only adds itself to the page. The public properties convert between those strings and typed
 * values and raise change notifications. Name and Text share one stored property, and only Name
 * goes through validation.
 */
using System;
using System.Linq;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.Utilities;
using System.Windows;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
	public class WebLabel : WebElement
	{
		private const string CLASSNAME = "WebLabel";

		#region Constants and Fields

		/// <summary>
		/// Position and dimensions are protected, while the text and style settings below are
		/// private; each field stays null until a constructor assigns it.
		/// </summary>
		protected WebElementProperty _x;
		protected WebElementProperty _y;
		protected WebElementProperty _height;
		protected WebElementProperty _width;
		protected WebElementProperty _size;
		private WebElementProperty _text;
		private WebElementProperty _textColorUseTheme;
		private WebElementProperty _textColor;
		private WebElementProperty _showBorder;
		private WebElementProperty _showBackground;
		private WebElementProperty _backgroundColorUseTheme;
		private WebElementProperty _backgroundColor;
		private WebElementProperty _textSize;
		private WebElementProperty _textBold;
		private WebElementProperty _textItalic;
		private WebElementProperty _textUnderline;
		private WebElementProperty _textHorizontalAlignment;
		private WebElementProperty _textVerticalAlignment;
		private WebElementProperty _borderColorUseTheme;
		private WebElementProperty _borderColor;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates a brand-new label. The three colour strings are stored as given. The theme
		/// flags, border, background and bold start at "1", italic and underline at "0", size and
		/// text size at Medium, and the text is centred both ways and reads "Workspace Label".
		/// </summary>
		public WebLabel(ConfigManager configMgr, WebPage page, Point point, int height, int width, string textColor, string backgroundColor, string borderColor) : base(configMgr, page)
		{
			// The type ID is set before CreateWebElement receives this message, so the stored
			// element is identified as a label.
			this._elementMessage.webElementTypeID = (uint)(WebElementType.Label);

			this._x = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.X);
			this._x.setValue(point.X.ToString(), false);

			this._y = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Y);
			this._y.setValue(point.Y.ToString(), false);

			this._height = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Height);
			this._height.setValue(height.ToString(), false);

			this._width = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Width);
			this._width.setValue(width.ToString(), false);

			this._size = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Size);
			this._size.setValue(((int)Size.Medium).ToString(), false);

			this._text = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.Text);
			this._text.setValue("Workspace Label", false);

			this._textColorUseTheme = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextColorUseTheme);
			this._textColorUseTheme.setValue("1", false);

			this._textColor = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextColor);
			this._textColor.setValue(textColor, false);

			this._showBorder = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.ShowBorder);
			this._showBorder.setValue("1", false);

			this._showBackground = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.ShowBackground);
			this._showBackground.setValue("1", false);

			this._backgroundColorUseTheme = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.BackgroundColorUseTheme);
			this._backgroundColorUseTheme.setValue("1", false);

			this._backgroundColor = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.BackgroundColor);
			this._backgroundColor.setValue(backgroundColor, false);

			this._textSize = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextSize);
			this._textSize.setValue(((int)TextSize.Medium).ToString(), false);

			this._textBold = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextBold);
			this._textBold.setValue("1", false);

			this._textItalic = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextItalic);
			this._textItalic.setValue("0", false);

			this._textUnderline = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextUnderline);
			this._textUnderline.setValue("0", false);

			this._textVerticalAlignment = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextVAlign);
			this._textVerticalAlignment.setValue(((int)VerticalAlignment.Middle).ToString(), false);

			this._textHorizontalAlignment = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.TextHAlign);
			this._textHorizontalAlignment.setValue(((int)HorizontalAlignment.Center).ToString(), false);

			this._borderColorUseTheme = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.BorderColorUseTheme);
			this._borderColorUseTheme.setValue("1", false);

			this._borderColor = new WebElementProperty(this._configMgr, this, WebElement.WebElementPropertyType.BorderColor);
			this._borderColor.setValue(borderColor, false);

			//Save to the database
			Elsalix.Rooster.Comm.MessageBuilder.StartMessage();
			// The database create, the page registration and the page-content refresh run only
			// after every property exists, and all of them sit between StartMessage and
			// SendMessage. The cast on the next line requires page.WebElements to be a
			// Collection<WebElement>: with as, any other type gives null and Add throws.
			this._configMgr.dbManager.CreateWebElement(page.pageMessage, ref this._elementMessage);
			(page.WebElements as System.Collections.ObjectModel.Collection<WebElement>).Add(this);
			this._configMgr.WebManager.UpdateWebPageContent(this._page, WebManager.WebContentAction.Update);

			Elsalix.Rooster.Comm.MessageBuilder.SendMessage(this._configMgr, false);
		}

		/// <summary>
		/// Constructor from database
		/// </summary>
		/// <param name="configMgr"></param>
		/// <param name="page"></param>
		/// <param name="elementMessage"></param>
		public WebLabel(ConfigManager configMgr, WebPage page, common.messages.model.WebElement elementMessage) : base(configMgr, page, elementMessage)
		{
			// Each stored property is matched to its field by type ID. An ID with no case falls to
			// default and is ignored, and a repeated ID keeps the later entry. A property absent
			// from the message leaves its field null, and the accessor that reads it then throws
			// NullReferenceException. Nothing is written to the database and the page content is
			// not refreshed; the label only joins its page's collection.
			foreach (common.messages.model.WebElementProperty wep in elementMessage.webElementProperties)
			{
				switch ((WebElement.WebElementPropertyType)wep.webElementPropertyTypeID)
				{
					case WebElement.WebElementPropertyType.X:
						this._x = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Y:
						this._y = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.Height:
						this._height = new WebElementProperty(this._configMgr, this, wep);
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
					case WebElement.WebElementPropertyType.ShowBorder:
						this._showBorder = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.ShowBackground:
						this._showBackground = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.BackgroundColorUseTheme:
						this._backgroundColorUseTheme = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.BackgroundColor:
						this._backgroundColor = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextSize:
						this._textSize = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextBold:
						this._textBold = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextItalic:
						this._textItalic = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextUnderline:
						this._textUnderline = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextVAlign:
						this._textVerticalAlignment = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.TextHAlign:
						this._textHorizontalAlignment = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.BorderColorUseTheme:
						this._borderColorUseTheme = new WebElementProperty(this._configMgr, this, wep);
						break;
					case WebElement.WebElementPropertyType.BorderColor:
						this._borderColor = new WebElementProperty(this._configMgr, this, wep);
						break;
					default:
						break;               //Nothing to do here
				}
			}
			(this._page.WebElements as System.Collections.ObjectModel.Collection<WebElement>).Add(this);
		}
		#endregion

		#region Properties and Events Interface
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
		/// <summary>
		/// Height and Width are parsed with Convert.ToInt32, so a stored value such as "12.5"
		/// throws FormatException instead of being rounded.
		/// </summary>
		public int Height
		{
			get
			{
				return Convert.ToInt32(_height.Value);
			}
			set
			{
				_height.Value = value.ToString();
				this.RaisePropertyChanged("Height");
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
		/// <summary>
		/// Size is stored as the integer text of the enum. The getter casts whatever integer is
		/// stored, without checking that it names a defined member.
		/// </summary>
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
		/// <summary>
		/// Writes the same _text property as Name, but skips NameIsValid and raises only "Text",
		/// not "Name".
		/// </summary>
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
		/// <summary>
		/// A stored "1", or "true" in any letter case, reads as true; every other string, including
		/// "0", "false" or "yes", reads as false. The setter always writes "1" or "0" and logs the
		/// new value at Verbose severity. The other boolean properties in this class follow the
		/// same rule.
		/// </summary>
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
		public bool ShowBorder
		{
			get
			{
				if (_showBorder.Value.ToLower() == "true" || _showBorder.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "ShowBorder", "", value.ToString());
				if (value)
				{
					_showBorder.Value = "1";
				}
				else
				{
					_showBorder.Value = "0";
				}
				this.RaisePropertyChanged("ShowBorder");
			}
		}
		public bool BorderColorUseTheme
		{
			get
			{
				if (_borderColorUseTheme.Value.ToLower() == "true" || _borderColorUseTheme.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "BorderColorUseTheme", "", value.ToString());
				if (value)
				{
					_borderColorUseTheme.Value = "1";
				}
				else
				{
					_borderColorUseTheme.Value = "0";
				}
				this.RaisePropertyChanged("BorderColorUseTheme");
			}
		}
		public string BorderColor
		{
			get
			{
				return _borderColor.Value;
			}
			set
			{
				_borderColor.Value = value;
				this.RaisePropertyChanged("BorderColor");
			}
		}
		public bool ShowBackground
		{
			get
			{
				if (_showBackground.Value.ToLower() == "true" || _showBackground.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "ShowBackground", "", value.ToString());
				if (value)
				{
					_showBackground.Value = "1";
				}
				else
				{
					_showBackground.Value = "0";
				}
				this.RaisePropertyChanged("ShowBackground");
			}
		}
		public bool BackgroundColorUseTheme
		{
			get
			{
				if (_backgroundColorUseTheme.Value.ToLower() == "true" || _backgroundColorUseTheme.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "BackgroundColorUseTheme", "", value.ToString());
				if (value)
				{
					_backgroundColorUseTheme.Value = "1";
				}
				else
				{
					_backgroundColorUseTheme.Value = "0";
				}
				this.RaisePropertyChanged("BackgroundColorUseTheme");
			}
		}
		public string BackgroundColor
		{
			get
			{
				return _backgroundColor.Value;
			}
			set
			{
				_backgroundColor.Value = value;
				this.RaisePropertyChanged("BackgroundColor");
			}
		}
		/// <summary>
		/// Stored as the integer text of the enum, like Size; the constructor for new labels starts
		/// it at Medium.
		/// </summary>
		public TextSize TextSize
		{
			get
			{
				return (TextSize)Convert.ToInt32(_textSize.Value);
			}
			set
			{
				_textSize.Value = ((int)value).ToString();
				this.RaisePropertyChanged("TextSize");
			}
		}
		/// <summary>
		/// Raises "Bold" for bindings, while the log entry uses the label "TextBold".
		/// </summary>
		public bool Bold
		{
			get
			{
				if (_textBold.Value.ToLower() == "true" || _textBold.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "TextBold", "", value.ToString());
				if (value)
				{
					_textBold.Value = "1";
				}
				else
				{
					_textBold.Value = "0";
				}
				this.RaisePropertyChanged("Bold");
			}
		}
		public bool Italic
		{
			get
			{
				if (_textItalic.Value.ToLower() == "true" || _textItalic.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "Italic", "", value.ToString());
				if (value)
				{
					_textItalic.Value = "1";
				}
				else
				{
					_textItalic.Value = "0";
				}
				this.RaisePropertyChanged("Italic");
			}
		}
		public bool Underline
		{
			get
			{
				if (_textUnderline.Value.ToLower() == "true" || _textUnderline.Value == "1")
				{
					return true;
				}
				return false;
			}
			set
			{
				Logger.log(ElsalixException.Severity.Verbose, COMPONENT, CLASSNAME, "Underline", "", value.ToString());
				if (value)
				{
					_textUnderline.Value = "1";
				}
				else
				{
					_textUnderline.Value = "0";
				}
				this.RaisePropertyChanged("Underline");
			}
		}
		/// <summary>
		/// Stored as the enum's integer text and cast back without a range check; new labels start
		/// at Middle.
		/// </summary>
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return (VerticalAlignment)Convert.ToInt32(_textVerticalAlignment.Value);
			}
			set
			{
				_textVerticalAlignment.Value = ((int)value).ToString();
				this.RaisePropertyChanged("VerticalAlignment");
			}
		}
		/// <summary>
		/// New labels start at Center. Any stored integer is cast as is.
		/// </summary>
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return (HorizontalAlignment)Convert.ToInt32(_textHorizontalAlignment.Value);
			}
			set
			{
				_textHorizontalAlignment.Value = ((int)value).ToString();
				this.RaisePropertyChanged("HorizontalAlignment");
			}
		}
		#endregion
		#region Business Logic

		/// <summary>
		/// Validates before anything changes: an invalid name throws ElsalixException carrying the
		/// NameValidation result, and _text keeps its old value. Only the text write sits between
		/// StartMessage and SendMessage. "Name" is raised afterwards, and "Text" is not raised
		/// here.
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
		#endregion
		#region Validation and Data/Namespace Conversions

		/// <summary>
		/// The checks run in a fixed order and the first failure wins. More than 80 characters,
		/// counted before trimming, gives MaximumNameLenthMet. A name that is empty or only
		/// whitespace gives MinimumNameLenthMet. Any character the pattern matches gives
		/// InvalidCharacters. For example, "   " is 3 long, passes the first test, trims to 0 and
		/// fails the second. A null name throws on the Length access.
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
			// The pattern is a negated class, so IsMatch is true as soon as one character lies
			// outside the bracketed set.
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

		/// <summary>
		/// A negated character class that matches one character not among word characters, digits,
		/// whitespace and the listed punctuation and symbols. NameIsValid treats any such match as
		/// invalid.
		/// </summary>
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
		/// Name reads the same stored property as Text. The setter does nothing when the value is
		/// unchanged, so an equal name skips validation and sends no message; otherwise setName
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
