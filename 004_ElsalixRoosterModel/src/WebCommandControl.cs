/*
 * Web page element with no settings beyond its base type. One constructor creates and stores a new
 * element and sends a page update; the other wraps an element message that has already been
 * loaded.
 */
using System;
using System.Windows;
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.common.messages;

namespace Elsalix.Rooster.Model
  {
  public class WebCommandControl : WebControl
    {
    private const string CLASSNAME = "WebCommandControl";

    #region Constructor

    public WebCommandControl(ConfigManager configMgr, WebPage page, Control control, Point point, int width, String labelTextColor)
      : base(configMgr, page, control, point, width, labelTextColor) {

      // The type ID is set before CreateWebElement receives the message, so the stored record
      // carries it.
      _elementMessage.webElementTypeID = (uint)WebElementType.CommandControl;

      Comm.MessageBuilder.StartMessage();
      _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
      page.WebElements.Add(this);
      _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);
      Comm.MessageBuilder.SendMessage(_configMgr, false);
      }

    /// <summary>
    /// This is the loading path. There is no database write and no update message, only
    /// registration with the page.
    /// </summary>
    public WebCommandControl(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
      : base(configMgr, page, elementMessage) {

      page.WebElements.Add(this);
      }
    #endregion
    }
  }
