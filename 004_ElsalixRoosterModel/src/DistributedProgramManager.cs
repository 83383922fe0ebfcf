/*
 * Keeps CanAddDPB current: it is true only while the configuration has a configured host and no
 * distributed program bus. It is recomputed whenever the configuration's blocks or devices
 * collections change.
 */
using System.Collections.Specialized;

using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's distributed program bus: one may be added while a HAL is configured,
    /// and only one.
    /// </summary>
    public class DistributedProgramManager : ObservableObject
    {
        private readonly ConfigManager _configMgr;
        private bool _canAddDPB;

        internal DistributedProgramManager(ConfigManager configMgr) : base(true)
        {
            _configMgr = configMgr;
            // Computes the starting value before subscribing, since no collection event reports
            // the state at construction.
            update(null, null);
            configMgr.Blocks.CollectionChanged += update;
            configMgr.Devices.CollectionChanged += update;
        }

        public bool CanAddDPB
        {
            get { return _canAddDPB; }
            private set
            {
                if (value != _canAddDPB)
                {
                    _canAddDPB = value;
                    RaisePropertyChanged("CanAddDPB");
                }
            }
        }

        private void update(object sender, NotifyCollectionChangedEventArgs e)
        {
            CanAddDPB = _configMgr.ConfiguredHost != null && !_configMgr.IsDistributedProgramBusPresent;
        }
    }
}
