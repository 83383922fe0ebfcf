using System.Windows;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls {
    
    
    /// <summary>
    /// TitleNameControl_NoDeviceStatus
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class TitleNameControl_NoDeviceStatus : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        
        #line 42 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal Elsalix.Rooster.View.UserControls.HardwareControls.TitleNameControl_NoDeviceStatus UserControl;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.Controls.Grid LayoutRoot;
        
        #line default
        #line hidden
        
        
        #line 52 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualStateGroup Device_State;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualState DEFAULT;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualState PLAIN;
        
        #line default
        #line hidden
        
        
        #line 59 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualStateGroup UI_Selection_State;
        
        #line default
        #line hidden
        
        
        #line 62 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualState SELECTED_PRIMARY;
        
        #line default
        #line hidden
        
        
        #line 63 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.VisualState NORMAL;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.Controls.TextBlock txtPort;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal System.Windows.Shapes.Rectangle rectangle;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
        internal Elsalix.Rooster.View.UserControls.CommonControls.NameControl entryControl;
        
        #line default
        #line hidden
        
        #pragma warning restore 1591

        private bool _contentLoaded;

		public static readonly DependencyProperty UISelectionStateProperty =
            DependencyProperty.Register("UISelectionState", typeof(UI_SELECTION_STATE), typeof(TitleNameControl_NoDeviceStatus), new FrameworkPropertyMetadata(UI_SELECTION_STATE.NONE, new PropertyChangedCallback(OnUISelectionStateChanged)));
        
        private Elsalix.ElsalixFrame.MVVM.PropertyObserver<Elsalix.Rooster.ViewModel.HardwareWorkspace.Device_VM> _observer;
        private Elsalix.Rooster.ViewModel.HardwareWorkspace.Device_VM _deviceVM;

		public TitleNameControl_NoDeviceStatus() {
			this.InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			_deviceVM = (this.DataContext as Elsalix.Rooster.ViewModel.HardwareWorkspace.Port_VM).ConfiguredDeviceVM as Elsalix.Rooster.ViewModel.HardwareWorkspace.Device_VM;
			if (_deviceVM != null) {
				_observer = new Elsalix.ElsalixFrame.MVVM.PropertyObserver<Elsalix.Rooster.ViewModel.HardwareWorkspace.Device_VM>(_deviceVM)
					.RegisterHandler(
					n => n.NameSource,
					n=> { updateNameSource(); }
					);
				updateNameSource();
			}
		}

		public Elsalix.Rooster.ViewModel.Enums.UI_SELECTION_STATE UISelectionState {
			get {
				return ((Elsalix.Rooster.ViewModel.Enums.UI_SELECTION_STATE)(this.GetValue(UISelectionStateProperty)));
			}
			set {
				this.SetValue(UISelectionStateProperty, value);
			}
		}

		private static void OnUISelectionStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
			VisualStateManager.GoToState(source as TitleNameControl_NoDeviceStatus, e.NewValue.ToString(), true);
		}

		private void updateNameSource() {
			BindingOperations.ClearBinding(this.entryControl, DataContextProperty);
			var _binding = new Binding();
			_binding.Source = _deviceVM;
			BindingOperations.SetBinding(this.entryControl, DataContextProperty, _binding);
		}

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Halogen;component/usercontrols/hardwarecontrols/titlenamecontrol_nodevicestatus.xam" +
                    "l", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\UserControls\HardwareControls\TitleNameControl_NoDeviceStatus.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.UserControl = ((Elsalix.Rooster.View.UserControls.HardwareControls.TitleNameControl_NoDeviceStatus)(target));
            this.UserControl.Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
            return;
            case 2:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.Device_State = ((System.Windows.VisualStateGroup)(target));
            return;
            case 4:
            this.DEFAULT = ((System.Windows.VisualState)(target));
            return;
            case 5:
            this.PLAIN = ((System.Windows.VisualState)(target));
            return;
            case 6:
            this.UI_Selection_State = ((System.Windows.VisualStateGroup)(target));
            return;
            case 7:
            this.SELECTED_PRIMARY = ((System.Windows.VisualState)(target));
            return;
            case 8:
            this.NORMAL = ((System.Windows.VisualState)(target));
            return;
            case 9:
            this.txtPort = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.rectangle = ((System.Windows.Shapes.Rectangle)(target));
            return;
            case 11:
            this.entryControl = ((Elsalix.Rooster.View.UserControls.CommonControls.NameControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
