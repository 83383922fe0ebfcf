/*
 * Pushes the label text box's edits to its bound source when Return is pressed or keyboard focus
 * leaves the box. It does this through the binding expression captured once after the XAML loads.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.CodeDom.Compiler;
using System.Windows.Markup; 
using System.Windows;
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Interaction logic for PageLinkPropertiesControl.xaml
    /// </summary>
    public partial class PageLinkPropertiesControl : UserControl
    {
        private BindingExpression _textBoxLabelTextBindExp;
        #region constructor
        public PageLinkPropertiesControl()
        {
            InitializeComponent();
            // Captured after InitializeComponent, because the named text box and its binding exist
            // only after that call.
            _textBoxLabelTextBindExp = _textBoxLabelText.GetBindingExpression(TextBox.TextProperty);

        }
        #endregion constructor
        private void _textBoxLabelText_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return commits at once, without waiting for focus to move elsewhere.
            if (e.Key == System.Windows.Input.Key.Return)
                _textBoxLabelTextBindExp.UpdateSource();
        }

        private void _textBoxLabelText_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            _textBoxLabelTextBindExp.UpdateSource();
        }


       
    }
}
