using System;
using System.Collections.Generic;
using System.Windows;

using Elsalix.Rooster.View.Windows.Property.Processing.DSP;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The DSP blocks' property windows, by the type name of the block's property VM.
        /// </summary>
        private readonly Dictionary<string, Func<BaseDSPBlockProperty_VM, Window>> _blockWindows = new Dictionary<string, Func<BaseDSPBlockProperty_VM, Window>>();

        /// <summary>
        /// The DSP blocks' property windows, opened with a block's property VM (on either
        /// messenger) and closed with their block.
        /// </summary>
        partial void registerBlockWindows(Framework_VM main)
        {
            _blockWindows["HalAnalogOutputProperty_VM"] = vm => new HalAnalogOutputWindow(vm);
            registerRadMicInputWindow();

            register(main.UIMessenger, "Show Block Properties", blockWindow);
            register(main.PropertyWinMessenger, "Show Block Properties", blockWindow);
            registerClose(main.PropertyWinMessenger, "Close DSPBlock Window", "Show Block Properties");
        }

        partial void registerRadMicInputWindow();

        /// <summary>
        /// A DSP block's property window, by its property VM (the payload's, else the block's).
        /// </summary>
        private Window blockWindow(MessagingPayload payload)
        {
            if (payload == null)
            {
                return null;
            }
            Func<BaseDSPBlockProperty_VM, Window> createWindow;
            BaseDSPBlockProperty_VM vm = payload.DataContext as BaseDSPBlockProperty_VM ?? (payload.Parameter as Block_VM)?.PropertyVM as BaseDSPBlockProperty_VM;
            return vm != null && _blockWindows.TryGetValue(vm.GetType().Name, out createWindow) ? createWindow(vm) : null;
        }
    }
}
