/*
 * Code-behind for the workspace label properties panel, forwarding alignment button clicks and
 * text edits to a WorkspaceLabelPageItem_VM. The view model is read from DataContext when the
 * control loads and is cached; before that, or if DataContext is some other type, every alignment
 * handler does nothing. The label text box's binding expression is captured in the constructor and
 * pushed to its source on Return and on loss of keyboard focus.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

    /// <summary>
    /// Interaction logic for WorkspaceLabelPropertiesControl.xaml
    /// </summary>
    public partial class WorkspaceLabelPropertiesControl : UserControl
    {
        #region Members

        /// <summary>
        /// Captured once, after InitializeComponent has assigned _textBoxLabeltext; it is null if
        /// the text box has no binding on its Text property.
        /// </summary>
        private readonly BindingExpression _textBoxLabelTextBindExp;
        /// <summary>
        /// Null until Loaded runs; a DataContext assigned after that point is not picked up here.
        /// </summary>
        private WorkspaceLabelPageItem_VM _workspaceLabelPageItemVM;
        private bool _loadedEventCalled;

        #endregion

        #region Constructor

        public WorkspaceLabelPropertiesControl()
        {
            InitializeComponent();

            _textBoxLabelTextBindExp = _textBoxLabeltext.GetBindingExpression(TextBox.TextProperty);

            Loaded += WorkspaceLabelWindow_Loaded;

        } // WorkspaceLabelPropertiesControl() Constructor

        #endregion

        #region Event Handlers

        private void WorkspaceLabelWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Do not load twice
            if (_loadedEventCalled)
            {
                return;
            }

            _workspaceLabelPageItemVM = DataContext as WorkspaceLabelPageItem_VM;

        } // WorkspaceLabelWindow_Loaded()


        /// <summary>
        /// Each of the six alignment handlers writes one fixed enum value to the cached view model;
        /// the vertical Center button maps to MIDDLE, and the others map to the value of the same
        /// name.
        /// </summary>
        private void _checkbuttonHorzAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextHorizontalAlignment = 
                    WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.LEFT;
            }
        } // _checkbuttonHorzAlignLeft()

        private void _checkbuttonHorzAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextHorizontalAlignment =
                    WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.CENTER;
            }
        } // _checkbuttonHorzAlignCenter()

        private void _checkbuttonHorzAlignRight_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextHorizontalAlignment =
                    WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.RIGHT;
            }
        } // _checkbuttonHorzAlignRight()


        private void _checkbuttonVertAlignTop_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextVerticalAlignment =
                    WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.TOP;
            }
        } // _checkbuttonVertAlignTop()

        private void _checkbuttonVertAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextVerticalAlignment =
                    WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.MIDDLE;
            }
        } // _checkbuttonVertAlignCenter()

        private void _checkbuttonVertAlignBottom_Click(object sender, RoutedEventArgs e)
        {
            if (_workspaceLabelPageItemVM != null)
            {
                _workspaceLabelPageItemVM.TextVerticalAlignment =
                    WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.BOTTOM;
            }
        } // _checkbuttonVertAlignBottom()


        /// <summary>
        /// Only Return pushes the text immediately; the key is not marked handled, so it still
        /// reaches the text box.
        /// </summary>
        private void _textBoxLabelText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _textBoxLabelTextBindExp.UpdateSource();    
            }

        } // _textBoxLabelText_PreviewKeyDown()

        /// <summary>
        /// Pushing on focus loss as well means an edit reaches the view model even when the user
        /// clicks away without pressing Return.
        /// </summary>
        private void _textBoxLabelText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _textBoxLabelTextBindExp.UpdateSource();
        } // _textBoxLabelText_LostKeyboardFocus()

        #endregion
    } // class WorkspaceLabelPropertiesControl
    
} // namespace
