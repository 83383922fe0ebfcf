/*
 * Code-behind for the DR5 mode panel, which runs its Loaded setup only once and moves focus to the
 * list view when a control button is clicked.
 */
namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    using System.Windows;
    using System.Windows.Controls;
    using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

    /// <summary>
    /// Interaction logic for DR5ModeControl.xaml
    /// </summary>
    public partial class DR5ModeControl : UserControl
    {
        private bool _loadedEventCalled;


        public DR5ModeControl()
        {
            InitializeComponent();
            Loaded += DR5ModeControl_Loaded;
        }

        private void DR5ModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }

            // The flag is set first so that a repeated Loaded event returns early.
            _loadedEventCalled = true;

            var da = DataContext as DR5Property_VM;

        } // DR5ModeControl_Loaded()


        private void buttonControl_Click(object sender, RoutedEventArgs e)
        {
            _listview.Focus();
        }
    }
}
