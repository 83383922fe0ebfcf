/*
 * Code-behind for a DSP property window that loads its markup and passes the window mode on to the
 * view model whenever the mode changes, so the view model can switch its meters to match.
 */
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.BridaNix.Controls;


namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// RadMicInputWindow.xaml 的交互逻辑
    /// </summary>
    public partial class RadMicInputWindow : DSPPropertyWindow
    {
        /// <summary>
        /// The view model goes to the base DSPPropertyWindow, and the markup loads only after that
        /// base constructor has run.
        /// </summary>
        public RadMicInputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM) : base(baseDSPBlockPropertyVM)
        {
            InitializeComponent();
        }
        
        //  MUST TURN ON THE METERS AT VM MODE CHANGE
        public override void ModeChanging(WINDOW_MODE windowMode) 
        {
            // The "as" cast gives null if DataContext is unset or is another view model type. In
            // that case the mode change is ignored and no meters are switched.
            RadMicInputProperty_VM radMicInputProperty_VM = DataContext as RadMicInputProperty_VM;
            if (radMicInputProperty_VM != null)
            {
                radMicInputProperty_VM.EnableMeters(windowMode);
            }
        }
    }
}
