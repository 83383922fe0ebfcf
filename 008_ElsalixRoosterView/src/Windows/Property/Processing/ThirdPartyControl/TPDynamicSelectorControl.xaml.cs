/*
 * Code-behind for a plain WPF user control that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.ThirdPartyControl
{
	/// <summary>
	/// Interaction logic for TPDynamicSelectorControl.xaml
	/// </summary>
	public partial class TPDynamicSelectorControl : UserControl
	{
		public TPDynamicSelectorControl()
		{
			this.InitializeComponent();
		}
	}
}
