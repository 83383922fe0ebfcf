/*
 * Rebuilds the expansion device visual inside a given StackPanel. The helper empties the panel and
 * prepares one-way bindings to the device view model. It then picks a control type by device model
 * and by whether the bird's-eye layout is wanted, and adds that single control. Models other than
 * the two handled leave the panel empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.UserControls.HardwareControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.HardwareControls
{
    static class HardwareControlHelper
    {
        #region public methods

        /// <summary>
        /// Clearing first lets repeated calls for the same panel replace the control instead of
        /// stacking several.
        /// </summary>
        public static void ConfiguredExpDeviceChanged(BaseDevice_VM deviceVM, StackPanel gridEXP, bool isBirdsEye)
        {
            // Clear the existing children, if any.
            gridEXP.Children.Clear();

            // Feeds the drag-and-drop highlight state of deviceVM to the control; OneWay means the
            // control never writes it back.
            Binding binding_UIDnDHighlightState = new Binding();
            binding_UIDnDHighlightState.Source = deviceVM;
            binding_UIDnDHighlightState.Path = new PropertyPath("UIDnDHighlightState");
            binding_UIDnDHighlightState.Mode = BindingMode.OneWay;

            Binding binding_DeviceStatus = new Binding();
            binding_DeviceStatus.Source = deviceVM;
            // The path runs from deviceVM through its port to the device configured on that port,
            // and DeviceStatusUiLevelConverter turns that status into the control's DeviceStatus
            // value.
            binding_DeviceStatus.Path = new PropertyPath("PortVM.ConfiguredDeviceVM.DeviceStatus");
            binding_DeviceStatus.Converter = new DeviceStatusUiLevelConverter();
            binding_DeviceStatus.Mode = BindingMode.OneWay;


            //EXP-0
            if ((deviceVM as Device_VM).Model == DEVICE_MODEL.HALOGEN0)
            {
                Exp0Control_BE controlExpansion_BE;
                if (isBirdsEye)
                {
                    controlExpansion_BE = new UserControls.HardwareControls.Exp0Control_BE();
                    // The port view model is the DataContext, so the control's own XAML bindings
                    // resolve against the port rather than the device.
                    controlExpansion_BE.DataContext = deviceVM.PortVM;
                    controlExpansion_BE.SetBinding(Exp0Control_BE.DeviceStatusProperty, binding_DeviceStatus);

                    gridEXP.Children.Add(controlExpansion_BE);
                }
                else
                {
                    var controlExpansion0 = new UserControls.HardwareControls.Exp0Control();
                    controlExpansion0.DataContext = deviceVM.PortVM;
                    controlExpansion0.SetBinding(Exp0Control.DeviceStatusProperty, binding_DeviceStatus);
                    controlExpansion0.SetBinding(Exp0Control.UIDnDHighlightStateProperty, binding_UIDnDHighlightState);

                    gridEXP.Children.Add(controlExpansion0);
                }
            }
            //EXP-1
            else if ((deviceVM as Device_VM).Model == DEVICE_MODEL.HALOGEN1)
            {
                Exp1Control_BE controlExpansion_BE;
                if (isBirdsEye)
                {
                    // Expansion-1 controls also take the expansion port view model through their
                    // constructor, read after casting deviceVM to ExpansionBase_VM.
                    controlExpansion_BE = new UserControls.HardwareControls.Exp1Control_BE(((deviceVM as ExpansionBase_VM).ExpansionPortVM));
                    controlExpansion_BE.DataContext = deviceVM.PortVM;
                    controlExpansion_BE.SetBinding(Exp1Control_BE.DeviceStatusProperty, binding_DeviceStatus);

                    gridEXP.Children.Add(controlExpansion_BE);
                }
                else
                {
                    var controlExpansion1 = new UserControls.HardwareControls.Exp1Control((deviceVM as ExpansionBase_VM).ExpansionPortVM);
                    controlExpansion1.DataContext = deviceVM.PortVM;
                    // This variant gets only the highlight binding, while the bird's-eye one above
                    // gets only the status binding.
                    controlExpansion1.SetBinding(Exp1Control.UIDnDHighlightStateProperty, binding_UIDnDHighlightState);

                    gridEXP.Children.Add(controlExpansion1);
                }
            }

        }

        #endregion public methods
    }
}
