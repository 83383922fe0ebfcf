/*
 * Binds the relay output property panel's image and name controls to the first control item of the
 * relay device view model, and rebinds them whenever the device's control mode changes. On first
 * load it takes the device from the DataContext, binds once, then registers a property observer on
 * ControlMode that repeats the rebind.
 */
using Elsalix.Rooster.View.UserControls.CommonControls;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using Elsalix.Rooster.View.Converters;
	using Elsalix.Rooster.ViewModel.HardwareWorkspace;
	using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
    using Elsalix.ElsalixFrame.MVVM;

    /// <summary>
    /// Interaction logic for RelayOutModeControl.xaml
    /// </summary>
    public partial class RelayOutModeControl : UserControl
	{
		private Binding _bindingImage;
        private Binding _bindingName;
        private PropertyObserver<LogicRelayIO_VM> _observerMode;

	    private LogicRelayIO_VM _logicRelayIoVm;
      
        private bool _loadedEventCalled = false;
        public RelayOutModeControl()
        {
            InitializeComponent();
            this.Loaded += RelayOutModeControl_Loaded;
        }

        private void RelayOutModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again each time the control re-enters the visual tree; the flag
            // stops a second observer registration and a duplicate bind.
            if (_loadedEventCalled)
            {
                return;
            }

            _loadedEventCalled = true;

            RelayOutProperty_VM vm = this.DataContext as RelayOutProperty_VM;
            if(vm != null)
            {
                _logicRelayIoVm = vm.DeviceVM as LogicRelayIO_VM;
                ModeChanged(_logicRelayIoVm.ControlMode);
            
                _observerMode = new PropertyObserver<LogicRelayIO_VM>(_logicRelayIoVm).RegisterHandler(n => n.ControlMode, n =>{ ModeChanged(n.ControlMode);
                                                                                                                       });
            }
        }

        /// <summary>
        /// Each call binds to whatever item is first in ControlItemList at that moment, so the list
        /// must hold at least one item.
        /// </summary>
        private void ModeChanged(LOGICIN_CONTROL_MODE mode )
        {
            // No binding exists yet on the first call, so the clear is skipped then.
            if(_bindingImage != null)
            {
                BindingOperations.ClearBinding(_imageControl, Image.SourceProperty);
            }
            _bindingImage = new Binding();
            _bindingImage.Source = _logicRelayIoVm.ControlItemList[0];
            // ControlTypeToImage turns the item's Type property into the image source.
            _bindingImage.Converter = new ControlTypeToImage();
            _bindingImage.Path = new PropertyPath("Type");
            BindingOperations.SetBinding(_imageControl, Image.SourceProperty, _bindingImage);
            
            _bindingName = new Binding();
            _bindingName.Source = _logicRelayIoVm.ControlItemList[0];
            // The name control receives the item itself as its DataContext.
            BindingOperations.SetBinding(_nameControl, NameControl.DataContextProperty, _bindingName);
            
        }
	}
}
