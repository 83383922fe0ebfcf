/*
 * Models an access code entry element whose position, width, size and text color are held as
 * WebElementProperty objects. Its only constructor is internal and rebuilds the element from a
 * stored message, matching each property by type ID and adding the element to its page; no
 * constructor here creates a new one in the store. The properties convert between stored strings
 * and typed values and raise PropertyChanged after each write, and CanDelete is always false.
 */
using System;
using Elsalix.common.messages;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Contains a webAccessCodeEntry
    /// </summary>
    public class WebAccessCodeEntry : WebElement
    {
        private const string CLASSNAME = "WebAccessCodeEntry";

        //properties
        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _width;
        protected WebElementProperty _size;
        private WebElementProperty _textColorUseTheme;
        private WebElementProperty _textColor;

        /// <summary>
        /// A property whose type ID has no case is not kept in any field. A missing X, Y, Width,
        /// Size, TextColorUseTheme or TextColor leaves that field null.
        /// </summary>
        internal WebAccessCodeEntry(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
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
                    case WebElement.WebElementPropertyType.TextColorUseTheme:
                        _textColorUseTheme = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.TextColor:
                        _textColor = new WebElementProperty(_configMgr, this, wep);
                        break;
                }
            }

            // Only the page list is changed; nothing is written to the store or sent.
            _page.WebElements.Add(this);
        }

        #region Public Methods

        public Double X
        {
            // Parsed with the current culture. A null Value gives 0.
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

        public bool TextColorUseTheme
        {
            get
            {
                // "true" in any letter case or "1" reads as true; "0" or any other text reads as
                // false.
                if (_textColorUseTheme.Value.ToLower() == "true" || _textColorUseTheme.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "TextColorUseTheme", "", value.ToString());
                // Stores "1" or "0" only, after logging the new value.
                if (value == true)
                    _textColorUseTheme.Value = "1";
                else
                    _textColorUseTheme.Value = "0";
                base.RaisePropertyChanged("TextColorUseTheme");
            }
        }

        public String TextColor
        {
            get { return _textColor.Value; }
            set
            {
                _textColor.Value = value;
                base.RaisePropertyChanged("TextColor");
            }
        }

        /// <summary>
        /// Reports the element as not deletable in every case. This class does not override Delete,
        /// unlike WebErrorText, which throws from it.
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }
        #endregion
    }
}
