/*
 * Concrete web control for a level. It adds label placement, orientation, display toggles, and
 * background and value-text colours to the shared WebControl settings. The GUI constructor seeds
 * every property, then creates the database record, adds the element to its page and updates the
 * page content inside one StartMessage/SendMessage pair. The config constructor lets the base
 * class read the shared properties from the same message, picks out the level-specific ones, then
 * adds the element to the page without a database call or message. Flag getters accept both "1"
 * and "True", because the GUI constructor seeds "True" while the setters write "1" or "0".
 */
using System;
using System.Linq;
using Elsalix.ElsalixFrame.Utilities;
using System.Windows;
using Elsalix.Rooster.Comm;
using Elsalix.Rooster.Model;
using Elsalix.common.messages.model;
using Elsalix.common.messages.model.interfaces;

namespace Elsalix.Rooster.Model
{
    public class WebLevelControl : WebControl
    {
        private const string CLASSNAME = "WebLevelControl";

        #region Level Specific Members
        /// <summary>
        /// Label position and width, stored as strings and parsed by LabelX, LabelY and LabelWidth.
        /// </summary>
        private WebElementProperty _labelX;
        private WebElementProperty _labelY;
        private WebElementProperty _labelWidth;

        private WebElementProperty _orientation;
        private WebElementProperty _showValue;
        private WebElementProperty _showUpDownButtons;
        private WebElementProperty _showSlider;

        private WebElementProperty _backgroundColorUseTheme;
        private WebElementProperty _backgroundColor;

        /// <summary>
        /// The value-text colours are stored under the generic TextColorUseTheme and TextColor
        /// property types and are read back under those same types.
        /// </summary>
        private WebElementProperty _valueTextColorUseTheme;
        private WebElementProperty _valueTextColor;
        #endregion


        /// <summary>
        /// Constructor for when a new control is added
        /// </summary>
        public WebLevelControl(ConfigManager configMgr, WebPage page, Control control,
            Point point, int width, int labelWidth, int labelX, int labelY,
            string labelTextColor, string backgroundColor, string valueTextColor)
            : base(configMgr, page, control, point, width, labelTextColor)
        {
            // Marks the stored message as a level control before CreateWebElement creates the
            // record.
            _elementMessage.webElementTypeID = (uint)WebElementType.LevelControl;

            // By this point the base constructors have already checked CanAddControl, assigned the
            // sequence and created the shared properties. These eleven are the level-specific
            // ones.
            _labelX = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelX);
            _labelX.setValue(labelX.ToString(), false);
            _labelY = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelY);
            _labelY.setValue(labelY.ToString(), false);
            _labelWidth = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelWidth);
            _labelWidth.setValue(labelWidth.ToString(), false);
            _orientation = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.Orientation);
            // Orientation starts at 2, which the orientation property reads back as an Orientation
            // enum value.
            _orientation.setValue(2.ToString(), false);
            _showValue = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ShowValue);
            // true.ToString() stores "True", not "1". The getters compare case-insensitively
            // against Boolean.TrueString, so these defaults read as true until a setter rewrites
            // them as "1" or "0".
            _showValue.setValue(true.ToString(), false);
            _showUpDownButtons = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ShowUpDownButtons);
            _showUpDownButtons.setValue(true.ToString(), false);
            _showSlider = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ShowSlider);
            _showSlider.setValue(true.ToString(), false);
            _backgroundColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.BackgroundColorUseTheme);
            _backgroundColorUseTheme.setValue(true.ToString(), false);
            _backgroundColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.BackgroundColor);
            _backgroundColor.setValue(backgroundColor, false);
            _valueTextColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.TextColorUseTheme);
            _valueTextColorUseTheme.setValue(true.ToString(), false);
            _valueTextColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.TextColor);
            _valueTextColor.setValue(valueTextColor, false);

            // Record creation, adding to the page and the content update all sit inside one
            // StartMessage/SendMessage pair.
            MessageBuilder.StartMessage();

            // Passed by ref, so the call may replace the _elementMessage reference itself. It runs
            // only after all properties have been set.
            _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
            // Added to the page only after the record exists; UpdateWebPageContent is then called
            // with Update for this page.
            page.WebElements.Add(this);

            _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);

            MessageBuilder.SendMessage(_configMgr);
        }


        /// <summary>
        /// Constructor used when reading in from the config file
        /// </summary>
        public WebLevelControl(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
            // Walks the same property list the WebControl constructor already walked. Each loop
            // takes only its own types, so ControlID, X, Size and the other shared types fall
            // through here.
            foreach (Elsalix.common.messages.model.WebElementProperty property in elementMessage.webElementProperties)
            {
                switch ((WebElementPropertyType)property.webElementPropertyTypeID)
                {
                    case WebElementPropertyType.LabelX:
                        _labelX = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.LabelY:
                        _labelY = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.LabelWidth:
                        _labelWidth = new WebElementProperty(_configMgr, this, property);
                        break;

                    case WebElementPropertyType.Orientation:
                        _orientation = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.ShowValue:
                        _showValue = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.ShowUpDownButtons:
                        _showUpDownButtons = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.ShowSlider:
                        _showSlider = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.BackgroundColorUseTheme:
                        _backgroundColorUseTheme = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.BackgroundColor:
                        _backgroundColor = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.TextColorUseTheme:
                        _valueTextColorUseTheme = new WebElementProperty(_configMgr, this, property);
                        break;
                    case WebElementPropertyType.TextColor:
                        _valueTextColor = new WebElementProperty(_configMgr, this, property);
                        break;
                }
            }

            // Elements read from config are added to the page here, with no database call and no
            // message sent, unlike the GUI constructor.
            page.WebElements.Add(this);
        }

        #region Members
        public double LabelX
        {
            get { return Convert.ToDouble(_labelX.Value); }
            set
            {
                _labelX.Value = value.ToString();
                RaisePropertyChanged("LabelX");
            }
        }
        public double LabelY
        {
            get { return Convert.ToDouble(_labelY.Value); }
            set
            {
                _labelY.Value = value.ToString();
                RaisePropertyChanged("LabelY");
            }
        }
        public int LabelWidth
        {
            // Kept as an integer string; Convert.ToInt32 throws FormatException if the stored text
            // is not an integer.
            get { return Convert.ToInt32(_labelWidth.Value); }
            set
            {
                _labelWidth.Value = value.ToString();
                RaisePropertyChanged("LabelWidth");
            }
        }

        public Elsalix.common.messages.model.interfaces.Orientation orientation
        {
            // Stored as the enum's integer value and cast back. The setter logs the new value at
            // Debug before storing it.
            get { return (Elsalix.common.messages.model.interfaces.Orientation)Convert.ToInt32(_orientation.Value); }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "orientation", "", value.ToString());
                _orientation.Value = Convert.ToInt32(value).ToString();
                RaisePropertyChanged("orientation");
            }
        }
        public bool ShowValue
        {
            get
            {
                // "1" or any casing of "true" reads as true; anything else, including "0", reads
                // as false.
                if (_showValue.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _showValue.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "ShowValue", "", value.ToString());

                // Writes the numeric form, replacing the "True" seeded by the GUI constructor.
                if (value)
                {
                    _showValue.Value = "1";
                }
                else
                {
                    _showValue.Value = "0";
                }

                RaisePropertyChanged("ShowValue");
            }
        }
        public bool ShowUpDownButtons
        {
            get
            {
                // Same two-form check as ShowValue, so the seeded "True" and a written "1" both
                // read as true.
                if (_showUpDownButtons.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _showUpDownButtons.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "ShowUpDownButtons", "", value.ToString());

                if (value)
                {
                    _showUpDownButtons.Value = "1";
                }
                else
                {
                    _showUpDownButtons.Value = "0";
                }

                RaisePropertyChanged("ShowUpDownButtons");
            }
        }
        public bool ShowSlider
        {
            get
            {
                // Same check again; the GUI default "True" reads as true here.
                if (_showSlider.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _showSlider.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "ShowSlider", "", value.ToString());

                if (value)
                {
                    _showSlider.Value = "1";
                }
                else
                {
                    _showSlider.Value = "0";
                }

                RaisePropertyChanged("ShowSlider");
            }
        }

        public bool BackgroundColorUseTheme
        {
            get
            {
                // Same check as the other flags. The colour string in BackgroundColor is kept
                // whatever this flag holds.
                if (_backgroundColorUseTheme.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _backgroundColorUseTheme.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "BackgroundColorUseTheme", "", value.ToString());

                if (value)
                {
                    _backgroundColorUseTheme.Value = "1";
                }
                else
                {
                    _backgroundColorUseTheme.Value = "0";
                }

                RaisePropertyChanged("BackgroundColorUseTheme");
            }
        }

        public string BackgroundColor
        {
            // Returned as stored, with no parsing; the GUI constructor seeds it from its
            // backgroundColor argument.
            get { return _backgroundColor.Value; }
            set { _backgroundColor.Value = value;
            RaisePropertyChanged("BackgroundColor");
            }
        }

        public bool ValueTextColorUseTheme
        {
            get
            {
                // Reads the property stored under the TextColorUseTheme type, using the same
                // "1"/"true" check as the other flags.
                if (_valueTextColorUseTheme.Value.ToLower() == Boolean.TrueString.ToLower()
                    || _valueTextColorUseTheme.Value == "1")
                {
                    return true;
                }
                return false;
            }
            set
            {
                Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME,
                  "ValueTextColorUseTheme", "", value.ToString());

                if (value)
                {
                    _valueTextColorUseTheme.Value = "1";
                }
                else
                {
                    _valueTextColorUseTheme.Value = "0";
                }

                RaisePropertyChanged("ValueTextColorUseTheme");
            }
        }
        public string ValueTextColor
        {
            // Stored under the TextColor property type and returned as the raw string.
            get { return _valueTextColor.Value; }
            set
            {
                _valueTextColor.Value = value;
                RaisePropertyChanged("ValueTextColor");
            }
        }
        #endregion
    }
}
