/*
 * Binds the name editor of the DR1 property panel to the first control item of the digital remote
 * device view model. The binding is made once, on the first load, and only when the DataContext is
 * a DR1Property_VM.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
	/// <summary>
	/// Interaction logic for DR1ModeControl.xaml
	/// </summary>
	public partial class DR1ModeControl : UserControl
	{
        #region Fields

        private bool _loadedEventCalled;
        #endregion

        #region Constructor
        public DR1ModeControl()
		{
			this.InitializeComponent();
            Loaded += DR1ModeControl_Loaded;
        }
        #endregion

        #region Event Handlers
        private void DR1ModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree, and the flag
            // keeps the binding from being rebuilt each time.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            var viewModel = DataContext as DR1Property_VM;
            if (viewModel != null)
            {
                // Sets the data context to the corresponding control in the list 
                var bindingNameControl = new Binding
                {
                    Source = (viewModel.DeviceVM as DigitalRemote_VM).ControlItemList[0],
                };
                // A binding with a Source and no Path gives the name control the item object
                // itself as its DataContext.
                BindingOperations.SetBinding(_nameControl, NameControl.DataContextProperty, bindingNameControl);
            }
        }
        #endregion
    }
}
