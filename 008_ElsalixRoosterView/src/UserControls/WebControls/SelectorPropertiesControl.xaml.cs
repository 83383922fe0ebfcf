/*
 * Code-behind for the selector properties panel, whose constructor only loads the layout defined
 * in XAML.
 */
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
namespace Elsalix.Rooster.View.UserControls.WebControls
{
	public partial class SelectorPropertiesControl : System.Windows.Controls.UserControl
	{
		public SelectorPropertiesControl()
		{
			this.InitializeComponent();
		}
	}
}
