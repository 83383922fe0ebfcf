using System.Collections.Specialized;
using System.Linq;

using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The configuration's paging stations: its paging station and pager blocks, kept in step
    /// with its blocks, and how many the HAL takes.
    /// </summary>
    public class PagingManager
    {
        private readonly ConfigManager _configMgr;

        internal PagingManager(ConfigManager configMgr)
        {
            _configMgr = configMgr;
            Stations = new ElsalixObservableCollection<Block>();
            update(null, null);
            configMgr.Blocks.CollectionChanged += update;
        }

        public ElsalixObservableCollection<Block> Stations { get; private set; }

        /// <summary>
        /// The paging sources of the configured HAL's model: a HAL4 has 4, the others 32.
        /// </summary>
        public int MaxPagingStationCount
        {
            get
            {
                return _configMgr.ConfiguredHost != null && _configMgr.ConfiguredHost.ModelID == (uint)DeviceModel.HAL4 ? 4 : 32;
            }
        }

        private void update(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Block station in Stations.ToArray())
            {
                if (!_configMgr.Blocks.Contains(station))
                {
                    Stations.Remove(station);
                }
            }
            foreach (Block block in _configMgr.Blocks)
            {
                if ((block.BlockTypeID == ConfigManager.PAGING_STATION_BLOCK_TYPE_ID || block.BlockTypeID == ConfigManager.PAGER1_BLOCK_TYPE_ID) &&
                    !Stations.Contains(block))
                {
                    Stations.Add(block);
                }
            }
        }
    }
}
