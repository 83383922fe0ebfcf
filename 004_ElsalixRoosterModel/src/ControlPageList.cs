using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The control pages a device or user is linked to.
    /// </summary>
    public class ControlPageList : ElsalixObservableCollection<ControlPage>
    {
        private ConfigManager _configMgr;

        public ControlPageList(ConfigManager configMgr)
        {
            _configMgr = configMgr;
        }
    }
}
