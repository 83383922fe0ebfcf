using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class LogoutButtonPropertiesControl : UserControl
    {
        /// <summary>
        /// Binding is declared with UpdateSourceTrigger=Explicit, so LabelText only changes when
        /// UpdateSource is called on this expression.
        /// </summary>
        BindingExpression _textBoxLabelTextBindExp = null;

        public LogoutButtonPropertiesControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since the TextBox and its binding exist only
            // once the XAML is loaded.
            _textBoxLabelTextBindExp = _textBoxLabeltext.GetBindingExpression(TextBox.TextProperty);
        }

        private void _textBoxLabelText_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Check whether the ENTER Key is pressed while focused inside the TextBox object.
            // PreviewKeyDown is called before the control consumes the ENTER key as a new line character.
            if (e.Key == Key.Return)
            {
                // Force the text being shown in the text box to be updated to the source.
                _textBoxLabelTextBindExp.UpdateSource();
                // We don't want to set e.Handled to true because we don't want to prevent calling of this event handler.
            }
        }

        /// <summary>
        /// Commits typed text when focus moves away without Enter, so edits are not lost on
        /// clicking elsewhere.
        /// </summary>
        private void _textBoxLabelText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Force the text being shown in the text box to be updated to the source when the focus is lost.
            _textBoxLabelTextBindExp.UpdateSource();
        }
    }
}
