using Elsalix.Rooster.View.Windows.Property.Processing.DSP;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The RAD mic input's property window.
        /// </summary>
        partial void registerRadMicInputWindow()
        {
            _blockWindows["RadMicInputProperty_VM"] = vm => new RadMicInputWindow(vm);
        }
    }
}
