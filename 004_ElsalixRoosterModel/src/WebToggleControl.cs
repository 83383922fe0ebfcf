/*
 * Holds the settings of a toggle control on a web page, each kept as a WebElementProperty whose
 * value is a string. A new control builds its properties from the constructor arguments plus fixed
 * defaults: a standard toggle type, a shown value, theme flags on, and "On"/"Off" labels. It then
 * writes the element through dbManager.CreateWebElement and requests a page update, between
 * Comm.MessageBuilder.StartMessage and SendMessage. A loaded control instead wraps the property
 * entries of a stored element message. The public properties parse and format those strings as
 * numbers, flags or an enum, and raise a change notification after each write.
 */
using System;
using System.Windows;
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages;

namespace Elsalix.Rooster.Model
  {
  public class WebToggleControl : WebControl
    {
    private const string CLASSNAME = "WebToggleControl";

    #region Properties

    #region UI

    /// <summary>
    /// Each field wraps one stored property of this element. The new-control constructor fills
    /// every one; the loading constructor fills a field only when the message contains that
    /// property type.
    /// </summary>
    private WebElementProperty _labelX;

    private WebElementProperty _labelY;

    private WebElementProperty _labelWidth;

    /// <summary>
    /// The toggle type is kept as the enum's integer value written as text, not as its name.
    /// </summary>
    private WebElementProperty _toggleType;

    private WebElementProperty _showValue;

    /// <summary>
    /// UseTheme fields and the ShowValue field hold flags as text. Their getters accept "true" in
    /// any case or "1", and their setters write "1" or "0".
    /// </summary>
    private WebElementProperty _toggleOnColorUseTheme;

    private WebElementProperty _toggleOnColor;

    private WebElementProperty _toggleOnText;

    private WebElementProperty _toggleOnTextColorUseTheme;

    private WebElementProperty _toggleOnTextColor;

    private WebElementProperty _toggleOffColorUseTheme;

    private WebElementProperty _toggleOffColor;

    private WebElementProperty _toggleOffText;

    private WebElementProperty _toggleOffTextColorUseTheme;

    private WebElementProperty _toggleOffTextColor;

    #endregion

    #endregion

    #region Constructor

    /// <summary>
    /// Creates a new toggle. Geometry and the four colours come from the arguments; type,
    /// ShowValue, the four UseTheme flags and both texts get fixed starting values.
    /// </summary>
    public WebToggleControl(ConfigManager configMgr, WebPage page, Control control, Point point, int width, int labelWidth, int labelX, int labelY, String labelTextColor, String toggleOnColor, String toggleOnTextColor, String toggleOffColor, String toggleOffTextColor)
      : base(configMgr, page, control, point, width, labelTextColor) {

      // The type ID is set before CreateWebElement receives the element message by reference.
      _elementMessage.webElementTypeID = (uint)WebElementType.ToggleControl;

      _labelX = new WebElementProperty (_configMgr, this, WebElement.WebElementPropertyType.LabelX);
      // Integers become plain digit strings, so labelY 8 is stored as "8" and read back by the
      // getter as 8.0.
      _labelX.setValue(labelX.ToString(), false);

      _labelY = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelY);
      _labelY.setValue(labelY.ToString(), false);

      _labelWidth = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelWidth);
      _labelWidth.setValue(labelWidth.ToString(), false);

      _toggleType = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleType);
      // Casting to int before ToString stores the number, which the ToggleType getter parses back
      // with Convert.ToInt32.
      _toggleType.setValue(((int)ToggleType.Standard).ToString(), false);

      _showValue = new WebElementProperty (_configMgr, this, WebElement.WebElementPropertyType.ShowValue);
      // true.ToString() stores "True", which the ShowValue getter accepts because it lower-cases
      // before comparing.
      _showValue.setValue(true.ToString(), false);

      _toggleOnColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOnColorUseTheme);
      _toggleOnColorUseTheme.setValue(true.ToString(), false);

      _toggleOnColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOnColor);
      _toggleOnColor.setValue(toggleOnColor, false);

      _toggleOnText = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOnText);
      // Default text shown for the on state; the off state gets "Off" below. Both can be changed
      // through their properties.
      _toggleOnText.setValue("On", false);

      _toggleOnTextColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOnTextColorUseTheme);
      _toggleOnTextColorUseTheme.setValue(true.ToString(), false);

      _toggleOnTextColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOnTextColor);
      _toggleOnTextColor.setValue(toggleOnTextColor, false);

      _toggleOffColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOffColorUseTheme);
      _toggleOffColorUseTheme.setValue(true.ToString(), false);

      _toggleOffColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOffColor);
      _toggleOffColor.setValue(toggleOffColor, false);

      _toggleOffText = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOffText);
      _toggleOffText.setValue("Off", false);

      _toggleOffTextColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOffTextColorUseTheme);
      _toggleOffTextColorUseTheme.setValue(true.ToString(), false);

      _toggleOffTextColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.ToggleOffTextColor);
      _toggleOffTextColor.setValue(toggleOffTextColor, false);

      // StartMessage and SendMessage bracket the record creation, page registration and page
      // update request, in that order.
      Comm.MessageBuilder.StartMessage();
      // _elementMessage is passed by ref, so CreateWebElement can fill or replace the message this
      // control keeps.
      _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
      page.WebElements.Add(this);
      _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);
      Comm.MessageBuilder.SendMessage(_configMgr, false);
      }

    /// <summary>
    /// Rebuilds a toggle from a stored element message without creating a database record or
    /// sending anything.
    /// </summary>
    public WebToggleControl(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
      : base(configMgr, page, elementMessage) {

      // A property type absent from the message leaves its field null, and the matching accessor
      // then fails on use. A repeated type keeps its last entry.
      foreach (Elsalix.common.messages.model.WebElementProperty property in elementMessage.webElementProperties) {
        // The numeric type ID is cast to the enum; any ID without a case here is skipped.
        switch ((WebElement.WebElementPropertyType) property.webElementPropertyTypeID) {
          case WebElement.WebElementPropertyType.LabelX:
            _labelX = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.LabelY:
            _labelY = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.LabelWidth:
            _labelWidth = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleType:
            _toggleType = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ShowValue:
            _showValue = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOnColorUseTheme:
            _toggleOnColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOnColor:
            _toggleOnColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOnText:
            _toggleOnText = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOnTextColorUseTheme:
            _toggleOnTextColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOnTextColor:
            _toggleOnTextColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOffColorUseTheme:
            _toggleOffColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOffColor:
            _toggleOffColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOffText:
            _toggleOffText = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOffTextColorUseTheme:
            _toggleOffTextColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.ToggleOffTextColor:
            _toggleOffTextColor = new WebElementProperty(_configMgr, this, property);
            break;
          }
        }

      // Joins the page's element list only after all properties are wrapped.
      page.WebElements.Add(this);
      }

    #endregion

    #region Methods

    #region UI

    public double LabelX {
      get { return Convert.ToDouble(_labelX.Value); }

      set {
        _labelX.Value = value.ToString();
        // Each setter updates the stored text before raising the notification for the same
        // property name.
        base.RaisePropertyChanged("LabelX", false);
        }
      }

    public double LabelY {
      get { return Convert.ToDouble(_labelY.Value); }

      set {
        _labelY.Value = value.ToString();
        base.RaisePropertyChanged("LabelY", false);
        }
      }

    /// <summary>
    /// Parsed with Convert.ToInt32, so "120" gives 120 while a stored "12.5" makes the getter
    /// throw.
    /// </summary>
    public int LabelWidth {
      get { return Convert.ToInt32(_labelWidth.Value); }

      set {
        _labelWidth.Value = value.ToString();
        base.RaisePropertyChanged("LabelWidth", false);
        }
      }

    /// <summary>
    /// The getter parses the stored integer and casts it, so a number with no named ToggleType
    /// member still comes back as that value, while non-numeric text throws.
    /// </summary>
    public ToggleType ToggleType {
      get { return (ToggleType) Convert.ToInt32(_toggleType.Value); }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ToggleType", "", value.ToString());
        // Writes the numeric value, keeping the stored form the same as the constructor's default.
        _toggleType.Value = ((int) value).ToString();
        base.RaisePropertyChanged("ToggleType", false);
        }
      }

    /// <summary>
    /// Only "true" in any letter case or exactly "1" count as true. "True" from the constructor,
    /// "1" from the setter and "TRUE" give true, while "0", "yes" or " 1" give false.
    /// </summary>
    public bool ShowValue {
      get {
        if ((_showValue.Value.ToLower() == "true") || (_showValue.Value == "1"))
          return true;
        return false;
        }

      set {
        // Only the flag and ToggleType setters in this class log the new value, at INFO level.
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ShowValue", "", value.ToString());
        // The setter normalises to "1" or "0", so a flag first stored as "True" changes form after
        // its first write.
        if (value)
          _showValue.Value = "1";
        else
          _showValue.Value = "0";
        base.RaisePropertyChanged("ShowValue", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as ShowValue; this flag pairs with ToggleOnColor.
    /// </summary>
    public bool ToggleOnColorUseTheme {
      get {
        if ((_toggleOnColorUseTheme.Value.ToLower() == "true") || (_toggleOnColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ToggleOnColorUseTheme", "", value.ToString());
        if (value)
          _toggleOnColorUseTheme.Value = "1";
        else
          _toggleOnColorUseTheme.Value = "0";
        base.RaisePropertyChanged("ToggleOnColorUseTheme", false);
        }
      }

    /// <summary>
    /// Colour strings pass through unchanged; no format check happens here.
    /// </summary>
    public String ToggleOnColor {
      get { return _toggleOnColor.Value; }

      set {
        _toggleOnColor.Value = value;
        base.RaisePropertyChanged("ToggleOnColor", false);
        }
      }

    /// <summary>
    /// Stored and returned verbatim; starts as "On" for a newly created toggle.
    /// </summary>
    public String ToggleOnText {
      get { return _toggleOnText.Value; }

      set {
        _toggleOnText.Value = value;
        base.RaisePropertyChanged("ToggleOnText", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as ShowValue; this flag pairs with ToggleOnTextColor.
    /// </summary>
    public bool ToggleOnTextColorUseTheme {
      get {
        if ((_toggleOnTextColorUseTheme.Value.ToLower() == "true") || (_toggleOnTextColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ToggleOnTextColorUseTheme", "", value.ToString());
        if (value)
          _toggleOnTextColorUseTheme.Value = "1";
        else
          _toggleOnTextColorUseTheme.Value = "0";
        base.RaisePropertyChanged("ToggleOnTextColorUseTheme", false);
        }
      }

    public String ToggleOnTextColor {
      get { return _toggleOnTextColor.Value; }

      set {
        _toggleOnTextColor.Value = value;
        base.RaisePropertyChanged("ToggleOnTextColor", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as ShowValue; this flag pairs with ToggleOffColor.
    /// </summary>
    public bool ToggleOffColorUseTheme {
      get {
        if ((_toggleOffColorUseTheme.Value.ToLower() == "true") || (_toggleOffColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ToggleOffColorUseTheme", "", value.ToString());
        if (value)
          _toggleOffColorUseTheme.Value = "1";
        else
          _toggleOffColorUseTheme.Value = "0";
        base.RaisePropertyChanged("ToggleOffColorUseTheme", false);
        }
      }

    /// <summary>
    /// Stored and returned exactly as given, like the on-state colour.
    /// </summary>
    public String ToggleOffColor {
      get { return _toggleOffColor.Value; }

      set {
        _toggleOffColor.Value = value;
        base.RaisePropertyChanged("ToggleOffColor", false);
        }
      }

    /// <summary>
    /// Stored and returned verbatim; starts as "Off" for a newly created toggle.
    /// </summary>
    public String ToggleOffText {
      get { return _toggleOffText.Value; }

      set {
        _toggleOffText.Value = value;
        base.RaisePropertyChanged("ToggleOffText", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as ShowValue; this flag pairs with ToggleOffTextColor.
    /// </summary>
    public bool ToggleOffTextColorUseTheme {
      get {
        if ((_toggleOffTextColorUseTheme.Value.ToLower() == "true") || (_toggleOffTextColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ToggleOffTextColorUseTheme", "", value.ToString());
        if (value)
          _toggleOffTextColorUseTheme.Value = "1";
        else
          _toggleOffTextColorUseTheme.Value = "0";
        base.RaisePropertyChanged("ToggleOffTextColorUseTheme", false);
        }
      }

    /// <summary>
    /// Stored and returned exactly as given, like the other colour properties.
    /// </summary>
    public String ToggleOffTextColor {
      get { return _toggleOffTextColor.Value; }

      set {
        _toggleOffTextColor.Value = value;
        base.RaisePropertyChanged("ToggleOffTextColor", false);
        }
      }
    #endregion
    #endregion
    }
  }
