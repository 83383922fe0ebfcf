using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A control page of the HAL's web server, and the devices whose controls it shows.
    /// </summary>
    public class ControlPage
    {
        private ElsalixObservableCollection<IControlPageDevice> _devices = new ElsalixObservableCollection<IControlPageDevice>();

        public ElsalixObservableCollection<IControlPageDevice> Devices
        {
            get { return _devices; }
        }
    }
}
