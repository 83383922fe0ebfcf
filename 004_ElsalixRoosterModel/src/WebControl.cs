/*
 * Abstract base for web page elements linked to a Control. It holds position, width, size and
 * label settings as WebElementProperty objects whose string values are parsed on each get and
 * rewritten on each set. One constructor builds a new element from GUI inputs after the page
 * approves the control. The other rebuilds the properties from a stored element message and looks
 * up the control by its stored ID through the ConfigManager. Both subscribe to the control's
 * deletion event, so deleting the control also deletes this element while its page is still
 * listed. Every setter raises PropertyChanged with its own property name after storing the value.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Elsalix.common.messages.model;
using Elsalix.common.messages.model.interfaces;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Model;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    public abstract class WebControl : WebElement
    {
        private const string CLASSNAME = "WebControl";

        #region Members
        /// <summary>
        /// The linked control. The GUI constructor sets it directly; the config constructor sets it
        /// only when the message carries a ControlID property.
        /// </summary>
        private Control _control;
        protected WebElementProperty _controlID;
        private WebElementProperty _x;
        private WebElementProperty _y;
        private WebElementProperty _width;
        private WebElementProperty _size;
        private WebElementProperty _showLabel;
        private WebElementProperty _labelTextColorUseTheme;
        private WebElementProperty _labelTextColor;
        #endregion


        /// <summary>
        /// Constructor for when a new control is added
        /// </summary>
        public WebControl(ConfigManager configMgr, WebPage page, Control control,
    Point point, int width, string labelTextColor)
            : base(configMgr, page)
        {
            // The check runs before any field is assigned or any handler is attached, so a refused
            // control leaves nothing subscribed. The exception is raised at Informational severity
            // with cause IncorrectObj.
            if (!page.CanAddControl(control)) throw new ElsalixException(ElsalixException.Severity.Informational, COMPONENT, CLASSNAME, CLASSNAME, ElsalixException.Cause.IncorrectObj);

            _control = control;

            // Ties this element's lifetime to the control; see _control_OnObjectDeleted.
            _control.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(_control_OnObjectDeleted);

            _controlID = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ControlID);
            // Each property is created for this element and its type, then seeded through
            // setValue(..., false). Values are kept as strings, so numbers and flags are converted
            // with ToString first.
            _controlID.setValue(_control.ControlID.ToString(), false);
            _x = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.X);
            _x.setValue(point.X.ToString(), false);
            _y = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.Y);
            _y.setValue(point.Y.ToString(), false);
            _width = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.Width);
            _width.setValue(width.ToString(), false);
            _size = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.Size);
            // Size starts at 1, which the Size getter casts back to the Size enum.
            _size.setValue(1.ToString(), false);
            _showLabel = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ShowLabel);
            // Convert.ToInt32(true) is 1, so both label flags start as "1", the same form their
            // setters write.
            _showLabel.setValue(Convert.ToInt32(true).ToString(), false);
            _labelTextColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelTextColorUseTheme);
            _labelTextColorUseTheme.setValue(Convert.ToInt32(true).ToString(), false);
            _labelTextColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelTextColor);
            _labelTextColor.setValue(labelTextColor, false);
        }

        /// <summary>
        /// Constructor used when reading in from the config file
        /// </summary>
        public WebControl(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
            // Only the property types named in the switch are taken. Any other type in the message
            // falls through without effect, including those a subclass reads in its own loop over
            // the same list. A field whose type is missing from the message stays unassigned, so
            // the accessors rely on the message carrying all eight.
            foreach (Elsalix.common.messages.model.WebElementProperty property in elementMessage.webElementProperties)
            {
                switch ((WebElementPropertyType)property.webElementPropertyTypeID)
                {
                    case WebElementPropertyType.ControlID:
                        _controlID = new WebElementProperty(_configMgr, this, property);
                        // The stored ID string is parsed as a uint and used as the key into
                        // ConfigManager.Controls. The control must therefore already be loaded
                        // when elements are read.
                        _control = _configMgr.Controls[Convert.ToUInt32(_controlID.Value)];

                        _control.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(_control_OnObjectDeleted);

                        break;
                    case WebElementPropertyType.X:
                        _x = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.Y:
                        _y = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.Width:
                        _width = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.Size:
                        _size = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.ShowLabel:
                        _showLabel = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.LabelTextColorUseTheme:
                        _labelTextColorUseTheme = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.LabelTextColor:
                        _labelTextColor = new WebElementProperty(_configMgr, this, property);
                        break;
                }
            }
        }

        #region Properties

        public Control Control
        {
            get { return _control; }
        }

        public double X
        {
            get { return Convert.ToDouble(_x.Value); }
            set { _x.Value = value.ToString();
            RaisePropertyChanged("X");  }
        }

        public double Y
        {
            get { return Convert.ToDouble(_y.Value); }
            set { _y.Value = value.ToString();
            RaisePropertyChanged("Y"); }
        }

        public int Width
        {
            get { return Convert.ToInt32(_width.Value); }
            set { _width.Value = value.ToString();
            RaisePropertyChanged("Width"); }
        }

        public Elsalix.common.messages.model.interfaces.Size Size
        {
            // The stored integer is cast to the Size enum; the GUI default "1" becomes (Size)1.
            get { return (Elsalix.common.messages.model.interfaces.Size)Convert.ToInt32(_size.Value); }
            set { _size.Value = Convert.ToInt32(value).ToString(); 
            RaisePropertyChanged("Size"); }
        }

        public bool ShowLabel
        {
            get
            {
                // True for "1" (what the setter writes) or for "true" in any casing, such as
                // "True" from bool.ToString. Any other text, including "0", reads as false.
                if (_showLabel.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _showLabel.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "ShowLabel", "", value.ToString());

                // The setter always writes "1" or "0", whatever form was stored before.
                if (value)
                {
                    _showLabel.Value = "1";
                }
                else
                {
                    _showLabel.Value = "0";
                }

                RaisePropertyChanged("ShowLabel");
            }
        }

        public bool LabelTextColorUseTheme
        {
            get
            {
                // Same rule as ShowLabel: "1" or a case-insensitive "true" reads as true.
                if (_labelTextColorUseTheme.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _labelTextColorUseTheme.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "LabelTextColorUseTheme", "", value.ToString());

                if (value)
                {
                    _labelTextColorUseTheme.Value = "1";
                }
                else
                {
                    _labelTextColorUseTheme.Value = "0";
                }

                RaisePropertyChanged("LabelTextColorUseTheme");
            }
        }

        public string LabelTextColor
        {
            get { return _labelTextColor.Value; }
            set { _labelTextColor.Value = value;
            RaisePropertyChanged("LabelTextColor"); }
        }

        #endregion

        /// <summary>
        /// Runs when the linked control is deleted and calls the internal delete(). That removes
        /// the element from the page list, the database and the page content, but starts and sends
        /// no message of its own. The check skips all of this once the page is no longer in
        /// WebManager.WebPages.
        /// </summary>
        private void _control_OnObjectDeleted(object sender)
        {
            if (_configMgr.WebManager.WebPages.Contains(_page))
            {
                delete();
            }
        }
    }
}
