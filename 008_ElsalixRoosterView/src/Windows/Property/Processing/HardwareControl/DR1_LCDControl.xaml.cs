using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    ///
    /// This is used to only show the DR1 LCD Controls
    /// 
    public partial class DR1_LCDControl : UserControl
    {
        private DR1ControlProperty_VM _controlPropertyVM = null;

        public DR1_LCDControl()
        {
            InitializeComponent();
            DataContextChanged += DR1_LCDControl_DataContextChanged;

        }
 
        /// <summary>
        /// When the context changes, setup the others
        /// </summary>
        private void DR1_LCDControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DR1 remote has no modes, so only the top-level display is bound, with no selector
            // or list.
            _controlPropertyVM = DataContext as DR1ControlProperty_VM;

            // By default DR1 always uses the base display of control0 - but check to make sure we don't break at design time when we get a null pointer
            if (_controlPropertyVM == null)
                return;

            // Relies on ControlItemList having an item at the PAGE index.
            _topLevelControl.DataContext = _controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.PAGE];
        }
    }
}
