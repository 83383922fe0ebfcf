/*
 * Maintains the editor-side state of a toggle control on a web page and keeps it in step with the
 * model's WebToggleControl. The constructor reads the model through the updateFromModel_ methods,
 * which set fields and raise notifications without writing back. The public setters write every
 * change into the model. Four WebColor_VM children hand color edits back through the On...Changed
 * callbacks. The toggle type drives the default size and whether a companion label item is kept on
 * the page. The label item also follows this item's selection. Deletion of the model object
 * triggers Cleanup, which unhooks the event and releases the children.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class ToggleControlPageItem_VM : ControlPageItem_VM
    {
        #region Private Fields

        private WebToggleControl _webToggleControl;
        private WebPage_VM _webPageVM;
        private TOGGLE_CONTROL_TYPE _toggleType;
        private string _onText;
        private string _offText;
        private bool _isOnOffTextVisible;

        #endregion

        #region Constructor, destructor

        /// <summary>
        /// The toggle type is read first because getDefaultControlHeight, used by SetSizeFromModel
        /// below, switches on ToggleType. The width comes from the model, and the height comes from
        /// the per-type default.
        /// </summary>
        public ToggleControlPageItem_VM(WebToggleControl webToggleControl, WebPage_VM webPageVM)
            : base(webToggleControl, webPageVM)
        {
            _webToggleControl = webToggleControl;
            _webPageVM = webPageVM;


            updateFromModel_ToggleType(_webToggleControl.ToggleType);

            // Each color VM gets the model's use-theme flag, the converted stored color, a color
            // ID, the page VM and two callbacks. The callbacks write theme or custom color edits
            // back to the matching model properties.
            ToggleOnWebColorVM = new WebColor_VM(_webToggleControl.ToggleOnColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webToggleControl.ToggleOnColor),
                WEB_ELEMENT_COLOR_ID.CONTROL_LED_ON, _webPageVM, OnToggleOnUseThemeChanged, OnToggleOnCustomColorChanged);
            ToggleOffWebColorVM = new WebColor_VM(_webToggleControl.ToggleOffColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webToggleControl.ToggleOffColor),
                WEB_ELEMENT_COLOR_ID.CONTROL_LED_OFF, _webPageVM, OnToggleOffUseThemeChanged, OnToggleOffCustomColorChanged);
            ToggleOnTextWebColorVM = new WebColor_VM(_webToggleControl.ToggleOnTextColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webToggleControl.ToggleOnTextColor),
                WEB_ELEMENT_COLOR_ID.CONTROL_TEXT_ON, _webPageVM, OnToggleOnTextUseThemeChanged, OnToggleOnTextCustomColorChanged);
            ToggleOffTextWebColorVM = new WebColor_VM(_webToggleControl.ToggleOffTextColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webToggleControl.ToggleOffTextColor),
                WEB_ELEMENT_COLOR_ID.CONTROL_TEXT_OFF, _webPageVM, OnToggleOffTextUseThemeChanged, OnToggleOffTextCustomColorChanged);


            updateFromModel_IsOnOffTextVisible(_webToggleControl.ShowValue);
            updateFromModel_OnText(_webToggleControl.ToggleOnText);
            updateFromModel_OffText(_webToggleControl.ToggleOffText);

            // Only the left and right edges are enabled, so the control can be resized
            // horizontally while its height stays at the type default.
            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;

            SetSizeFromModel(_webToggleControl.Width, getDefaultControlHeight());

            WebPageItemType = WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL;
            // The label item is created only after the type and colors are set, and it receives
            // this item as its owner.
            ToggleLabelPageItemVM = new ToggleLabelPageItem_VM(webToggleControl, webPageVM, this);

            // Unsubscribed in Cleanup, so a deleted model stops calling back into a released VM.
            _webToggleControl.OnObjectDeleted += webToggleControl_OnObjectDeleted;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Neither of these two properties is assigned anywhere in this class.
        /// </summary>
        public Name_VM OnTextNameVM { get; private set; }
        public Name_VM OffTextNameVM { get; private set; }

        public ToggleLabelPageItem_VM ToggleLabelPageItemVM { get; private set; }
        public WebColor_VM ToggleOnWebColorVM { get; private set; }
        public WebColor_VM ToggleOffWebColorVM { get; private set; }
        public WebColor_VM ToggleOnTextWebColorVM { get; private set; }
        public WebColor_VM ToggleOffTextWebColorVM { get; private set; }

        /// <summary>
        /// Keeps the label item's selection in step with this control. Example: selecting the
        /// toggle as SELECTED_PRIMARY while its label is NORMAL marks the label SELECTED_SECONDARY.
        /// Returning the toggle to NORMAL resets the label only if it is still SELECTED_SECONDARY,
        /// so a label that the user selected in its own right is left alone.
        /// </summary>
        override public UI_SELECTION_STATE UISelectionState
        {
            get { return _uiSelectionState; }
            set
            {
                _uiSelectionState = value;
                RaisePropertyChanged("UISelectionState");
                RaisePropertyChanged("IsSelected");

                // ToggleLabelPageItemVM is null before the constructor assigns it and after
                // Cleanup.
                if (ToggleLabelPageItemVM != null)
                {
                    if (_uiSelectionState == UI_SELECTION_STATE.SELECTED_PRIMARY
                        && ToggleLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.NORMAL)
                    {
                        ToggleLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.SELECTED_SECONDARY;
                    }
                    else if (_uiSelectionState == UI_SELECTION_STATE.NORMAL
                        && ToggleLabelPageItemVM.UISelectionState == UI_SELECTION_STATE.SELECTED_SECONDARY)
                    {
                        ToggleLabelPageItemVM.UISelectionState = UI_SELECTION_STATE.NORMAL;
                    }
                }

                //Tell VM to reselect control group if necessary
                WebPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.UpdateControlItemIsSelected();
            }
        }

        /// <summary>
        /// BUTTON toggles never keep the label in the page's label collection, so for them a
        /// visibility change is stored on the base property but not passed on.
        /// </summary>
        override public bool IsLabelVisible
        {
            get { return base.IsLabelVisible; }
            set
            {
                base.IsLabelVisible = value;

                if (ToggleType != TOGGLE_CONTROL_TYPE.BUTTON)
                    _webPageVM.ModifyLabelCollection(base.IsLabelVisible, ToggleLabelPageItemVM, this);
            }
        }

        /// <summary>
        /// The model's ShowValue flag backs this property, and it is written only when the value
        /// actually changes.
        /// </summary>
        public bool IsOnOffTextVisible
        {
            get { return _isOnOffTextVisible; }
            set
            {
                if (value != _isOnOffTextVisible)
                {
                    _isOnOffTextVisible = value;
                    RaisePropertyChanged("IsOnOffTextVisible");
                    _webToggleControl.ShowValue = value;
                }
            }
        }

        /// <summary>
        /// Every derived flag and the int mirror are notified, because all of them read
        /// _toggleType. The field is assigned before ResetControlWidthHeight, so any later call to
        /// getDefaultControlWidth or getDefaultControlHeight sees the new type. A switch to BUTTON
        /// always passes false for the label, while SWITCH and STATUS restore the current
        /// IsLabelVisible.
        /// </summary>
        public TOGGLE_CONTROL_TYPE ToggleType
        {
            get { return _toggleType; }
            set
            {
                if (value != _toggleType)
                {
                    _toggleType = value;
                    RaisePropertyChanged("ToggleType");
                    RaisePropertyChanged("SelectedToggleType");
                    RaisePropertyChanged("IsToggleTypeButton");
                    RaisePropertyChanged("IsToggleTypeSwitch");
                    RaisePropertyChanged("IsToggleTypeStatus");

                    ResetControlWidthHeight();
                    _webToggleControl.ToggleType = Model_ParamConverters.WebElementToggleType_ToModelToggleType(_toggleType);

                    if (ToggleType == TOGGLE_CONTROL_TYPE.BUTTON)
                        _webPageVM.ModifyLabelCollection(false, ToggleLabelPageItemVM, this);
                    else
                        _webPageVM.ModifyLabelCollection(IsLabelVisible, ToggleLabelPageItemVM, this);
                }
            }
        }

        /// <summary>
        /// This is the integer form of ToggleType for bindings that work with ints. The set path
        /// goes through ToggleType, so the model write, the resize and the label update all still
        /// happen.
        /// </summary>
        public int SelectedToggleType
        {
            get { return (int)_toggleType; }
            set { this.ToggleType = (TOGGLE_CONTROL_TYPE)value; }
        }

        public bool IsToggleTypeButton
        {
            get { return _toggleType == TOGGLE_CONTROL_TYPE.BUTTON; }
        }

        public bool IsToggleTypeSwitch
        {
            get { return _toggleType == TOGGLE_CONTROL_TYPE.SWITCH; }
        }

        public bool IsToggleTypeStatus
        {
            get { return _toggleType == TOGGLE_CONTROL_TYPE.STATUS; }
        }

        /// <summary>
        /// The text is pushed to the model's ToggleOnText only on a real change, and a null value
        /// is stored as is.
        /// </summary>
        public string OnText
        {
            get { return _onText; }
            set
            {
                if (value != _onText)
                {
                    _onText = value;
                    RaisePropertyChanged("OnText");
                    _webToggleControl.ToggleOnText = _onText;
                }
            }
        }

        /// <summary>
        /// This mirrors OnText for the off state and writes to the model's ToggleOffText.
        /// </summary>
        public string OffText
        {
            get { return _offText; }
            set
            {
                if (value != _offText)
                {
                    _offText = value;
                    RaisePropertyChanged("OffText");
                    _webToggleControl.ToggleOffText = _offText;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A deletion raised by the model releases this VM and its children.
        /// </summary>
        private void webToggleControl_OnObjectDeleted(object sender)
        {
            Cleanup();
        }

        public void OnToggleOnUseThemeChanged(bool useTheme)
        {
            _webToggleControl.ToggleOnColorUseTheme = useTheme;
        }

        public void OnToggleOnCustomColorChanged(System.Windows.Media.Color color)
        {
            _webToggleControl.ToggleOnColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        public void OnToggleOffUseThemeChanged(bool useTheme)
        {
            _webToggleControl.ToggleOffColorUseTheme = useTheme;
        }

        public void OnToggleOffCustomColorChanged(System.Windows.Media.Color color)
        {
            _webToggleControl.ToggleOffColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        public void OnToggleOnTextUseThemeChanged(bool useTheme)
        {
            _webToggleControl.ToggleOnTextColorUseTheme = useTheme;
        }

        public void OnToggleOnTextCustomColorChanged(System.Windows.Media.Color color)
        {
            _webToggleControl.ToggleOnTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        public void OnToggleOffTextUseThemeChanged(bool useTheme)
        {
            _webToggleControl.ToggleOffTextColorUseTheme = useTheme;
        }

        public void OnToggleOffTextCustomColorChanged(System.Windows.Media.Color color)
        {
            _webToggleControl.ToggleOffTextColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// The event is unhooked first. Each child is cleaned up and then nulled, so a repeated
        /// call skips children that are already released. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_webToggleControl != null)
                _webToggleControl.OnObjectDeleted -= webToggleControl_OnObjectDeleted;

            if (ToggleOnWebColorVM != null)
            {
                ToggleOnWebColorVM.Cleanup();
                ToggleOnWebColorVM = null;
            }
            if (ToggleOffWebColorVM != null)
            {
                ToggleOffWebColorVM.Cleanup();
                ToggleOffWebColorVM = null;
            }
            if (ToggleOnTextWebColorVM != null)
            {
                ToggleOnTextWebColorVM.Cleanup();
                ToggleOnTextWebColorVM = null;
            }
            if (ToggleOffTextWebColorVM != null)
            {
                ToggleOffTextWebColorVM.Cleanup();
                ToggleOffTextWebColorVM = null;
            }

            if (ToggleLabelPageItemVM != null)
            {
                ToggleLabelPageItemVM.Cleanup();
                ToggleLabelPageItemVM = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// These overrides let the base class obtain the per-type default size without touching the
        /// private helpers.
        /// </summary>
        protected override double GetDefaultControlWidth()
        {
            return getDefaultControlWidth();
        }

        protected override double GetDefaultControlHeight()
        {
            return getDefaultControlHeight();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This sets the field and raises notifications without writing to the model or resizing,
        /// unlike the ToggleType setter, so loading from the model does not echo the value back.
        /// </summary>
        private void updateFromModel_ToggleType(ToggleType mControlType)
        {
            _toggleType = Model_ParamConverters.WebToggleControlType_FromModelToggleType(mControlType);
            RaisePropertyChanged("ToggleType");
            RaisePropertyChanged("SelectedToggleType");
            RaisePropertyChanged("IsToggleTypeButton");
            RaisePropertyChanged("IsToggleTypeSwitch");
            RaisePropertyChanged("IsToggleTypeStatus");
        }

        private void updateFromModel_IsOnOffTextVisible(bool mShowValue)
        {
            _isOnOffTextVisible = mShowValue;
            RaisePropertyChanged("IsOnOffTextVisible");
        }

        private void updateFromModel_OnText(string mToggleOnText)
        {
            _onText = mToggleOnText;
            RaisePropertyChanged("OnText");
        }

        private void updateFromModel_OffText(string mToggleOffText)
        {
            _offText = mToggleOffText;
            RaisePropertyChanged("OffText");
        }

        /// <summary>
        /// The width is chosen by Size, then by ToggleType. Example: LARGE with SWITCH returns
        /// LargeToggleControl_Switch_Width. Any other Size or type combination falls through and
        /// returns 0.0.
        /// </summary>
        private double getDefaultControlWidth()
        {
            double toggleWidth = 0.0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    switch (ToggleType)
                    {
                        case TOGGLE_CONTROL_TYPE.BUTTON:
                            toggleWidth = WebControlsUtil.NormalToggleControl_Button_Width; break;
                        case TOGGLE_CONTROL_TYPE.SWITCH:
                            toggleWidth = WebControlsUtil.NormalToggleControl_Switch_Width; break;
                        case TOGGLE_CONTROL_TYPE.STATUS:
                            toggleWidth = WebControlsUtil.NormalToggleControl_Status_Width; break;
                    }
                    break;

                case WEB_ELEMENT_SIZE.LARGE:
                    switch (ToggleType)
                    {
                        case TOGGLE_CONTROL_TYPE.BUTTON:
                            toggleWidth = WebControlsUtil.LargeToggleControl_Button_Width; break;
                        case TOGGLE_CONTROL_TYPE.SWITCH:
                            toggleWidth = WebControlsUtil.LargeToggleControl_Switch_Width; break;
                        case TOGGLE_CONTROL_TYPE.STATUS:
                            toggleWidth = WebControlsUtil.LargeToggleControl_Status_Width; break;
                    }
                    break;
            }

            return toggleWidth;
        }

        /// <summary>
        /// This follows the same Size-then-type lookup as the width. Example: NORMAL with STATUS
        /// returns NormalToggleControl_Status_Height. Unmatched combinations return 0.0.
        /// </summary>
        private double getDefaultControlHeight()
        {
            double toggleHeight = 0.0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    switch (ToggleType)
                    {
                        case TOGGLE_CONTROL_TYPE.BUTTON:
                            toggleHeight = WebControlsUtil.NormalToggleControl_Button_Height; break;
                        case TOGGLE_CONTROL_TYPE.SWITCH:
                            toggleHeight = WebControlsUtil.NormalToggleControl_Switch_Height; break;
                        case TOGGLE_CONTROL_TYPE.STATUS:
                            toggleHeight = WebControlsUtil.NormalToggleControl_Status_Height; break;
                    }
                    break;

                case WEB_ELEMENT_SIZE.LARGE:
                    switch (ToggleType)
                    {
                        case TOGGLE_CONTROL_TYPE.BUTTON:
                            toggleHeight = WebControlsUtil.LargeToggleControl_Button_Height; break;
                        case TOGGLE_CONTROL_TYPE.SWITCH:
                            toggleHeight = WebControlsUtil.LargeToggleControl_Switch_Height; break;
                        case TOGGLE_CONTROL_TYPE.STATUS:
                            toggleHeight = WebControlsUtil.LargeToggleControl_Status_Height; break;
                    }
                    break;
            }

            return toggleHeight;
        }

        #endregion
    }
}
