/*
 * Palette entry for one kind of web page item, holding its item type, the property view model that
 * owns the palette and the cursor to show, which starts as Pointer.
 */
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebControlsPaletteItem_VM : GalaSoft.MvvmLight.ViewModelBase
    {
        public WEB_PAGE_ITEM_TYPE ItemType { get; set; }
        public WebControlsProperty_VM WebControlsPropertyVM { get; set; }
        public ElsalixCursorType CursorType
        {
            get { return _cursorType; }
            // Raises CursorType on every assignment, even when the value is unchanged.
            set
            {
                _cursorType = value;
                RaisePropertyChanged("CursorType");
            }
        }

        #region Constructor

        public WebControlsPaletteItem_VM(WebControlsProperty_VM webControlsPropertyVM)
        {
            WebControlsPropertyVM = webControlsPropertyVM;
        }

        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion

        #region Private Data

        ElsalixCursorType _cursorType = ElsalixCursorType.Pointer;


        #endregion
    }
}
