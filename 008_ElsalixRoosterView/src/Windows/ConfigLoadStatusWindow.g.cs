using System;
using System.Windows;

namespace Elsalix.Rooster.View.Windows {
    
    
    /// <summary>
    /// ConfigLoadStatusWindow
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ConfigLoadStatusWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        
        #line 12 "..\..\..\..\Windows\ConfigLoadStatusWindow.xaml"
        internal System.Windows.Controls.StackPanel LayoutRoot;
        
        #line default
        #line hidden
        
        
        #line 13 "..\..\..\..\Windows\ConfigLoadStatusWindow.xaml"
        internal System.Windows.Controls.TextBlock _textblockHeader;
        
        #line default
        #line hidden
        
        
        #line 14 "..\..\..\..\Windows\ConfigLoadStatusWindow.xaml"
        internal System.Windows.Controls.Border _borderBackground;
        
        #line default
        #line hidden
        
        
        #line 15 "..\..\..\..\Windows\ConfigLoadStatusWindow.xaml"
        internal System.Windows.Controls.Border _borderUsage;
        
        #line default
        #line hidden
        
        #pragma warning restore 1591

        private bool _contentLoaded;

        private const double _modelSteps = 10.0D;
        private const double _opsSteps = 9.0D;
        private Elsalix.ElsalixFrame.MVVM.PropertyObserver<Elsalix.Rooster.ViewModel.Configuration_VM> _presetObserver;
        private Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS _lastLoadStatus;
        

        public ConfigLoadStatusWindow() {
            this.InitializeComponent();

            this.Owner = Application.Current.MainWindow;

            this.setTitle(Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS.NOT_LOADING, true);
            this.Loaded += ConfigLoadStatusWindow_Loaded;
            this.Unloaded += ConfigLoadStatusWindow_Unloaded;

        }

        void ConfigLoadStatusWindow_Loaded(object sender, RoutedEventArgs e) {
            // initialize...
            this.loadStatusChanged(Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.LoadStatus);

            _presetObserver = new Elsalix.ElsalixFrame.MVVM.PropertyObserver<Elsalix.Rooster.ViewModel.Configuration_VM>(Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic)
                .RegisterHandler(
                n => n.LoadStatus,
                n => { loadStatusChanged(n.LoadStatus); }
                );

        }

        void ConfigLoadStatusWindow_Unloaded(object sender, RoutedEventArgs e) {
            _presetObserver.UnregisterHandler(n => n.LoadStatus);
        }

        private void loadStatusChanged(Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS loadStatus) {
            if (loadStatus == Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS.NOT_LOADING || loadStatus == Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS.OPERATION_COMPLETE) {
                // no sense...close
                this.Close();
                return;
            }

            this.setTitle(loadStatus, false);

            // calc new backing for border:
            double maxwidth = _borderBackground.ActualWidth - 2;
            double value = (double)loadStatus;
            double maximum = 19.0D;

            switch (Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.LoadType) {
                case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.APPLY:
                case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.DISCONNECT:
                    value -= _opsSteps;
                    maximum = _modelSteps;
                    break;
                case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.DEVICE_ADDED:
                    maximum = _modelSteps;
                    break;
            }

            double width = Math.Min(maxwidth, maxwidth * (value / maximum));

            this._borderUsage.Width = (width > 0) ? width : 0;

            // wait for done...
            Elsalix.BridaNix.Utilities.ControlHelper.WaitForPriority(System.Windows.Threading.DispatcherPriority.Background);

        }

        private void setTitle(Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS loadStatus, bool forceUpdate = false) {
            //title...display updating, otherwise the load type once updating is over (or when forced)...
            if (loadStatus == Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS.UPDATING_VIEWS) {
                this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Updating");
                this._textblockHeader.Text = this.Title;
            } else if (forceUpdate || this._lastLoadStatus == Elsalix.Rooster.ViewModel.Enums.LOAD_STATUS.UPDATING_VIEWS) {
                switch (Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.LoadType) {
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.NEW:
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.OPEN:
                        this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Open");
                        break;
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.APPLY:
                        this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Apply");
                        break;
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.LOAD:
                        this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Load");
                        break;
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.DEVICE_ADDED:
                        this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Connect");
                        break;
                    case Elsalix.Rooster.ViewModel.Enums.LOAD_TYPE.DISCONNECT:
                        this.Title = Elsalix.ElsalixFrame.Utilities.SH.Get("String.Framework.LoadStatus.Disconnect");
                        break;
                }
                this._textblockHeader.Text = this.Title;
            }

            // record status
            this._lastLoadStatus = loadStatus;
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
            System.Uri resourceLocater = new System.Uri("/Halogen;component/windows/configloadstatuswindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\Windows\ConfigLoadStatusWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LayoutRoot = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this._textblockHeader = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this._borderBackground = ((System.Windows.Controls.Border)(target));
            return;
            case 4:
            this._borderUsage = ((System.Windows.Controls.Border)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
