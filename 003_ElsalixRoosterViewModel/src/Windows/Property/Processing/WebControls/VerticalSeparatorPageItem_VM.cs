/*
 * Holds the editor-side state of a vertical separator on a web page and keeps it in step with its
 * model object. The constructor loads size, color, position and height from the model, fixes the
 * width and enables only vertical resizing. Setters and the Send...ToModel overrides push edits
 * back to the model. A WebColor_VM child returns color edits through OnUseThemeChanged and
 * OnCustomColorChanged. Deletion of the model object runs Cleanup.
 */
using System.Collections.ObjectModel;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class VerticalSeparatorPageItem_VM : WebPageItem_VM
    {
        #region Private Fields

        private WebVerticalSeparator _webVerticalSeparator;
        private WebPage_VM _webPageVM;

        private WEB_ELEMENT_SIZE _size;

        #endregion

        #region Contstructor, Destructor

        public VerticalSeparatorPageItem_VM(WebVerticalSeparator webVerticalSeparator, WebPage_VM webPageVM)
            : base(webVerticalSeparator, webPageVM)
        {
            _webVerticalSeparator = webVerticalSeparator;
            _webPageVM = webPageVM;

            // The two size names are listed as strings for display, while the selected value
            // itself is held as WEB_ELEMENT_SIZE.
            AvailableSizes = new ObservableCollection<string>();
            AvailableSizes.Add("Normal");
            AvailableSizes.Add("Large");

            MaxHeight = WebControlsUtil.MaxSeparatorUnits_Vert;
            MaxWidth = WebControlsUtil.MaxSeparatorUnits_Horz;

            // This loads the size without writing it back to the model.
            updateFromModel_Size(_webVerticalSeparator.Size);

            SeparatorWebColorVM = new WebColor_VM(_webVerticalSeparator.ColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webVerticalSeparator.Color),
                WEB_ELEMENT_COLOR_ID.SEPARATOR_BASE, _webPageVM, OnUseThemeChanged, OnCustomColorChanged);

            // Only the top and bottom edges are enabled, so the separator can stretch vertically.
            TopEdge.IsEnabled = true;
            BottomEdge.IsEnabled = true;

            IsLongSelectionGripper = false;

            SetPositionFromModel(_webVerticalSeparator.X, _webVerticalSeparator.Y);
            // The width is always VerticalSeparatorElementUnits_Horz, and only the height comes
            // from the model.
            SetSizeFromModel(WebControlsUtil.VerticalSeparatorElementUnits_Horz, _webVerticalSeparator.Height);
            WebPageItemType = WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT;

            _webVerticalSeparator.OnObjectDeleted += webVerticalSeparator_OnObjectDeleted;
        }

        #endregion

        #region Properties

        public ObservableCollection<string> AvailableSizes { get; private set; }
        public WebColor_VM SeparatorWebColorVM { get; private set; }

        /// <summary>
        /// Size and SelectedSize are both notified because SelectedSize is the int view of the same
        /// field. The converted size is written to the model only on change.
        /// </summary>
        public WEB_ELEMENT_SIZE Size
        {
            get { return _size; }
            set
            {
                if (value != _size)
                {
                    _size = value;
                    RaisePropertyChanged("Size");
                    RaisePropertyChanged("SelectedSize");
                    _webVerticalSeparator.Size = Model_ParamConverters.WebElementSize_ToModelMessageSize(_size);
                }
            }
        }

        /// <summary>
        /// This goes through Size, so setting it as an int still updates the model.
        /// </summary>
        public int SelectedSize
        {
            get { return (int)_size; }
            set
            {
                this.Size = (WEB_ELEMENT_SIZE)value;
            }
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// The deletion handler is unhooked and the color VM is released and nulled before the base
        /// cleanup, so a second call is harmless.
        /// </summary>
        override public void Cleanup()
        {
            if (_webVerticalSeparator != null)
                _webVerticalSeparator.OnObjectDeleted -= webVerticalSeparator_OnObjectDeleted;

            if (SeparatorWebColorVM != null)
            {
                SeparatorWebColorVM.Cleanup();
                SeparatorWebColorVM = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Positioning and sizing code

        /// <summary>
        /// The model is written only when the value differs, which avoids redundant writes while
        /// dragging. The null check covers a missing model object.
        /// </summary>
        public override void SendPositionXToModel()
        {
            if (_webVerticalSeparator != null && PositionX != _webVerticalSeparator.X)
            {
                _webVerticalSeparator.X = this.PositionX;
            }
        }

        public override void SendPositionYToModel()
        {
            if (_webVerticalSeparator != null && PositionY != _webVerticalSeparator.Y)
            {
                _webVerticalSeparator.Y = this.PositionY;
            }
        }

        /// <summary>
        /// The height is truncated to int for both the comparison and the write. For example, 5.7
        /// is stored as 5, and it counts as unchanged when the model already holds 5.
        /// </summary>
        public override void SendHeightToModel()
        {
            if (_webVerticalSeparator != null && (int)this.Height != _webVerticalSeparator.Height)
            {
                _webVerticalSeparator.Height = (int)this.Height;
            }
        }

        public override void SendToBack()
        {
            _webVerticalSeparator.MoveToTop();
        }

        public override void BringToFront()
        {
            _webVerticalSeparator.MoveToBottom();
        }

        #endregion

        #region Events

        private void webVerticalSeparator_OnObjectDeleted(object sender)
        {
            Cleanup();
        }

        public void OnUseThemeChanged(bool useTheme)
        {
            _webVerticalSeparator.ColorUseTheme = useTheme;
        }

        /// <summary>
        /// The WPF color is converted to the model's string format before it is stored.
        /// </summary>
        public void OnCustomColorChanged(System.Windows.Media.Color color)
        {
            _webVerticalSeparator.Color = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This sets the field and raises notifications without writing back to the model.
        /// </summary>
        private void updateFromModel_Size(common.messages.model.interfaces.Size mSize)
        {
            _size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
            RaisePropertyChanged("Size");
            RaisePropertyChanged("SelectedSize");
        }

        #endregion
    }
}
