using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for SelectorLinkWindow.xaml
	/// </summary>
	public partial class SelectorLinkWindow : PropertyWindow
	{
		/// <summary>
		/// Holds no logic of its own; its content comes from the XAML and the PropertyWindow base.
		/// </summary>
		public SelectorLinkWindow()
		{
			this.InitializeComponent();
		}
	}
}
