/*
 * Code-behind that only loads the vertical separator's XAML content.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public partial class VerticalSeparatorControl : System.Windows.Controls.UserControl
	{
		public VerticalSeparatorControl()
		{
			this.InitializeComponent();
		}
	}
}
