

using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP {
    /// <summary>
    /// Interaction logic for HalAnalogOutputWindow.xaml
    /// </summary>
    public partial class HalAnalogOutputWindow : DSPPropertyWindow {

        public HalAnalogOutputWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
            : base(baseDSPBlockPropertyVM) {
            InitializeComponent();
        }

        /// <summary>
        /// Override the function in the base class so that the meters are only enabled in normal mode.
        /// </summary>
        public override void ModeChanging(WINDOW_MODE windowMode) {
            // With another DataContext type this does nothing. The base ModeChanging is not
            // called.
            HalAnalogOutputProperty_VM vm = DataContext as HalAnalogOutputProperty_VM;
            if (vm != null) {
                // Meters run only in NORMAL mode, and any other mode switches them off.
                vm.EnableMeters(windowMode == WINDOW_MODE.NORMAL ? true : false);
            }
        }
    }
}
