/*
 * Fills the hardware control window table, keyed by the control VM's runtime type name, and
 * listens for the token that opens a remote's control window and for the two tokens that close it.
 */
using System;
using System.Windows;

using Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The remotes' hardware control windows, closed with their remote or control item: DR2's
        /// and DR3's own, the generic one for the others (PropertyWinMessageManager.HardwareControlWindow.cs).
        /// </summary>
        partial void registerHardwareControlWindows(Framework_VM main)
        {
            _hardwareControlWindows["DR2ControlProperty_VM"] = vm => new DR2_HardwareControlWindow(vm as DR2ControlProperty_VM);
            _hardwareControlWindows["DR3ControlProperty_VM"] = vm => new DR3_HardwareControlWindow(vm as DR3ControlProperty_VM);
            registerGenericHardwareControlWindow();

            // A second request for a VM whose window is already open brings that window forward
            // instead of opening another.
            register(main.PropertyWinMessenger, "Hardware Control Window", hardwareControlWindow);
            // Either close token closes the windows opened for the payload's device or its control
            // VM, or all of them when the payload carries neither.
            registerClose(main.PropertyWinMessenger, "Close Device Controls Window", "Hardware Control Window");
            registerClose(main.PropertyWinMessenger, "Close Hardware Control Window", "Hardware Control Window");
        }

        partial void registerGenericHardwareControlWindow();

        private Window hardwareControlWindow(MessagingPayload payload)
        {
            Func<object, Window> createWindow;
            object vm = payload == null ? null : payload.DataContext;
            // Only the exact runtime type name matches, so a subclass of a listed VM finds no
            // entry and nothing opens.
            return vm != null && _hardwareControlWindows.TryGetValue(vm.GetType().Name, out createWindow) ? createWindow(vm) : null;
        }
    }
}
