/*
 * Represents one draggable palette entry for a web page element and hands itself to the
 * drag-and-drop system as the dragged data. The constructor maps the element type onto an item
 * type and a drag cursor. For the logout button, it also decides from the selected workspace's
 * page whether the button may be added now. UpdateCanAddToPage can be called later to refresh that
 * flag. StartDrag and EndDrag set and clear a drag-in-progress flag on the shared
 * WebControlsProperty_VM.
 */
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.BridaNix.Utilities;
using Elsalix.BridaNix.DnD;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    /// <summary>
    /// Palette item for a web element that can be dragged onto a web page:
    ///     -Workspace Label
    ///     -Horizontal Separator
    ///     -Vertical Separator
    ///     -Logout Button
    /// </summary>
    public class WebElementPaletteItem_VM : WebControlsPaletteItem_VM, IDragSource
    {
        #region Fields

        private WEB_ELEMENT_TYPE _type;
        private string _name = string.Empty;
        /// <summary>
        /// Starts true, so every element type except the logout button stays addable unless
        /// UpdateCanAddToPage or the setter changes it.
        /// </summary>
        private bool _canBeAddedToPage = true;

        #endregion //Fields

        #region Constructor

        public WebElementPaletteItem_VM(WEB_ELEMENT_TYPE type, WebControlsProperty_VM webControlsPropertyVM) :
            base(webControlsPropertyVM)
        {
            _type = type;
            // ItemType must be assigned before UpdateCanAddToPage runs, because that method
            // switches on ItemType; a type not listed here leaves ItemType and CursorType
            // unassigned by this constructor.
            switch (type)
            {
                case WEB_ELEMENT_TYPE.WORKSPACELABEL:
                {
                    ItemType = WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT;
                    CursorType = ElsalixCursorType.DRAG_WORKSPACELABEL;
                    break;
                }
                case WEB_ELEMENT_TYPE.HORIZONTAL_SEPARATOR:
                {
                    ItemType = WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT;
                    CursorType = ElsalixCursorType.DRAG_HORIZONTALSEPARATOR;
                    break;
                }
                case WEB_ELEMENT_TYPE.VERTICAL_SEPARATOR:
                {
                    ItemType = WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT;
                    CursorType = ElsalixCursorType.DRAG_VERTICALSEPARATOR;
                    break;
                }
                case WEB_ELEMENT_TYPE.LOGOUT_BUTTON:
                {
                    ItemType = WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT;
                    CursorType = ElsalixCursorType.DRAG_LOGOUTBUTTON;
                    // With no selected workspace there is no page to check, so the logout button
                    // starts out not addable.
                    if (webControlsPropertyVM.SelectedWebPageWorkspaceVM != null)
                    {
                        UpdateCanAddToPage(webControlsPropertyVM.SelectedWebPageWorkspaceVM.WebPageVM);
                    }
                    else
                    {
                        CanBeAddedToPage = false;
                    }
                    break;
                }
            }
        }

        #endregion //Constructor

        #region Properties
        public WEB_ELEMENT_TYPE Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }

        public string Name
        {
            get
            {
                // Built lazily: the format string is filled with the enum name, for example
                // LOGOUT_BUTTON, and the result is itself used as a string key. Once cached, a
                // later Type change does not alter the name unless Name is first set to null or
                // empty.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = SH.Get(SH.Format(SH.Get("String.WebControls.Palette_Name_Format"), Type.ToString()));
                }
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public bool CanBeAddedToPage
        {
            get => this._canBeAddedToPage;
            set
            {
                // Notification fires only on an actual change, so repeated UpdateCanAddToPage
                // calls with the same result raise nothing.
                if (value != this._canBeAddedToPage)
                {
                    this._canBeAddedToPage = value;
                    this.RaisePropertyChanged("CanBeAddedToPage");
                }
            }
        }
        #endregion //Properties

        #region Methods
        public override void Cleanup()
        {
            base.Cleanup();
        }

        public void UpdateCanAddToPage(WebPage_VM webPageVM)
        {
            bool canAdd = true;

            switch (ItemType)
            {
                case WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT:
                {
                    // A null page and a login page both forbid the logout button; for example, a
                    // page whose IsLoginPage is true gives canAdd false, while a normal page gives
                    // true.
                    canAdd = webPageVM != null ? !webPageVM.WebPage.IsLoginPage : false;
                    break;
                }
                default:
                {
                    break;
                }
            }
            CanBeAddedToPage = canAdd;
        }

        #region IDragSource
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            dragSourceInfo.Operation = DragDropOp.MOVE;
            dragSourceInfo.Name = "WebControls_WEBELEMENT_Palette";
            // The palette item itself travels as the drag data, so the drop target can read its
            // ItemType; the flag set next stays true until EndDrag clears it.
            dragSourceInfo.Data = this;
            WebControlsPropertyVM.IsWebItemDragInProgress = true;
        }

        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            WebControlsPropertyVM.IsWebItemDragInProgress = false;
        }
        #endregion
        #endregion //Methods
    }  
}
