using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for DR3_HardwareControlWindow.xaml
    /// </summary>
    public partial class DR3_HardwareControlWindow : PropertyWindow
    {
        /// <summary>
        /// Kept for the window's lifetime; it also serves as the DataContext that the XAML bindings
        /// use.
        /// </summary>
        private DR3ControlProperty_VM _propertyVM;
        private bool _loadedEventCalled;

        /// <summary>
        /// DataContext is set before InitializeComponent so bindings in the XAML resolve
        /// immediately.
        /// </summary>
        public DR3_HardwareControlWindow(DR3ControlProperty_VM hardwarePropertyVM)
        {
            _propertyVM = hardwarePropertyVM;
            this.DataContext = _propertyVM;

            InitializeComponent();
        }

        /// <summary>
        /// Guards one-time setup against repeated Loaded events.
        /// </summary>
        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled) return;

            _loadedEventCalled = true;
        }

        /// <summary>
        /// Keeps the Control and Display columns sized to the list view while the other columns
        /// keep their widths.
        /// </summary>
        private void _listviewControls_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // resize the columns to fit the full listview
            double totalWidth = ControlHelper.ResizeListViewTwoColumns(_listviewControls, _listviewColumnControl, _listviewColumnDisplay, 90);

            // make the Control column 10% wider, and the Display column narrower to account for that increase
            _listviewColumnControl.Width = totalWidth * .55 * 2;
            // The columns get 55% and 45% of twice the returned width; for 100 that is 110 and 90.
            _listviewColumnDisplay.Width = totalWidth * .45 * 2;
        }

        /// <summary>
        /// This will ensure that the arrow keys can be used to move through the fields after clicking on a move up / move down button 
        /// </summary>
        private void buttonControl_Click(object sender, RoutedEventArgs e)
        {
            // reset the focus to the ListView
            _listviewControls.Focus();
        }
    }
}
