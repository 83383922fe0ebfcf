namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows;
    using System.Windows.Controls;


    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;


    /// <summary>
    /// Interaction logic for SeparatorControl.xaml
    /// </summary>
    public partial class SeparatorControl : WebControlBase
    {
        #region [Declarations]

        // Hack: a bit hacky attempt to remedy the Loaded/Unloaded events being called multiple times.
        private SeparatorPageItem_VM _separatorPageItemVM;
        bool _loadedEventCalled;

        #endregion [Declarations]


        #region [Construction Destruction]

        public SeparatorControl() {    InitializeComponent();    }

        #endregion [Construction Destruction]



        #region [Event Handlers - UserControl]

        /// <summary>
        /// Later Loaded calls return at once, so the view model is captured only from the first
        /// load and a DataContext changed afterwards is not picked up here.
        /// </summary>
        private void SeparatorControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Hack: a bit hacky attempt to remedy the Loaded/Unloaded events being called multiple times.
            if (_loadedEventCalled) return;
            _loadedEventCalled = true;
            // Yields null when the DataContext is not a SeparatorPageItem_VM, and that null is
            // still handed to WebPageItemVM.
            _separatorPageItemVM = this.DataContext as SeparatorPageItem_VM;
            WebPageItemVM = _separatorPageItemVM;
        }

        #endregion [Event Handlers - UserControl]
    }
}
