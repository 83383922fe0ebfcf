using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for LevelLinkWindow.xaml
	/// </summary>
	public partial class LevelLinkWindow : PropertyWindow
	{
		/// <summary>
		/// Holds no logic of its own; its content comes entirely from the XAML and base class.
		/// </summary>
		public LevelLinkWindow()
		{
			this.InitializeComponent();
		}
	}
}
