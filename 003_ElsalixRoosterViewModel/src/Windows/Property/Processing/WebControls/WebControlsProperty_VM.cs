/*
 * Drives the web-controls property pane. It wraps the WebManager's page list as workspace view
 * models with one current page, keeps a parallel list of linkable pages for choosing the default
 * (home) page, and refreshes the palette items whenever the selected page changes. Selection flows
 * from Collection_VM events into SelectedWebPageWorkspaceVM, whose setter pushes the page to the
 * control and web-element palette items. Home-page choice runs both ways: setting
 * SelectedHomeWebPageTargetIndex writes WebManager.DefaultPage, and an observer on DefaultPage
 * writes the index back. Four dialog view models are created on first use, and Reset and Cleanup
 * close, clean up and drop all of them together.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebControlsProperty_VM : BaseProperty_VM
    {
        #region Model References
        private WebManager _webManager;
        private ThirdPartyControlManager _tpControlManager;
        private ConfigManager _configManager;
        #endregion

        #region Local
        /// <summary>
        /// Workspace of the page being edited, or null when no page is selected; while it is null,
        /// every palette refresh below does nothing.
        /// </summary>
        private WebPageWorkspace_VM _selectedWebPageWorkspaceVM;
        private bool _selectedWebPageIsValid;
        private UserAccessProperty_VM _userAccessPropertyVM;
        private WebPageItemProperty_VM _webPageItemPropertyVM;
        private bool _isWebItemDragInProgress;
        private bool _isElementMoveOrResizeInProgress;
        /// <summary>
        /// Watches WebManager.DefaultPage so the home-page index follows changes made elsewhere;
        /// Cleanup unregisters it and sets it to null.
        /// </summary>
        private PropertyObserver<WebManager> _observer;
        private bool _isDeleteWebPageEnabled;

        //Dialogs
        private IPAddressProperty_VM _ipAddressPropertyVM;
        private GenerateQRProperty_VM _generateQRPropertyVM;
        #endregion

        #region Local State Variables
        private WEB_DISPLAY_OPTION _displayOption;
        /// <summary>
        /// Index into HomeWebPageCollectionVM, or -1 when nothing is chosen; only in-range values
        /// are written through to DefaultPage.
        /// </summary>
        private int _selectedHomeWebPageTargetIndex;
        #endregion //Local Variables

        public WebControlsProperty_VM(ConfigManager configManager, WebManager webManager, ThirdPartyControlManager thirdPartyControlManager)
            : base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            _tpControlManager = thirdPartyControlManager;
            _webManager = webManager;
            _configManager = configManager;

            WebImageCollectionVM = new WebImageCollection_VM();

            // The palette must exist before the selection is set two lines below, because the
            // SelectedWebPageWorkspaceVM setter walks the palette's category item lists.
            WebControlsPaletteVM = new WebControlsPalette_VM(webManager, thirdPartyControlManager, this);

            // Wraps each WebPage in a WebPageWorkspace_VM through createWebPageWorkspaceVM, so the
            // workspace items follow the model's page list.
            WebPageWorkspaceCollectionVM = new Collection_VM<WebPage>(_webManager.WebPages, createWebPageWorkspaceVM, true);
            // The first selection is made before the handlers below are attached, so
            // OnCurrentWebPageWorkspaceItemChanged does not run for it; the setter still refreshes
            // the control and web-element items.
            updateWebPageWorkspaceSelection(_webManager.DefaultPage);
            WebPageWorkspaceCollectionVM.OnCurrentItemChanged += new Collection_VM<WebPage>.OnCurrentItemChangedEventHandler(OnCurrentWebPageWorkspaceItemChanged);
            WebPageWorkspaceCollectionVM.OnCollectionChanged += new Collection_VM<WebPage>.OnCollectionChanedEventHandler(OnWebPageWorkspaceCollectionChanged);

            //Populate the Custom HomePage Collection
            HomeWebPageCollectionVM = new ObservableCollection<HomeWebPage_VM>();
            // Filled before the CollectionChanged subscription and before the DefaultPage observer
            // exists, so the index write-back during population cannot come back through the
            // observer.
            populateHomeWebPageCollection(_webManager);
            _webManager.WebPages.CollectionChanged += new NotifyCollectionChangedEventHandler(OnWebPageCollectionChangedHandler);

            // SelectedDisplayOption converts by plain cast, so the position of each string must
            // equal the numeric value of the matching WEB_DISPLAY_OPTION member.
            AvailableDisplayOptions = new ObservableCollection<string>();
            AvailableDisplayOptions.Add("All Controls");
            AvailableDisplayOptions.Add("Unused Controls");
            AvailableDisplayOptions.Add("Controls In Use");
            DisplayOption = WEB_DISPLAY_OPTION.ALL_CONTROLS;

            // Keeps the home-page index in step when DefaultPage changes in the model, the reverse
            // direction of the SelectedHomeWebPageTargetIndex setter.
            _observer = new PropertyObserver<WebManager>(_webManager).RegisterHandler(n => n.DefaultPage, n => updateCurrentHomeWebPageSelection(n.DefaultPage));

            HelpTopicID = 1628;
        }

        #region Model Properties

        /// <summary>
        /// Factory handed to Collection_VM; the cast yields null for an object that is not a
        /// WebPage.
        /// </summary>
        private IMatchable createWebPageWorkspaceVM(object modelObject)
        {
            return new WebPageWorkspace_VM(_configManager, modelObject as WebPage, this);
        }

        private IMatchable createHomeWebPageVM(object modelObject)
        {
            return new HomeWebPage_VM(modelObject as WebPage);
        }

        public WebControlsPalette_VM WebControlsPaletteVM { get; private set; }
        public Collection_VM<WebPage> WebPageWorkspaceCollectionVM { get; private set; }
        public ObservableCollection<HomeWebPage_VM> HomeWebPageCollectionVM { get; private set; }
        public ObservableCollection<string> AvailableDisplayOptions { get; private set; }
        public System.Windows.Size Container { get; set; }

        public WebImageCollection_VM WebImageCollectionVM { get; private set; }

        /// <summary>
        /// Created on first access and kept until closeUtilityDialogs drops it, after which the
        /// next access builds a fresh instance; the other three dialog properties follow the same
        /// pattern.
        /// </summary>
        public WebPageItemProperty_VM WebPageItemPropertyVM
        {
            get
            {
                if (_webPageItemPropertyVM == null)
                    _webPageItemPropertyVM = new WebPageItemProperty_VM(this);

                return _webPageItemPropertyVM;
            }
        }

        public UserAccessProperty_VM UserAccessPropertyVM
        {
            get
            {
                if (_userAccessPropertyVM == null)
                    _userAccessPropertyVM = new UserAccessProperty_VM(_webManager);

                return _userAccessPropertyVM;
            }
        }

        public GenerateQRProperty_VM GenerateQRPropertyVM
        {
            get
            {
                if (_generateQRPropertyVM == null)
                    _generateQRPropertyVM = new GenerateQRProperty_VM(_webManager);

                return _generateQRPropertyVM;
            }
        }

        public IPAddressProperty_VM IPAddressPropertyVM
        {
            get
            {
                if (_ipAddressPropertyVM == null)
                    _ipAddressPropertyVM = new IPAddressProperty_VM(_webManager);

                return _ipAddressPropertyVM;
            }
        }

        public BaseProperty_VM PropertyVM
        {
            get
            {
                return this;
            }
        }

        public WebManager WebManager
        {
            get
            {
                return _webManager;
            }
        }

        public WebPageWorkspace_VM SelectedWebPageWorkspaceVM
        {
            get { return _selectedWebPageWorkspaceVM; }
            set
            {
                // Because of the equality check, reassigning the same workspace refreshes nothing;
                // OnCurrentWebPageWorkspaceItemChanged also calls the refresh methods directly.
                if (value != _selectedWebPageWorkspaceVM)
                {
                    _selectedWebPageWorkspaceVM = value;
                    RaisePropertyChanged("SelectedWebPageWorkspaceVM");

                    // Must be updated before the two refreshes, which return early while it is
                    // false; on null they skip, leaving palette items with the state of the
                    // previous page.
                    SelectedWebPageIsValid = (_selectedWebPageWorkspaceVM != null);

                    UpdateControlItemWebPageState();
                    UpdateWebElementItemWebPageState();
                }
            }
        }

        public bool SelectedWebPageIsValid
        {
            get { return _selectedWebPageIsValid; }
            set
            {
                if (value != _selectedWebPageIsValid)
                {
                    _selectedWebPageIsValid = value;
                    RaisePropertyChanged("SelectedWebPageIsValid");
                }
            }
        }

        public bool IsWebItemDragInProgress
        {
            get { return _isWebItemDragInProgress; }
            set
            {
                if (value != _isWebItemDragInProgress)
                {
                    _isWebItemDragInProgress = value;
                    RaisePropertyChanged("IsWebItemDragInProgress");
                }
            }
        }

        public bool IsElementMoveOrResizeInProgress
        {
            get { return _isElementMoveOrResizeInProgress; }
            set
            {
                if (value != _isElementMoveOrResizeInProgress)
                {
                    _isElementMoveOrResizeInProgress = value;
                    RaisePropertyChanged("IsElementMoveOrResizeInProgress");
                }
            }
        }

        public WEB_DISPLAY_OPTION DisplayOption
        {
            get { return _displayOption; }
            set
            {
                if (value != _displayOption)
                {
                    _displayOption = value;
                    RaisePropertyChanged("DisplayOption");
                }
            }
        }

        /// <summary>
        /// Int view of DisplayOption for index-based binding; an int with no matching enum member
        /// still casts without error and is stored.
        /// </summary>
        public int SelectedDisplayOption
        {
            get
            {
                return (int)(_displayOption);
            }
            set
            {
                DisplayOption = (WEB_DISPLAY_OPTION)(value);
            }
        }

        public int SelectedHomeWebPageTargetIndex
        {
            get { return _selectedHomeWebPageTargetIndex; }
            set
            {
                if (value != _selectedHomeWebPageTargetIndex)
                {
                    _selectedHomeWebPageTargetIndex = value;

                    // Out-of-range values such as -1 are stored and announced but leave
                    // DefaultPage unchanged. For an in-range index, the DefaultPage write can
                    // reach the observer, which looks up the same index and is stopped by the
                    // equality check above.
                    if ((_selectedHomeWebPageTargetIndex >= 0) && (_selectedHomeWebPageTargetIndex < HomeWebPageCollectionVM.Count))
                        _webManager.DefaultPage = HomeWebPageCollectionVM[_selectedHomeWebPageTargetIndex].WebPage;

                    RaisePropertyChanged("SelectedHomeWebPageTargetIndex");
                }
            }
        }

        #endregion //Model Properties

        #region Local Actions

        /// <summary>
        /// Returns the pane to its starting state: dialogs closed and dropped, all controls shown,
        /// and the default page selected again.
        /// </summary>
        public void Reset()
        {
            closeUtilityDialogs();

            DisplayOption = WEB_DISPLAY_OPTION.ALL_CONTROLS;

            updateWebPageWorkspaceSelection(_webManager.DefaultPage);
        }

        public override void Cleanup()
        {
            // Remove lister handlers
            WebPageWorkspaceCollectionVM.OnCurrentItemChanged -= new Collection_VM<WebPage>.OnCurrentItemChangedEventHandler(OnCurrentWebPageWorkspaceItemChanged);
            WebPageWorkspaceCollectionVM.OnCollectionChanged -= OnWebPageWorkspaceCollectionChanged;
            WebControlsPaletteVM.Cleanup();
            WebPageWorkspaceCollectionVM.Cleanup();
            WebImageCollectionVM.Cleanup();

            // Clear out observable listener
            if (_observer != null)
            {
                _observer.UnregisterHandler(n => n.DefaultPage);
                _observer = null;
            }
            _webManager.WebPages.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnWebPageCollectionChangedHandler);

            //Clean up the HomeWebPage View Models
            if (HomeWebPageCollectionVM != null)
            {
                // Each home-page item is cleaned up before the list is cleared and set to null;
                // later users of the list check it for null.
                foreach (HomeWebPage_VM webPageVM in HomeWebPageCollectionVM)
                {
                    webPageVM.Cleanup();
                }
                HomeWebPageCollectionVM.Clear();
                HomeWebPageCollectionVM = null;
            }

            closeUtilityDialogs();

            base.Cleanup();
        }

        public void CreateWebPage()
        {
            // The reference is not kept. This method relies wholly on what the WebPage constructor
            // does with the ConfigManager it receives, and any page added to WebPages reaches this
            // class through the CollectionChanged handlers.
            new WebPage(VMLocator.ConfigurationStatic.ConfigManager);
        }
        #endregion //Local Actions

        #region Local Actions - Dialogs

        public void OpenConfigureUserAccessDialog()
        {
            // Reading the property creates the dialog view model if needed; the string token has
            // to match the one the receiving window registers for.
            var payload = new MessagingPayload { DataContext = UserAccessPropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Web Controls User Access Window");
        }

        public void CloseConfigureUserAccessDialog()
        {
            // Checks the field rather than the property, so closing a dialog never creates a view
            // model that was not opened; the other close methods do the same.
            if (_userAccessPropertyVM != null)
            {
                var payload = new MessagingPayload { Parameter = _userAccessPropertyVM.PropertyVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Close Web Controls User Access Window");
            }
        }

        public void OpenGenerateQRDialog()
        {
            var payload = new MessagingPayload { DataContext = GenerateQRPropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Web Controls Generate QR Window");
        }

        public void CloseGenerateQRDialog()
        {
            if (_generateQRPropertyVM != null)
            {
                var payload = new MessagingPayload { Parameter = _generateQRPropertyVM.PropertyVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Close Web Controls Generate QR Window");
            }
        }

        public void OpenIPAddressDialog()
        {
            var payload = new MessagingPayload { DataContext = IPAddressPropertyVM };
            VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Web Controls IP Address Window");
        }

        public void CloseIPAddressDialog()
        {
            if (_ipAddressPropertyVM != null)
            {
                var payload = new MessagingPayload { Parameter = _ipAddressPropertyVM.PropertyVM };
                VMLocator.MainStatic.PropertyWinMessenger.Send<MessagingPayload>(payload, "Close Web Controls IP Address Window");
            }
        }

        public void OpenWebPageItemPropertyDialog()
        {
            var payload = new MessagingPayload { DataContext = WebPageItemPropertyVM };
            // This dialog goes through OperationWinMessenger, whereas the other three use
            // PropertyWinMessenger.
            VMLocator.MainStatic.OperationWinMessenger.Send<MessagingPayload>(payload, "Web Controls Page Item Properties Window");
        }

        public void CloseWebPageItemPropertyDialog()
        {
            if (_webPageItemPropertyVM != null)
            {
                // Unlike the other close methods, the parameter here is the dialog view model
                // itself rather than its PropertyVM.
                var payload = new MessagingPayload { Parameter = _webPageItemPropertyVM };
                VMLocator.MainStatic.OperationWinMessenger.Send<MessagingPayload>(payload, "Close Web Controls Page Item Properties Window");
            }
        }

        #endregion //Local Actions - Dialogs

        #region External Actions

        /// <summary>
        /// Setting CurrentItemVM moves the collection's current item; if no workspace matches, the
        /// selection stays as it was.
        /// </summary>
        public void SelectWebPage(WebPage webPage)
        {
            // Get the propert VM for the webPage
            foreach (WebPageWorkspace_VM webPageWorkspaceVM in WebPageWorkspaceCollectionVM.ItemVMs)
            {
                if (webPageWorkspaceVM.IsMatch(webPage))
                {
                    WebPageWorkspaceCollectionVM.CurrentItemVM = webPageWorkspaceVM;
                    break;
                }
            }
        }

        public void UpdateControlItemCanHostControls()
        {
            // The palette refreshes in this region all do nothing while no page is selected, and
            // they read the page from SelectedWebPageWorkspaceVM.WebPageVM.
            if (SelectedWebPageIsValid)
            {
                foreach (ControlTypePaletteItem_VM controlTypePaletteItemVm in WebControlsPaletteVM.ControlsCategory.ControlTypePaletteItemCollectionVM)
                {
                    controlTypePaletteItemVm.UpdateCanAddToPage(SelectedWebPageWorkspaceVM.WebPageVM);
                }
            }
        }

        public void UpdateControlItemWebPageState()
        {
            if (SelectedWebPageIsValid)
            {
                foreach (ControlTypePaletteItem_VM controlTypePaletteItemVm in WebControlsPaletteVM.ControlsCategory.ControlTypePaletteItemCollectionVM)
                {
                    controlTypePaletteItemVm.UpdateCanAddToPage(SelectedWebPageWorkspaceVM.WebPageVM);
                }
            }
        }

        public void UpdateWebElementItemWebPageState()
        {
            if (SelectedWebPageIsValid)
            {
                foreach (WebElementPaletteItem_VM webElementPaletteItemVm in WebControlsPaletteVM.WebElementsCategory.WebElementPaletteItemCollectionVM)
                {
                    webElementPaletteItemVm.UpdateCanAddToPage(SelectedWebPageWorkspaceVM.WebPageVM);
                }
            }
        }

        public void UpdateControlItemIsSelected()
        {
            if (SelectedWebPageIsValid)
            {
                foreach (ControlTypePaletteItem_VM controlTypePaletteItemVm in WebControlsPaletteVM.ControlsCategory.ControlTypePaletteItemCollectionVM)
                {
                    controlTypePaletteItemVm.UpdateIsControlItemSelected(SelectedWebPageWorkspaceVM.WebPageVM);
                }
            }
        }

        public void UpdateImageItemIsSelected()
        {
            if (SelectedWebPageIsValid)
            {
                // Image items sit in a Collection_VM and are reached through ItemVMs, while
                // control and web-element items are iterated directly.
                foreach (ImagePaletteItem_VM imagePaletteItemVm in WebControlsPaletteVM.ImagesCategory.ImagePaletteItemCollectionVM.ItemVMs)
                {
                    imagePaletteItemVm.UpdateIsImageItemSelected(SelectedWebPageWorkspaceVM.WebPageVM);
                }
            }
        }
        #endregion //External Actions

        #region Commands

        private RelayCommand addWebPageCommand;
        public ICommand AddWebPageCommand
        {
            get
            {
                if (addWebPageCommand == null)
                {
                    // Built on first access; canAddWebPage returns true in every case, so the
                    // command is always enabled, as are the other commands below.
                    addWebPageCommand = new RelayCommand(doAddWebPageCommand, canAddWebPage);
                }
                return addWebPageCommand;
            }
        }
        private void doAddWebPageCommand()
        {
            CreateWebPage();
        }
        private bool canAddWebPage()
        {
            bool retVal = true;
            return retVal;
        }

        private RelayCommand<string> testWebPageCommand;
        public ICommand TestWebPageCommand
        {
            get
            {
                if (testWebPageCommand == null)
                {
                    testWebPageCommand = new RelayCommand<string>(doTestWebPageCommand, canTestWebPageCommand);
                }
                return testWebPageCommand;
            }
        }
        private void doTestWebPageCommand(string url)
        {
            // The command parameter is passed straight to GH.StartProcess.
            GH.StartProcess(url, true);
        }
        private bool canTestWebPageCommand(string url)
        {
            bool retVal = true;
            return retVal;
        }

        private RelayCommand configureUserAccessCommand;
        public ICommand ConfigureUserAccessCommand
        {
            get
            {
                if (configureUserAccessCommand == null)
                {
                    configureUserAccessCommand = new RelayCommand(doConfigureUserAccessCommand, canConfigureUserAccessCommand);
                }
                return configureUserAccessCommand;
            }
        }
        private void doConfigureUserAccessCommand()
        {
            OpenConfigureUserAccessDialog();
        }
        private bool canConfigureUserAccessCommand()
        {
            bool retVal = true;
            return retVal;
        }

        private RelayCommand openPageItemPropertyCommand;
        public ICommand OpenPageItemPropertyCommand
        {
            get
            {
                if (openPageItemPropertyCommand == null)
                {
                    openPageItemPropertyCommand = new RelayCommand(doOpenPageItemPropertyCommand, canOpenPageItemPropertyCommand);
                }
                return openPageItemPropertyCommand;
            }
        }
        private void doOpenPageItemPropertyCommand()
        {
            OpenWebPageItemPropertyDialog();
        }
        private bool canOpenPageItemPropertyCommand()
        {
            bool retVal = true;
            return retVal;
        }

        private RelayCommand openGenerateQRDialogCommand;
        public ICommand OpenGenerateQRDialogCommand
        {
            get
            {
                if (openGenerateQRDialogCommand == null)
                {
                    openGenerateQRDialogCommand = new RelayCommand(doOpenGenerateQRDialogCommand, canOpenGenerateQRDialogCommand);
                }
                return openGenerateQRDialogCommand;
            }
        }
        private void doOpenGenerateQRDialogCommand()
        {
            OpenGenerateQRDialog();
        }
        private bool canOpenGenerateQRDialogCommand()
        {
            bool retVal = true;
            return retVal;
        }

        private RelayCommand openIPAddressDialogCommand;
        public ICommand OpenIPAddressDialogCommand
        {
            get
            {
                if (openIPAddressDialogCommand == null)
                {
                    openIPAddressDialogCommand = new RelayCommand(doOpenIPAddressDialogCommand, canOpenIPAddressDialogCommand);
                }
                return openIPAddressDialogCommand;
            }
        }
        private void doOpenIPAddressDialogCommand()
        {
            OpenIPAddressDialog();
        }
        private bool canOpenIPAddressDialogCommand()
        {
            bool retVal = true;
            return retVal;
        }

        #endregion //Commands

        #region Helper Functions

        #region Event and Event Handler Functions

        protected virtual void OnCurrentWebPageWorkspaceItemChanged(IMatchable oldSelectionVM, IMatchable newSelectionVM)
        {
            // The cast gives null when nothing is selected. SelectedVmIndex records the new
            // position so OnWebPageWorkspaceCollectionChanged can restore it after the list
            // changes.
            SelectedWebPageWorkspaceVM = newSelectionVM as WebPageWorkspace_VM;
            WebPageWorkspaceCollectionVM.SelectedVmIndex = WebPageWorkspaceCollectionVM.CurrentVmIndex;

            // Called explicitly so image and control selection marks update, and so the page-state
            // refresh still happens when the setter saw no change.
            UpdateControlItemIsSelected();
            UpdateControlItemWebPageState();
            UpdateWebElementItemWebPageState();
            UpdateImageItemIsSelected();
        }

        protected virtual void OnWebPageWorkspaceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // With pages left, the current position is put back to the remembered SelectedVmIndex;
            // with none, the remembered index is overwritten and the selection cleared.
            if (WebPageWorkspaceCollectionVM.ItemVMs.Count > 0)
            {
                WebPageWorkspaceCollectionVM.CurrentVmIndex = WebPageWorkspaceCollectionVM.SelectedVmIndex;
            }
            else
            {
                WebPageWorkspaceCollectionVM.SelectedVmIndex = WebPageWorkspaceCollectionVM.CurrentVmIndex;
                SelectedWebPageWorkspaceVM = null;
            }

            // Let all pages pallet item know to update the delete availability
            foreach (PageLinkPaletteItem_VM webPagePaletteItemVm in WebControlsPaletteVM.PagesCategory.WebPagePaletteItemCollectionVM.ItemVMs)
            {
                webPagePaletteItemVm.UpdateDeleteAvailability();
            }
        }

        public void OnWebPageCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no item lists, so the home list is emptied outright: items are
            // cleaned up, the list is cleared and the index set to -1, which leaves DefaultPage
            // unchanged.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Clean up the HomeWebPage View Models
                if (HomeWebPageCollectionVM != null)
                {
                    foreach (HomeWebPage_VM webPageVM in HomeWebPageCollectionVM)
                    {
                        webPageVM.Cleanup();
                    }
                }
                HomeWebPageCollectionVM.Clear();
                SelectedHomeWebPageTargetIndex = -1;
                return;
            }
            // Add the Pages added the the WebPages Collection to the Custom Home Target Collection
            if ((e.Action == NotifyCollectionChangedAction.Add) && (e.NewItems != null))
            {
                foreach (var item in e.NewItems)
                {
                    var webPage = item as WebPage;
                    // Only pages with CanLinkTo are offered as home pages, the same filter
                    // populateHomeWebPageCollection uses; new items are appended and the index is
                    // not moved.
                    if ((webPage != null) && (webPage.CanLinkTo) )
                    {
                        var webPageVM = new HomeWebPage_VM(item as WebPage);
                        HomeWebPageCollectionVM.Add(webPageVM);
                    }
                }
            }

            if ((e.Action == NotifyCollectionChangedAction.Remove) && (e.OldItems != null))
            {
                foreach (var item in e.OldItems)
                {
                    foreach (HomeWebPage_VM webPageVM in HomeWebPageCollectionVM)
                    {
                        if (webPageVM.IsMatch(item))
                        {
                            // -1 marks that the removed page is not the default page, in which
                            // case only the list item is removed.
                            var currUserSelectionWebPageSelection = -1;
                            if (webPageVM.IsMatch(_webManager.DefaultPage))
                                currUserSelectionWebPageSelection = SelectedHomeWebPageTargetIndex;

                            // The list is changed inside its own foreach, so each path after this
                            // line leaves the loop straight away; continuing would make the
                            // enumerator throw.
                            HomeWebPageCollectionVM.Remove(webPageVM);

                            if (currUserSelectionWebPageSelection == -1) break;

                            // If the last one was selected select the one before it
                            // otherwise maintain the user selection state
                            if (HomeWebPageCollectionVM.Count == 0)
                            {
                                // With the list empty the index becomes -1, and this code does not
                                // change DefaultPage.
                                SelectedHomeWebPageTargetIndex = -1;
                            }
                            else
                            {
                                // Example: pages A, B, C with C (index 2) as default; removing C
                                // leaves two items, 2 >= 2, so index 1 is chosen and its setter
                                // makes B the default.
                                if (currUserSelectionWebPageSelection >= HomeWebPageCollectionVM.Count)
                                {
                                    SelectedHomeWebPageTargetIndex = HomeWebPageCollectionVM.Count - 1; // Select the last one
                                }
                                else
                                {
                                    // Example: default B at index 1 in A, B, C is removed; the
                                    // index stays 1, so the setter's equality check writes nothing
                                    // and the next line sets C as the default directly.
                                    SelectedHomeWebPageTargetIndex = currUserSelectionWebPageSelection;
                                    _webManager.DefaultPage = HomeWebPageCollectionVM[currUserSelectionWebPageSelection].WebPage;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void updateWebPageWorkspaceSelection(WebPage webPage)
        {
            // Takes the first workspace that IsMatch accepts. If none matches, CurrentVmIndex is
            // left alone and the selection is taken from whatever item is current, cast to
            // WebPageWorkspace_VM.
            if (WebPageWorkspaceCollectionVM != null)
            {
                // Get the property VM for the webPage
                if (WebPageWorkspaceCollectionVM.ItemVMs.Count > 0)
                {
                    for (int i = 0; i < WebPageWorkspaceCollectionVM.ItemVMs.Count; i++)
                    {
                        if (WebPageWorkspaceCollectionVM.ItemVMs[i].IsMatch(webPage))
                        {
                            WebPageWorkspaceCollectionVM.CurrentVmIndex = i;
                            break;
                        }
                    }
                }

                SelectedWebPageWorkspaceVM = WebPageWorkspaceCollectionVM.CurrentItemVM as WebPageWorkspace_VM;
            }
        }

        /// <summary>
        /// Runs from the DefaultPage observer and after population; a page that is not in the list,
        /// such as one without CanLinkTo, leaves the index unchanged.
        /// </summary>
        private void updateCurrentHomeWebPageSelection(WebPage webPage)
        {
            // Get the UI VM for the webPage
            if (HomeWebPageCollectionVM != null)
            {
                // The null check matters because Cleanup sets HomeWebPageCollectionVM to null.
                for (int index = 0; index < HomeWebPageCollectionVM.Count; index ++)
                {
                    if (HomeWebPageCollectionVM[index].IsMatch(webPage))
                    {
                        SelectedHomeWebPageTargetIndex = index;
                        break;
                    }
                }
            }
        }
        private void populateHomeWebPageCollection(WebManager webManger)
        {
            // Go through the pages and add the ones that are marked as Home Page Candidates to the list
            foreach (WebPage webPage in webManger.WebPages)
            {
                if (webPage.CanLinkTo)
                {
                    HomeWebPageCollectionVM.Add(new HomeWebPage_VM(webPage));
                }
            }
            updateCurrentHomeWebPageSelection(_webManager.DefaultPage);
        }

        /// <summary>
        /// For each dialog that was created, the close message is sent first, because the close
        /// methods test the same field. Then the view model is cleaned up and the field cleared, so
        /// the next open builds a new one.
        /// </summary>
        private void closeUtilityDialogs()
        {
            if (_userAccessPropertyVM != null)
            {
                CloseConfigureUserAccessDialog();
                _userAccessPropertyVM.Cleanup();
                _userAccessPropertyVM = null;
            }
            if (_webPageItemPropertyVM != null)
            {
                CloseWebPageItemPropertyDialog();
                _webPageItemPropertyVM.Cleanup();
                _webPageItemPropertyVM = null;
            }
            if (_generateQRPropertyVM != null)
            {
                CloseGenerateQRDialog();
                _generateQRPropertyVM.Cleanup();
                _generateQRPropertyVM = null;
            }
            if (_ipAddressPropertyVM != null)
            {
                CloseIPAddressDialog();
                _ipAddressPropertyVM.Cleanup();
                _ipAddressPropertyVM = null;
            }
        }
        #endregion //Event and Event Handler Functions

        #endregion //Helper Functions
    }
}
