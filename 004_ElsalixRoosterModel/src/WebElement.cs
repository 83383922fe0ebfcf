/*
 * Abstract base for elements placed on a WebPage, wrapping the element message that is stored
 * through the database manager. It shares the ConfigManager and the owning page with subclasses
 * and keeps the element's order in the message's sequence field. Delete, MoveToTop and
 * MoveToBottom each wrap their changes between MessageBuilder.StartMessage and SendMessage.
 * Deletion goes through internal delete(), which updates the page list, the database and the page
 * content before raising ObjectDeleted. Renaming is not supported: the renamable overrides report
 * an empty name and zero lengths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Elsalix.common.messages.model;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.Model
{
    public abstract class WebElement : ObservableRenamable
    {
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebElement";

        protected ConfigManager _configMgr;
        protected WebPage _page;
        /// <summary>
        /// Starts as a fresh message for GUI-created elements. The config constructor replaces it
        /// with the stored message, and WebLevelControl passes it by ref to CreateWebElement.
        /// </summary>
        protected Elsalix.common.messages.model.WebElement _elementMessage = new Elsalix.common.messages.model.WebElement();

        internal WebElement(ConfigManager configMgr, WebPage page)
            : base(true)
        {
            Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "WebElement constructor 1",
                "Web Element Operation", "creating from GUI");
            _configMgr = configMgr;
            _page = page;

            // New elements go after the existing ones: with three elements already on the page,
            // this one gets sequence 3. The setter writes to the database only when this differs
            // from the message's current sequence.
            Sequence = (uint)_page.WebElements.Count;
        }


        internal WebElement(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement webElement)
            : base(true)
        {
            Logger.log(ElsalixException.Severity.Error, COMPONENT, CLASSNAME, "WebElement constructor 2",
                "Web Element Operation", "reading from config file");

            this._configMgr = configMgr;
            // No sequence is assigned here, so the stored message keeps its own. WebLevelControl
            // adds the element to the page after its own parsing.
            this._elementMessage = webElement;
            this._page = page;
        }


        public virtual void Delete()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Delete", "", "");

            // StartMessage opens before the change and SendMessage(_configMgr) follows it.
            // delete() on its own, as called when a linked control is deleted, does neither.
            Comm.MessageBuilder.StartMessage();

            delete();

            Comm.MessageBuilder.SendMessage(_configMgr);
        }

        public virtual void MoveToTop()
        {
            Comm.MessageBuilder.StartMessage();

            // Reordering only changes the page's list. UpdateWebPageContent is then called with
            // Update for the page, and both steps sit inside one Start/Send pair.
            _page.WebElements.moveToTop(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);

            Comm.MessageBuilder.SendMessage(_configMgr);
        }

        public virtual void MoveToBottom()
        {
            Comm.MessageBuilder.StartMessage();

            _page.WebElements.moveToBottom(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);

            Comm.MessageBuilder.SendMessage(_configMgr);
        }

        /// <summary>
        /// Specifies whether or not the element may be deleted. By default, it will
        /// return true. An element may override this property.
        /// </summary>
        public virtual bool CanDelete
        {
            get
            {
                return true;
            }
        }

        internal void delete()
        {
            // The element leaves the page list, the database and the page content before
            // ObjectDeleted is raised, so handlers never see it still attached.
            _page.WebElements.Remove(this);
            _configMgr.dbManager.DeleteWebElement(_elementMessage);
            _configMgr.WebManager.UpdateWebPageContent(_page, WebManager.WebContentAction.Update);
            raiseObjectDeleted();
        }

        internal void raiseObjectDeleted()
        {
            RaiseObjectDeleted((object)this);
        }

        #region Property Types

        /// <summary>
        /// These numbers are the IDs stored in each property message's webElementPropertyTypeID and
        /// cast back when reading. Changing a number changes which stored properties match it. No
        /// member uses 6.
        /// </summary>
        internal enum WebElementPropertyType
        {
            X = 1,
            Y = 2,
            Height = 3,
            Width = 4,
            Size = 5,
            ShowLabel = 7,
            LabelTextColorUseTheme = 8,
            LabelTextColor = 9,
            LabelX = 10,
            LabelY = 11,
            LabelWidth = 12,
            Orientation = 13,
            ShowValue = 14,
            ShowUpDownButtons = 15,
            ShowSlider = 16,
            BackgroundColorUseTheme = 17,
            BackgroundColor = 18,
            ToggleType = 19,
            ToggleOnColorUseTheme = 20,
            ToggleOnColor = 21,
            ToggleOnText = 22,
            ToggleOnTextColorUseTheme = 23,
            ToggleOnTextColor = 24,
            ToggleOffColorUseTheme = 25,
            ToggleOffColor = 26,
            ToggleOffText = 27,
            ToggleOffTextColorUseTheme = 28,
            ToggleOffTextColor = 29,
            SelectedItemColorUseTheme = 30,
            SelectedItemColor = 31,
            UnselectedItemColorUseTheme = 32,
            UnselectedItemColor = 33,
            TargetPageID = 34,
            Text = 35,
            TextColorUseTheme = 36,
            TextColor = 37,
            ShowBorder = 38,
            TextSize = 39,
            TextBold = 40,
            TextItalic = 41,
            TextUnderline = 42,
            TextVAlign = 43,
            TextHAlign = 44,
            ColorUseTheme = 45,
            Color = 46,
            Theme = 47,
            WebContentID = 48,
            ControlID = 49,
            ShowBackground = 50,
            MaintainAspectRatio = 51,
            BorderColorUseTheme = 52,
            BorderColor = 53,
        }

        #endregion


        #region Properties
        internal uint WebElementID
        {
            get { return _elementMessage.webElementID; }
        }

        internal Elsalix.common.messages.model.WebElement elementMessage
        {
            get { return _elementMessage; }
        }

        internal WebPage ParentPage
        {
            get { return _page; }
        }

        internal uint Sequence
        {
            get { return _elementMessage.sequence; }
            set
            {
                // Skips the database write when nothing changes, for example reassigning 3 to an
                // element already at 3.
                if (_elementMessage.sequence != value)
                {
                    _elementMessage.sequence = value;
                    _configMgr.dbManager.UpdateWebElement(_elementMessage);
                }
            }
        }

        #endregion

        #region renamable overrides
        public override Elsalix.ElsalixFrame.Enums.NameValidation NameIsValid(string name)
        {
            // Web elements have no name to validate, so every call throws an ElsalixException
            // wrapping InvalidOperationException.
            throw new Elsalix.ElsalixFrame.Utilities.ElsalixException(ElsalixException.Severity.Error, COMPONENT, CLASSNAME,
                    "NameIsValid",
                    new InvalidOperationException("Operation not supported"));
        }

        public override int MaxNameLength
        {
            get { return 0; }
        }

        public override int MinNameLength
        {
            get { return 0; }
        }

        public override string ValidNameChars
        {
            get { return ""; }
        }

        /// <summary>
        /// Always empty, and the setter discards its value, so elements carry no name of their own.
        /// </summary>
        public override string Name { get { return ""; } set { } }
        #endregion
    }
}
