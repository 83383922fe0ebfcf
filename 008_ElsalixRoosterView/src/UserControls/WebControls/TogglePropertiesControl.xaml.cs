/*
 * Holds binding expressions for the off and on text boxes. Each box's text goes to its bound
 * source when Return is pressed in it or when it loses keyboard focus. The two handler pairs
 * mirror each other, one pair per box.
 */
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows;
namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public partial class TogglePropertiesControl : System.Windows.Controls.UserControl
	{
		private BindingExpression _textBoxOffTextBindExp;

		private BindingExpression _textBoxOnTextBindExp;

		public TogglePropertiesControl()
		{
			this.InitializeComponent();
			// Both expressions are read after InitializeComponent, which creates the named boxes.
			this._textBoxOffTextBindExp = this._textBoxOffText.GetBindingExpression(TextBox.TextProperty);
			this._textBoxOnTextBindExp = this._textBoxOnText.GetBindingExpression(TextBox.TextProperty);
		}

		private void _textBoxOffText_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				this._textBoxOffTextBindExp.UpdateSource();
			}
		}

		private void _textBoxOffText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this._textBoxOffTextBindExp.UpdateSource();
		}

		private void _textBoxOnText_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				this._textBoxOnTextBindExp.UpdateSource();
			}
		}

		private void _textBoxOnText_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this._textBoxOnTextBindExp.UpdateSource();
		}
	}
}
