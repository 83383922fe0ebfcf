using System;
using System.IO;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.Comm;

using ms = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// An image of the web pages: a web content of the configuration, its file held in the
    /// database and sent to the web server under its name.
    /// </summary>
    public class Image : ObservableRenamable
    {
        private const string COMPONENT = "Elsalix.Rooster.Model";
        private const string CLASSNAME = "Image";

        private ConfigManager _configMgr;
        private ms.WebContent _contentMessage;

        /// <summary>
        /// A new image: its content record is made, empty, under the name; WebManager.AddImage
        /// fills it and adds the image to the list.
        /// </summary>
        internal Image(ConfigManager configMgr, WebContentType type, string name)
            : base(true)
        {
            _configMgr = configMgr;
            _contentMessage = _configMgr.dbManager.CreateWebContent(type, name);
        }

        /// <summary>
        /// A stored image: it joins the web manager's images.
        /// </summary>
        internal Image(ConfigManager configMgr, ms.WebContent contentMessage)
            : base(true)
        {
            _configMgr = configMgr;
            _contentMessage = contentMessage;
            _configMgr.WebManager.Images.Add(this);
        }

        /// <summary>
        /// The image file's bytes, as stored.
        /// </summary>
        public byte[] Bytes
        {
            get { return _configMgr.dbManager.ReadWebContentData(WebContentID); }
        }

        public WebContentType Type
        {
            get { return (WebContentType)_contentMessage.webContentType; }
        }

        internal uint WebContentID
        {
            get { return _contentMessage.webContentID; }
        }

        /// <summary>
        /// The image's type by a file's extension (".png", ".jpg", ".jpeg", ".gif"); NONE for
        /// any other.
        /// </summary>
        public static WebContentType getTypeFromExtension(string extension)
        {
            switch ((extension ?? "").ToLowerInvariant())
            {
                case ".png": return WebContentType.PNG;
                case ".jpg":
                case ".jpeg": return WebContentType.JPEG;
                case ".gif": return WebContentType.GIF;
            }
            return WebContentType.NONE;
        }

        /// <summary>
        /// Takes the file at path as the image's new content, keeping its name.
        /// </summary>
        public void Update(string path, WebContentType type)
        {
            int oldBytes = Bytes.Length;
            MessageBuilder.StartMessage();
            _contentMessage.webContentType = (int)type;
            _configMgr.WebManager.UpdateImageContent(this, path, WebManager.WebContentAction.Update);
            MessageBuilder.SendMessage(_configMgr, false);
            _configMgr.WebManager.TotalImageBytes += Bytes.Length - oldBytes;
            RaisePropertyChanged("Bytes");
        }

        /// <summary>
        /// Removes the image; the page elements that show it leave their pages with it.
        /// </summary>
        public void Delete()
        {
            Logger.log(ElsalixException.Severity.Debug, COMPONENT, CLASSNAME, "Delete", "", Name);
            int bytes = Bytes.Length;
            MessageBuilder.StartMessage();
            _configMgr.WebManager.UpdateImageContent(this, null, WebManager.WebContentAction.Delete);
            _configMgr.WebManager.Images.Remove(this);
            MessageBuilder.SendMessage(_configMgr, false);
            _configMgr.WebManager.TotalImageBytes -= bytes;
            RaiseObjectDeleted(this);
        }

        #region renamable
        /// <summary>
        /// A new name is cleaned and made unique as AddImage does; the file is renamed and the
        /// pages that show the image are written again.
        /// </summary>
        public override string Name
        {
            get { return _contentMessage.filename; }
            set
            {
                if (value == null || value == _contentMessage.filename)
                {
                    return;
                }
                WebManager webManager = _configMgr.WebManager;
                string newName = webManager.uniquifyImageName(webManager.crunchImageName(value), this, Path.GetExtension(value));
                MessageBuilder.StartMessage();
                webManager.renameFile(_contentMessage.filename, newName);
                _contentMessage.filename = newName;
                _configMgr.dbManager.RenameWebContent(WebContentID, newName);
                webManager.addOpsMsg(WebContentID);
                foreach (WebPage page in webManager.WebPages)
                {
                    foreach (WebElement element in page.WebElements)
                    {
                        if (element is WebImage && ((WebImage)element).image == this)
                        {
                            webManager.UpdateWebPageContent(page, WebManager.WebContentAction.Update);
                            break;
                        }
                    }
                }
                MessageBuilder.SendMessage(_configMgr, false);
                RaisePropertyChanged("Name");
            }
        }
        #endregion
    }
}
