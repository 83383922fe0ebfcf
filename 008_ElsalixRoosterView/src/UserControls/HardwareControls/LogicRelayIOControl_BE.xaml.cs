/*
 * Picks a visual state for a logic or relay port element once, on first load, from the device
 * configured on its port: an audio channel's direction or a device's model, by name.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for LogicRelayIOControl_BE.xaml
    /// </summary>
    public partial class LogicRelayIOControl_BE : UserControl
    {

       BaseDevice_VM _baseDeviceVM;
       bool _loadedEventCalled;


        public LogicRelayIOControl_BE()
        {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(LogicRelayIOControl_BE_Loaded);
        }

        void LogicRelayIOControl_BE_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree; the flag
            // keeps the state from being chosen a second time.
            if (_loadedEventCalled == true)
                return;
            else
                _loadedEventCalled = true;

            // Expects DataContext to be a Port_VM by load time; anything else makes the member
            // access throw.
            _baseDeviceVM = (this.DataContext as Port_VM).ConfiguredDeviceVM;

            // If the device is neither type, no state is set.
            if (_baseDeviceVM is AudioChannel_VM)
            {
                VisualStateManager.GoToState(this, (_baseDeviceVM as AudioChannel_VM).Direction.ToString(), true);
            }
            else if (_baseDeviceVM is Device_VM)
            {
                VisualStateManager.GoToState(this, (_baseDeviceVM as Device_VM).Model.ToString(), true);
            }
        }
    }
}
