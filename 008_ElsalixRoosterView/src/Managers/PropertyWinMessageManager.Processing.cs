using System.Windows;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.View.UserControls.PresetControls;
using Elsalix.Rooster.View.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The processing's windows: the DSP blocks' property windows (closed with their block)
        /// and the presets panel.
        /// </summary>
        partial void registerProcessingWindows(Framework_VM main)
        {
            register(main.UIMessenger, "Show Block Properties", blockWindow);
            register(main.PropertyWinMessenger, "Show Block Properties", blockWindow);
            registerClose(main.PropertyWinMessenger, "Close DSPBlock Window", "Show Block Properties");

            register(main.PropertyWinMessenger, "Presets Window", payload => hostWindow("Presets", new PresetControl()));
        }

        /// <summary>
        /// A DSP block's property window, by its property VM (the payload's, else the block's).
        /// </summary>
        private Window blockWindow(MessagingPayload payload)
        {
            if (payload == null)
            {
                return null;
            }
            BaseDSPBlockProperty_VM vm = payload.DataContext as BaseDSPBlockProperty_VM ?? (payload.Parameter as Block_VM)?.PropertyVM;
            if (vm is HalAnalogOutputProperty_VM)
            {
                return new HalAnalogOutputWindow(vm);
            }
            if (vm is RadMicInputProperty_VM)
            {
                return new RadMicInputWindow(vm);
            }
            return null;
        }
    }
}
