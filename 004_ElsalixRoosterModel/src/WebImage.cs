/*
 * Models an image element on a page that refers, by content ID, to one of the Image objects in
 * WebManager.Images. Creating a new one writes its position, size, aspect-ratio flag and content
 * ID to the store and sends the page update. Rebuilding one from a message looks the Image up
 * among those already loaded. Both constructors subscribe to the image collection's changes and to
 * the image's own PropertyChanged. When the image is removed from the collection, the element
 * unsubscribes and deletes itself, and any change on the image is passed on as a change of the
 * image property. Delete removes the same subscriptions before the base deletion.
 */
using System;
using System.Collections.Generic;
using Elsalix.Rooster.Comm;
using Elsalix.ElsalixFrame.Utilities;
using System.Drawing;
using System.Collections.Specialized;


namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Contains information for an image that is a web stream
    /// </summary>
    public class WebImage : WebElement
    {
        private const string CLASSNAME = "WebImage";

        //properties
        protected WebElementProperty _x;
        protected WebElementProperty _y;
        protected WebElementProperty _height;
        protected WebElementProperty _width;
        protected WebElementProperty _maintainAspectRatio;
        private WebElementProperty _webContentID;

        /// <summary>
        /// The same object held in WebManager.Images. It stays null when a message-built element
        /// finds no image with its content ID.
        /// </summary>
        private Image _image;
        /// <summary>
        /// Not stored as a property. Only the new-element constructor sets it, so an element
        /// rebuilt from a message reports 1.0.
        /// </summary>
        private double _originalImageAspectRatio = 1.0;

        /// <summary>
        /// Use this constructor when creating a new WebImage
        /// </summary>
        /// 
        /// <param name="configMgr"></param>
        /// <param name="page"></param>
        /// <param name="point"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="image"></param>
        /// <param name="originalImageAspectRatio"></param>
        public WebImage(ConfigManager configMgr, WebPage page, System.Windows.Point point, Int32 height, Int32 width, Image image, double originalImageAspectRatio) : base(configMgr, page)
        {
            _elementMessage.webElementTypeID = (UInt32)WebElementType.Image;

            _x = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.X);
            _x.setValue(point.X.ToString(), false);
            _y = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Y);
            _y.setValue(point.Y.ToString(), false);
            _height = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Height);
            _height.setValue(height.ToString(), false);
            _width = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.Width);
            _width.setValue(width.ToString(), false);
            _maintainAspectRatio = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.MaintainAspectRatio);
            // Aspect ratio is kept by default, and the MaintainAspectRatio getter reads "1" as
            // true.
            _maintainAspectRatio.setValue("1", false);
            _image = image;
            _originalImageAspectRatio = originalImageAspectRatio;
            _webContentID = new WebElementProperty(_configMgr, this, Model.WebElement.WebElementPropertyType.WebContentID);
            // The image must not be null here, since its WebContentID is read. This ID is what the
            // message constructor later matches against the loaded images.
            _webContentID.setValue(image.WebContentID.ToString(), false);

            //create the message to send to the player
            MessageBuilder.StartMessage();
            // Same order as the other elements: store write, add to the page list, page content
            // update, then SendMessage.
            _configMgr.dbManager.CreateWebElement(page.pageMessage, ref _elementMessage);
            _page.WebElements.Add(this);
            _configMgr.WebManager.UpdateWebPageContent(_page, Model.WebManager.WebContentAction.Update);
            MessageBuilder.SendMessage(_configMgr);

            // Handlers are attached only after the element has been written and sent. Delete and
            // Images_CollectionChanged detach them with new delegates, which C# matches to these
            // by target and method.
            _configMgr.WebManager.Images.CollectionChanged += new NotifyCollectionChangedEventHandler(Images_CollectionChanged);
            _image.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_image_PropertyChanged);
        }


        /// <summary>
        /// Use this constructor when CreateFromMessage is called to create the message
        /// </summary>
        internal WebImage(ConfigManager configMgr, WebPage page, Elsalix.common.messages.model.WebElement elementMessage)
            : base(configMgr, page, elementMessage)
        {
            foreach (Elsalix.common.messages.model.WebElementProperty wep in elementMessage.webElementProperties)
            {
                // The cast never fails; a number with no named member simply matches no case.
                WebElement.WebElementPropertyType webElementPropertyType = (WebElement.WebElementPropertyType)wep.webElementPropertyTypeID;
                switch (webElementPropertyType)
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
                    case WebElement.WebElementPropertyType.Width:
                        _width = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.MaintainAspectRatio:
                        _maintainAspectRatio = new WebElementProperty(_configMgr, this, wep);
                        break;
                    case WebElement.WebElementPropertyType.WebContentID:
                        _webContentID = new WebElementProperty(_configMgr, this, wep);
                        // The Image is found by content ID among the images already loaded, so
                        // images must be loaded before page elements. With no match _image stays
                        // null and its PropertyChanged event is not subscribed.
                        foreach (Image i in _configMgr.WebManager.Images)
                        {
                            // wep.data must be integer text and is parsed on each pass. For
                            // example, "42" matches the image whose WebContentID is 42, and the
                            // first match ends the search.
                            if (i.WebContentID == Convert.ToInt32(wep.data))
                            {
                                _image = i;
                                break;
                            }
                        }
                        break;
                }
            }

            _page.WebElements.Add(this);
            // The collection handler is attached even when no image was found, while the image
            // handler is attached only when one was.
            _configMgr.WebManager.Images.CollectionChanged += new NotifyCollectionChangedEventHandler(Images_CollectionChanged);
            if (_image != null)
                _image.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_image_PropertyChanged);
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
            get { return Convert.ToInt32(_height.Value); }
            set
            {
                _height.Value = value.ToString();
                base.RaisePropertyChanged("Height");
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

        public bool MaintainAspectRatio
        {
            get
            {
                if (_maintainAspectRatio.Value.ToLower() == "true" || _maintainAspectRatio.Value == "1")
                    return true;
                else
                    return false;
            }
            set
            {
                Elsalix.ElsalixFrame.Utilities.Logger.log(Elsalix.ElsalixFrame.Utilities.ElsalixException.Severity.Size, COMPONENT, CLASSNAME, "MaintainAspectRatio", "", value.ToString());
                if (value == true)
                    _maintainAspectRatio.Value = "1";
                else
                    _maintainAspectRatio.Value = "0";
                base.RaisePropertyChanged("MaintainAspectRatio");
            }
        }

        /// <summary>
        /// Its lower-case name is the property name that _image_PropertyChanged raises.
        /// </summary>
        public Image image { get { return _image; } }

        public double OriginalImageAspectRatio { get { return _originalImageAspectRatio; } }

        public override void Delete()
        {
            // The null checks let Delete still detach its handlers if the manager or its image
            // list is missing. base.Delete runs only after both handlers are removed.
            if(_configMgr != null && _configMgr.WebManager != null && _configMgr.WebManager.Images != null)
                _configMgr.WebManager.Images.CollectionChanged -= new NotifyCollectionChangedEventHandler(Images_CollectionChanged);
            if(_image != null)
                _image.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_image_PropertyChanged);
            base.Delete();
        }

        #endregion

        #region Internal Methods

        internal Int32 WebContentID 
        {
            get
            {
                // Parses the stored text, so a null Value gives 0.
                return Convert.ToInt32(_webContentID.Value);
            }
            set
            {
                // Writes only when the number differs, using setValue(..., true) where the
                // constructors pass false. No PropertyChanged is raised.
                if (WebContentID != value)
                {
                    _webContentID.setValue(value.ToString(), true);
                }
            }
        }

        #endregion

        #region Private Methods

        private void Images_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove actions are handled. Add, Replace, Move and Reset are not, so a Reset
            // that clears the list does not delete this element.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (Image i in e.OldItems)
                {
                    // Compares each removed item with ==. On a match, the element detaches from
                    // both events before calling delete().
                    if (i == _image)
                    {
                        if (_configMgr != null && _configMgr.WebManager != null && _configMgr.WebManager.Images != null)
                            _configMgr.WebManager.Images.CollectionChanged -= new NotifyCollectionChangedEventHandler(Images_CollectionChanged);
                        if (_image != null)
                            _image.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_image_PropertyChanged);
                        // delete() runs inside the collection's change notification.
                        delete();
                    }
                }
            }
        }

        void _image_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every change on the image, whatever its property name, is reported as a change of
            // this element's image property.
            base.RaisePropertyChanged("image");
        }


        #endregion
    }
}
