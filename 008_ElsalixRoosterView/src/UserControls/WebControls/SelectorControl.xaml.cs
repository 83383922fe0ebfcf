/*
 * Code-behind that only loads the selector control's XAML content.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public partial class SelectorControl : System.Windows.Controls.UserControl
	{
		public SelectorControl()
		{
			this.InitializeComponent();
		}
	}
}
