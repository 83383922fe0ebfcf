/*
 * Keeps a workspace label on a web page in step with its model WebLabel in both directions. The
 * constructor reads the label's settings into private fields. It also builds three WebColor_VM
 * objects whose callbacks store color choices on the label. Each typed property setter ignores an
 * unchanged value; otherwise it stores the value, raises PropertyChanged and writes the converted
 * value to the model through Model_ParamConverters. Position and size reach the model through the
 * Send*ToModel overrides. When the model reports the label deleted, Cleanup runs: it unsubscribes
 * from the label and releases the text and background color view-models.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;


using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;


namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
    {
    public class WorkspaceLabelPageItem_VM : WebPageItem_VM
        {
        /// <summary>
        /// The model label this view-model mirrors; every setter and color callback writes here,
        /// and its deletion event is subscribed on it.
        /// </summary>
        private WebLabel _webLabel;
        /// <summary>
        /// Page view-model handed to each WebColor_VM together with that part's color id.
        /// </summary>
        private WebPage_VM _webPageVM;

        public ObservableCollection<string> AvailableSizes { get; private set; }
        private WEB_ELEMENT_SIZE _size;

        /// <summary>
        /// Display names for WEB_ELEMENT_TEXT_SIZE in enum order; SelectedTextSize casts a list
        /// index straight to the enum, so index 5 means GRANDE, shown as Huge.
        /// </summary>
        public ObservableCollection<string> AvailableTextSizes { get; private set; }
        private WEB_ELEMENT_TEXT_SIZE _textSize;
        private WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT _textHorizontalAlignment;
        private WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT _textVerticalAlignment;

        /// <summary>
        /// Color editors for the label text, background and border, each built from the label's
        /// use-theme flag and its stored model color string.
        /// </summary>
        public WebColor_VM LabelTextWebColorVM { get; private set; }
        public WebColor_VM BackgroundWebColorVM { get; private set; }
        public WebColor_VM BorderWebColorVM { get; private set; }

        private bool _isFontBold;
        private bool _isFontItalic;
        private bool _isFontUnderlined;
        private bool _isBorderVisible;
        private bool _isBackgroundVisible;
        private string _labelText;


        //---------------
        // Public Methods
        //---------------
        public WorkspaceLabelPageItem_VM(WebLabel webLabel, WebPage_VM webPageVM) : base(webLabel, webPageVM)
            {
            _webLabel = webLabel;
            _webPageVM = webPageVM;

            // These two strings must stay in WEB_ELEMENT_SIZE order, because SelectedSize converts
            // between list index and enum by a plain cast.
            AvailableSizes = new ObservableCollection<string>();
            AvailableSizes.Add("Normal");
            AvailableSizes.Add("Large");

            AvailableTextSizes = new ObservableCollection<string>();
            AvailableTextSizes.Add("Extra Small");
            AvailableTextSizes.Add("Small");
            AvailableTextSizes.Add("Medium");
            AvailableTextSizes.Add("Large");
            AvailableTextSizes.Add("Extra Large");
            AvailableTextSizes.Add("Huge");

            // Each color view-model gets the model's use-theme flag, the stored color converted
            // from its model string, the theme color id for that part, the page view-model, and
            // two callbacks from this class that write changes back to _webLabel.
            LabelTextWebColorVM = new WebColor_VM(_webLabel.TextColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webLabel.TextColor), WEB_ELEMENT_COLOR_ID.WORK_LABEL_TEXT, _webPageVM, OnLabelTextUseThemeChanged, OnLabelTextCustomColorChanged);
            BackgroundWebColorVM = new WebColor_VM(_webLabel.BackgroundColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webLabel.BackgroundColor), WEB_ELEMENT_COLOR_ID.WORK_LABEL_BACK, _webPageVM, OnBackgroundUseThemeChanged, OnBackgroundCustomColorChanged);
            BorderWebColorVM = new WebColor_VM(_webLabel.BorderColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webLabel.BorderColor), WEB_ELEMENT_COLOR_ID.WORK_LABEL_BORDER_BASE, _webPageVM, OnBorderUseThemeChanged, OnBorderCustomColorChanged);

            // Model values are loaded through the updateFromModel_ helpers, which set the backing
            // fields and raise notices but never write to the model; the public setters would
            // instead compare against default field values and write any differing value straight
            // back to the label.
            updateFromModel_IsFontBold(_webLabel.Bold);
            updateFromModel_IsFontItalic(_webLabel.Italic);
            updateFromModel_IsFontUnderlined(_webLabel.Underline);
            updateFromModel_TextSize(_webLabel.TextSize);
            updateFromModel_TextHorizontalAlignment(_webLabel.HorizontalAlignment);
            updateFromModel_TextVerticalAlignment(_webLabel.VerticalAlignment);
            updateFromModel_IsBorderVisible(_webLabel.ShowBorder);
            updateFromModel_IsBackgroundVisible(_webLabel.ShowBackground);
            updateFromModel_LabelText(_webLabel.Text);
            updateFromModel_Size(_webLabel.Size);

            // Enable all four edges of the item, then place and size it from the model's X, Y,
            // Width and Height.
            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;
            TopEdge.IsEnabled = true;
            BottomEdge.IsEnabled = true;

            SetPositionFromModel(_webLabel.X, _webLabel.Y);
            SetSizeFromModel(_webLabel.Width, _webLabel.Height);

            WebPageItemType = WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT;

            // Subscribed last; if the model label is deleted, the handler runs Cleanup, which
            // removes this subscription again.
            _webLabel.OnObjectDeleted += webLabel_OnObjectDeleted;
            }

        /// <summary>
        /// An equal value skips both the notice and the model write; otherwise the enum is
        /// converted to the model's text size after PropertyChanged is raised.
        /// </summary>
        public WEB_ELEMENT_TEXT_SIZE TextSize
            {
            get { return _textSize; }
            set
                {
                if (value != _textSize)
                    {
                    _textSize = value;
                    RaisePropertyChanged("TextSize");
                    _webLabel.TextSize = Model_ParamConverters.WebElementTextSize_ToModelTextSize(_textSize);
                    }
                }
            }

        /// <summary>
        /// Integer form of TextSize for index-based selection; the value is cast directly, so 2
        /// becomes MEDIUM and the TextSize setter does the model write.
        /// </summary>
        public int SelectedTextSize
            {
            get { return (int)_textSize; }
            set { TextSize = (WEB_ELEMENT_TEXT_SIZE)value; }
            }

        public WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT TextHorizontalAlignment
            {
            get { return _textHorizontalAlignment; }
            set
                {
                if (value != _textHorizontalAlignment)
                    {
                    _textHorizontalAlignment = value;
                    RaisePropertyChanged("TextHorizontalAlignment");
                    _webLabel.HorizontalAlignment = Model_ParamConverters.WebElementTextHorizontalAlignment_ToModelHorizontalAlignment(_textHorizontalAlignment);
                    }
                }
            }

        public WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT TextVerticalAlignment
            {
            get { return _textVerticalAlignment; }
            set
                {
                if (value != _textVerticalAlignment)
                    {
                    _textVerticalAlignment = value;
                    RaisePropertyChanged("TextVerticalAlignment");
                    _webLabel.VerticalAlignment = Model_ParamConverters.WebElementTextVerticalAlignment_ToModelVerticalAlignment(_textVerticalAlignment);
                    }
                }
            }

        /// <summary>
        /// The font flags, IsBorderVisible and IsBackgroundVisible pass their bool to the label
        /// unchanged, while enum properties go through a converter.
        /// </summary>
        public bool IsFontBold
            {
            get { return _isFontBold; }
            set
                {
                if (value != _isFontBold)
                    {
                    _isFontBold = value;
                    RaisePropertyChanged("IsFontBold");
                    _webLabel.Bold = value;
                    }
                }
            }

        public bool IsFontItalic
            {
            get { return _isFontItalic; }
            set
                {
                if (value != _isFontItalic)
                    {
                    _isFontItalic = value;
                    RaisePropertyChanged("IsFontItalic");
                    _webLabel.Italic = value;
                    }
                }
            }

        public bool IsFontUnderlined
            {
            get { return _isFontUnderlined; }
            set
                {
                if (value != _isFontUnderlined)
                    {
                    _isFontUnderlined = value;
                    RaisePropertyChanged("IsFontUnderlined");
                    _webLabel.Underline = value;
                    }
                }
            }

        public bool IsBorderVisible
            {
            get { return _isBorderVisible; }
            set
                {
                if (value != _isBorderVisible)
                    {
                    _isBorderVisible = value;
                    RaisePropertyChanged("IsBorderVisible");
                    _webLabel.ShowBorder = _isBorderVisible;
                    }
                }
            }

        public WEB_ELEMENT_SIZE Size
            {
            get { return _size; }

            set
                {
                if (value != _size)
                    {
                    _size = value;
                    RaisePropertyChanged("Size");
                    _webLabel.Size = Model_ParamConverters.WebElementSize_ToModelSize(_size);
                    }
                }
            }

        /// <summary>
        /// Integer form of Size; for example 1 becomes LARGE, the second entry of AvailableSizes,
        /// and the Size setter writes it to the model.
        /// </summary>
        public int SelectedSize
            {
            get { return (int)_size; }
            set { Size = (WEB_ELEMENT_SIZE)value; }
            }

        /// <summary>
        /// String != compares content in C#, so re-entering the same text raises no notice and
        /// writes nothing to the label.
        /// </summary>
        public string LabelText
            {
            get { return _labelText; }
            set
                {
                if (value != _labelText)
                    {
                    _labelText = value;
                    RaisePropertyChanged("LabelText");
                    _webLabel.Text = _labelText;
                    }
                }
            }

        public bool IsBackgroundVisible
            {
            get { return _isBackgroundVisible; }
            set
                {
                if (value != _isBackgroundVisible)
                    {
                    _isBackgroundVisible = value;
                    RaisePropertyChanged("IsBackgroundVisible");
                    _webLabel.ShowBackground = _isBackgroundVisible;
                    }
                }
            }




        /// <summary>
        /// Called by the model label's deletion event; the sender is not used.
        /// </summary>
        void webLabel_OnObjectDeleted(object sender)
            {
            Cleanup();
            }

        /// <summary>
        /// Callbacks given to the WebColor_VM objects in the constructor: the use-theme handlers
        /// store the flag as is, and the custom color handlers store the Color as a model color
        /// string.
        /// </summary>
        public void OnLabelTextUseThemeChanged(bool useTheme)
            {
            _webLabel.TextColorUseTheme = useTheme;
            }

        public void OnLabelTextCustomColorChanged(Color color)
            {
            _webLabel.TextColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
            }

        public void OnBackgroundUseThemeChanged(bool useTheme)
            {
            _webLabel.BackgroundColorUseTheme = useTheme;
            }

        public void OnBackgroundCustomColorChanged(Color color)
            {
            _webLabel.BackgroundColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
            }

        public void OnBorderUseThemeChanged(bool useTheme)
            {
            _webLabel.BorderColorUseTheme = useTheme;
            }

        public void OnBorderCustomColorChanged(Color color)
            {
            _webLabel.BorderColor = Model_ParamConverters.WebElementColor_ToModelColorString(color);
            }

        /// <summary>
        /// The deletion handler is removed first, so a later deletion event cannot call Cleanup
        /// again. After that, the text and background color view-models are cleaned up and set to
        /// null, and then the base cleanup runs.
        /// </summary>
        public override void Cleanup()
            {
            // Unregister callbacks and clear references
            if (_webLabel != null)
                {
                _webLabel.OnObjectDeleted -= webLabel_OnObjectDeleted;
                }

            // Cleanup sub-VM
            if (LabelTextWebColorVM != null)
                {
                LabelTextWebColorVM.Cleanup();
                LabelTextWebColorVM = null;
                }

            if (BackgroundWebColorVM != null)
                {
                BackgroundWebColorVM.Cleanup();
                BackgroundWebColorVM = null;
                }

            base.Cleanup();
            }

        /// <summary>
        /// Writes the item's X to the model only when it differs from the stored value, and does
        /// nothing once _webLabel is null; SendPositionYToModel does the same for Y.
        /// </summary>
        public override void SendPositionXToModel()
            {
            if ((_webLabel != null) && (PositionX != _webLabel.X))
                {
                _webLabel.X = PositionX;
                }
            }

        public override void SendPositionYToModel()
            {
            if ((_webLabel != null) && (PositionY != _webLabel.Y))
                {
                _webLabel.Y = PositionY;
                }
            }

        /// <summary>
        /// The cast to int drops the fraction: a width of 120.7 is compared and stored as 120, so
        /// against a model width of 120 nothing is written. SendHeightToModel treats Height the
        /// same way.
        /// </summary>
        public override void SendWidthToModel()
            {
            if ((_webLabel != null) && ((int)Width != _webLabel.Width))
                {
                _webLabel.Width = (int)Width;
                }
            }

        public override void SendHeightToModel()
            {
            if ((_webLabel != null) && ((int)Height != _webLabel.Height))
                {
                _webLabel.Height = (int)Height;
                }
            }

        /// <summary>
        /// Send-to-back maps to the model's MoveToTop call, and BringToFront below maps to
        /// MoveToBottom.
        /// </summary>
        public override void SendToBack()
            {
            _webLabel.MoveToTop();
            }

        public override void BringToFront()
            {
            _webLabel.MoveToBottom();
            }




        //==================
        // Model -> VM Stuff
        //==================

        private void updateFromModel_IsBorderVisible(Boolean mShowBorder)
            {
            // Like the other updateFromModel_ helpers, this sets only the field and raises the
            // notice, so the setter's model write is bypassed.
            this._isBorderVisible = mShowBorder;
            RaisePropertyChanged("IsBorderVisible");
            }

        private void updateFromModel_IsFontBold(Boolean mBold)
            {
            this._isFontBold = mBold;
            RaisePropertyChanged("IsFontBold");
            }

        private void updateFromModel_IsFontItalic(Boolean mItalic)
            {
            this._isFontItalic = mItalic;
            RaisePropertyChanged("IsFontItalic");
            }

        private void updateFromModel_IsFontUnderlined(Boolean mUnderlined)
            {
            this._isFontUnderlined = mUnderlined;
            RaisePropertyChanged("IsFontUnderlined");
            }

        private void updateFromModel_Size(Size mSize)
            {
            // Enum-typed model values go through the matching _FromModel converter; booleans and
            // text are stored as received, including a null text.
            this._size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);
            RaisePropertyChanged("Size");
            }

        private void updateFromModel_IsBackgroundVisible(Boolean mShowBackground)
            {
            this._isBackgroundVisible = mShowBackground;
            RaisePropertyChanged("IsBackgroundVisible");
            }

        private void updateFromModel_TextSize(TextSize mTextSize)
            {
            this._textSize = Model_ParamConverters.WebElementTextSize_FromModelTextSize(mTextSize);
            RaisePropertyChanged("TextSize");
            }

        private void updateFromModel_TextHorizontalAlignment(HorizontalAlignment mHorizontalAlignment)
            {
            this._textHorizontalAlignment = Model_ParamConverters.WebElementTextHorizontalAlignment_FromModelHorizontalAlignment(mHorizontalAlignment);
            RaisePropertyChanged("TextHorizontalAlignment");
            }

        private void updateFromModel_TextVerticalAlignment(VerticalAlignment mVerticalAlignment)
            {
            this._textVerticalAlignment = Model_ParamConverters.WebElementTextVerticalAlignment_FromModelVerticalAlignment(mVerticalAlignment);
            RaisePropertyChanged("TextVerticalAlignment");
            }

        private void updateFromModel_LabelText(string mText)
            {
            this._labelText = mText;
            RaisePropertyChanged("LabelText");
            }
        }
    }
