using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.DnD;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Interaction logic for WebPageWorkspaceControl.xaml
    /// </summary>
    public partial class WebPageWorkspaceControl : UserControl
    {
        private WebPageWorkspace_VM _webPageWorkspaceVM = null;

        private bool _loadedEventCalled = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public WebPageWorkspaceControl()
        {
            InitializeComponent();

            // Copy NameScope from UserControl to the Context Menu so we can reference context menu items by name
            //  in data binding
            NameScope.SetNameScope(_contextmenu, NameScope.GetNameScope(this));

            // Need to get notified when DataContext becomes available.
            this.Loaded += new RoutedEventHandler(WebPageWorkspaceControl_Loaded);
        }

        /// <summary>
        /// Handle Loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebPageWorkspaceControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first Loaded picks up the DataContext; DataContextChanged keeps the
            // reference current after that.
            if (_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;

            _webPageWorkspaceVM = this.DataContext as WebPageWorkspace_VM;
        }

        /// <summary>
        /// Handle DataContextChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // First remove delegate subscription, if any, from the current _webPageWorkspaceVM
            if (_webPageWorkspaceVM != null)
            {
                // Drops the handler from the old view model so it no longer scrolls this control
                // after the context has moved on.
                _webPageWorkspaceVM.ResetWorkspaceHandler = null;
            }

            _webPageWorkspaceVM = this.DataContext as WebPageWorkspace_VM;

            // Need to subscribe to delegate method within the WebPageWorkspace_VM when it becomes available.
            if (_webPageWorkspaceVM != null)
            {
                // Assigns instead of adding, so this control is the only reset handler the view
                // model holds.
                _webPageWorkspaceVM.ResetWorkspaceHandler = this.HandleResetWorkspace;
            }
        }

        /// <summary>
        /// Handle the reset of WorkspaceControl.
        /// </summary>
        private void HandleResetWorkspace()
        {
            // Scrolls the nearest ScrollViewer above the grid back to the top-left; without one it
            // does nothing.
            ScrollViewer sv = _gridBase.GetVisualAncestor<ScrollViewer>();

            if (sv != null)
            {
                sv.ScrollToHome();
            }
        }
    }
}
