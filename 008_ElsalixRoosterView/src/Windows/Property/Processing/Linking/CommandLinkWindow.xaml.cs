using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for CommandLinkWindow.xaml
	/// </summary>
	public partial class CommandLinkWindow : PropertyWindow
	{
		/// <summary>
		/// Holds no logic of its own; its content comes from the XAML and the PropertyWindow base.
		/// </summary>
		public CommandLinkWindow()
		{
			this.InitializeComponent();
		}
	}
}
