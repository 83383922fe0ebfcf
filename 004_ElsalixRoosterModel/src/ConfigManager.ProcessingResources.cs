using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The processing resources of the configuration that the processing palette and paste
    /// check: paging stations, conferencing (AEC) units, the distributed program bus and delay
    /// channels. Their states are told as property changes when blocks or devices come and go.
    /// </summary>
    public partial class ConfigManager : INotifyPropertyChanged
    {
        #region Block type ids
        /// <summary>
        /// The block types the Model counts, in the designer's numbering of block types (its
        /// BLOCK_TYPE from 1000: this slice's own, the HAL's numbering not being in the slice).
        /// </summary>
        public const uint PAGER1_BLOCK_TYPE_ID = 1038;
        public const uint DELAY_SIMPLE_BLOCK_TYPE_ID = 1064;
        public const uint DELAY_DISTANCE_BLOCK_TYPE_ID = 1065;
        public const uint DELAY_VIDEO_BLOCK_TYPE_ID = 1066;
        public const uint VOICE_DETECT_BLOCK_TYPE_ID = 1072;
        public const uint DIST_PROG_BUS_BLOCK_TYPE_ID = 1077;
        public const uint PAGING_STATION_BLOCK_TYPE_ID = 1078;
        public const uint ROOM_COMBINE_PROCESSOR_BLOCK_TYPE_ID = 1094;
        public const uint ROOM_COMBINE_PROCESSOR_MM_BLOCK_TYPE_ID = 1102;
        public const uint EXP7X_AEC_BLOCK_TYPE_ID = 1110;
        public const uint ROOM_COMBINE_PROCESSOR_CONF_BLOCK_TYPE_ID = 1115;
        #endregion

        private PagingManager _pagingManager;
        private ConferenceManager _conferenceManager;
        private DistributedProgramManager _distributedProgramManager;

        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// The resource states are watched from the first handler on.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (_propertyChanged == null)
                {
                    Blocks.CollectionChanged += onResourcesChanged;
                    Devices.CollectionChanged += onResourcesChanged;
                }
                _propertyChanged += value;
            }
            remove { _propertyChanged -= value; }
        }

        public PagingManager PagingManager
        {
            get
            {
                if (_pagingManager == null)
                {
                    _pagingManager = new PagingManager(this);
                }
                return _pagingManager;
            }
        }

        public ConferenceManager ConferenceManager
        {
            get
            {
                if (_conferenceManager == null)
                {
                    _conferenceManager = new ConferenceManager(this);
                }
                return _conferenceManager;
            }
        }

        public DistributedProgramManager distributedProgramManager
        {
            get
            {
                if (_distributedProgramManager == null)
                {
                    _distributedProgramManager = new DistributedProgramManager(this);
                }
                return _distributedProgramManager;
            }
        }

        /// <summary>
        /// True while the configuration holds a distributed program bus block (it may hold one).
        /// </summary>
        public bool IsDistributedProgramBusPresent
        {
            get { return Blocks.Any(block => block.BlockTypeID == DIST_PROG_BUS_BLOCK_TYPE_ID); }
        }

        /// <summary>
        /// True while the delay and voice detection blocks use fewer delay channels (one each)
        /// than the configured HAL has.
        /// </summary>
        public bool CanAddDelayChannel
        {
            get
            {
                int used = Blocks.Count(block => block.BlockTypeID == DELAY_SIMPLE_BLOCK_TYPE_ID || block.BlockTypeID == DELAY_DISTANCE_BLOCK_TYPE_ID ||
                    block.BlockTypeID == DELAY_VIDEO_BLOCK_TYPE_ID || block.BlockTypeID == VOICE_DETECT_BLOCK_TYPE_ID);
                return used < MaxDelayChannelCount;
            }
        }

        /// <summary>
        /// The delay channels of the configured HAL's model.
        /// </summary>
        public int MaxDelayChannelCount
        {
            get
            {
                switch (ConfiguredHost == null ? 0 : (DeviceModel)ConfiguredHost.ModelID)
                {
                    case DeviceModel.HAL2: return 160;
                    case DeviceModel.HAL3:
                    case DeviceModel.HAL3s: return 80;
                    case DeviceModel.HAL4: return 8;
                    default: return 320;
                }
            }
        }

        private void onResourcesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("IsDistributedProgramBusPresent");
            RaisePropertyChanged("CanAddDelayChannel");
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
