/*
 * Code-behind that, on the control's first Loaded event, captures its DataContext as an image page
 * item view model and keeps it in a field.
 */
using System.Windows;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;


namespace Elsalix.Rooster.View.UserControls.WebControls
{
    public partial class ImageControl
    {
        private ImagePageItem_VM _imagePageItemVM = null;
        private  bool _loadedEventCalled = false;

        public ImageControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can be raised again when the control re-enters the visual tree; this flag
            // limits the capture to the first time, so later DataContext changes are not picked
            // up.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            _imagePageItemVM = this.DataContext as ImagePageItem_VM;
        }
    }
}
