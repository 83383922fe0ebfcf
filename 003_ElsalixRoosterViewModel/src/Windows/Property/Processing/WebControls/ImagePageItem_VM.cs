/*
 * View model for an image on a web page, mirroring a WebImage model. The constructor looks up the
 * shared WebImage_VM for the model's image, reads the aspect-ratio flag, position and size from
 * the model and enables all four edges; later edits go back through the MaintainAspectRatio setter
 * and the Send...ToModel overrides. Selection changes and deletion both ask the workspace's
 * WebControlsPropertyVM to update its image selection state. Deleting the model runs Cleanup,
 * which removes the deletion handler and the image observer before the base cleanup.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class ImagePageItem_VM : WebPageItem_VM
    {
        public Rooster.ViewModel.Common.Name_VM ImageNameVM { get; private set; }
        public WebImage_VM WebImageVM { get; private set; }

        #region Constructor

        public ImagePageItem_VM(WebImage webImage, WebPage_VM webPageVM)
            : base(webImage, webPageVM)
        {
            _webImage = webImage;

            // The image view model comes from the collection held by the page's workspace rather
            // than being created here.
            WebImageVM = webPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.WebImageCollectionVM.GetItem(webImage.image);

            MaxHeight = Rooster.ViewModel.Utility.WebControlsUtil.MaxImageUnits_Vert;
            MaxWidth = Rooster.ViewModel.Utility.WebControlsUtil.MaxImageUnits_Horz; 

            ImageNameVM = new Rooster.ViewModel.Common.Name_VM(_webImage.image);

            // Sets the field directly so the flag read from the model is not written back to it.
            updateFromModel_MaintainAspectRatio(_webImage.MaintainAspectRatio);

            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;
            TopEdge.IsEnabled = true;
            BottomEdge.IsEnabled = true;

            SetPositionFromModel(_webImage.X, _webImage.Y);

            // Unlike the separator, both width and height come from the model.
            SetSizeFromModel(_webImage.Width, _webImage.Height);

            WebPageItemType = WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT;

            // The handler registered for the image property is removed by its property in Cleanup.
            _observerWebImage = new PropertyObserver<WebImage>(webImage)
                .RegisterHandler(n => n.image, n => 
                    {
                        updateImage(n.image);
                    });

            _webImage.OnObjectDeleted += webImage_OnObjectDeleted;
        }

        #endregion

        #region Public Properties

        private bool _maintainAspectRatio;
        public bool MaintainAspectRatio
        {
            get
            {
                return _maintainAspectRatio;
            }
            set
            {
                if (value != _maintainAspectRatio)
                {
                    _maintainAspectRatio = value;
                    RaisePropertyChanged("MaintainAspectRatio");
                    _webImage.MaintainAspectRatio = _maintainAspectRatio;
                }
            }
        }

        /// <summary>
        /// The setter raises both UISelectionState and IsSelected and notifies the property panel
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        public override UI_SELECTION_STATE UISelectionState
        {
            get
            {
                return _uiSelectionState;
            }
            set
            {
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
                RaisePropertyChanged("IsSelected");
                WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateImageItemIsSelected();
            }
        }

        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            if (_webImage != null)
            {
                _webImage.OnObjectDeleted -= webImage_OnObjectDeleted;
            }

            if (_observerWebImage != null)
            {
                _observerWebImage.UnregisterHandler(n => n.image);
            }

            // ImageNameVM is always set by the constructor, so it is released without a check.
            ImageNameVM.Cleanup();

            base.Cleanup();
        }

        public override void SendPositionXToModel()
        {
            if (_webImage != null)
            {
                if (PositionX != _webImage.X)
                    _webImage.X = PositionX;
            }
        }

        public override void SendPositionYToModel()
        {
            if (_webImage != null)
            {
                if (PositionY != _webImage.Y)
                    _webImage.Y = PositionY;
            }
        }

        public override void SendWidthToModel()
        {
            if (_webImage != null)
            {
                // Truncates the width to an integer before comparing, so a change within the same
                // integer, e.g. 40.2 to 40.8, writes nothing.
                if ((int)Width != _webImage.Width)
                    _webImage.Width = (int)Width;
            }
        }

        public override void SendHeightToModel()
        {
            if (_webImage != null)
            {
                if ((int)Height != _webImage.Height)
                    _webImage.Height = (int)Height;
            }
        }

        public override void SendToBack()
        {
            _webImage.MoveToTop();
        }

        public override void BringToFront()
        {
            _webImage.MoveToBottom();
        }

        /// <summary>
        /// The panel update runs after the base deletion has finished, so it sees the state that
        /// deletion leaves.
        /// </summary>
        public override void Delete()
        {
            base.Delete();

            WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateImageItemIsSelected();
        }

        #endregion

        #region Private Methods

        private void webImage_OnObjectDeleted(object sender)
        {
            Cleanup();
        }

        private void updateImage(Image image)
        {
        }

        private void updateFromModel_MaintainAspectRatio(bool mMaintainAspectRatio)
        {
            _maintainAspectRatio = mMaintainAspectRatio;
            RaisePropertyChanged("MaintainAspectRatio");
        }

        #endregion

        #region Private Data

        WebImage _webImage;

        PropertyObserver<WebImage> _observerWebImage;

        #endregion
    }
}
