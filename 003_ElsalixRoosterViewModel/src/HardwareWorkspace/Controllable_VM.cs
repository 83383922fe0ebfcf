using GalaSoft.MvvmLight;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// Base of the view models of what can be linked and put in presets: it holds the
    /// controllable parameter.
    /// </summary>
    public class Controllable_VM : ViewModelBase
    {
        public Controllable_VM(IControllable controllable)
        {
            Controllable = controllable;
        }

        public IControllable Controllable { get; private set; }
    }
}
