/*
 * Models one configured web page around a serialisable page message and the element objects built
 * from it. A page is either created fresh, where dbManager supplies the message and WebManager
 * creates its web content, or loaded from a stored message, where every element type gets its
 * object. Both paths set the link and rename flags once from the elements, subscribe to WebManager
 * changes and register the page in WebManager.WebPages. Database and WebManager changes are
 * grouped between MessageBuilder.StartMessage and SendMessage. Renaming goes through Name and
 * setName, which replaces the page's content and refreshes pages linking to it, while pages named
 * login or error are protected from renaming and deletion.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using Elsalix.ElsalixFrame.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

using Elsalix.Rooster.Comm;

using System.Text.RegularExpressions;

namespace Elsalix.Rooster.Model
{
    //################################################################################
    //################################################################################
    public class WebPage : ObservableRenamable
    {
        /// <summary>
        /// COMPONENT and CLASSNAME tag every log entry and ElsalixException raised in this class.
        /// </summary>
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebPage";
        //################################################################################
        private ConfigManager _configMgr;
        /// <summary>
        /// Built from the page message in both constructors and exposed through ACL.
        /// </summary>
        private WebACL _acl;
        /// <summary>
        /// The initial empty message is replaced in both constructors; outside callers only get
        /// deep copies through pageMessage.
        /// </summary>
        private common.messages.model.WebPage _pageMessage = new common.messages.model.WebPage();
        /// <summary>
        /// Nothing in this class adds to this list; the constructors only read it after building
        /// elements, and Delete clears it at the end.
        /// </summary>
        private WebElementList _elements = new WebElementList();
        private string _url = "";
        /// <summary>
        /// These two flags start true and are cleared only in the constructors, when a Login or
        /// ErrorText element exists; later element changes do not reset them.
        /// </summary>
        private bool _canLinkTo = true;
        private bool _canRename = true;
        /// <summary>
        /// Background, title and theme stay null unless the page message holds a matching element,
        /// so their properties can return null.
        /// </summary>
        private WebBackground _background;
        private WebTitle _title;
        private WebTheme _theme;
        //################################################################################
        //this constructor is used by ConfigManager
        //when a new page is added
        //################################################################################
        public WebPage(ConfigManager configMgr) : this(configMgr, false)
        {
        }
        //################################################################################
        //this constructor is used by ConfigManager
        //when a new page is added
        //################################################################################
        internal WebPage(ConfigManager configMgr, bool login) : base(true)
        {
            // Creation path: the message comes from the database layer, and the page then gets new
            // web content.
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "WebPage constructor 1", "Web Page Operation", "creating from GUI");
            _configMgr = configMgr;

            // Every database and WebManager change up to the SendMessage call at the end of this
            // constructor falls inside this one batch.
            MessageBuilder.StartMessage();
            // The login flag is passed through to dbManager, whose returned message already
            // carries the page's default elements.
            _pageMessage = _configMgr.dbManager.CreateWebPage(login);
            _acl = new WebACL(_configMgr, _pageMessage);
            // This path builds objects only for background, title, theme, access code and login
            // elements; any other type in a new message is skipped.
            foreach (common.messages.model.WebElement wem in _pageMessage.webElements)
            {
                // The stored ID is a uint, so it goes through int before being cast to the enum.
                switch ((WebElementType)(int)wem.webElementTypeID)
                {
                    case WebElementType.Backround:
                        _background = new WebBackground(_configMgr, this, wem);
                        break;
                    case WebElementType.Title:
                        _title = new WebTitle(_configMgr, this, wem);
                        break;
                    case WebElementType.Theme:
                        _theme = new WebTheme(_configMgr, this, wem);
                        break;
                    case WebElementType.AccessCode:
                        new WebAccessCodeEntry(_configMgr, this, wem);
                        break;
                    case WebElementType.Login:
                        new WebLoginButton(_configMgr, this, wem);
                        break;
                }
            }
            // Subscribing lets the page turn IPAddress changes into URL change notifications;
            // Delete removes this handler.
            _configMgr.WebManager.PropertyChanged += new PropertyChangedEventHandler(WebManager_PropertyChanged);
            // The content record WebManager creates for this page supplies the content ID stored
            // in the message, which WebContentID later reads.
            common.messages.model.WebContent webcontent = _configMgr.WebManager.UpdateWebPageContent(this, WebManager.WebContentAction.Create);
            _pageMessage.pageWebContentID = webcontent.webContentID;
            // A Login or ErrorText element marks a login or error page, which can be neither
            // linked to nor renamed; the first match ends the scan.
            foreach (WebElement element in _elements)
            {
                if (element.elementMessage.webElementTypeID == (uint)WebElementType.Login || (element.elementMessage.webElementTypeID == (uint)WebElementType.ErrorText))
                {
                    _canLinkTo = false;
                    _canRename = false;
                    break;
                }
            }
            // Registration in WebPages makes the page count in CanBeDeleted and in other pages'
            // link scans.
            _configMgr.WebManager.WebPages.Add(this);
            MessageBuilder.SendMessage(_configMgr, false);       
        }
        //################################################################################
        //this constructor is used by ConfigManager
        //when a page is read from database
        //################################################################################
        internal WebPage(ConfigManager configMgr, common.messages.model.WebPage webPage) : base(true)
        {
            // Loading path: the stored message already holds the content ID, so no content is
            // created and no message batch is opened here.
            Logger.log(ElsalixException.Severity.Info, COMPONENT, CLASSNAME, "WebPage constructor 2", "Web Page Operation", "reading from config file");
            _configMgr = configMgr;
            _pageMessage = webPage;

            _acl = new WebACL(_configMgr, webPage);
            // Unlike the creation path, every WebElementType member has a case here, so a stored
            // page rebuilds all its element kinds.
            foreach (common.messages.model.WebElement wem in webPage.webElements)
            {
                switch ((WebElementType)(int)wem.webElementTypeID)
                {
                    case WebElementType.LevelControl:
                        new WebLevelControl(_configMgr, this, wem);
                        break;
                    case WebElementType.ToggleControl:
                        new WebToggleControl(_configMgr, this, wem);
                        break;
                    case WebElementType.CommandControl:
                        new WebCommandControl(_configMgr, this, wem);
                        break;
                    case WebElementType.SelectorControl:
                        new WebSelectorControl(_configMgr, this, wem);
                        break;
                    case WebElementType.Link:
                        new WebLink(_configMgr, this, wem);
                        break;
                    case WebElementType.Label:
                        new WebLabel(_configMgr, this, wem);
                        break;
                    case WebElementType.HorizontalSeparator:
                        new WebHorizontalSeparator(_configMgr, this, wem);
                        break;
                    case WebElementType.VerticalSeparator:
                        new WebVerticalSeparator(_configMgr, this, wem);
                        break;
                    case WebElementType.Image:
                        new WebImage(_configMgr, this, wem);
                        break;
                    case WebElementType.AccessCode:
                        new WebAccessCodeEntry(_configMgr, this, wem);
                        break;
                    case WebElementType.ErrorText:
                        new WebErrorText(_configMgr, this, wem);
                        break;
                    case WebElementType.Logout:
                        new WebLogoutButton(_configMgr, this, wem);
                        break;
                    case WebElementType.Login:
                        new WebLoginButton(_configMgr, this, wem);
                        break;
                    case WebElementType.Title:
                        _title = new WebTitle(_configMgr, this, wem);
                        break; 
                    case WebElementType.Theme:
                        _theme = new WebTheme(_configMgr, this, wem);
                        break;
                    case WebElementType.Backround:
                        _background = new WebBackground(_configMgr, this, wem);
                        break;
                }
            }
            // Same one-time check as in the creation path, deciding whether this page can be
            // linked to or renamed.
            foreach (WebElement element in _elements)
            {
                if (element.elementMessage.webElementTypeID == (uint)WebElementType.Login || (element.elementMessage.webElementTypeID == (uint)WebElementType.ErrorText))
                {
                    _canLinkTo = false;
                    _canRename = false;
                    break;
                }
            }
            // Subscription and registration come after the elements are built, matching the
            // creation path.
            _configMgr.WebManager.PropertyChanged += new PropertyChangedEventHandler(WebManager_PropertyChanged);
            _configMgr.WebManager.WebPages.Add(this);
        }
        //################################################################################
        public void Delete()
        {
            // Delete removes the elements, the page record and its content in one batch, then
            // picks a new default page in a second batch if needed.
            Logger.log(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "Delete", "", "");

            // The guard throws before any handler, database or list change is made.
            if (!CanBeDeleted)
                throw new ElsalixException(ElsalixException.Severity.Pedantic, COMPONENT, CLASSNAME, "Delete", ElsalixException.Cause.Item_can_not_be_deleted);

            // Removing a newly created delegate works because delegates are equal when they target
            // the same method on the same object.
            _configMgr.WebManager.PropertyChanged -= new PropertyChangedEventHandler(WebManager_PropertyChanged);
            MessageBuilder.StartMessage();

            // Walking from the end keeps the remaining indexes valid even if an element's delete
            // removes it from _elements.
            for(int i = _elements.Count - 1; i >= 0 ; i--)
            {
                WebElement element = _elements[i];
                element.delete();
            }

            // The page record and its web content are removed in the same batch as the elements.
            _configMgr.dbManager.DeleteWebPage(_pageMessage);
            _configMgr.WebManager.UpdateWebPageContent(this, WebManager.WebContentAction.Delete);

            MessageBuilder.SendMessage(_configMgr, false);
            
            // If this page was the default, the first page in WebPages not named login or error
            // (case-insensitive) and not this one becomes the default; with none found, the
            // default is left unchanged.
            MessageBuilder.StartMessage();
            if (_configMgr.WebManager.DefaultPage == this)
            {
                foreach (WebPage page in _configMgr.WebManager.WebPages)
                {
                    // This page is still in WebPages at this point, hence the explicit exclusion
                    // of this page.
                    if ((page.Name.ToLower() != "login") &&
                        (page.Name.ToLower() != "error") && 
                        page != this)
                    {
                        _configMgr.WebManager.setDefaultPage(page);
                        break;
                    }
                }
            }
            MessageBuilder.SendMessage(_configMgr, false);

            // The page leaves WebPages only after the new default is chosen, then listeners are
            // told it was deleted.
            _configMgr.WebManager.WebPages.Remove(this);
            _elements.Clear();
            raiseObjectDeleted();
        }
        //################################################################################
        public bool CanAddControl(Control control)
        {
            // Returns false if a level, toggle, command or selector element already shows a
            // control with the same ControlID, or if the page holds an ErrorText element; an empty
            // page returns true.
            bool canAdd = true;
            foreach (WebElement element in WebElements)
            {
                if ((element.elementMessage.webElementTypeID == (uint)WebElementType.LevelControl) ||
                    (element.elementMessage.webElementTypeID == (uint)WebElementType.ToggleControl) ||
                    (element.elementMessage.webElementTypeID == (uint)WebElementType.CommandControl) ||
                    (element.elementMessage.webElementTypeID == (uint)WebElementType.SelectorControl))
                {
                    // Controls are matched by ControlID, not by reference; e.g. a control with ID
                    // 7 is refused when any control element on the page already shows ID 7.
                    if (((WebControl)element).Control.ControlID == control.ControlID)
                    {
                        canAdd = false;
                        break;
                    }
                }
                else if (element.elementMessage.webElementTypeID == (uint)WebElementType.ErrorText)
                {
                    canAdd = false;
                    break;
                }
            }
            return canAdd;
        }
        //################################################################################
        public WebTitle Title
        {
            get { return _title; }
        }
        //################################################################################
        public WebTheme Theme
        {
            get { return _theme; }
        }
        //################################################################################
        public WebBackground Background 
        {
            get { return _background; }
        }
        //################################################################################
        public WebElementList WebElements
        {
            get { return _elements; }
        }
        //################################################################################
        public WebACL ACL
        {
            get { return _acl; }
        }
        //################################################################################
        public bool CanBeDeleted
        {
            // Name is compared lowercased: an error page can never be deleted, and a login page
            // only while access control is off.
            get
            {
                bool delete = true;
                if (Name.ToLower() == "error")
                {
                    delete = false;
                }
                else if (Name.ToLower() == "login")
                {
                    if (_configMgr.WebManager.AccessControlEnabled)
                    {
                        delete = false;
                    }
                }
                else
                {
                    // Any other page is kept when WebPages holds exactly 3 pages with access
                    // control on, or exactly 2 with it off; e.g. Login, Error and Home with access
                    // control on gives 3, so Home stays.
                    if (_configMgr.WebManager.AccessControlEnabled)
                    {
                        if (_configMgr.WebManager.WebPages.Count == 3)
                        {
                            delete = false;
                        }
                    }
                    else
                    {
                        if (_configMgr.WebManager.WebPages.Count == 2)
                        {
                            delete = false;
                        }
                    }
                }
                return delete;
            }
        }
        //################################################################################
        public bool CanLinkTo
        {
            // Fixed at construction by the Login and ErrorText scan, unlike IsLoginPage and
            // IsErrorPage, which look at the current elements.
            get { return _canLinkTo; }
        }
        //################################################################################
        public bool CanRename
        {
            get { return _canRename; }
        }
        //################################################################################
        public bool IsLoginPage
        {
            get
            {
                // Uses is, so an element of any class derived from WebLoginButton also makes this
                // a login page.
                foreach (WebElement element in _elements)
                {
                    if (element is WebLoginButton)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        //################################################################################
        public bool IsErrorPage
        {
            get
            {
                // Uses is, so any WebErrorText or derived element makes this an error page,
                // regardless of the page name.
                foreach (WebElement element in _elements)
                {
                    if (element is WebErrorText)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        internal void LoadLinks()
        {
            // GetType() requires an exact WebLink type, so elements of classes derived from
            // WebLink are not loaded here.
            foreach (WebElement element in _elements)
            {
                if (element.GetType() == typeof(WebLink))
                {
                    ((WebLink)element).loadWebLink();
                }
            }
        }
        //################################################################################
        //################################################################################
        internal void raiseObjectDeleted()
        {
            // Internal wrapper so other classes in this assembly can raise the inherited
            // ObjectDeleted notification for this page.
            RaiseObjectDeleted(this);
        }
        //################################################################################
        internal uint WebPageID
        {
            get { return _pageMessage.webPageID; }
        }
        //################################################################################
        internal uint WebContentID
        {
            // This ID changes on every rename, because setName creates new content and stores its
            // ID in the message.
            get { return _pageMessage.pageWebContentID; }
        }
        //################################################################################
        internal common.messages.model.WebPage pageMessage
        {
            // Each read returns a fresh ProtoBuf deep copy, so changing the returned message never
            // alters this page's own message.
            get { return ProtoBuf.Serializer.DeepClone(_pageMessage); }
        }
        //################################################################################
        private void setName(string newName)
        {
            string method = "setName";
            // The login and error checks look at the current name, not the new one; for such a
            // page with a valid new name the exception text ends in "Valid".
            NameValidation validation = NameIsValid(newName);
            if (validation != NameValidation.Valid || Name.ToLower() == "login" || Name.ToLower() == "error")
            {
                throw new ElsalixException(
                    ElsalixException.Severity.Pedantic,
                    COMPONENT,
                    CLASSNAME,
                    method,
                    "Invalid Name: " + validation.ToString());
            }
            // The first batch deletes the old content record and sends the Delete operation while
            // WebContentID still holds the old ID.
            MessageBuilder.StartMessage();
            _configMgr.dbManager.DeleteWebContent(WebContentID);
            _configMgr.WebManager.addOpsMsg(WebContentID, common.messages.ops.WebControl.Action.Delete);

            MessageBuilder.SendMessage(_configMgr, false);

            MessageBuilder.StartMessage();
            // The stored name may differ from the requested one, because dbManager makes it unique
            // first.
            _pageMessage.name = _configMgr.dbManager.UniquifyPageName(newName, false);
            _pageMessage.sql = "";
            // New HTML content named after the stored name replaces the content ID before
            // WebManager creates the page content and the page record is saved.
            common.messages.model.WebContent content = _configMgr.dbManager.CreateWebContent(WebContentType.HTML, _pageMessage.name);
            _pageMessage.pageWebContentID = content.webContentID;
            _configMgr.WebManager.UpdateWebPageContent(this, WebManager.WebContentAction.Create);
            _configMgr.dbManager.UpdateWebPage(_pageMessage);
            // Pages that link here are regenerated in the same batch as the new content.
            updateLinks();

            MessageBuilder.SendMessage(_configMgr, false);
            // For the default page, setDefaultPage is called again in its own batch, after the new
            // content ID is in place.
            if (_configMgr.WebManager.DefaultPage == this)
            {
                MessageBuilder.StartMessage();
                _configMgr.WebManager.setDefaultPage(this);
                MessageBuilder.SendMessage(_configMgr, false);
            }
            // Listeners learn of the new name only after both batches have been sent.
            RaisePropertyChanged("Name", false);
        }
        //################################################################################
        private void updateLinks()
        {
            //################################################################################
            // update any links that point to this renamed page
            //################################################################################
            foreach (WebPage page in _configMgr.WebManager.WebPages)
            {
                // Each page is checked, this one included; the break stops after the first link to
                // this page, so a page with several such links is updated only once.
                foreach (WebElement element in page.WebElements)
                {
                    if (element.elementMessage.webElementTypeID == (uint)WebElementType.Link)
                    {
                        if (((WebLink)element).TargetPage == this)
                        {
                            _configMgr.WebManager.UpdateWebPageContent(page, WebManager.WebContentAction.Update);
                            break;
                        }
                    }
                }
            }
        }
        //################################################################################
        private void WebManager_PropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            // Only the IPAddress property matters: it becomes a URL change notification for this
            // page, and all other WebManager changes are ignored.
            if (e.PropertyName == "IPAddress")
            {
                RaisePropertyChanged("URL", false);
            }
        }
        //################################################################################
        public override NameValidation NameIsValid(string name)
        {
            // Checks run in order and the first failure wins; the maximum length is measured on
            // the untrimmed name, the minimum on the trimmed one, so "  " gives TooShort.
            if (name.Length > MaxNameLength)
                return NameValidation.TooLong;

            if (name.Trim().Length < MinNameLength)
                return NameValidation.TooShort;

            // ValidNameChars holds the forbidden characters, so any match fails; e.g. "My Page"
            // fails on its space, while "My_Page.1" passes.
            if (Regex.IsMatch(name, ValidNameChars))
                return NameValidation.InvalidChars;

            // Reserved prefixes are checked case-insensitively, so "LoginHelp" and "errors" are
            // rejected.
            if ((name.Trim().ToLower().StartsWith("login")) ||
                (name.Trim().ToLower().StartsWith("logout")) ||
                (name.Trim().ToLower().StartsWith("error")))
                return NameValidation.Reserved;

            return NameValidation.Valid;
        }
        //################################################################################
        public override int MaxNameLength { get { return 80; } }

        public override int MinNameLength { get { return 1; } }

        /// <summary>
        /// A negated character class: it matches any character other than a letter, digit,
        /// underscore or dot.
        /// </summary>
        public override string ValidNameChars { get { return @"[^a-zA-Z0-9_.]"; } }

        /// <summary>
        /// The setter skips setName only for an exactly equal name; the comparison is
        /// case-sensitive, so "home" to "Home" still goes through setName.
        /// </summary>
        public override string Name 
        { 
            get { return _pageMessage.name; }

            // setName can throw on an invalid name or on a login or error page, leaving the
            // current name unchanged.
            set 
            {
                if (_pageMessage.name != value)
                {
                    setName(value);
                }
            }
        }
        private static uint _id = 0;
        //################################################################################
        //################################################################################
    }
}
