/*
 * Defines two page elements, a horizontal and a vertical separator, each keeping its position,
 * length, size and color as WebElementProperty objects tied to the element's message. The first
 * constructor of each builds a new element. It creates the properties with their starting values,
 * writes the element to the store through dbManager, adds it to the page's element list, refreshes
 * the page content and sends the built message. The second constructor rebuilds an element from a
 * stored message by matching each property's type ID to a field. The public properties convert
 * between the stored strings and typed values and raise PropertyChanged after each write.
 */
using System;
using Elsalix.common.messages;
using Elsalix.Rooster.Comm;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Horizontal separator, whose length is held as Width. It differs from WebVerticalSeparator
    /// only in that field and in its element type ID.
    /// </summary>
    public class WebHorizontalSeparator : WebElement
    {
        /// <summary>
        /// Passed to Logger.log as the class name when ColorUseTheme is written.
        /// </summary>
        private const String CLASSNAME = "WebHorizontalSeparator";

        //properties
        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _width;
        protected WebElementProperty _size;
        /// <summary>
        /// Read back as a flag by ColorUseTheme. The setter writes only "1" or "0" into it.
        /// </summary>
        private WebElementProperty _colorUseTheme;
        private WebElementProperty _color;

        /// <summary>
        /// Use this constructor when creating a new Separator
        /// </summary>
        /// 
        /// <param name="configMgr"></param>
        /// <param name="page"></param>
        /// <param name="point"></param>
        /// <param name="width"></param>
        /// <param name="color"></param>
        public WebHorizontalSeparator(ConfigManager configMgr, WebPage page, System.Windows.Point point, Int32 width, String color) : base(configMgr, page)
        {
            // The base constructor's message, which holds the element's place on the page, takes
            // the type; the properties created next attach to it before it is written to the store.
            _elementMessage.webElementTypeID = (UInt32)WebElementType.HorizontalSeparator;

            _x = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.X);
            _x.setValue(point.X.ToString(), false);
            _y = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Y);
            _y.setValue(point.Y.ToString(), false);
            _width = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Width);
            _width.setValue(width.ToString(), false);
            _size = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Size);
            // A new separator starts at Size.Normal, stored as the enum's integer value written as
            // text, which the Size getter casts back to the enum.
            _size.setValue(((Int32)(common.messages.model.interfaces.Size.Normal)).ToString(), false);
            _colorUseTheme = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.ColorUseTheme);
            // The theme color is switched on by default. The color passed in is stored as well, so
            // a value is present if ColorUseTheme is later set to false.
            _colorUseTheme.setValue("1", false);
            _color = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Color);
            _color.setValue(color, false);

            //create the message to send to the player
            MessageBuilder.StartMessage();
            // From StartMessage to SendMessage the steps run in this order: the store write,
            // adding the element to the page list, and the page content update. _elementMessage is
            // passed by ref, so this call may replace the message the base constructor made.
            _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
            // The element is already in the page's WebElements when UpdateWebPageContent is called
            // with the page.
            _page.WebElements.Add(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, Model.WebManager.WebContentAction.Update);
            MessageBuilder.SendMessage(_configMgr);
        }

        /// <summary>
        /// Use this constructor when CreateFromMessage is called to create the message
        /// </summary>
        public WebHorizontalSeparator(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage) : base(configMgr, page, elementMessage)
        {
            // Each stored property is matched on its type ID. Types with no case here are not held
            // in any field. A type that appears twice keeps the last one. A type that is missing
            // leaves its field null.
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
                    case WebElement.WebElementPropertyType.ColorUseTheme:
                        _colorUseTheme = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Color:
                        _color = new WebElementProperty(_configMgr, this, wep);
                        break;
                }
            }

            // Unlike the new-element constructor, this one only adds the element to the page list:
            // nothing is written to the store and no message is sent.
            _page.WebElements.Add(this);
        }

        #region Public Methods

        public Double X
        {
            get { return Convert.ToDouble(_x.Value); }
            set
            {
                // Later changes go through the Value setter rather than the constructor's
                // setValue(..., false). PropertyChanged is raised after every write, even when the
                // new value equals the old one.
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
            // The stored integer is cast straight to Size, so a number outside the enum's named
            // values still casts without error.
            get { return (common.messages.model.interfaces.Size)Convert.ToInt32(_size.Value); }
            set
            {
                _size.Value = ((Int32)value).ToString();
                base.RaisePropertyChanged("Size");
            }
        }

        public bool ColorUseTheme
        {
            get
            {
                // Accepts "true" in any letter case, or "1". Any other text, such as "0" or "yes",
                // reads as false.
                if (_colorUseTheme.Value.ToLower() == "true" || _colorUseTheme.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                // Logs the property name and the new value before anything is written.
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "ColorUseTheme", "", value.ToString());
                // Always stores "1" or "0", never "true", although the getter accepts both forms.
                if (value == true)
                    _colorUseTheme.Value = "1";
                else
                    _colorUseTheme.Value = "0";
                base.RaisePropertyChanged("ColorUseTheme");
            }
        }

        public String Color
        {
            // The color is stored and returned as the raw string, with no parsing or checking.
            get { return _color.Value; }
            set
            {
                _color.Value = value;
                base.RaisePropertyChanged("Color");
            }
        }

        #endregion
    }

    /// <summary>
    /// Vertical counterpart of WebHorizontalSeparator. It has the same properties and steps, with
    /// Height in place of Width and the VerticalSeparator type ID.
    /// </summary>
    public class WebVerticalSeparator : WebElement
    {
        private const String CLASSNAME = "WebVerticalSeparator";

        //properties
        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _height;
        protected WebElementProperty _size;
        private WebElementProperty _colorUseTheme;
        private WebElementProperty _color;

        /// <summary>
        /// Use this constructor when creating a new Separator
        /// </summary>
        /// 
        /// <param name="configMgr"></param>
        /// <param name="page"></param>
        /// <param name="point"></param>
        /// <param name="height"></param>
        /// <param name="color"></param>
        public WebVerticalSeparator(ConfigManager configMgr, WebPage page, System.Windows.Point point, Int32 height, String color) : base(configMgr, page)
        {
            _elementMessage.webElementTypeID = (UInt32)WebElementType.VerticalSeparator;

            _x = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.X);
            _x.setValue(point.X.ToString(), false);
            _y = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Y);
            _y.setValue(point.Y.ToString(), false);
            // Height is this separator's length, where the horizontal one uses Width.
            _height = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Height);
            _height.setValue(height.ToString(), false);
            _size = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Size);
            _size.setValue(((Int32)(common.messages.model.interfaces.Size.Normal)).ToString(), false);
            _colorUseTheme = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.ColorUseTheme);
            _colorUseTheme.setValue("1", false);
            _color = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Color);
            _color.setValue(color, false);

            //create the message to send to the player
            MessageBuilder.StartMessage();
            // Same order as the horizontal separator: store write, add to the page list, page
            // content update, then SendMessage.
            _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
            _page.WebElements.Add(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, Model.WebManager.WebContentAction.Update);
            MessageBuilder.SendMessage(_configMgr);
        }

        /// <summary>
        /// Use this constructor when CreateFromMessage is called to create the message
        /// </summary>
        public WebVerticalSeparator(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage) : base(configMgr, page, elementMessage)
        {
            // Matches property type IDs exactly as the horizontal separator does, with a Height
            // case in place of Width. A missing type leaves its field null.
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
                    case WebElement.WebElementPropertyType.Size:
                        _size = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.ColorUseTheme:
                        _colorUseTheme = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.Color:
                        _color = new WebElementProperty(_configMgr, this, wep);
                        break;
                }
            }

            // Only the page list is changed here; nothing is stored or sent.
            _page.WebElements.Add(this);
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
            // Convert.ToInt32 throws FormatException for text with a fraction such as "10.5". The
            // setter only ever writes whole numbers.
            get { return Convert.ToInt32(_height.Value); }
            set
            {
                _height.Value = value.ToString();
                base.RaisePropertyChanged("Height");
            }
        }

        public common.messages.model.interfaces.Size Size
        {
            get { return (common.messages.model.interfaces.Size)Convert.ToInt32(_size.Value); }
            set
            {
                _size.Value = ((Int32)value).ToString();
                base.RaisePropertyChanged("Size");
            }
        }

        public bool ColorUseTheme
        {
            get
            {
                // Same reading rule as the horizontal separator: "true" in any case or "1" is
                // true, anything else is false.
                if (_colorUseTheme.Value.ToLower() == "true" || _colorUseTheme.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "ColorUseTheme", "", value.ToString());
                // Writes "1" or "0" only.
                if (value == true)
                    _colorUseTheme.Value = "1";
                else
                    _colorUseTheme.Value = "0";
                base.RaisePropertyChanged("ColorUseTheme");
            }
        }

        public String Color
        {
            get { return _color.Value; }
            set
            {
                _color.Value = value;
                base.RaisePropertyChanged("Color");
            }
        }

        #endregion
    }
}
