/*
 * Code-behind for a PropertyWindow that clears the view model's reset-in-progress flag whenever
 * the window loads.
 */
namespace Elsalix.Rooster.View.Windows.Property.Processing.WebControls
{
    using System.Windows;
    using Elsalix.BridaNix.Controls;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

    /// <summary>
    /// WebControlsUserAccessWindow
    /// </summary>
    public partial class WebControlsUserAccessWindow : PropertyWindow
    {
        public WebControlsUserAccessWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// There is no run-once guard, so every Loaded clears the flag when the DataContext is a
        /// UserAccessProperty_VM; any other context is ignored.
        /// </summary>
        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            UserAccessProperty_VM viewModel = this.DataContext as UserAccessProperty_VM;
            if (viewModel != null)
            {
                viewModel.IsResetInProgress = false;
            }
        }
    }
}
