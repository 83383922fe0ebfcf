/*
 * Code-behind that saves the palette panel width in user preferences and reports the layout
 * panel's size to the view model as Container. It also sets where the next property window opens
 * when a toolbar button is clicked. When the window closes, the view model shuts four child
 * dialogs unless the window is pinned.
 */
namespace Elsalix.Rooster.View.Windows.Property.Processing.WebControls
{
    using System.ComponentModel;
    using System.Windows;

    using Elsalix.Rooster.View.Managers;
    using Elsalix.Rooster.ViewModel.Utility;
    using static Elsalix.Rooster.ViewModel.VMLocator;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

    public partial class WebControlsWindow
    {
        private WebControlsProperty_VM _webControlsPropertyVM;

        /// <summary>
        /// Becomes true at the end of the first Loaded, so sizing that happens before the saved
        /// width is restored cannot overwrite the preference.
        /// </summary>
        private bool _loaded = false;

        #region Constructor

        public WebControlsWindow()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loaded == false)
            {
                this.webControlsPalettePanelWidth.Width = new GridLength(UserPrefsStatic.WebControlsPalettePanelWidth);

                this._webControlsPropertyVM = this.DataContext as WebControlsProperty_VM;
                if (this._webControlsPropertyVM != null)
                {
                    // Gives Container the panel's size at load; LayoutPanel_SizeChanged keeps it
                    // current afterwards.
                    this._webControlsPropertyVM.Container = new Size(this.layoutPanel.ActualWidth, this.layoutPanel.ActualHeight);
                }
                _loaded = true;
            }
        }

        private void PropertyWindow_Closing(object sender, CancelEventArgs e)
        {
            // A pinned window leaves its child dialogs open.
            if (this._webControlsPropertyVM != null && this.IsPinned == false)
            {
                this._webControlsPropertyVM.CloseConfigureUserAccessDialog();
                this._webControlsPropertyVM.CloseWebPageItemPropertyDialog();
                this._webControlsPropertyVM.CloseGenerateQRDialog();
                this._webControlsPropertyVM.CloseIPAddressDialog();
            }
        }

        private void Palette_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_loaded == true)
            {
                if (e.WidthChanged)
                {
                    UserPrefsStatic.WebControlsPalettePanelWidth = this.webControlsPalettePanelWidth.ActualWidth;
                }
            }
        }

        private void LayoutPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this._webControlsPropertyVM != null)
            {
                this._webControlsPropertyVM.Container = new Size(this.layoutPanel.ActualWidth, this.layoutPanel.ActualHeight);
            }
        }

        private void ToolbarButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;

            if (element != null)
            {
                // Puts the point one grid unit in from the element's left edge and half a grid
                // unit below its bottom, then converts it to screen coordinates. For example, with
                // a 24-high button and grid units of 8 and 4, the local point is (8, 28).
                Point point = element.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + element.ActualHeight));
                PropertyWinMessageManager.SetNextWindowPosition(point);
            }
        }

        private void ToolbarPageItemButton_Click(object sender, RoutedEventArgs e)
        {
            // Page item windows open at the saved top-left corner instead of at the button.
            PropertyWinMessageManager.SetNextWindowPosition(UserPrefsStatic.WebControlsPageItemPropWindowBounds.TopLeft);
        }

        #endregion
    }
}
