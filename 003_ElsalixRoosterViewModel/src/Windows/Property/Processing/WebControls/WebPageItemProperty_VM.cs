/*
 * Keeps the property window's header text and help topic in step with the kind of item selected on
 * the current web page. One observer watches the shared WebControlsProperty_VM for a change of
 * selected workspace. Each time it fires, a second observer is rebuilt on that workspace's page to
 * follow its SelectedItemType. Every selection change ends in updateWindowDetails, which composes
 * the header and picks the help topic. Cleanup detaches both observers before the base cleanup
 * runs.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    /// <summary>
    /// Dynamic Property window that lists whatever the editing object on webpage
    /// </summary>
    public class WebPageItemProperty_VM : BaseProperty_VM
    {
        #region Fields
        /// <summary>
        /// Follows SelectedItemType on the page of the selected workspace; it is replaced whenever
        /// the workspace changes and stays null until a non-null workspace has been seen.
        /// </summary>
        private PropertyObserver<WebPage_VM> _selectedPageObserver;
        private PropertyObserver<WebControlsProperty_VM> _selectedWorkspaceObserver;
        #endregion //Fields

        #region Constructor
        public WebPageItemProperty_VM(WebControlsProperty_VM webControlsPropertyVM) :
            base(WINDOW_OWNER.PROCESSING, WINDOW_FAMILY.DEFAULT)
        {
            WebControlsPropertyVM = webControlsPropertyVM;
            // Applied here so the header reflects the workspace already selected at construction,
            // before any change is observed.
            updateSelectedWorkspace(WebControlsPropertyVM.SelectedWebPageWorkspaceVM);
            _selectedWorkspaceObserver = new PropertyObserver<WebControlsProperty_VM>(WebControlsPropertyVM).RegisterHandler(n => n.SelectedWebPageWorkspaceVM, n=>updateSelectedWorkspace(n.SelectedWebPageWorkspaceVM));
        }
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The shared parent view model whose selected workspace drives this window; set once in
        /// the constructor.
        /// </summary>
        public WebControlsProperty_VM WebControlsPropertyVM { get; private set; }
        
        #endregion //Properties

        #region Methods
        public void Cleanup()
        {
            // Both observers are unregistered so the shared view models no longer call back into
            // this window after it is cleaned up.
            if (_selectedPageObserver != null)
            {
                _selectedPageObserver.UnregisterHandler(n => n.SelectedItemType);
            }
            if(_selectedWorkspaceObserver != null)
            {
                _selectedWorkspaceObserver.UnregisterHandler(n => n.SelectedWebPageWorkspaceVM);
            }
            base.Cleanup();
        }

        private void updateSelectedWorkspace(WebPageWorkspace_VM webPageWorkspaceVM)
        {
            // The old page's handler is removed first so selections on a previously shown page no
            // longer rewrite this header.
            if (_selectedPageObserver != null)
            {
                _selectedPageObserver.UnregisterHandler(n => n.SelectedItemType);
            }
            // A null workspace only drops the old handler; the header text and help topic keep
            // their last values.
            if (webPageWorkspaceVM != null)
            {
                _selectedPageObserver = new PropertyObserver<WebPage_VM>(WebControlsPropertyVM.SelectedWebPageWorkspaceVM.WebPageVM).RegisterHandler(n => n.SelectedItemType, n => updateWindowDetails(n.SelectedItemType));
                // Called directly so the header matches the page's current selection at once,
                // instead of waiting for its next change.
                updateWindowDetails(webPageWorkspaceVM.WebPageVM.SelectedItemType);
            }
        }

        private void updateWindowDetails(WEB_PAGE_ITEM_TYPE type)
        {
            // The header is this shared prefix followed by a type-specific suffix; a type not
            // handled below gets only the prefix and leaves HelpTopicID as it was.
            string windowDetails = SH.Get("String.WebControls.Properties_Header_TitleDetails");
            switch (type)
            {
                case WEB_PAGE_ITEM_TYPE.WEB_PAGE:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_WebPage");
                    HelpTopicID = 1688;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_CommandControl");
                    HelpTopicID = 1679;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_LevelControl");
                    HelpTopicID = 1682;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_SelectorControl");
                    HelpTopicID = 1685;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_ToggleControl");
                    HelpTopicID = 1687;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Image");
                    HelpTopicID = 1681;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.PAGE_LINK:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_PageLink");
                    HelpTopicID = 1684;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_WorkspaceLabel");
                    HelpTopicID = 1689;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Horizontal_Separator");
                    HelpTopicID = 1686;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Vertical_Separator");
                    // Horizontal and vertical separators share one help topic, just as the logout
                    // button, login button and access code entry share another.
                    HelpTopicID = 1686;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Logout_Button");
                    HelpTopicID = 1683;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.LOGIN_BUTTON:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Login_Button");
                    HelpTopicID = 1683;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.ACCESS_CODE_ENTRY:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Access_Code_Entry");
                    HelpTopicID = 1683;
                    break;
                }
                case WEB_PAGE_ITEM_TYPE.ERROR_TEXT:
                {
                    windowDetails += SH.Get("String.WebControls.Properties_Header_Error_Text");
                    HelpTopicID = 1680;
                    break;
                }
            }
            // Assigned after the switch, so the header is set for every type, including unhandled
            // ones.
            PropertyWindowDetails = windowDetails;
        }
        #endregion //Methods
    }
}
