using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.BridaNix.Controls;
using Elsalix.BridaNix.Utilities;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for DR2_HardwareControlWindow.xaml
    /// </summary>
    public partial class DR2_HardwareControlWindow : PropertyWindow
    {
        private DR2ControlProperty_VM _propertyVM;
        private bool _loadedEventCalled;

        /// <summary>
        /// The view model becomes the DataContext before InitializeComponent, so bindings declared
        /// in the XAML resolve against it as soon as they are created.
        /// </summary>
        public DR2_HardwareControlWindow(DR2ControlProperty_VM hardwarePropertyVM)
        {
            _propertyVM = hardwarePropertyVM;
            this.DataContext = _propertyVM;

            InitializeComponent();
        }

        /// <summary>
        /// Loaded can fire again when the window is re-parented or re-shown; the flag lets one-time
        /// setup run only on the first call.
        /// </summary>
        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled) return;

            _loadedEventCalled = true;
        }

        /// <summary>
        /// Recomputes the Control and Display column widths whenever the list view is resized,
        /// keeping the other columns as they are.
        /// </summary>
        private void _listviewControls_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // resize the columns to fit the full listview
            double totalWidth = ControlHelper.ResizeListViewTwoColumns(_listviewControls, _listviewColumnControl, _listviewColumnDisplay, 90);

            // make the Control column 10% wider, and the Display column narrower to account for that increase
            _listviewColumnControl.Width = totalWidth * .55 * 2;
            // The two columns split twice the returned width 55 to 45; with a returned width of
            // 100 that is 110 and 90, still summing to twice the value.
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
