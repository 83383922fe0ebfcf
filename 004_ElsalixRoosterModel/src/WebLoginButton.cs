/*
 * Presents a page's built-in login button as typed, bindable properties backed by the element's
 * property messages. The constructor matches each property message to a field by its type ID, then
 * adds the button to its page's element list. Reads parse the stored strings, and writes convert
 * back to text through WebElementProperty.Value, which saves to the database and regenerates the
 * page. The button cannot be deleted.
 */
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Utilities;
using System;
using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    public class WebLoginButton : WebElement
    {
        private const string CLASSNAME = "WebLoginButton";

        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _width;
        protected WebElementProperty _height;
        protected WebElementProperty _size;
        private WebElementProperty _text;
        private WebElementProperty _textColorUseTheme;
        private WebElementProperty _textColor;

        internal WebLoginButton(ConfigManager configMgr, WebPage page, ms.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
            // Property types not listed in the switch are skipped. A missing type leaves its field
            // null, and the matching property then fails on access.
            foreach (ms.WebElementProperty wep in elementMessage.webElementProperties)
            {
                WebElementPropertyType wepType = (WebElementPropertyType)wep.webElementPropertyTypeID;
                switch (wepType)
                {
                    case WebElementPropertyType.X:
                        this._x = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.Y:
                        this._y = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.Height:
                        this._height = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.Width:
                        this._width = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.Size:
                        this._size = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.Text:
                        this._text = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.TextColorUseTheme:
                        this._textColorUseTheme = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElementPropertyType.TextColor:
                        this._textColor = new WebElementProperty(_configMgr, this, wep);
                        break;
                }
            }

            // Add the new element to the list for this page
            _page.WebElements.Add(this);
        }

        /// <summary>
        /// Deleting a built-in element is refused with an ElsalixException, and CanDelete reports
        /// false to match.
        /// </summary>
        public override void Delete()
        {
            throw new ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "Delete", ElsalixException.Cause.CannotDeleteBuiltInElement);
        }

        public double X
        {
            get { return (Convert.ToDouble(_x.Value)); }
            set
            {
                this._x.Value = value.ToString();
                this.RaisePropertyChanged("X");
            }
        }

        public double Y
        {
            get { return (Convert.ToDouble(_y.Value)); }
            set
            {
                this._y.Value = value.ToString();
                this.RaisePropertyChanged("Y");
            }
        }

        public int Width
        {
            // Text that is not a whole number makes Convert.ToInt32 throw a FormatException.
            get { return (Convert.ToInt32(_width.Value)); }
            set
            {
                this._width.Value = value.ToString();
                this.RaisePropertyChanged("Width");
            }
        }

        public Size Size
        {
            // Size is stored as its underlying integer, so an enum member with value 2 is saved as
            // "2" and cast back on read.
            get { return (Size)(Convert.ToInt32(_size.Value)); }
            set
            {
                this._size.Value = ((int)value).ToString();
                this.RaisePropertyChanged("Size");
            }
        }

        public string Text
        {
            get { return _text.Value; }
            set
            {
                Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "Text", "", value);
                // When the text is unchanged, the store is skipped, and with it the database write
                // and page regeneration. The change notification is raised either way.
                if (value != this._text.Value)
                {
                    this._text.Value = value;
                }
                this.RaisePropertyChanged("Text");
            }
        }

        public bool TextColorUseTheme
        {
            // Accepts "true" in any letter case, or "1". The setter always writes "1" or "0".
            get { return (_textColorUseTheme.Value.ToLower() == "true" || _textColorUseTheme.Value == "1") ? true : false; }
            set
            {
                Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "TextColorUseTheme", "", value.ToString());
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
            get { return _textColor.Value; }
            set
            {
                this._textColor.Value = value;
                this.RaisePropertyChanged("TextColor");
            }
        }

        public override bool CanDelete
        {
            get
            {
                return false;
            }
        }
    }
}
