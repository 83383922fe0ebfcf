using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Windows.Property.Processing.DSP
{
    /// <summary>
    /// A DSP block's property window: its DataContext is the block's property VM.
    /// </summary>
    public class DSPPropertyWindow : PropertyWindow
    {
        public DSPPropertyWindow(BaseDSPBlockProperty_VM baseDSPBlockPropertyVM)
        {
            DataContext = baseDSPBlockPropertyVM;
        }
    }
}
