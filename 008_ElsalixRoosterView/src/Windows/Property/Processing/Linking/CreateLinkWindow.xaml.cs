using System.Windows;
using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for CreateLinkWindow.xaml
	/// </summary>
	public partial class CreateLinkWindow : OperationWindow
	{
		#region Constructor
		public CreateLinkWindow()
		{
			this.InitializeComponent();
			// Fixed size; both OK and Cancel close the dialog through the same handler (OK's
			// bound command, run after its Click, makes the link).
			this.IsResizable = false;
		}
		#endregion

		#region Button Methods
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
