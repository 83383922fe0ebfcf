/*
 * Models a logout button with position, width, size, caption text and text color, each held as a
 * WebElementProperty. The public constructor creates a new button with the caption "Logout",
 * Size.Normal and theme text color. It then writes the button to the store, adds it to the page,
 * refreshes the page content and sends the message. The internal constructor rebuilds a button
 * from a stored message by matching property type IDs. The public properties convert the stored
 * strings to typed values and raise PropertyChanged after each write, and the Text and
 * TextColorUseTheme setters log their new value first.
 */
using System;
using ProtoBuf;
using Elsalix.common.messages;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    public class WebLogoutButton : WebElement
    {
        private const string CLASSNAME = "WebLogoutButton";

        //properties
        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _width;
        protected WebElementProperty _size;
        private WebElementProperty _text;
        private WebElementProperty _textColorUseTheme;
        private WebElementProperty _textColor;

        /// <summary>
        /// Use this constructor when creating a new WebLogoutButton
        /// </summary>
        /// <param name="configMgr"></param>
        /// <param name="page"></param>
        /// <param name="point"></param>
        /// <param name="width"></param>
        /// <param name="textColor"></param>
        public WebLogoutButton(ConfigManager configMgr, WebPage page, System.Windows.Point point, Int32 width, String textColor)
            : base(configMgr, page)
        {
            // The element type is set on the message before the properties are created and the
            // element is written to the store.
            _elementMessage.webElementTypeID = (UInt32)WebElementType.Logout;

            _x = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.X);
            _x.setValue(point.X.ToString(), false);
            _y = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Y);
            _y.setValue(point.Y.ToString(), false);
            _width = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Width);
            _width.setValue(width.ToString(), false);

            // A new button starts at Size.Normal, stored as the enum's integer value written as
            // text.
            _size = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Size);
            _size.setValue(((Int32)(common.messages.model.interfaces.Size.Normal)).ToString(), false);
            _text = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Text);
            // Every new button starts with the caption "Logout", whatever the caller passes; the
            // Text setter can change it later.
            _text.setValue("Logout", false);
            _textColorUseTheme = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.TextColorUseTheme);
            // Theme text color is on by default, and the given textColor is stored alongside it.
            _textColorUseTheme.setValue("1", false);
            _textColor = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.TextColor);
            _textColor.setValue(textColor, false);

            //create the message to send to the player
            MessageBuilder.StartMessage();
            // The steps from StartMessage to SendMessage run in this order: store write, add to
            // the page list, page content update. _elementMessage is passed by ref and may be
            // replaced.
            _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
            // Adds through the page parameter, where the other constructors use _page.
            page.WebElements.Add(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, Model.WebManager.WebContentAction.Update);
            MessageBuilder.SendMessage(_configMgr);
        }

        /// <summary>
        /// Use this constructor when CreateFromMessage is called to create the message
        /// </summary>
        internal WebLogoutButton(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage) : base(configMgr, page, elementMessage)
        {
            // A property type ID with no case is not kept. A missing type leaves its field null,
            // and a duplicate keeps the last one.
            foreach (Elsalix.common.messages.model.WebElementProperty wep in elementMessage.webElementProperties)
            {
                switch ((WebElement.WebElementPropertyType)wep.webElementPropertyTypeID)
                {
                    case WebElement.WebElementPropertyType.X:
                        _x = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Y:
                        _y = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Width:
                        _width = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Size:
                        _size = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Text:
                        _text = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.TextColorUseTheme:
                        _textColorUseTheme = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.TextColor:
                        _textColor = new WebElementProperty(_configMgr, this, wep);
                        break;
                }
            }

            // Only the page list is changed; nothing is stored or sent.
            _page.WebElements.Add(this);
        }

        #region Public Methods

        public Double X
        {
            // Parsed with the current culture. A null Value gives 0, and non-numeric text throws
            // FormatException.
            get { return Convert.ToDouble(_x.Value); }
            set
            {
                _x.Value = value.ToString();
                base.RaisePropertyChanged("X");
            }
        }

        public Double Y
        {
            get { return Convert.ToDouble(_y.Value); }
            set
            {
                _y.Value = value.ToString();
                base.RaisePropertyChanged("Y");
            }
        }

        public Int32 Width
        {
            get { return Convert.ToInt32(_width.Value); }
            set
            {
                _width.Value = value.ToString();
                base.RaisePropertyChanged("Width");
            }
        }

        public common.messages.model.interfaces.Size Size
        {
            // The stored integer is cast to Size without a range check.
            get { return (common.messages.model.interfaces.Size)Convert.ToInt32(_size.Value); }
            set
            {
                _size.Value = ((Int32)value).ToString();
                base.RaisePropertyChanged("Size");
            }
        }

        public String Text
        {
            get { return _text.Value; }
            set
            {
                // Logs the incoming value before comparing it with the stored one.
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "Text", "", value);
                // The write is skipped when the text is unchanged, for example when setting
                // "Logout" on a button that already shows "Logout". PropertyChanged is still
                // raised in both cases.
                if (value != _text.Value)
                {
                    _text.Value = value;
                }

                base.RaisePropertyChanged("Text");
            }
        }

        public bool TextColorUseTheme
        {
            get
            {
                // "true" in any letter case or "1" reads as true; any other text reads as false.
                if (_textColorUseTheme.Value.ToLower() == "true" || _textColorUseTheme.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "TextColorUseTheme", "", value.ToString());
                // Always writes "1" or "0", never "true".
                if (value == true)
                    _textColorUseTheme.Value = "1";
                else
                    _textColorUseTheme.Value = "0";
                base.RaisePropertyChanged("TextColorUseTheme");
            }
        }

        public String TextColor
        {
            // Returned as the raw stored string, with no parsing.
            get { return _textColor.Value; }
            set
            {
                _textColor.Value = value;
                base.RaisePropertyChanged("TextColor");
            }
        }

        #endregion
    }
}
