/*
 * Models the host-processing block palette: a fixed set of categories, each holding palette
 * entries that users drag into the processing workspace. Each entry's IsEnabled and CursorType are
 * derived from its Type. Assigning ConfigManager or ProcessingWorkspaceVM picks the limit that
 * applies to that type, computes the state once, and subscribes to the model values involved so
 * the state follows later changes. While an entry is dragged, StartDrag and EndDrag toggle the
 * global drag flag and hide, then show, the property windows.
 */
using System.Collections.ObjectModel;

using GalaSoft.MvvmLight;

using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;

using Elsalix.BridaNix.DnD;
using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    /// <summary>
    /// A single draggable palette entry, which also serves as its own drag payload.
    /// </summary>
    public class ProcessingPalette_HostProcessing_Block_VM : ViewModelBase, IDragSource
    {
        /// <summary>
        /// Each observer is created only by the setter branch that handles the matching block type;
        /// the other branches set it to null.
        /// </summary>
        PropertyObserver<ConfigManager> _observerConfigManager = null;
        PropertyObserver<DistributedProgramManager> _observerDPManager = null;
        PropertyObserver<ConferenceManager> _observerConfManager = null;
        PropertyObserver<ProcessingWorkspace_VM> _observerProcessingWorkspace = null;

        private ProcessingWorkspace_VM _processingWorkspaceVM;
        public ProcessingWorkspace_VM ProcessingWorkspaceVM
        {
            // Only the three room-combine processor types depend on the workspace, and they are
            // enabled while it reports being under its room-processor limit. Other types keep
            // their current IsEnabled, and a null workspace resets it to true.
            set
            {
                _processingWorkspaceVM = value;
                if (_processingWorkspaceVM != null)
                {
                    // Handle the ProcessingWorkspace block state
                    if (_type == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR || _type == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_MM || _type == BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF)
                    {
                        IsEnabled = _processingWorkspaceVM.IsUnderRoomProcessorLimit;

                        _observerProcessingWorkspace = new PropertyObserver<ProcessingWorkspace_VM>(_processingWorkspaceVM).RegisterHandler(n => n.IsUnderRoomProcessorLimit, n =>
                        {
                            IsEnabled = n.IsUnderRoomProcessorLimit;
                        });
                    }
                }
                else
                {
                    _observerProcessingWorkspace = null;

                    IsEnabled = true;
                }
            }
        }

        private ConfigManager _configManager;
        public ConfigManager ConfigManager
        {
            // Chooses the enable rule by Type: distributed program bus, paging station, AEC, the
            // four delay-like types, or none. Each handled branch evaluates its rule immediately
            // and then watches the inputs that rule reads. Unhandled types and a null manager are
            // set to enabled.
            set
            {
                _configManager = value;
                if (_configManager != null)
                {
                    // Handle the DPB block state
                    if (_type == BLOCK_TYPE.DIST_PROG_BUS)
                    {
                        updateDPBEnableState();

                        // Both the bus-present flag and CanAddDPB feed the rule, so a change to
                        // either one recomputes it.
                        _observerConfigManager = new PropertyObserver<ConfigManager>(_configManager).RegisterHandler(n => n.IsDistributedProgramBusPresent, n =>
                        {
                            updateDPBEnableState();
                        });
                        _observerDPManager = new PropertyObserver<DistributedProgramManager>(_configManager.distributedProgramManager).RegisterHandler(n => n.CanAddDPB, n =>
                        {
                            updateDPBEnableState();
                        });
                    }

                    // Handle the Paging station state
                    else if (_type == BLOCK_TYPE.PAGING_STATION)
                    {
                        updatePagingStationEnableState();

                        // Changes to the station count come from the collection rather than from a
                        // property, so a CollectionChanged handler is used instead of an observer.
                        _configManager.PagingManager.Stations.CollectionChanged += Stations_CollectionChanged;
                    }

                    // Handle the AEC state
                    else if (_type == BLOCK_TYPE.EXP7x_AEC)
                    {
                        updateEXP7x_AECEnableState();

                        // Every change to UnusedAECCount on the conference manager recomputes both
                        // Counter and IsEnabled.
                        _observerConfManager = new PropertyObserver<ConferenceManager>(_configManager.ConferenceManager).RegisterHandler(n => n.UnusedAECCount, n =>
                        {
                            updateEXP7x_AECEnableState();
                        });
                    }

                    // Handle the Delay state
                    else if (_type == BLOCK_TYPE.VOICE_DETECT || _type == BLOCK_TYPE.DELAY_SIMPLE || _type == BLOCK_TYPE.DELAY_DISTANCE || _type == BLOCK_TYPE.DELAY_VIDEO)
                    {
                        // VOICE_DETECT is grouped with the delay types and shares the
                        // CanAddDelayChannel limit.
                        IsEnabled = _configManager.CanAddDelayChannel;

                        _observerConfigManager = new PropertyObserver<ConfigManager>(_configManager).RegisterHandler(n => n.CanAddDelayChannel, n =>
                        {
                            IsEnabled = n.CanAddDelayChannel;
                        });
                    }

                    // Non-handled blocks - Always allow them to be placed, and ignore any changes to the config manager
                    else
                    {
                        _observerConfigManager = null;
                        _observerDPManager = null;
                        _observerConfManager = null;

                        IsEnabled = true;
                    }
                }
                else
                {
                    _observerConfigManager = null;
                    _observerDPManager = null;
                    _observerConfManager = null;

                    IsEnabled = true;
                }
            }
        }

        private void Stations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            updatePagingStationEnableState();
        }

        private BLOCK_CATEGORY _category;
        public BLOCK_CATEGORY Category
        {
            get { return _category; }
            // Changing the category changes which cursor applies. The CursorType getter recomputes
            // the cursor, and this assignment only raises CursorType's notification.
            set 
            { 
                _category = value; 
                RaisePropertyChanged("Category");
                
                CursorType = getBlockCursorType();
            }
        }

        private BLOCK_TYPE _type;
        public BLOCK_TYPE Type
        {
            get { return _type; }
            set 
            { 
                // Nothing recomputes here; the enable rules read Type only when ConfigManager or
                // ProcessingWorkspaceVM is assigned, so Type must be set before them.
                _type = value; 
                RaisePropertyChanged("Type");
            }
        }

        private string _name = string.Empty;
        public string Name
        {
            get
            {
                // The localized name is resolved lazily on first read and then cached. A format
                // string is looked up and filled with the Type name to form a key, and that key is
                // looked up in turn. An explicit Name overrides the cache, and setting it to null
                // or empty makes the next read rebuild it.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = SH.Get(SH.Format(SH.Get("String.Processing.Palette_Name_Format"), Type.ToString()));
                }

                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The value is computed on every read from IsEnabled and Category; the setter ignores its
        /// value and only tells bindings to read again.
        /// </summary>
        public ElsalixCursorType CursorType
        {
            get { return getBlockCursorType(); }
            set
            {
                RaisePropertyChanged("CursorType");
            }
        }

        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            // Also notifies CursorType, because a disabled entry falls back to the arrow cursor.
            set
            {
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");

                RaisePropertyChanged("CursorType");
            }
        }

        private int _counter;
        /// <summary>
        /// Used for several types of blocks
        /// 
        /// Paging Station: How many paging stations are currently accounted for
        /// </summary>
        public int Counter
        {
            get { return _counter; }
            set
            {
                _counter = value;
                RaisePropertyChanged("Counter");
            }
        }

        /// <summary>
        /// Disabled entries always get the arrow cursor. Enabled ones map each listed category to
        /// its drag cursor, and an unlisted category also stays on the arrow; for example, an
        /// enabled FILTERS entry gets Dnd_DSP_FilterEQ.
        /// </summary>
        private ElsalixCursorType getBlockCursorType()
        {
            ElsalixCursorType crsr = ElsalixCursorType.Arrow;

            if (IsEnabled)
            {
                switch (Category)
                {
                    case BLOCK_CATEGORY.INPUT:
                        crsr = ElsalixCursorType.Dnd_DSP_Input;
                        break;
                    case BLOCK_CATEGORY.OUTPUT:
                        crsr = ElsalixCursorType.Dnd_DSP_Output;
                        break;
                    case BLOCK_CATEGORY.DYNAMICS:
                        crsr = ElsalixCursorType.Dnd_DSP_Dynamic;
                        break;
                    case BLOCK_CATEGORY.FILTERS:
                        crsr = ElsalixCursorType.Dnd_DSP_FilterEQ;
                        break;
                    case BLOCK_CATEGORY.MISC:
                        crsr = ElsalixCursorType.Dnd_DSP_Misc;
                        break;
                    case BLOCK_CATEGORY.MIXERS:
                        crsr = ElsalixCursorType.Dnd_DSP_MixMatrix;
                        break;
                    case BLOCK_CATEGORY.PAGING_ROOM_COMBINE:
                        crsr = ElsalixCursorType.Dnd_DSP_PagingRommCmb;
                        break;
                    case BLOCK_CATEGORY.CONFERENCING:
                        crsr = ElsalixCursorType.Dnd_DSP_Conferencing;
                        break;
                    case BLOCK_CATEGORY.SELECTORS:
                        crsr = ElsalixCursorType.Dnd_DSP_Selectors;
                        break;
                    case BLOCK_CATEGORY.LABELS:
                        crsr = ElsalixCursorType.Label;
                        break;
                    case BLOCK_CATEGORY.WIRES:
                        crsr = ElsalixCursorType.Dnd_DSP_Wires;
                        break;
                    default:
                        break;
                }
            }
            
            return crsr;
        }

        #region Palette-specific logic functions
        private void updatePagingStationEnableState()
        {
            // This guard matters because the station handler can still run after ConfigManager has
            // been set to null.
            if (_configManager == null) return;

            // Counter shows the current station count, and the entry stays enabled while that
            // count is below MaxPagingStationCount. For example, 3 stations with a maximum of 4
            // enables it, while 4 of 4 disables it.
            Counter = _configManager.PagingManager.Stations.Count;
            IsEnabled = _configManager.PagingManager.Stations.Count < _configManager.PagingManager.MaxPagingStationCount;
        }

        /// <summary>
        /// The entry is disabled when a bus is already present or the manager reports CanAddDPB as
        /// false; it is enabled only when neither holds.
        /// </summary>
        private void updateDPBEnableState()
        {
            // Set the state of this DSP blocks to match the distributed program bus
            if (_configManager.IsDistributedProgramBusPresent || !_configManager.distributedProgramManager.CanAddDPB)
            {
                IsEnabled = false;
            }
            else
            {
                IsEnabled = true;
            }
        }

        private void updateEXP7x_AECEnableState()
        {
            // Counter shows the number of free AECs, and the entry stays enabled while at least
            // one is unused; a count of 0 disables it.
            Counter = _configManager.ConferenceManager.UnusedAECCount;
            IsEnabled = _configManager.ConferenceManager.UnusedAECCount > 0;
        }
        #endregion // Palette-specific logic functions

        #region IDragSource Members
        /// Called before drag operation starts
        public void StartDrag(DragSourceInfo dragSourceInfo)
        {
            // The entry itself is the payload, offered as a copy operation.
            dragSourceInfo.Operation = DragDropOp.Copy;
            dragSourceInfo.Name = "ProcessingPalette_DSPBlocks";
            dragSourceInfo.Data = this;
            VMLocator.MainStatic.IsDragInProgress = true;

            // A null payload is sent, so the message token alone tells the property windows to
            // hide; EndDrag sends the matching token to show them again.
            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Hide All Properties during drag");
        }

        /// Called when drag operation ends
        public void EndDrag(DragSourceInfo dragSourceInfo)
        {
            VMLocator.MainStatic.IsDragInProgress = false;

            MessagingPayload messagingDesignWindowPayload = null;
            VMLocator.MainStatic.PropertyWinMessenger.Send(messagingDesignWindowPayload, "Show All Properties after drag");
        }
        #endregion
    }


    /// <summary>
    /// A palette group holding one BLOCK_CATEGORY and its block entries, named by the same lazy
    /// lookup as a block entry but keyed by the category.
    /// </summary>
    public class ProcessingPalette_HostProcessing_Category_VM : ViewModelBase
    {
        public ProcessingPalette_HostProcessing_Category_VM()
        {
            Blocks = new ObservableCollection<ProcessingPalette_HostProcessing_Block_VM>();
        }

        public ObservableCollection<ProcessingPalette_HostProcessing_Block_VM> Blocks { get; private set; }

        private BLOCK_CATEGORY _category;
        public BLOCK_CATEGORY Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged("Category");
            }
        }

        private string _name = string.Empty;
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = SH.Get(SH.Format(SH.Get("String.Processing.Palette_Name_Format"), Category.ToString()));
                }

                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
    }


    /// <summary>
    /// Root of the palette. The constructor creates seven categories in a fixed order and exposes
    /// each both in BlockCategories for binding and through its own property, so callers can fill
    /// its Blocks. No INPUT, OUTPUT, LABELS or WIRES category is created here, and every category
    /// starts empty.
    /// </summary>
    public class ProcessingPalette_HostProcessing_VM : ViewModelBase
    {
        public ProcessingPalette_HostProcessing_VM()
        {
            BlockCategories = new ObservableCollection<ProcessingPalette_HostProcessing_Category_VM>();

            DynamicsCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.DYNAMICS };
            BlockCategories.Add(DynamicsCategory);

            FiltersCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.FILTERS };
            BlockCategories.Add(FiltersCategory);

            MiscCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.MISC };
            BlockCategories.Add(MiscCategory);

            MixersCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.MIXERS };
            BlockCategories.Add(MixersCategory);

            PageRoomCombineCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE };
            BlockCategories.Add(PageRoomCombineCategory);

            ConferencingCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.CONFERENCING };
            BlockCategories.Add(ConferencingCategory);

            SelectorsCategory = new ProcessingPalette_HostProcessing_Category_VM() { Category = BLOCK_CATEGORY.SELECTORS };
            BlockCategories.Add(SelectorsCategory);
        }

        /// <summary>
        /// Only the constructor assigns these properties, though the collection's contents can
        /// still be changed by callers.
        /// </summary>
        public ObservableCollection<ProcessingPalette_HostProcessing_Category_VM> BlockCategories { get; private set; }

        public ProcessingPalette_HostProcessing_Category_VM DynamicsCategory { get; private set; }

        public ProcessingPalette_HostProcessing_Category_VM FiltersCategory { get; private set; }
        
        public ProcessingPalette_HostProcessing_Category_VM MiscCategory { get; private set; }
        
        public ProcessingPalette_HostProcessing_Category_VM MixersCategory { get; private set; }

        public ProcessingPalette_HostProcessing_Category_VM PageRoomCombineCategory { get; private set; }

        public ProcessingPalette_HostProcessing_Category_VM ConferencingCategory { get; private set; }

        public ProcessingPalette_HostProcessing_Category_VM SelectorsCategory { get; private set; }
    }
}
