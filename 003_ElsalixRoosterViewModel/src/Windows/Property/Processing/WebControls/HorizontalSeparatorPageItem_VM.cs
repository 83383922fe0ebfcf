/*
 * View model for a horizontal separator on a web page, mirroring a WebHorizontalSeparator model.
 * Size, position, width and color are read from the model once in the constructor; afterwards
 * edits flow back through the Size setter, the Send...ToModel overrides and the two color
 * callbacks handed to a WebColor_VM. Height is fixed to a constant and only the left and right
 * edges are enabled here. Deleting the model runs Cleanup, which unsubscribes, releases the color
 * view model and then runs the base cleanup.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class HorizontalSeparatorPageItem_VM : WebPageItem_VM
    {
        public System.Collections.ObjectModel.ObservableCollection<string> AvailableSizes { get; private set; }
        public WebColor_VM SeparatorWebColorVM { get; private set; }

        #region Constructor

        public HorizontalSeparatorPageItem_VM(WebHorizontalSeparator webHorizontalSeparator, WebPage_VM webPageVM)
            : base(webHorizontalSeparator, webPageVM)
        {
            _webHorizontalSeparator = webHorizontalSeparator;
            _webPageVM = webPageVM;

            AvailableSizes = new System.Collections.ObjectModel.ObservableCollection<string>();
            AvailableSizes.Add("Normal");
            AvailableSizes.Add("Large");

            MaxHeight = Rooster.ViewModel.Utility.WebControlsUtil.MaxSeparatorUnits_Vert;
            MaxWidth = Rooster.ViewModel.Utility.WebControlsUtil.MaxSeparatorUnits_Horz; 

            // Sets the size field directly, so the model's size is not written back during
            // construction, unlike the Size setter.
            updateFromModel_Size(_webHorizontalSeparator.Size);

            // The callbacks write the theme flag and the custom color back to the model; the color
            // view model also follows the page's theme changes until it is cleaned up.
            SeparatorWebColorVM = new WebColor_VM(_webHorizontalSeparator.ColorUseTheme,
                Rooster.ViewModel.Utility.Model_ParamConverters.WebElementColor_FromModelColorString(_webHorizontalSeparator.Color),
                WEB_ELEMENT_COLOR_ID.SEPARATOR_BASE, _webPageVM,
                OnUseThemeChanged, OnCustomColorChanged);

            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;

            IsLongSelectionGripper = false;

            SetPositionFromModel(_webHorizontalSeparator.X, _webHorizontalSeparator.Y);

            // The height is always the separator constant; the model's width is the only size
            // taken from it.
            SetSizeFromModel(_webHorizontalSeparator.Width, Rooster.ViewModel.Utility.WebControlsUtil.HorizontalSeparatorElementUnits_Vert);

            WebPageItemType = WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT;

            _webHorizontalSeparator.OnObjectDeleted += webHorizontalSeparator_OnObjectDeleted;
        }

        #endregion

        #region Public Properties

        public WEB_ELEMENT_SIZE Size
        {
            get
            {
                return _size;
            }
            set
            {
                if (value != _size)
                {
                    _size = value;
                    RaisePropertyChanged("Size");
                    RaisePropertyChanged("SelectedSize");
                    _webHorizontalSeparator.Size = Rooster.ViewModel.Utility.Model_ParamConverters.WebElementSize_ToModelMessageSize(_size);
                }
            }
        }

        /// <summary>
        /// Exposes the size as its enum's integer value; the setter casts back without a range
        /// check, so any integer is passed on to Size.
        /// </summary>
        public int SelectedSize
        {
            get { return (int)_size; }
            set { Size = (WEB_ELEMENT_SIZE)value; }
        }

        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            if (_webHorizontalSeparator != null)
            {
                _webHorizontalSeparator.OnObjectDeleted -= webHorizontalSeparator_OnObjectDeleted;
            }

            // The color view model is cleaned up so it leaves the page's theme event, then cleared
            // so a second Cleanup skips it.
            if (SeparatorWebColorVM != null)
            {
                SeparatorWebColorVM.Cleanup();
                SeparatorWebColorVM = null;
            }

            base.Cleanup();
        }

        public override void SendPositionXToModel()
        {
            if (_webHorizontalSeparator != null)
            {
                // Writes only when the value differs, so the model is not touched for an unchanged
                // position.
                if (PositionX != _webHorizontalSeparator.X)
                    _webHorizontalSeparator.X = PositionX;
            }
        }

        public override void SendPositionYToModel()
        {
            if (_webHorizontalSeparator != null)
            {
                if (PositionY != _webHorizontalSeparator.Y)
                    _webHorizontalSeparator.Y = PositionY;
            }
        }

        public override void SendWidthToModel()
        {
            if (_webHorizontalSeparator != null)
            {
                // The width is truncated to an integer before comparing and storing, e.g. 12.7
                // becomes 12.
                if ((int)Width != _webHorizontalSeparator.Width)
                    _webHorizontalSeparator.Width = (int)Width;
            }
        }

        public override void SendToBack()
        {
            _webHorizontalSeparator.MoveToTop();
        }

        public override void BringToFront()
        {
            _webHorizontalSeparator.MoveToBottom();
        }

        #endregion

        #region Private Methods

        private void webHorizontalSeparator_OnObjectDeleted(object sender)
        {
            Cleanup();
        }

        #endregion

        #region Handlers

        public void OnUseThemeChanged(bool useTheme)
        {
            _webHorizontalSeparator.ColorUseTheme = useTheme;
        }

        public void OnCustomColorChanged(System.Windows.Media.Color color)
        {
            _webHorizontalSeparator.Color = Rooster.ViewModel.Utility.Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts the model's size to the view enum and raises both Size and SelectedSize, since
        /// SelectedSize is derived from the same field.
        /// </summary>
        private void updateFromModel_Size(common.messages.model.interfaces.Size mSize)
        {
            _size = Rooster.ViewModel.Utility.Model_ParamConverters.WebElementSize_FromModelSize(mSize);
            RaisePropertyChanged("Size");
            RaisePropertyChanged("SelectedSize");
        }

        #endregion

        #region Private Data

        private WebHorizontalSeparator _webHorizontalSeparator;
        private WebPage_VM _webPageVM;
        private WEB_ELEMENT_SIZE _size;

        #endregion
    }
}
