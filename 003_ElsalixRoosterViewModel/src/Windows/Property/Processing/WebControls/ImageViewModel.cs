using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.ElsalixFrame.MVVM;
using ObservableObject = Elsalix.ElsalixFrame.MVVM.ObservableObject;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    // -----------------------------------------------------------------------
    //
    // ImagePaletteItem_VM
    //
    // -----------------------------------------------------------------------

    public class ImagePaletteItem_VM : WebControlsPaletteItem_VM, IMatchable, IDragSource
    {
        private string _pngExtension;
        private string _jpgExtension;
        private string _jpegExtension;
        private string _gifExtension;
        private Model.Image _image;
        private Model.WebManager _webManager;
        private ImageProperty_VM _propertyVM;
        protected UI_SELECTION_STATE _uiSelectionState = UI_SELECTION_STATE.NORMAL;

        #region Constructors, destructors

        public ImagePaletteItem_VM(Model.Image image, WebControlsProperty_VM webControlsPropertyVM) :
            base(webControlsPropertyVM)
        {
            WebControlsPropertyVM = webControlsPropertyVM;
            // The collection creates the shared WebImage_VM, and Cleanup removes it again, so each
            // palette item owns one entry.
            WebImageVM = webControlsPropertyVM.WebImageCollectionVM.CreateItem(image);

            _webManager = WebControlsPropertyVM.WebManager;

            _image = image;
            NameVM = new Name_VM(image);
            ItemType = WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT;
            CursorType = ElsalixCursorType.DragImage;

            _pngExtension = SH.Get("String.WebControls.ImageFile.pngExt");
            _jpgExtension = SH.Get("String.WebControls.ImageFile.jpgExt");
            _jpegExtension = SH.Get("String.WebControls.ImageFile.jpegExt");
            _gifExtension = SH.Get("String.WebControls.ImageFile.gifExt");

            // Handle Image object deletion.
            image.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(image_OnObjectDeleted);
        }

        #endregion  // constructor, destructor

        #region Public properties

        /// <summary>
        /// Returns the name of the Image.
        /// </summary>
        public Name_VM NameVM
        {
            get; private set;
        }


        /// <summary>
        /// Get the associated Model Image.
        /// </summary>
        public Model.Image Image
        {
            // Read through WebImageVM, not the image passed to the constructor. _image is kept
            // only so the delete handler can be unsubscribed.
            get { return WebImageVM.Image; }
        }


        /// <summary>
        /// Get the height of the image.
        /// </summary>
        public double ImageHeight
        {
            get { return WebImageVM.ImageHeight; }
        }


        /// <summary>
        /// Get the width of the image
        /// </summary>
        public double ImageWidth
        {
            get { return WebImageVM.ImageWidth; }
        }


        /// <summary>
        /// Get the WebImage_VM associated with the Image
        /// </summary>
        public WebImage_VM WebImageVM
        {
            get; private set;
        }


        /// <summary>
        /// Get a Image_VM (Image Properties) for this item, allow Way data binding.
        /// </summary>
        public ImageProperty_VM PropertyVM
        {
            get
            {
                // Created on first read; the window title is taken from the name at that moment
                // and is not updated on later renames.
                if (_propertyVM == null)
                {
                    _propertyVM = new ImageProperty_VM(this);
                    _propertyVM.PropertyWindowTitle = NameVM.Name;
                    RaisePropertyChanged("PropertyVM");
                }

                return _propertyVM;
            }

            set
            {
                _propertyVM = value;
                RaisePropertyChanged("PropertyVM");
            }
        }


        /// <summary>
        /// Get/set whether the item is "visually selected
        /// </summary>
        public virtual UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
                RaisePropertyChanged("IsSelected");
            }
        }


        /// <summary>
        /// Get whether the item is "visually selected"
        /// </summary>
        public bool IsSelected
        {
            get { return _uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY; }
        }

        #endregion  // Public properties


        #region Public methods

        /// <summary>
        /// Cleanup before destruction.
        /// </summary>
        public override void Cleanup()
        {
            if (_image != null)
                _image.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(image_OnObjectDeleted);

            // Removes the WebImage_VM this item created in its constructor.
            WebControlsPropertyVM.WebImageCollectionVM.RemoveItem(WebImageVM);

            NameVM.Cleanup();

            base.Cleanup();
        }


        /// <summary>
        /// Update whether the Palette_Item should be highlighted in the UI palette if it's
        /// associated ImagePageItem_VM is selected on the currently selected page
        /// </summary>
        /// <param name="webPageVM"></param>
        public void UpdateIsImageItemSelected(WebPage_VM webPageVM)
        {
            UI_SELECTION_STATE uiSelectionState = UI_SELECTION_STATE.NORMAL;

            foreach (WebPageItem_VM webPageItemVM in webPageVM.WebPageItemCollectionVM)
            {
                if (webPageItemVM is ImagePageItem_VM)
                {
                    ImagePageItem_VM imagePageItem_VM = webPageItemVM as ImagePageItem_VM;
                    // Page items are matched to this palette entry by image name, not by
                    // reference, so two images with the same name would share selection state.
                    if (imagePageItem_VM.ImageNameVM.Name == NameVM.Name)
                    {
                        // The first non-NORMAL state found wins. If every match is NORMAL, the
                        // result stays NORMAL.
                        uiSelectionState = imagePageItem_VM.UISelectionState;
                        if (uiSelectionState != UI_SELECTION_STATE.NORMAL)
                            break;
                    }
                }
            }

            // Assigned even when unchanged; the setter always raises change notifications.
            UISelectionState = uiSelectionState;
        }


        /// <summary>
        /// Determine if the given image is the Image in this web control.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool IsMatch(object image)
        {
            return (Image == image);
        }


        public bool IsMatchingVM(ImagePaletteItem_VM imagePaletteItemVM)
        {
            return (this == imagePaletteItemVM);
        }


        /// <summary>
        /// Delete the Image for the web controls manager
        /// </summary>
        public void DeleteImage()
        {
            //// Close the properties window for the image.
            MessagingPayload payload = new MessagingPayload();
            // Closes the properties window before the model is deleted. Deletion raises
            // OnObjectDeleted, which runs Cleanup on this item.
            payload.Parameter = PropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Close Web Controls Image Properties Window");

            // Delete the Image object. 
            this.Image.Delete();
        }


        /// <summary>
        /// Show the properties window for the image.
        /// </summary>
        public void ShowImageProperties()
        {
            MessagingPayload payload = new MessagingPayload();
            payload.DataContext = PropertyVM;
            VMLocator.MainStatic.PropertyWinMessenger.Send(payload, "Web Controls Image Properties Window");
        }


        /// <summary>
        /// Update the image file (used for delete and replace).
        /// </summary>
        /// <param name="imageFilePath"></param>
        public void UpdateImageFile(string imageFilePath)
        {
            try
            {
                // Checked before anything is touched, so a rejected file leaves the current image
                // unchanged and is only reported to the user.
                WEB_FILE_ERROR error = WebControlsUtil.CheckImageFile(imageFilePath, _webManager);          

                // If file is acceptable for use as image file
                if (error == WEB_FILE_ERROR.FILE_OK)
                {
                    // Determine the image type from the extension.
                    string extension = System.IO.Path.GetExtension(imageFilePath);
                    Model.WebContentType webContentType = Model.Image.getTypeFromExtension(extension);
                    // The busy cursor is started only on the accepted path, but StopBusy below
                    // runs on every path, including errors and exceptions.
                    WPFThreadingHelper.InvokeIfRequired(() => { CursorHelper.StartBusy(false); ; });
                    Image.Update(imageFilePath, webContentType);

                    // Refreshed after the model update so dimensions and preview reflect the new
                    // file.
                    WebImageVM.Refresh();
                }
                // Else show an error.
                else
                {
                    WebFileError webFileError = new WebFileError(imageFilePath, error);
                    MessagingPayload payload = new MessagingPayload();
                    payload.Parameter = webFileError;
                    VMLocator.MainStatic.PromptWinMessenger.Send(payload, "WebFileOpenFailed");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged here and not rethrown, so the cursor reset below always
                // runs.
                GH.Oops("ViewModel", "ImagePaletteItem_VM", "UpdateImageFile", "", ex, OOPS.SEE_EXCEPTION);
            }

            WPFThreadingHelper.InvokeIfRequired(() => { CursorHelper.StopBusy(); });
        }

        #endregion  // Public methods


        #region Event handlers

        private void image_OnObjectDeleted(object sender)
        {
            this.Cleanup();
        }

        #endregion  // Event handlers


        #region Commands

        /// <summary>
        /// Get the command for delete image.
        /// </summary>
        public ICommand DeleteImageCommand
        {
            get
            {
                if (deleteImageCommand == null)
                {
                    deleteImageCommand = new RelayCommand(
                        () => doDeleteImageCommand(), () => canDeleteImage());
                }

                return deleteImageCommand;
            }
        }
        private RelayCommand deleteImageCommand = null;
        /// <summary>
        /// Implementing the DeleteImageCommand.
        /// </summary>
        private void doDeleteImageCommand()
        {
            this.DeleteImage();
        }
        /// <summary>
        /// Determine if the DeleteImageCommand can execute.
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        private bool canDeleteImage()
        {
            bool isCommandEnabled = true;
            return isCommandEnabled;
        }


        /// <summary>
        /// Get the command for show image properties.
        /// </summary>
        public ICommand ShowImagePropertiesCommand
        {
            get
            {
                if (showImagePropertiesCommand == null)
                {
                    showImagePropertiesCommand = new RelayCommand(
                        () => doShowImagePropertiesCommand(), () => canShowImageProperties());
                }

                return showImagePropertiesCommand;
            }
        }
        private RelayCommand showImagePropertiesCommand = null;
        /// <summary>
        /// Implementing the ShowImagePropertiesCommand.
        /// </summary>
        private void doShowImagePropertiesCommand()
        {
            this.ShowImageProperties();
        }
        /// <summary>
        /// Determine if the ShowImagePropertiesCommand can execute.
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        private bool canShowImageProperties()
        {
            bool isCommandEnabled = true;
            return isCommandEnabled;
        }


        /// <summary>
        /// Get the command for update image.
        /// </summary>
        public ICommand UpdateImageCommand
        {
            get
            {
                if (updateImageCommand == null)
                {
                    updateImageCommand = new RelayCommand(
                        () => doUpdateImageCommand(), () => canUpdateImage());
                }

                return updateImageCommand;
            }
        }
        private RelayCommand updateImageCommand = null;
        /// <summary>
        /// Implementing the UpdateImageCommand.
        /// </summary>
        private void doUpdateImageCommand()
        {
            this.browseForNewImage();
        }
        /// <summary>
        /// Determine if the UpdateImageCommand can execute.
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        private bool canUpdateImage()
        {
            bool isCommandEnabled = true;
            return isCommandEnabled;
        }

        #endregion  // Commands


        #region IDragSource methods

        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // Indicate a copy-like operation.
            dragSourceInfo.Operation = DragDropOp.Move;

            // Data type that is validated as compatible with specified drop targets.
            dragSourceInfo.Name = "WebControls_IMAGE_Palette";

            // Data that is transferred on drop.
            dragSourceInfo.Data = this;

            // Raised for the whole drag; EndDrag clears it. Both palette item types share this
            // flag.
            WebControlsPropertyVM.IsWebItemDragInProgress = true;
        }


        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            WebControlsPropertyVM.IsWebItemDragInProgress = false;
        }

        #endregion  // IDragSource methods


        #region Private methods

        /// <summary>
        /// Implement the behaviors of the UpdateImageCommand
        /// </summary>
        private void browseForNewImage()
        {
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = VMLocator.UserPrefsStatic.WebControlsLastImageFileDirectory;
            payload.Callback = (obj) =>
            {
                string imageFilePath = obj as string;
                // The callback passes the selected path straight on. A cancelled browse gives a
                // null path, which is left to the file check.
                UpdateImageFile(imageFilePath);
            };

            VMLocator.MainStatic.CommonWinMessenger.Send(payload, "Browse for Image File Window");
        }

        #endregion  // Private methods
    }



    // -----------------------------------------------------------------------
    //
    // ImageProperty_VM
    //
    // -----------------------------------------------------------------------

    public class ImageProperty_VM : BaseProperty_VM
    {
        private Model.WebManager _webManager;


        public ImageProperty_VM(ImagePaletteItem_VM imagePaletteItemVM) : 
            base(WINDOW_OWNER.PROCESSING, 
                 WINDOW_FAMILY.DEFAULT)
        {
            this.ImagePaletteItemVM = imagePaletteItemVM;
            HelpTopicID = 1676;     // Image properties
        }


        public ImagePaletteItem_VM ImagePaletteItemVM
        {
            get; private set;
        }
    }



    // -----------------------------------------------------------------------
    //
    // IPAddressProperty_VM
    //
    // -----------------------------------------------------------------------

    public class IPAddressProperty_VM : BaseProperty_VM
    {
        private Model.WebManager _webManager;

        public IPAddressProperty_VM(Model.WebManager webManager) :
             base(  WINDOW_OWNER.PROCESSING,
                    WINDOW_FAMILY.DEFAULT)
        {
            _webManager = webManager;
            populateLocalIPs();
            _webManager.Addresses.CollectionChanged += Addresses_CollectionChanged;

            // If we don't have a preferred local address, we need to set a default.
            if (String.IsNullOrEmpty(VMLocator.UserPrefsStatic.WebControlsPreferredLocalAddress) 
                 && LocalIPs.Count > 0)
            {
                VMLocator.UserPrefsStatic.WebControlsPreferredLocalAddress = LocalIPs[0];
            }

            HelpTopicID = 1677;     // IP (networking) properties
        }

        public BaseProperty_VM PropertyVM
        {
            // Exposes this object under the same property name the image palette item uses for its
            // property VM.
            get { return this; }
        }
        public ObservableCollection<string> LocalIPs
        {
            get; private set;
        }


        /// <summary>
        /// Handle changes inside the Addresses collection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Addresses_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection changes may come from a non-UI thread, so LocalIPs is changed only on the
            // UI thread.
            WPFThreadingHelper.InvokeIfRequired(() =>
            {
                // Clear out our list of local IPs.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    // Reset clears the list without reloading it; addresses present after a reset
                    // appear only through later Add events.
                    LocalIPs.Clear();
                }

                // Add a new address.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && e.NewItems != null)
                {
                    foreach (string item in e.NewItems)
                    {
                        LocalIPs.Add(item);
                    }
                }
                // Remove a deleted address.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (string item in e.OldItems)
                    {
                        // Remove drops the first equal string, so duplicate addresses are removed
                        // one at a time.
                        LocalIPs.Remove(item);
                    }
                }
            });
        }


        /// <summary>
        /// (Re)populate the list of IP addresses from web networking manager.
        /// </summary>
        private void populateLocalIPs()
        {
            // Replaces the collection instead of clearing it. This is only called before the
            // change handler is attached.
            LocalIPs = new ObservableCollection<string>();
            foreach(string ip in _webManager.Addresses)
            {
                LocalIPs.Add(ip);
            }
        }
    }



    // -----------------------------------------------------------------------
    //
    // PageLinkPaletteItem_VM
    //
    // -----------------------------------------------------------------------

    public class PageLinkPaletteItem_VM : WebControlsPaletteItem_VM, IMatchable, IDragSource
    {
        private PropertyObserver<WebControlsProperty_VM> _observer;
        private UI_SELECTION_STATE _uiSelectionState;
        private bool _isDeleteEnabled;
        private bool _canLinkToPage;
        private bool _canRenamePage;

        #region Constructors, destructors

        public PageLinkPaletteItem_VM(Model.WebPage webPage, WebControlsProperty_VM webControlsPropertyVM) : 
            base(webControlsPropertyVM)
        {
            WebPage = webPage;
            NameVM = new Name_VM(webPage);
            WebControlsPropertyVM = webControlsPropertyVM;

            // Delete availability is taken once here; UpdateDeleteAvailability must be called when
            // the page's CanBeDeleted changes.
            IsDeleteEnabled = webPage.CanBeDeleted;
            CanRenamePage = webPage.CanRename;
            ItemType = WEB_PAGE_ITEM_TYPE.PAGE_LINK;
            CursorType = ElsalixCursorType.DragWebControl;

            // Setup to monitor changes and do work
            updateSelectedWebPage(WebControlsPropertyVM.SelectedWebPageWorkspaceVM);
            _observer = new PropertyObserver<WebControlsProperty_VM>(WebControlsPropertyVM)
              .RegisterHandler(n => n.SelectedWebPageWorkspaceVM, n =>
              {
                  updateSelectedWebPage(n.SelectedWebPageWorkspaceVM);
              });

            // Handle Page delete.
            webPage.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webPage_OnObjectDeleted);
        }

        #endregion  // constructor, destructor

        #region Public properties
        /// <summary>
        /// Returns the name of the WebPage.
        /// </summary>
        public Name_VM NameVM
        {
            get; private set;
        }

        /// <summary>
        /// Get the Web Page object
        /// </summary>
        public Model.WebPage WebPage 
        {   get; private set; 
        }


        /// <summary>
        /// Get/set whether the item is selected 
        /// </summary>
        /// <returns></returns>
        public UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }

            set
            {
                if (value != _uiSelectionState)
                {
                    _uiSelectionState = value;
                    this.RaisePropertyChanged("UISelectionState");
                }
            }
        }


        /// <summary>
        /// Get/set whether the delete button is enabled.
        /// </summary>
        public bool IsDeleteEnabled
        {
            get
            {
                return _isDeleteEnabled;
            }
            set
            {
                if (value != _isDeleteEnabled)
                {
                    _isDeleteEnabled = value;
                    this.RaisePropertyChanged("IsDeleteEnabled");
                }
            }
        }


        /// <summary>
        /// Get/set whether the Page to which this Link links is enabled.
        /// </summary>
        public bool CanLinkToPage
        {
            get
            {
                return _canLinkToPage;
            }
            set
            {
                if (value != _canLinkToPage)
                {
                    _canLinkToPage = value;
                    this.RaisePropertyChanged("CanLinkToPage");
                }
            }
        }


        /// <summary>
        /// Get/set whether the Page can be renamed.
        /// </summary>
        public bool CanRenamePage
        {
            get
            {
                return _canRenamePage;
            }
            set
            {
                if (value != _canRenamePage)
                {
                    _canRenamePage = value;
                    this.RaisePropertyChanged("CanRenamePage");
                }
            }
        }
        #endregion  // Public properties

        #region Public methods

        /// <summary>
        /// Cleanup before destruction
        /// </summary>
        public override void Cleanup()
        {
            if (WebPage != null)
                WebPage.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webPage_OnObjectDeleted);
            // The observer is released here; Cleanup must not run twice, since _observer would
            // then be null.
            _observer.UnregisterHandler(n => n.SelectedWebPageWorkspaceVM);
            _observer = null;

            NameVM.Cleanup();
            base.Cleanup();
        }


        /// <summary>
        /// Determine if the given web object is the web object on this web control item.
        /// </summary>
        /// <param name="webPage"></param>
        /// <returns></returns>
        public bool IsMatch(object webPage)
        {
            bool isMatch = (this.WebPage == webPage);
            return isMatch;
        }


        /// <summary>
        /// Return true if the specified PageLinkPaletteItem_VM is 'this'.
        /// </summary>
        /// <param name="pageLinkPaletteItemVM"></param>
        /// <returns></returns>
        public bool IsMatchingVM(PageLinkPaletteItem_VM pageLinkPaletteItemVM)
        {
            return (this == pageLinkPaletteItemVM);
        }


        /// <summary>
        /// Select this WebPage, causing the Page Workspace for this web page to show.
        /// </summary>
        public void SelectWebPage()
        {
            WebControlsPropertyVM.SelectWebPage(WebPage);
        }


        /// <summary>
        /// Delete this WebPage from widget manager.
        /// </summary>
        public void DeleteWebPage()
        {
            WebPage.Delete();
        }


        public void UpdateDeleteAvailability()
        {
            IsDeleteEnabled = WebPage.CanBeDeleted;
        }

        #endregion  // Public  methods

        #region Event handlers

        void webPage_OnObjectDeleted(object sender)
        {
            this.Cleanup();
        }

        #endregion  // event handlers

        #region Commands
        /// <summary>
        /// Get the command for delete.
        /// </summary>
        public ICommand DeleteWebPageCommand
        {
            get
            {
                if (deleteWebPageCommand == null)
                {
                    deleteWebPageCommand = new RelayCommand(
                        () => doDeleteWebPageCommand(), () => canDeleteWebPage());
                }

                return deleteWebPageCommand;
            }
        }
        private RelayCommand deleteWebPageCommand = null;
        /// <summary>
        /// Implementing the DeleteWebPageCommand.
        /// </summary>
        private void doDeleteWebPageCommand()
        {
            this.DeleteWebPage();
        }
        /// <summary>
        /// Determine if the DeleteWebPageCommand can execute.
        /// </summary>
        /// <returns>True if the command can execute, false otherwise.</returns>
        private bool canDeleteWebPage()
        {
            // Follows IsDeleteEnabled, so the command is unavailable for pages that cannot be
            // deleted.
            bool isCommandEnabled = (this.IsDeleteEnabled);
            return isCommandEnabled;
        }

        #endregion  // Commands

        #region IDragSource methods

        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // Indicate a copy-like operation.
            dragSourceInfo.Operation = DragDropOp.Move;

            // Data type that is validated as compatible with specified drop targets.
            dragSourceInfo.Name = "WebControls_PAGELINK_Palette";

            // Data that is transferred on drop.
            dragSourceInfo.Data = this;

            WebControlsPropertyVM.IsWebItemDragInProgress = true;
        }


        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            WebControlsPropertyVM.IsWebItemDragInProgress = false;
        }

        #endregion  // IDragSource methods

        #region Private methods

        private void updateSelectedWebPage(WebPageWorkspace_VM selectedWebPageWorkspaceVM)
        {
            // When no workspace is selected, selection and link state keep their previous values.
            if (selectedWebPageWorkspaceVM != null)
            {
                // Selection here is only ever NORMAL or SELECTED_PRIMARY, based on whether this
                // page is the one shown in the workspace.
                UISelectionState = (selectedWebPageWorkspaceVM.IsMatch(this.WebPage))
                    ? UI_SELECTION_STATE.SELECTED_PRIMARY
                    : UI_SELECTION_STATE.NORMAL;

                updateCanLinkToPage(selectedWebPageWorkspaceVM);
            }
        }


        private void updateCanLinkToPage(WebPageWorkspace_VM selectedWebPageWorkspaceVM)
        {
            if (selectedWebPageWorkspaceVM != null && selectedWebPageWorkspaceVM.WebPageVM != null)
            {
                // A page cannot link to itself; the link is offered only to a page that allows
                // linking and is not the page being shown.
                CanLinkToPage = (WebPage.CanLinkTo &&
                                 (selectedWebPageWorkspaceVM.WebPageVM.WebPage != WebPage));
            }
        }
        #endregion  // Private methods
    }



    // -----------------------------------------------------------------------
    //
    // SelectorControlPageItem_VM
    //
    // -----------------------------------------------------------------------

    public class SelectorControlPageItem_VM : ControlPageItem_VM
    {
        private Model.WebSelectorControl _webSelectorControl;
        private WebPage_VM _webPageVM;


        public SelectorControlPageItem_VM(Model.WebSelectorControl webSelectorControl, WebPage_VM webPageVM) :
            base(webSelectorControl, webPageVM)
        {
            _webSelectorControl = webSelectorControl;
            _webPageVM = webPageVM;

            // Background color VM
            BackgroundWebColorVM = new WebColor_VM(_webSelectorControl.BackgroundColorUseTheme,
                                                   Model_ParamConverters.WebElementColor_FromModelColorString(_webSelectorControl.BackgroundColor),
                                                   WEB_ELEMENT_COLOR_ID.PANEL_BACK,
                                                   _webPageVM,
                                                   OnBackgroundUseThemeChanged,
                                                   OnBackgroundCustomColorChanged);

            // Selected color VM
            SelectedWebColorVM = new WebColor_VM(_webSelectorControl.SelectedColorUseTheme,
                                                 Model_ParamConverters.WebElementColor_FromModelColorString(_webSelectorControl.SelectedColor),
                                                 WEB_ELEMENT_COLOR_ID.CONTROL_LED_ON,
                                                 _webPageVM,
                                                 OnSelectedUseThemeChanged,
                                                 OnSelectedCustomColorChanged);

            // Not selected color VM
            NotSelectedWebColorVM = new WebColor_VM(_webSelectorControl.UnselectedColorUseTheme,
                                                    Model_ParamConverters.WebElementColor_FromModelColorString(_webSelectorControl.UnselectedColor),
                                                    WEB_ELEMENT_COLOR_ID.CONTROL_LED_OFF,
                                                    _webPageVM,
                                                    OnNotSelectedUseThemeChanged,
                                                    OnNotSelectedCustomColorChanged);

            // Selection text color VM
            SelectionTextWebColorVM = new WebColor_VM(_webSelectorControl.ValueTextColorUseTheme,
                                                      Model_ParamConverters.WebElementColor_FromModelColorString(_webSelectorControl.ValueTextColor),
                                                      WEB_ELEMENT_COLOR_ID.CONTROL_TEXT,
                                                      _webPageVM,
                                                      OnSelectionTextUseThemeChanged,
                                                      OnSelectionTextCustomColorChanged);

            // Selector slider controls can slide along the entire logical length of the control
            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;

            // Width comes from the model while height is always derived from the selection count,
            // so a stored height is not used here.
            SetSizeFromModel(_webSelectorControl.Width, getDefaultControlHeight());
            WebPageItemType = WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL;

            // Handle DynamicSelector collection changes (change names, add label, remove label)
            this.ControlItemVM.DynamicSelectorVM.OnItemsCollectionUpdated += DynamicSelectorVM_OnItemsCollectionUpdated;

            // Created after the colour VMs and sizing, so the label item sees a fully set up
            // control.
            SelectorLabelPageItemVM = new SelectorLabelPageItem_VM(webSelectorControl, webPageVM, this);

            // Handle the model delete
            webSelectorControl.OnObjectDeleted += new ObservableObject.ObjectDeletedHandler(webSelectorControl_OnObjectDeleted);
        }


        public SelectorLabelPageItem_VM SelectorLabelPageItemVM
        {
            get; private set;
        }


        
        /// <summary>
        /// Background
        /// </summary>
        public WebColor_VM BackgroundWebColorVM
        {
            get;
            private set;
        }

        /// <summary>
        /// Selected text color and button color
        /// </summary>
        public WebColor_VM SelectedWebColorVM
        {
            get;
            private set;
        }

        /// <summary>
        /// Not selected color
        /// Note:  The not-selected label color comes from the SelectorLabel_VM.LabelWebColorVM
        /// </summary>
        public WebColor_VM NotSelectedWebColorVM
        {
            get;
            private set;
        }


        /// <summary>
        /// Value text color (text to left of the selector slider)
        /// </summary>
        public WebColor_VM SelectionTextWebColorVM
        {
            get;
            private set;
        }

        public override UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                _uiSelectionState = value;
                this.RaisePropertyChanged("UISelectionState");
                this.RaisePropertyChanged("IsSelected");

                // The label item is created after the first selection change may occur in the base
                // constructor, so it can still be null here.
                if (SelectorLabelPageItemVM != null)
                {
                    // If we are being selected this will also select our label item.
                    if (_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY
                        && SelectorLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.NORMAL)
                    {
                        // Only a label that is unselected is promoted; a label already selected on
                        // its own keeps its state.
                        SelectorLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
                    }
                    // If we are being de-selected, this will also de-select our label item.
                    else if (_uiSelectionState == UI_SELECTION_STATE.NORMAL
                             && SelectorLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY)
                    {
                        // Only a label selected as secondary through this control is cleared; a
                        // label selected directly stays selected.
                        SelectorLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
                    }
                }

                // Runs on every assignment, including one that repeats the current state.
                this.WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemIsSelected();
            }
        }


        public override bool IsLabelVisible
        {
            get
            {
                return base.IsLabelVisible;
            }
            set
            {
                base.IsLabelVisible = value;

                // The page's label collection follows the visibility flag, so hiding the label
                // takes the label item off the page and showing it puts it back.
                this._webPageVM.ModifyLabelCollection(base.IsLabelVisible, this.SelectorLabelPageItemVM, this);
            }
        }

        void webSelectorControl_OnObjectDeleted(object sender)
        {
            this.Cleanup();
        }

        /// <summary>
        /// Handle changes to dynamic selector collection.
        /// This can be used to resize controls to fit the new names 
        /// when the widget add or removes selections, for instance.
        /// </summary>
        void DynamicSelectorVM_OnItemsCollectionUpdated()
        {
            // Height is recomputed from the current selection count, then the position is
            // reassigned and pushed to the model so the resized control is stored where it stands.
            this.Height = getDefaultControlHeight();
            this.PositionX = base.PositionX;
            this.PositionY = base.PositionY;
            SendPositionXToModel();
            SendPositionYToModel();
        }


        /// <summary>
        /// Event handler for when selector controls' background color 'use Theme' value changes.
        /// </summary>
        /// <param name="useTheme"></param>
        public void OnBackgroundUseThemeChanged(bool useTheme)
        {
            _webSelectorControl.BackgroundColorUseTheme = useTheme;
        }

        /// <summary>
        /// Event handler for when selector controls' background color , custom color value changes.
        /// </summary>
        /// <param name="color"></param>
        public void OnBackgroundCustomColorChanged(System.Windows.Media.Color color)
        {
            _webSelectorControl.BackgroundColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }


        /// <summary>
        /// Event handler for when selector controls' selected color 'use Theme' value changes.
        /// </summary>
        /// <param name="useTheme"></param>
        public void OnSelectedUseThemeChanged(bool useTheme)
        {
            _webSelectorControl.SelectedColorUseTheme = useTheme;
        }


        /// <summary>
        /// Event handler for when selector controls' selected color , custom color value changes.
        /// </summary>
        /// <param name="color"></param>
        public void OnSelectedCustomColorChanged(System.Windows.Media.Color color)
        {
            _webSelectorControl.SelectedColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }


        /// <summary>
        /// Event handler for when selector controls' not selected color 'use Theme' value changes.
        /// </summary>
        /// <param name="useTheme"></param>
        public void OnNotSelectedUseThemeChanged(bool useTheme)
        {
            _webSelectorControl.UnselectedColorUseTheme = useTheme;
        }


        /// <summary>
        /// Event handler for when selector controls' not selected color , custom color value changes.
        /// </summary>
        /// <param name="color"></param>
        public void OnNotSelectedCustomColorChanged(System.Windows.Media.Color color)
        {
            _webSelectorControl.UnselectedColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }


         /// <summary>
        /// Event handler for when selector controls' selected text color 'use Theme' value changes.
        /// </summary>
        /// <param name="useTheme"></param>
        public void OnSelectionTextUseThemeChanged(bool useTheme)
        {
            _webSelectorControl.ValueTextColorUseTheme = useTheme;
        }


        /// <summary>
        /// Event handler for when selector controls' selected text color , custom color value changes.
        /// </summary>
        /// <param name="color"></param>
        public void OnSelectionTextCustomColorChanged(System.Windows.Media.Color color)
        {
            _webSelectorControl.ValueTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }


        /// <summary>
        /// Cleanup before destruction
        /// </summary>
        public override void Cleanup()
        {
            // Unsubscribes before releasing the colour and label VMs, so a later delete event
            // cannot call Cleanup again on a half-released object.
            if (_webSelectorControl != null)
                _webSelectorControl.OnObjectDeleted -= new ObservableObject.ObjectDeletedHandler(webSelectorControl_OnObjectDeleted);

            if (BackgroundWebColorVM != null)
            {
                BackgroundWebColorVM.Cleanup();
                BackgroundWebColorVM = null;
            }
            
            if (SelectedWebColorVM != null)
            {
                SelectedWebColorVM.Cleanup();
                SelectedWebColorVM = null;
            }

            if (NotSelectedWebColorVM != null)
            {
                NotSelectedWebColorVM.Cleanup();
                NotSelectedWebColorVM = null;
            }
            
            if (SelectionTextWebColorVM != null)
            {
                SelectionTextWebColorVM.Cleanup();
                SelectionTextWebColorVM = null;
            }

            if (SelectorLabelPageItemVM != null)
            {
                SelectorLabelPageItemVM.Cleanup();
                SelectorLabelPageItemVM = null;
            }

         	// Base cleanup runs last, after this class has released what it owns.
         	base.Cleanup();
        }


        #region Method overrides (ControlPageItem_VM)
        /// <summary>
        /// Get the default width for the type of control.
        /// </summary>
        /// <returns></returns>
        protected override double GetDefaultControlWidth()
        {
            return getDefaultControlWidth();
        }


        /// <summary>
        /// Get the default height for the type of control.
        /// </summary>
        /// <returns></returns>
        protected override double GetDefaultControlHeight()
        {
            return getDefaultControlHeight();
        }

        #endregion  // Method overrides (ControlPageItem_VM)


        #region Private methods

        /// <summary>
        /// Get the default width for the type of control.
        /// </summary>
        /// <returns></returns>
        private double getDefaultControlWidth()
        {
            // Only NORMAL and LARGE have a width; any other size returns 0.
            double defaultControlWidth = 0.0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    defaultControlWidth = WebControlsUtil.NormalSelectorControlWidth;
                    break;
                case WEB_ELEMENT_SIZE.LARGE:
                    defaultControlWidth = WebControlsUtil.LargeSelectorControlWidth;
                    break;
            }

            return defaultControlWidth;
        }


        /// <summary>
        /// Get the default height for the type of control.
        /// </summary>
        /// <returns></returns>
        private double getDefaultControlHeight()
        {
            // Height grows with the number of selections: count × (item height + 3) + 19. With 4
            // selections and an item height of 20, that is 4 × 23 + 19 = 111. A size other than
            // NORMAL or LARGE returns 0.
            double defaultControlHeight = 0.0;
            double spacer = 3.0;
            double bottom = 19.0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    // DynamicSelector_VM does not update the count every time the
                    // selections change, so we must alwasy check current value 
                    // as best we can.
                    try   // default may not have been created yet
                    {
                        // Each selection takes up a certain amount of space, plus a little
                        // vertical padding between selections.
                        defaultControlHeight = ControlItemVM.DynamicSelectorVM.SelectionNameVMs.ItemVMs.Count
                                                 * (WebControlsUtil.NormalSelectorControlItemHeight + spacer);
                        // Bottom zero tick + the space it requires.
                        defaultControlHeight += bottom;
                    }
                    catch       // Estimate the value to be used...
                    {
                        // Fallback when the selection list cannot be read: sized as if there were
                        // exactly one selection.
                        defaultControlHeight = WebControlsUtil.NormalSelectorControlItemHeight + spacer + bottom;
                    }
                    break;

                case WEB_ELEMENT_SIZE.LARGE:
                    // DynamicSelector_VM does not update the count every time the
                    // selections change, so we must alwasy check current value 
                    // as best we can.
                    try  // default may not have been created yet
                    {
                        // Each selection takes up a certain amount of space, plus a little
                        // vertical padding between selections.
                        defaultControlHeight = ControlItemVM.DynamicSelectorVM.SelectionNameVMs.ItemVMs.Count
                                    * (WebControlsUtil.LargeSelectorControlItemHeight + spacer);
                        // Bottom zero tick + the space it requires.
                        defaultControlHeight += bottom;
                    }
                    catch       // Estimate the value to be used...
                    {
                        // Fallback when the selection list cannot be read: sized as if there were
                        // exactly one selection.
                        defaultControlHeight = WebControlsUtil.LargeSelectorControlItemHeight + spacer + bottom;
                    }
                    break;
            }

            return defaultControlHeight;
        }

        #endregion  // Private methods
    }
}
