using System.Collections.Specialized;
using System.Linq;

using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's conferencing: each EXP7X expansion unit carries one echo canceller,
    /// which an AEC block of the processing takes.
    /// </summary>
    public class ConferenceManager : ObservableObject
    {
        private readonly ConfigManager _configMgr;
        private int _unusedAECCount;

        internal ConferenceManager(ConfigManager configMgr) : base(true)
        {
            _configMgr = configMgr;
            update(null, null);
            configMgr.Blocks.CollectionChanged += update;
            configMgr.Devices.CollectionChanged += update;
        }

        /// <summary>
        /// The echo cancellers of the configuration's EXP7X units that no AEC block takes.
        /// </summary>
        public int UnusedAECCount
        {
            get { return _unusedAECCount; }
            private set
            {
                if (value != _unusedAECCount)
                {
                    _unusedAECCount = value;
                    RaisePropertyChanged("UnusedAECCount");
                }
            }
        }

        private void update(object sender, NotifyCollectionChangedEventArgs e)
        {
            int units = _configMgr.Devices.Count(device => device.ModelID == (uint)DeviceModel.EXP7X);
            int used = _configMgr.Blocks.Count(block => block.BlockTypeID == ConfigManager.EXP7X_AEC_BLOCK_TYPE_ID);
            UnusedAECCount = System.Math.Max(0, units - used);
        }
    }
}
