/*
 * Models an error text element with position, height, width and text color, rebuilt only from a
 * stored message through its internal constructor. Each stored property is matched to a field by
 * type ID, and the element is added to its page. Deletion is refused in two ways: CanDelete
 * returns false, and Delete throws a fatal ElsalixException instead of calling the base Delete.
 * The typed properties parse the stored strings and raise PropertyChanged after each write.
 */
using System;
using Elsalix.common.messages;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    public class WebErrorText : WebElement
    {
        private const string CLASSNAME = "WebErrorText";

        //properties
        private WebElementProperty _x;
        private WebElementProperty _y;
        private WebElementProperty _height;
        private WebElementProperty _width;
        private WebElementProperty _textColorUseTheme;
        private WebElementProperty _textColor;

        internal WebErrorText(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
            // Property type IDs with no case are not kept. A missing type leaves its field null,
            // and a type that appears twice keeps the last one.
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
                    case WebElement.WebElementPropertyType.Height:
                        _height = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Width:
                        _width = new WebElementProperty(_configMgr, this, wep);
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

        /// <summary>
        /// Never calls base.Delete. Every call ends in an ElsalixException with Severity.Fatal and
        /// Cause.InvalidProgramming, so code that removes elements has to check CanDelete before
        /// calling Delete.
        /// </summary>
        public override void Delete()
        {
            throw new ElsalixException(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Fatal, COMPONENT, CLASSNAME, "Delete", Elsalix.ElsalixFrame.Utilities.ElsalixException.Cause.InvalidProgramming);
        }

        #region Public Methods

        public Double X
        {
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

        public Int32 Height
        {
            // Convert.ToInt32 throws FormatException for text such as "12.5". The setter writes
            // only whole numbers.
            get { return Convert.ToInt32(_height.Value); }
            set
            {
                _height.Value = value.ToString();
                base.RaisePropertyChanged("Height");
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

        public bool TextColorUseTheme
        {
            get
            {
                // "true" in any letter case or "1" reads as true; all other text reads as false.
                if (_textColorUseTheme.Value.ToLower() == "true" || _textColorUseTheme.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "TextColorUseTheme", "", value.ToString());
                // Always writes "1" or "0", after logging the new value.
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

        public override bool CanDelete
        {
            // Always false, consistent with Delete throwing.
            get { return false; }
        }
        #endregion
    }
}
