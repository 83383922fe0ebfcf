/*
 * Holds the web setup loaded from a ms.Web message (pages, images, user groups and access-control
 * settings) and turns changes into web content. Page and access-control content is written to a
 * temporary file. It is then delivered by FTP when the host is connected, or copied into a local
 * temp directory otherwise, recorded in the database and announced with a WebControl ops message.
 * Public setters wrap this between MessageBuilder.StartMessage and SendMessage, while internal
 * helpers leave that to callers. GeneratorActive pauses page regeneration and remembers one page
 * to rebuild later.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Elsalix.common.messages.model;
using Elsalix.ElsalixFrame.Enums;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
using System.Security.AccessControl;
using System.Security.Principal;
using ms = Elsalix.common.messages.model;
using System.Management;
using Elsalix.ElsalixFrame.Network;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.common.messages.ops;

namespace Elsalix.Rooster.Model
{
    public class WebManager : ObservableObject
    {
        #region constants
        protected const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "WebManager";
        private const string PC_WEB_CONTENT_SUBDIR = "HalogenWebContent";
        /// <summary>
        /// Remote folder prefixed to each file name sent by FTP, so "home.html" goes to
        /// "content/home.html".
        /// </summary>
        private const string HAL_WEB_CONTENT_DIRECTORY = "content/";
        #endregion

        #region property variables
        protected ConfigManager _configMgr;

        // Internal object for the Web object
        private ms.Web _webMessage;
		/// <summary>
		/// Pages, images and groups start as empty collections, are refilled by Load and
		/// LoadUserGroup, and are emptied by Clear.
		/// </summary>
		private WebPageList _pages = new WebPageList();
		private ImageList  _images = new ImageList();
		private GroupList _groups = new GroupList();
        private UserList _users = new UserList();

        private WebPage _defaultWebPage;
        private string _localWebContentDirectory = "";
        /// <summary>
        /// While false, UpdateWebPageContent only records the page in _waitingPage instead of
        /// regenerating it.
        /// </summary>
        private bool _generatorActive = true;
        private WebPage _waitingPage;

        #region Total Image Size
        private int _totalImageBytes;

        public int TotalImageBytes
        {
            get { return _totalImageBytes; }
            internal set { _totalImageBytes = value; RaisePropertyChanged("TotalImageBytes"); }
        }

        /// <summary>
        /// 15 × 1024 × 1024 = 15,728,640 bytes. AddImage rejects a file that would push
        /// TotalImageBytes past this.
        /// </summary>
        public int MaxImageBytes
        {
            // 15 MB
            get { return 15728640; }
        }

        // 15 MB
        public int MaxImageSize
        {
            get { return 15728640; }
        }
        #endregion
        #endregion

        #region construction
        internal WebManager(ConfigManager configMgr) : base(true)
        {
            Logger.log(ElsalixException.Severity.Detail, COMPONENT, CLASSNAME, "Constructor", "Web Manager", "WebManager object created");
            _configMgr = configMgr;

            // Offline target for content, built from the system temp path plus the subdirectory
            // name. It is used by sendFileToWeb and renameFile when the host connection is not up.
            _localWebContentDirectory = System.IO.Path.GetTempPath() + PC_WEB_CONTENT_SUBDIR;
        }

        #endregion

        public void AddImage(string path, WebContentType type)
        {
            FileInfo fi = new FileInfo(path);
            // The limit covers all images together, not a single file. With 15,000,000 bytes
            // stored, an 800,000-byte file gives 15,800,000 > 15,728,640 and throws before
            // anything is created.
            if (this.TotalImageBytes + fi.Length > MaxImageBytes)
            {
                throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "AddImage", ElsalixException.Cause.WebContentMaximumSizeExceeded);
            }

            string fillename = System.IO.Path.GetFileName(path);
            // The extension is taken from the original name before crunching, and
            // uniquifyImageName appends it to any numbered variant.
            string extension = System.IO.Path.GetExtension(fillename);
            // Crunching runs before the uniqueness check so that duplicates are detected on the
            // name actually stored.
            fillename = crunchImageName(fillename);
            fillename = uniquifyImageName(fillename, null, extension);
            Comm.MessageBuilder.StartMessage();

            Image newImage = new Image(_configMgr, type, fillename);
            this.UpdateImageContent(newImage, path, WebContentAction.Create);
            this.Images.Add(newImage);

            Comm.MessageBuilder.SendMessage(_configMgr, false);
            // The running total grows only after the image is uploaded and the message sent; an
            // exception earlier leaves it unchanged.
            TotalImageBytes += (int)fi.Length;
        }

        #region collections

        /// <summary>
        /// Web pages for this Web setup
        /// </summary>
        public WebPageList WebPages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The homepage to use for users
        /// </summary>
        public WebPage DefaultPage
        {
            get { return _defaultWebPage; }
            set 
            {
                // Ignored before Load has supplied the web message, or when the page is already
                // the default.
                if (_webMessage != null && _webMessage.defaultWebPageID != value.WebPageID)
                {
                    Comm.MessageBuilder.StartMessage();
                    setDefaultPage(value);
                    Comm.MessageBuilder.SendMessage(_configMgr, false);
                }
            }
        }

        /// <summary>
        /// Images associated with Web setup
        /// </summary>
        public ImageList Images
        {
            get { return _images; }
        }

        /// <summary>
        /// User's groups
        /// </summary>
        public GroupList Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Users that have access to the Web server
        /// </summary>
        public UserList Users
        {
            // Users come from the first group only. With no groups this is null, and AccessCode
            // and AccessControlEnabled then fail on Users[0].
            get { return (_groups.Count > 0) ? _groups[0].Users : null; }
        }
        #endregion

        /// <summary>
        /// Indicates whether access control should be enabled or not
        /// </summary>
        public bool AccessControlEnabled
        {
            get { return (_webMessage != null) ? _webMessage.acEnabled : false; }
            set 
            {
                // Nothing happens before Load, or when the value does not change.
                if (_webMessage != null && _webMessage.acEnabled != value) 
                {
                    _webMessage.acEnabled = value;
                    if (value)
                    {
                        new WebPage(_configMgr, true);
                    }
                    else
                    {
                        // Indexes run downward so the loop stays valid if Delete removes the page
                        // or element from its list. Pages named "login" are deleted whole; other
                        // pages lose only their Login-type elements.
                        for (int i = _pages.Count - 1; i >= 0; i--)
                        {
                            WebPage page = _pages[i];
                            if (page.Name == "login")
                            {
                                page.Delete();
                            }
                            else
                            {
                                for (int j = page.WebElements.Count - 1; j >= 0; j--)
                                {
                                    if (page.WebElements[j].elementMessage.webElementTypeID == (uint)WebElementType.Login)
                                    {
                                        page.WebElements[j].Delete();
                                    }
                                }
                            }

                        }
                    }
                    Comm.MessageBuilder.StartMessage();
                    // Enabling with no code set gives the first user "1234" before the web record
                    // and access-control file are written.
                    if (value && AccessCode.Length == 0)
                    {
                        // If nothing is already set, go with the default of 1234
                        Users[0].Code = "1234";
                    }
                    _configMgr.dbManager.UpdateWeb(_webMessage);
                    UpdateACLContent();
                    Comm.MessageBuilder.SendMessage(_configMgr, false);
                    // AccessCode is announced too because enabling may have set the default code.
                    RaisePropertyChanged("AccessCode");
                    RaisePropertyChanged("AccessControlEnabled");
                }
            }
        }

        /// <summary>
        /// The access code to enter when logging in to Access Control pages.
        /// </summary>
        public string AccessCode
        {
            // Needs at least one group whose user list has an entry.
            get { return Users[0].Code; }
            set
            {
                if (_webMessage != null && Users[0].Code != value)
                {
                    Comm.MessageBuilder.StartMessage();
                    Users[0].Code = value;
                    _configMgr.dbManager.UpdateWeb(_webMessage);
                    UpdateACLContent();
                    Comm.MessageBuilder.SendMessage(_configMgr, false);
                    RaisePropertyChanged("AccessCode");
                }
            }
        }

        /// <summary>
        /// Attempts to identify the IP address of the computer by going through the adapters and reporting any ip addresses associated with them.
        /// </summary>
        public AddressList Addresses
        {
            get
            {
                return getIPAddresses();
            }
        }

        /// <summary>
        /// The IP address to place in the QR code
        /// </summary>
        public string IPAddress
        {
            // When the host connection is up, this is the host's target address; otherwise it is
            // "localhost". Writes are ignored.
            get { return (_configMgr.ConnectionState == ConnectionStatus.Up) ? _configMgr.Host.GetTargetIPAddress() : "localhost"; }
            set { }
        }

        /// <summary>
        /// Whether webcontent generation should be updating
        /// files in the RDB or not. 
        /// </summary>
        public bool GeneratorActive
        {
            get { return _generatorActive; }
            set
            {
                // Only a change of value acts. Switching on rebuilds the deferred page, if there
                // is one, inside its own message, and either switch clears the deferred page.
                if (value != _generatorActive)
                {
                    this._generatorActive = value;
                    if (this._generatorActive)
                    {
                        if (_waitingPage != null)
                        {
                            Comm.MessageBuilder.StartMessage();
                            UpdateWebPageContent(_waitingPage, WebContentAction.Update);
                            Comm.MessageBuilder.SendMessage(_configMgr, false);
                        }
                    }
                    this._waitingPage = null;
                }
            }
        }

        #region internal methods

        internal void Clear()
        {
            // Elements and pages raise their deleted notification before the lists are emptied.
            foreach (WebPage page in _pages)
            {
                // Clear out the elements
                if (page.WebElements != null)
                {
                    foreach (WebElement element in page.WebElements)
                    {
                        element.raiseObjectDeleted();
                    }
                    page.WebElements.Clear();
                }

                page.raiseObjectDeleted();
            }

            if(_images != null)
            {
                _images.Clear();
            }

            if (_pages != null)
            {
                _pages.Clear();
            }

            // Users is cleared before Groups because it is reached through Groups[0]; once Groups
            // is empty, it returns null.
            if (Users != null)
            {
                Users.Clear();
            }

            if (Groups != null)
            {
                Groups.Clear();
            }

            // Generation is re-enabled and any deferred page is dropped, so the next load starts
            // with immediate regeneration.
            _generatorActive = true;
            _waitingPage = null;
        }

        internal void LoadUserGroup(ms.UserGroup userGroup)
        {
            Group newUserGroup = new Group(_configMgr, userGroup);
            this.Groups.Add(newUserGroup);
        }

        internal void Load(ms.Web web)
        {
            _webMessage = web;
            // Raised at once because AccessControlEnabled reads the new web message.
            RaisePropertyChanged("AccessControlEnabled");

            // Clear the image size figure and recalculate
            TotalImageBytes = 0;

            foreach (ms.WebContent imageMessage in web.images)
            {
                // Creating a new image will update the Web Manager's list of images.
                Image image = new Image(_configMgr, imageMessage);
                TotalImageBytes += image.Bytes.Length;
            }

            foreach (ms.WebPage pageMessage in web.pages)
            {
                LoadWebPage(pageMessage, web.defaultWebPageID);
            }

            // Links are loaded in a second pass, after every page in the message has been created.
            foreach (WebPage page in this._pages)
            {
                page.LoadLinks();
            }
        }

        internal void UpdateACLContent()
        {
            // The access-control file is stored as "web.cfg" with content ID 1 and type AC. Its
            // ops message asks for a Restart rather than the default Update. The temporary file is
            // deleted only after both the transfer and the database update.
            string outData = WebContent.GenerateACLContent(this);

            // Create content file and send
            ms.WebContent pageContentMessage = null;
            string inFileName = "web.cfg";
            string outFileName = System.IO.Path.GetTempFileName();
            System.IO.StreamWriter sw = new System.IO.StreamWriter(outFileName);
            sw.Write(outData);
            sw.Close();
            sendFileToWeb(outFileName, inFileName);
            pageContentMessage = _configMgr.dbManager.UpdateWebContent(outFileName, inFileName, WebContentType.AC, 1);

            // Send an ops message with the DB change 
            this.addOpsMsg(pageContentMessage.webContentID, common.messages.ops.WebControl.Action.Restart);

            System.IO.File.Delete(outFileName);
        }

        /// <summary>
        /// Updates the Web content file for the Web Page in both the RDC and on the Halogen Processor, as needed.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="action"></param>
        internal ms.WebContent UpdateWebPageContent(WebPage page, WebContentAction action)
        {
            // While paused, only the latest requested page is remembered. If pages A and then B
            // are requested, only B is rebuilt when GeneratorActive turns back on. Returns null in
            // this case.
            if (!_generatorActive)
            {
                if (this._waitingPage != page)
                {
                    this._waitingPage = page;
                }
                return null;
            }
            
            ms.WebContent pageContentMessage = null;

            // Create content file and send
            string inFileName = page.Name + ".html";
            switch (action)
            {
                case WebContentAction.Create:
                case WebContentAction.Update:
                    string outData = "";
                    outData = WebContent.GeneratePageContent(page);
                    string outFileName = System.IO.Path.GetTempFileName();
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(outFileName);
                    sw.Write(outData);
                    sw.Close();

                    // The file is delivered before the database update and deleted afterwards,
                    // since both take the temporary file's path.
                    sendFileToWeb(outFileName, inFileName);

                    pageContentMessage = _configMgr.dbManager.UpdateWebContent(outFileName, inFileName, WebContentType.HTML, page.WebContentID);

                    System.IO.File.Delete(outFileName);

                    // Send an ops message with the DB change 
                    this.addOpsMsg(pageContentMessage.webContentID);
                    break;

                // Delete removes the database record and announces the page's content ID without
                // any file transfer, and the result stays null. Rename has no case here and does
                // nothing.
                case WebContentAction.Delete:
                    _configMgr.dbManager.DeleteWebContent(page.WebContentID);

                    // Send an ops message with the DB change 
                    this.addOpsMsg(page.WebContentID);
                    break;
            }

            return pageContentMessage;
        }

        /// <summary>
        /// Updates the images file for the Web Page in both the RDC and on the Halogen Processor, as needed.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="path"></param>
        /// <param name="action"></param>
        internal ms.WebContent UpdateImageContent(Image image, string path, WebContentAction action)
        {
            ms.WebContent imageContentMessage = null;

            switch (action)
            {
                // Create writes the database first and uses the content ID it returns for the ops
                // message. Update sends the file first and announces the image's existing ID.
                case WebContentAction.Create:
                    imageContentMessage = _configMgr.dbManager.UpdateWebContent(path, image.Name, image.Type, image.WebContentID);
                    sendFileToWeb(path, image.Name);

                    // Send an ops message with the DB change 
                    this.addOpsMsg(imageContentMessage.webContentID);
                    break;

                case WebContentAction.Update:
                    sendFileToWeb(path, image.Name);
                    imageContentMessage = _configMgr.dbManager.UpdateWebContent(path, image.Name, image.Type, image.WebContentID);

                    // Send an ops message with the DB change 
                    this.addOpsMsg(image.WebContentID);
                    break;

                case WebContentAction.Delete:
                    _configMgr.dbManager.DeleteWebContent(image.WebContentID);

                    // Send an ops message with the DB change 
                    this.addOpsMsg(image.WebContentID);
                    break;
            }


            return imageContentMessage;
        }
        #endregion

        #region helper functions

        internal enum WebContentAction { Create, Update, Delete, Rename }

        /// <summary>
        /// Acts only offline, moving the file inside the local content directory. When the host is
        /// connected, nothing is renamed.
        /// </summary>
        internal void renameFile(string oldfilename, string newfilename)
        {
            if (_configMgr.ConnectionState != ConnectionStatus.Up)
            {
                File.Move(_localWebContentDirectory + "\\" + oldfilename, _localWebContentDirectory + "\\" + newfilename);
            }
        }

        /// <summary>
        /// Needs a loaded web message. Updates the web record and regenerates the access-control
        /// file, but does not start or send a message itself; DefaultPage's setter does that around
        /// it.
        /// </summary>
        internal void setDefaultPage(WebPage value)
        {
            _defaultWebPage = value;
            _webMessage.defaultWebPageID = _defaultWebPage.WebPageID;
            _configMgr.dbManager.UpdateWeb(_webMessage);
            this.UpdateACLContent();
            RaisePropertyChanged("DefaultPage");
        }

        /// <summary>
        /// Adds the OpsMessages for the File Synchronizer service to make changes to the website available to the Web.
        /// </summary>
        /// <param name="contentID"></param>
        /// <param name="action"></param>
        internal void addOpsMsg(uint contentID, common.messages.ops.WebControl.Action action = common.messages.ops.WebControl.Action.Update)
        {
            // Update of image table: Images don't need to be killed or restarted
            common.messages.ops.WebControl webControl = new common.messages.ops.WebControl();
            webControl.action = action;
            webControl.webContentIds.Add(contentID);

            MessageBuilder.AddWCSyncMessage(new OpsMessage { messageType = OpsMessage.MessageType.WebControl, webcontrol = { webControl } });
        }

        internal string crunchImageName(string filename)
        {
            // replace everything other than a-z, A-Z, 0-9, ., _ with _
            string crunchedName = Regex.Replace(filename, @"[^a-zA-Z0-9_.]", @"_");

            return crunchedName;
        }

        internal string uniquifyImageName(string filename, Image image, string extension)
        {
            string workingName = Path.GetFileNameWithoutExtension(filename);
            string newName = filename;

            // Numbers are added until the name is free: if "logo.png" exists, "logo_1.png" is
            // tried, then "logo_2.png". Once "logo_999.png" is also taken, the next step throws
            // instead of checking "logo_1000.png".
            int counter = 1;
            while (!isNameUnique(image, newName))
            {
                newName = workingName + "_" + counter + extension;
                counter++;

                if (counter > 1000)
                {
                    throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "uniquifyImageName", "Too many images with the same name");
                }
            }

            return newName;
        }

        internal bool isNameUnique(Image image, string name)
        {
            foreach (Image img in _configMgr.WebManager.Images)
            {
                // The image being renamed is skipped, so its own name does not count as a clash,
                // and passing null checks against every image. The comparison ignores case, so
                // "Logo.PNG" clashes with "logo.png".
                if (img != image)
                {
                    if (img.Name.ToLower() == name.ToLower())
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Only the page matching the web message's default ID is stored as DefaultPage and
        /// announced.
        /// </summary>
        private void LoadWebPage(ms.WebPage webPage, uint defaultWebPageID)
        {
            WebPage thepage = new WebPage(_configMgr, webPage);

            // If this is the default page, store the reference to it here
            if (thepage.WebPageID == defaultWebPageID)
            {
                _defaultWebPage = thepage;
                this.RaisePropertyChanged("DefaultPage");
            }
        }

        private void sendFileToWeb(string path, string filename)
        {
            if (_configMgr.ConnectionState == ConnectionStatus.Up)
            {
                // If connected, use the FTP service to get the file to the Web over the network
                _configMgr.Host.FTP.putFile(path, HAL_WEB_CONTENT_DIRECTORY + filename);
            }
            else
            {
                // It is presumed that if this is running, a HalogenWebContent directory was created at module install.
                if (Directory.Exists(_localWebContentDirectory))
                {
                    try
                    {
                        // Overwrites an existing file. If that fails with
                        // UnauthorizedAccessException, as for a read-only file, the attributes are
                        // reset and the copy is tried once more.
                        File.Copy(path, _localWebContentDirectory + "\\" + filename, true);
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        File.SetAttributes(_localWebContentDirectory + "\\" + filename, FileAttributes.Normal);
                        File.Copy(path, _localWebContentDirectory + "\\" + filename, true);
                    }
                    // Set the permissions so that new files can overwrite this one
                    File.SetAttributes(_localWebContentDirectory + "\\" + filename, FileAttributes.Normal);
                }
                else
                {
                    // Offline delivery needs the local content directory to exist already, since
                    // this method does not create it.
                    throw new ElsalixException(ElsalixException.Severity.Warning, COMPONENT, CLASSNAME, "sendFileToWeb", "Web content directory does not exist: " + _localWebContentDirectory);
                }
            }
        }

        private AddressList getIPAddresses()
        {
            AddressList addressList = new AddressList();

            // Uses WMI to list the IP-enabled network adapters.
            string wmiQuery = "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery);
            ManagementObjectCollection queryCollection = searcher.Get();

            string[] addresses;

            foreach (ManagementObject mo in queryCollection)
            {
                // Each adapter's IPAddress value is an array that can hold both IPv4 and IPv6
                // entries.
                addresses = (string[])mo["IPAddress"];

                foreach (string ipAddress in addresses)
                {
                    System.Net.IPAddress addr = null;
                    // Unparseable strings and IPv6 link-local, multicast, site-local and Teredo
                    // addresses are dropped. IPv4 addresses and other IPv6 addresses are kept.
                    if (System.Net.IPAddress.TryParse(ipAddress, out addr) &&
                        !addr.IsIPv6LinkLocal &&
                        !addr.IsIPv6Multicast &&
                        !addr.IsIPv6SiteLocal &&
                        !addr.IsIPv6Teredo)
                    {
                        addressList.Add(ipAddress);
                    }
                }

            }

            return addressList;
        }
        #endregion
    }
}
