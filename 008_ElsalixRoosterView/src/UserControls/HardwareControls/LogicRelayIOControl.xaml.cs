/*
 * Shows one port's configured device and offers its property window. On the first Loaded event it
 * takes ConfiguredDeviceVM from the Port_VM DataContext and picks a visual state from the audio
 * channel's direction or the device's model. For Device_VM it also sets the type title text and
 * puts a Properties item and a separator at the top of the context menu. A double-click on the
 * panel and the opening of the context menu both set the screen point where the next property
 * window will appear.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for LogicRelayIOControl.xaml
    /// </summary>
    public partial class LogicRelayIOControl : UserControl
    {
        #region Private Fields
        /// <summary>
        /// Null until the first Loaded event; the mouse handler's is-check is false while it is
        /// null.
        /// </summary>
        private BaseDevice_VM _baseDeviceVM;
        /// <summary>
        /// Loaded can fire more than once for the same control; this flag keeps the menu item and
        /// separator from being inserted again.
        /// </summary>
        private bool _loadedEventCalled = false;
        #endregion Private Fields

        #region Constructor
        public LogicRelayIOControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(LogicRelayIOControl_Loaded);
        }
        #endregion
   
        #region Handlers
        private void LogicRelayIOControl_Loaded(Object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
                return;

            _loadedEventCalled = true;

            // The DataContext must be a Port_VM when Loaded fires; any other type yields null here
            // and the property access throws.
            _baseDeviceVM = (DataContext as Port_VM).ConfiguredDeviceVM;

            // Audio channels get only a direction state: no title text and no Properties menu
            // item.
            if (_baseDeviceVM is AudioChannel_VM)
            {
                VisualStateManager.GoToState(this, ((_baseDeviceVM as AudioChannel_VM).Direction).ToString(), true);
            }
            else if (_baseDeviceVM is Device_VM)
            {
                // The state name is the model's enum name. Models other than the four below keep
                // whatever title text the markup gives.
                VisualStateManager.GoToState(this, ((_baseDeviceVM as Device_VM).Model).ToString(), true);

                if((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.LogicIn)
                    gridTypeTitle.txtControlType.Text = SH.Get("String.Hardware.LogicIn");

                else if((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.RelayOut)
                    gridTypeTitle.txtControlType.Text = SH.Get("String.Hardware.RelayOut");

                else if((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.IR)
                    gridTypeTitle.txtControlType.Text = SH.Get("String.Hardware.IR");

                else if((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.LogicOut)
                    gridTypeTitle.txtControlType.Text = SH.Get("String.Hardware.LogicOut");

                ////////////////////////////////////////////////////////////////////
                // Setup our property context menu item and add to our context menu
                ////////////////////////////////////////////////////////////////////

                MenuItem _menuitemProperties = new MenuItem();

                // CommandParameter hands this device to the command when the item is clicked.
                _menuitemProperties.Header = SH.Get("String.Hardware.Command.OpenProperties");
                _menuitemProperties.Command = VMLocator.ConfigurationStatic.HardwareWorkspaceVM.ShowModelProperties;
                _menuitemProperties.CommandParameter = _baseDeviceVM;
                _menuitemProperties.Icon = (ImageSource)RH.Get("Image.ContextMenu.ShowProperties");

                // Index 0 then 1 puts Properties first and the separator right under it, above any
                // items defined in the markup.
                contextMenu.Items.Insert(0, _menuitemProperties);

                Separator _separatorPropertiesTop = new Separator();
                _separatorPropertiesTop.Style = (Style)RH.Get("RFUI.Style.Separator");

                contextMenu.Items.Insert(1, _separatorPropertiesTop);
            }
        }


        private void stackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 only on the second click of a double-click. Audio channels fail the
            // Device_VM check and are ignored.
            if(e.ClickCount == 2 && _baseDeviceVM is Device_VM)
                if(((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.LogicIn)
                    || ((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.RelayOut)
                    || ((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.LogicOut)
                    || ((_baseDeviceVM as Device_VM).Model == DEVICE_MODEL.IR))
                {
                    // The point is one grid unit in from the left and half a grid unit below the
                    // title grid's bottom edge, converted to screen coordinates. Example: with
                    // GetGridUnits 8, GetGridUnits_Half 4 and ActualHeight 24, the local point is
                    // (8, 28).
                    Point point = gridTypeTitle.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + gridTypeTitle.ActualHeight));

                    // The position is stored before the command runs, so it is already set when
                    // the properties are shown.
                    PropertyWinMessageManager.SetNextWindowPosition(point);

                    VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(_baseDeviceVM);
                }

        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Computes the same point as the double-click path, so a window opened from the menu
            // lands in the same place.
            Point point = gridTypeTitle.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half() + gridTypeTitle.ActualHeight));

            PropertyWinMessageManager.SetNextWindowPosition(point);
        }
        #endregion Handlers
    }
}
