/*
 * Code-behind for the boolean link property window; it only builds its XAML-defined content
 * through InitializeComponent.
 */
using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for BooleanLinkWindow.xaml
	/// </summary>
	public partial class BooleanLinkWindow : PropertyWindow
	{
		#region Constructor
		public BooleanLinkWindow()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}
