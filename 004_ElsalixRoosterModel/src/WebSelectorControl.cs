/*
 * Holds the settings of a selector control on a web page, each kept as a WebElementProperty whose
 * value is a string. A new control builds its properties from the constructor arguments and fixed
 * defaults. It is then written through dbManager.CreateWebElement and followed by a page update,
 * all between Comm.MessageBuilder.StartMessage and SendMessage. A loaded control instead wraps the
 * property entries of a stored element message. The public properties convert between those
 * strings and typed values, and raise a change notification after each write.
 */
using System;
using System.Windows;
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages;

namespace Elsalix.Rooster.Model
  {
  public class WebSelectorControl : WebControl
    {
    private const string CLASSNAME = "WebSelectorControl";

    #region Properties

    #region UI

    /// <summary>
    /// Each field wraps one stored property of this element. The new-control constructor fills
    /// every one; the loading constructor fills a field only when the message has that property
    /// type.
    /// </summary>
    private WebElementProperty _labelX;

    private WebElementProperty _labelY;

    private WebElementProperty _labelWidth;

    /// <summary>
    /// UseTheme fields hold a flag as text. The getters accept "true" in any letter case or "1",
    /// and the setters write "1" or "0".
    /// </summary>
    private WebElementProperty _backgroundColorUseTheme;

    private WebElementProperty _backgroundColor;

    private WebElementProperty _selectedColorUseTheme;

    private WebElementProperty _selectedColor;

    private WebElementProperty _unselectedColorUseTheme;

    private WebElementProperty _unselectedColor;

    private WebElementProperty _valueTextColorUseTheme;

    private WebElementProperty _valueTextColor;

    #endregion

    #endregion

    #region Constructor

    /// <summary>
    /// Creates a new selector. Label geometry and colours come from the arguments as strings, while
    /// every UseTheme flag starts as true whatever colours are passed.
    /// </summary>
    public WebSelectorControl(ConfigManager configMgr, WebPage page, Control control, Point point, int width, int labelWidth, int labelX, int labelY, String labelTextColor, String backgroundColor, String selectedColor, String unselectedColor, String valueTextColor)
      : base(configMgr, page, control, point, width, labelTextColor) {
      // The type ID is set before CreateWebElement receives the element message by reference.
      _elementMessage.webElementTypeID = (uint)WebElementType.SelectorControl;

      _labelX = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelX);
      // Integers become plain digit strings: labelX 40 is stored as "40", which the LabelX getter
      // later reads back as 40.0.
      _labelX.setValue(labelX.ToString(), false);

      _labelY = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelY);
      _labelY.setValue(labelY.ToString(), false);

      _labelWidth = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.LabelWidth);
      _labelWidth.setValue(labelWidth.ToString(), false);

      _backgroundColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.BackgroundColorUseTheme);
      // true.ToString() stores "True"; the getter still reads it as true because it lower-cases
      // the value before comparing.
      _backgroundColorUseTheme.setValue(true.ToString(), false);
      
      _backgroundColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.BackgroundColor);
      _backgroundColor.setValue(backgroundColor, false);

      _selectedColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.SelectedItemColorUseTheme);
      _selectedColorUseTheme.setValue(true.ToString(),false);

      _selectedColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.SelectedItemColor);
      _selectedColor.setValue(selectedColor, false);

      _unselectedColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.UnselectedItemColorUseTheme);
      _unselectedColorUseTheme.setValue (true.ToString(),false);

      _unselectedColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.UnselectedItemColor);
      _unselectedColor.setValue(unselectedColor, false);

      _valueTextColorUseTheme = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.TextColorUseTheme);
      _valueTextColorUseTheme.setValue(true.ToString(),false);

      _valueTextColor = new WebElementProperty(_configMgr, this, WebElement.WebElementPropertyType.TextColor);
      _valueTextColor.setValue(valueTextColor, false);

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
    /// Rebuilds a selector from a stored element message without creating a database record or
    /// sending anything.
    /// </summary>
    public WebSelectorControl(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
      : base(configMgr, page, elementMessage) {

      // A property type missing from the message leaves its field null, and the matching accessor
      // then fails on use. A repeated type keeps its last entry.
      foreach (Elsalix.common.messages.model.WebElementProperty property in elementMessage.webElementProperties) {
        // The numeric type ID is cast to the enum. IDs with no case, like those under the empty
        // cases below, are skipped.
        switch ((WebElement.WebElementPropertyType)property.webElementPropertyTypeID) {
          case WebElement.WebElementPropertyType.LabelX:
            _labelX = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.LabelY:
            _labelY = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.LabelWidth:
            _labelWidth = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.BackgroundColorUseTheme:
            _backgroundColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.BackgroundColor:
            _backgroundColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.SelectedItemColorUseTheme:
            _selectedColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.SelectedItemColor:
            _selectedColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.UnselectedItemColorUseTheme:
            _unselectedColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.UnselectedItemColor:
            _unselectedColor = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.TextColorUseTheme:
            _valueTextColorUseTheme = new WebElementProperty(_configMgr, this, property);
            break;

          case WebElement.WebElementPropertyType.TextColor:
            _valueTextColor = new WebElementProperty(_configMgr, this, property);
            break;

          // These types are recognised but not kept on a selector, which has the same effect as
          // having no case for them.
          case WebElement.WebElementPropertyType.Orientation:
            break;

          case WebElement.WebElementPropertyType.ShowValue:
            break;

          case WebElement.WebElementPropertyType.ShowUpDownButtons:
            break;

          case WebElement.WebElementPropertyType.ShowSlider:
            break;

          case WebElement.WebElementPropertyType.TargetPageID:
            break;

          case WebElement.WebElementPropertyType.Text:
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
    /// Only "true" in any letter case or exactly "1" count as true. "True", "TRUE" and "1" give
    /// true, while "0", "yes" or " 1" give false.
    /// </summary>
    public bool BackgroundColorUseTheme {
      get {
        if ((_backgroundColorUseTheme.Value.ToLower() == "true") || (_backgroundColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        // Only the flag setters in this class log the new value, at INFO level.
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "BackgroundColorUseTheme", "", value.ToString());
        // The setter normalises to "1" or "0", so a flag first stored as "True" changes form after
        // its first write.
        if (value)
          _backgroundColorUseTheme.Value = "1";
        else
          _backgroundColorUseTheme.Value = "0";
        base.RaisePropertyChanged("BackgroundColorUseTheme", false);
        }
      }

    /// <summary>
    /// Colour strings pass through unchanged; no format check happens here.
    /// </summary>
    public String BackgroundColor {
      get { return _backgroundColor.Value; }

      set {
        _backgroundColor.Value = value;
        base.RaisePropertyChanged("BackgroundColor", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as BackgroundColorUseTheme.
    /// </summary>
    public bool SelectedColorUseTheme {
      get {
        if ((_selectedColorUseTheme.Value.ToLower() == "true") || (_selectedColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "SelectedColorUseTheme", "", value.ToString());
        if (value)
          _selectedColorUseTheme.Value = "1";
        else
          _selectedColorUseTheme.Value = "0";
        base.RaisePropertyChanged("SelectedColorUseTheme", false);
        }
      }

    public String SelectedColor {
      get { return _selectedColor.Value; }

      set {
        _selectedColor.Value = value;
        base.RaisePropertyChanged("SelectedColor", false);
        }
      }

    /// <summary>
    /// Same text-flag rules as BackgroundColorUseTheme.
    /// </summary>
    public bool UnselectedColorUseTheme {
      get {
        if ((_unselectedColorUseTheme.Value.ToLower() == "true") || (_unselectedColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "UnselectedColorUseTheme", "", value.ToString());
        if (value)
          _unselectedColorUseTheme.Value = "1";
        else
          _unselectedColorUseTheme.Value = "0";
        base.RaisePropertyChanged("UnselectedColorUseTheme", false);
        }
      }

    public String UnselectedColor {
      get { return _unselectedColor.Value; }

      set {
        _unselectedColor.Value = value;
        base.RaisePropertyChanged("UnselectedColor", false);
        }
      }

    /// <summary>
    /// Same text-flag rules; this flag pairs with ValueTextColor.
    /// </summary>
    public bool ValueTextColorUseTheme {
      get {
        if ((_valueTextColorUseTheme.Value.ToLower() == "true") || (_valueTextColorUseTheme.Value == "1"))
          return true;
        return false;
        }

      set {
        Logger.log(ElsalixException.Severity.INFO, COMPONENT, CLASSNAME, "ValueTextColorUseTheme", "", value.ToString());
        if (value)
          _valueTextColorUseTheme.Value = "1";
        else
          _valueTextColorUseTheme.Value = "0";
        base.RaisePropertyChanged("ValueTextColorUseTheme", false);
        }
      }

    /// <summary>
    /// Stored and returned exactly as given, like the other colour properties.
    /// </summary>
    public String ValueTextColor {
      get { return _valueTextColor.Value; }

      set {
        _valueTextColor.Value = value;
        base.RaisePropertyChanged("ValueTextColor", false);
        }
      }

    #endregion
    #endregion
    }
  }
