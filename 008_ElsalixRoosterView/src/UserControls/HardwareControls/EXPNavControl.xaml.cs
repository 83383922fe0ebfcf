/*
 * Code-behind for a navigation strip of hardware devices. When its data context becomes a
 * HardwareWorkspace_VM, it gives that workspace two edge-scroll view-models bound to the strip's
 * scroll viewer, one for the top (NORTH) and one for the bottom (SOUTH). It also scrolls to the
 * end whenever a device is appended to the top-level device list. Clicks on HAL or expansion items
 * make that device the visible top-level device, and expansion clicks first select the device's
 * port. A click on the bare grid deselects everything, and the delete button removes the device
 * from its expansion port.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for EXPNavControl.xaml
    /// </summary>
    public partial class EXPNavControl : UserControl
    {
        /// <summary>
        /// Cached data context, or null when the context is anything other than a
        /// HardwareWorkspace_VM; only the DataContextChanged handler reads it.
        /// </summary>
        private HardwareWorkspace_VM _hardwareWorkspaceVM = null;

        public EXPNavControl()
        {
            InitializeComponent();
            // The handler runs on every later DataContext assignment, so the workspace wiring is
            // redone each time the context changes.
            this.DataContextChanged += EXPNavControl_DataContextChanged;
        }

        void EXPNavControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast yields null for a context of another type, which skips all the wiring
            // below.
            this._hardwareWorkspaceVM = this.DataContext as HardwareWorkspace_VM;

            if (this._hardwareWorkspaceVM != null)
            {
                // Both edge-scroll view-models share one ScrollViewer and differ only in
                // direction, so the workspace can scroll the strip upward or downward from either
                // edge.
                this._hardwareWorkspaceVM.EXPNavEdgeScrollTopVM = new EXPNavEdgeScroll_VM(this._scrollViewer, MOVE_DIRECTION.NORTH);
                this._hardwareWorkspaceVM.EXPNavEdgeScrollBottomVM = new EXPNavEdgeScroll_VM(this._scrollViewer, MOVE_DIRECTION.SOUTH);

                // The handler is an anonymous delegate attached to the collection of the workspace
                // assigned at that moment.
                this._hardwareWorkspaceVM.TopLevelDevices.CollectionChanged += delegate(object o, NotifyCollectionChangedEventArgs args)
                {
                    // Only appends at the tail trigger scrolling. For example, after an add leaves
                    // Count at 5 with NewStartingIndex 4, the view scrolls to the end, but an
                    // insert at index 2 does not.
                    if (args.Action == NotifyCollectionChangedAction.Add &&
                        args.NewStartingIndex == this._hardwareWorkspaceVM.TopLevelDevices.Count - 1)
                    {
                        this._scrollViewer.ScrollToEnd();
                    }
                };
            }
        }

        private void gridEXPNav_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking empty space in the strip clears the workspace selection; item handlers
            // below set Handled to keep their clicks from counting as such a click.
            VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectionManager.DeselectAll();
        }

        protected void HALDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                Device_VM device = element.DataContext as Device_VM;
                if (device != null)
                {
                    // The device comes from the clicked element's DataContext, the item it was
                    // templated for; a sender without a Device_VM context changes nothing.
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SetVisibleTopLevelDevice(device);
                }
            }

            // Set even when no device was found, which stops the bubbling MouseLeftButtonDown from
            // reaching ordinary ancestor handlers such as the grid's deselect-all handler.
            e.Handled = true;
        }

        protected void EXPDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                Device_VM device = element.DataContext as Device_VM;
                if (device != null)
                {
                    // The port is selected through the workspace command before the device is made
                    // visible, so both the selection and the visible device follow one click.
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute(device.PortVM);
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SetVisibleTopLevelDevice(device);
                }
            }

            e.Handled = true;
        }

        private void DeleteEXP_OnClick(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                Device_VM device = element.DataContext as Device_VM;
                if (device != null)
                {
                    (device.PortVM as ExpansionPort_VM).RemoveDevice();
                }
            }

            // Marked handled so the click does not bubble further as a routed event.
            e.Handled = true;
        }
    }
}
