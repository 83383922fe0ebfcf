namespace Elsalix.Rooster.View.UserControls.HardwareControls {
    
    
    /// <summary>
    /// ConnectTubeControl
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ConnectTubeControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        
        #line 35 "..\..\..\..\..\UserControls\HardwareControls\ConnectTubeControl.xaml"
        internal Elsalix.Rooster.View.UserControls.HardwareControls.ConnectTubeControl UserControl;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\..\..\UserControls\HardwareControls\ConnectTubeControl.xaml"
        internal System.Windows.Controls.Grid LayoutRoot;
        
        #line default
        #line hidden
        
        #pragma warning restore 1591

        private bool _contentLoaded;
        
		public ConnectTubeControl() {
			this.InitializeComponent();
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
            System.Uri resourceLocater = new System.Uri("/Halogen;component/usercontrols/hardwarecontrols/connecttubecontrol.xaml" +
                    "", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\UserControls\HardwareControls\ConnectTubeControl.xaml"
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
            this.UserControl = ((Elsalix.Rooster.View.UserControls.HardwareControls.ConnectTubeControl)(target));
            return;
            case 2:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
