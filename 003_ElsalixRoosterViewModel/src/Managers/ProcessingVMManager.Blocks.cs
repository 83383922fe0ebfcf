/*
 * Turns a model Block into its view model, and a block view model into its property editor view
 * model, each by a switch on the block type. CreateBlockVM derives both the category and the type
 * from the block's BlockTypeID, builds the matching Block_VM subclass, and falls back to a plain
 * Block_VM for any other type. For the room combine processors and the selector, priority selector
 * and router, it also builds the property editor at once by calling CreateBlockPropertyVM and
 * storing the result in PropertyVM. CreateBlockPropertyVM chooses by blockVM.Type alone; for
 * sub-blocks of zone, room and expander blocks it passes index maps and sometimes the parent block
 * view model or the parent's input nodes, so ParentBlockVM must already be set for those types.
 * Types with no case get null from it.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.ViewModel.Managers
{
    /// <summary>
    /// The view model and property editor of each block type (left out of the build: they need
    /// the block and property view models of some 85 block types that the slice doesn't hold).
    /// </summary>
    public static partial class ProcessingVMManager
    {
        #region "New Public Methods"
        /// <summary>
        /// Builds the view model for one model block. A null block is reported through GH.Oops and
        /// gives null; any other block gives a non-null view model, because the default branch
        /// catches every type that has no case of its own.
        /// </summary>
        public static Block_VM CreateBlockVM(Block block)
        {

            // Callers must handle the null result, since nothing is thrown here.
            if (block == null)
            {
                GH.Oops("ViewModel", "Block_VM", "Block_VM", "block == null");
                return null;
            }

            // Category and type both come from the same BlockTypeID. Only the Dante input and
            // output cases, the selector, priority selector and router case, and the default
            // branch pass the category on; the other constructors take the block, and sometimes
            // the type, without it.
            BLOCK_CATEGORY blockCategory = Model_IDConverters.GetBlockCategoryFromBlockTypeId(block.BlockTypeID);
            BLOCK_TYPE blockType = Model_IDConverters.GetBlockTypeFromBlockTypeId(block.BlockTypeID);

            // Each branch below, the default included, assigns this variable, so the null it
            // starts with is never returned for a non-null block.
            Block_VM blockVM = null;

            switch (blockType)
            {
                // The Dante input and output view models take both category and type, while the
                // RAD26 head amp line output view model takes only the type.
                case BLOCK_TYPE.DANTE_INPUT:
                    blockVM = new EXP2xDanteInputBlock_VM(block, blockCategory, blockType);
                    break;
                case BLOCK_TYPE.RAD26_HEADAMPLINE_OUTPUT:
                    blockVM = new RAD26OutputBlock_VM(block, blockType);
                    break;
                case BLOCK_TYPE.DANTE_OUTPUT:
                    blockVM = new EXP2xDanteOutputBlock_VM(block, blockCategory, blockType);
                    break;

                // Pager, expander zone, expander line and expander mic/line blocks each have a
                // view model of their own that is built from the block alone.
                case BLOCK_TYPE.PAGER1:
                    blockVM = new Pager1Block_VM(block);
                    break;

                case BLOCK_TYPE.EXP3x_ZONE:
                    blockVM = new EXP3xZoneBlock_VM(block);
                    break;

                case BLOCK_TYPE.EXP3x_LINE:
                    blockVM = new EXP3xLineBlock_VM(block);
                    break;

                case BLOCK_TYPE.EXP5x_MICLINE:
                    blockVM = new EXP5xMicLineBlock_VM(block);
                    break;

                // Feedback suppression and cut blocks get their own view models; their property
                // editors come from the matching cases in CreateBlockPropertyVM.
                case BLOCK_TYPE.FEEDBACK_SUP:
                    blockVM = new FeedbackSupBlock_VM(block);
                    break;

                case BLOCK_TYPE.CUT:
                    blockVM = new CutBlock_VM(block);
                    break;

                // Single and multichannel shelf blocks share one view model class, which is told
                // which of the two it is through blockType; the parametric EQ pair below works the
                // same way.
                case BLOCK_TYPE.SHELF:
                case BLOCK_TYPE.SHELF_MULTICHANNEL:
                    blockVM = new ShelfBlock_VM(block, blockType);
                    break;

                case BLOCK_TYPE.PARAMETRIC_EQ:
                case BLOCK_TYPE.PARAMETRIC_EQ_MULTICHANNEL:
                    blockVM = new PEQBlock_VM(block, blockType);
                    break;

                // All six crossover variants share XOverBlock_VM. The way count and mono or stereo
                // are only carried in blockType here, while CreateBlockPropertyVM picks a separate
                // editor class for each way count.
                case BLOCK_TYPE.XOVER_2WAY_MONO:
                case BLOCK_TYPE.XOVER_3WAY_MONO:
                case BLOCK_TYPE.XOVER_4WAY_MONO:
                case BLOCK_TYPE.XOVER_2WAY_STEREO:
                case BLOCK_TYPE.XOVER_3WAY_STEREO:
                case BLOCK_TYPE.XOVER_4WAY_STEREO:
                    blockVM = new XOverBlock_VM(block, blockType);
                    break;

                case BLOCK_TYPE.ALL_PASS:
                    blockVM = new AllPassBlock_VM(block);
                    break;

                // The level view model takes the type, though only LEVEL maps here; the other
                // level-like sub-block types fall to the default branch.
                case BLOCK_TYPE.LEVEL:
                    blockVM = new LevelBlock_VM(block, blockType);
                    break;

                // The plain, matrix and gain-sharing automatic mixers, in their single and matrix
                // forms, all share MixerBlock_VM, with blockType telling the four apart.
                case BLOCK_TYPE.MIXER:
                case BLOCK_TYPE.MATRIX_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER:
                    blockVM = new MixerBlock_VM(block, blockType);
                    break;

                case BLOCK_TYPE.PAGING_STATION:
                    blockVM = new PagingStationBlock_VM(block);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR:
                    blockVM = new ZoneProcessorBlock_VM(block);
                    break;

                // The view model must be built and assigned before CreateBlockPropertyVM runs,
                // since that method switches on blockVM.Type; for this type it returns a
                // RoomCombineProperty_VM, which is stored on the new view model.
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                    blockVM = new RoomCombineBlock_VM(block, blockType);
                    blockVM.PropertyVM = CreateBlockPropertyVM(blockVM);
                    break;

                // The base room and room processor view models are named by their full namespace
                // path from the global root; neither gets a property editor here.
                case BLOCK_TYPE.RC_BASEROOM:
                    blockVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.BaseRoomBlock_VM(block);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR:
                    blockVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomProcessorBlock_VM(block);
                    break;

                // The tracking ANC and tracking compressor view models take the type. In
                // CreateBlockPropertyVM they share editor classes with the plain ANC and
                // compressor.
                case BLOCK_TYPE.ANC_TRACKING:
                    blockVM = new ANCTrackingBlock_VM(block, blockType);
                    break;
                case BLOCK_TYPE.COMPRESSOR_TRACKING:
                    blockVM = new CompressorTrackingBlock_VM(block, blockType);
                    break;
                case BLOCK_TYPE.EXP7x_AEC:
                    blockVM = new EXP7xAECBlock_VM(block);
                    break;
                // The conference room combine processor reuses RoomCombineBlock_VM and, by the
                // conference case in CreateBlockPropertyVM, the same RoomCombineProperty_VM editor
                // as the plain room combine processor.
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF:
                    blockVM = new RoomCombineBlock_VM(block, blockType);
                    blockVM.PropertyVM = CreateBlockPropertyVM(blockVM);
                    break;
                // The conference base room and conference room processor have their own view model
                // classes. For ROOM_PROCESSOR_CONF, CreateBlockPropertyVM returns the same
                // RoomProcessorProperty_VM as for ROOM_PROCESSOR.
                case BLOCK_TYPE.RC_BASEROOM_CONF:
                    blockVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.BaseRoomConfBlock_VM(block);
                    break;
                case BLOCK_TYPE.ROOM_PROCESSOR_CONF:
                    blockVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomProcessorConfBlock_VM(block);
                    break;

                // These three types have no view model subclass. They use the base Block_VM but
                // get their editor at once: SelectorProperty_VM, PrioritySelectorProperty_VM or
                // RouterProperty_VM, each built without an index map.
                case BLOCK_TYPE.SELECTOR:
                case BLOCK_TYPE.PRIORITY_SELECTOR:
                case BLOCK_TYPE.ROUTER:
                    blockVM = new Block_VM(block, blockCategory, blockType);
                    blockVM.PropertyVM = CreateBlockPropertyVM(blockVM);
                    break;
                // Label and wire tag source blocks get editors in CreateBlockPropertyVM; the wire
                // tag destination and web control blocks have no case there, so calling it for
                // them gives null.
                case BLOCK_TYPE.LABEL:
                    blockVM = new LabelBlock_VM(block);
                    break;

                case BLOCK_TYPE.WIRE_TAG_SOURCE:
                    blockVM = new WireTagSourceBlock_VM(block);
                    break;

                case BLOCK_TYPE.WIRE_TAG_DESTINATION:
                    blockVM = new WireTagDestinationBlock_VM(block);
                    break;

                case BLOCK_TYPE.WEB_CONTROL:
                    blockVM = new WebControlBlock_VM(block);
                    break;
                // Any type without a case, such as AGC, compressor, delay or meter, becomes a
                // plain Block_VM with the derived category and type, and no PropertyVM is set
                // here.
                default:
                    blockVM = new Block_VM(block, blockCategory, blockType);
                    break;
            }
            return blockVM;
        }

        /// <summary>
        /// Builds the property editor for a block view model. blockVM is dereferenced at once with
        /// no null check, so a null argument throws NullReferenceException. For a type with no
        /// case, such as DANTE_INPUT, RC_BASEROOM or WEB_CONTROL, the result is null.
        /// </summary>
        public static BaseDSPBlockProperty_VM CreateBlockPropertyVM(Block_VM blockVM)
        {
            BaseDSPBlockProperty_VM blockPropertyVM = null;

            // Only the Type of the view model picks the branch; the editor constructors receive
            // the view model itself and read whatever else they need from it.
            switch (blockVM.Type)
            {
                case BLOCK_TYPE.AGC:
                    blockPropertyVM = new AgcProperty_VM(blockVM); 
                    break;
                
                // Plain and tracking ANC blocks share one editor, and plain and tracking
                // compressors do the same just below.
                case BLOCK_TYPE.ANC:
                case BLOCK_TYPE.ANC_TRACKING:
                    blockPropertyVM = new AncProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.FEEDBACK_SUP:
                    blockPropertyVM = new FeedbackSupProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.COMPRESSOR:
                case BLOCK_TYPE.COMPRESSOR_TRACKING:
                    blockPropertyVM = new CompressorProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.DUCKER:
                    blockPropertyVM = new DuckerProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.EXPANDER:
                    blockPropertyVM = new ExpanderProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.GATE:
                    blockPropertyVM = new GateProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.LIMITER:
                    blockPropertyVM = new LimiterProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.CUT:
                    blockPropertyVM = new CutProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.SHELF:
                case BLOCK_TYPE.SHELF_MULTICHANNEL:
                    blockPropertyVM = new ShelfProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.PARAMETRIC_EQ:
                case BLOCK_TYPE.PARAMETRIC_EQ_MULTICHANNEL:
                    blockPropertyVM = new PEQProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.GRAPHIC_EQ:
                    blockPropertyVM = new GeqProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.FIR_FILTER:
                    blockPropertyVM = new FIRFilterProperty_VM(blockVM);
                    break;

                // For crossovers, the class carries the way count and the second argument carries
                // the channel layout: false for the three mono types and true for the three stereo
                // ones. For example, XOVER_3WAY_STEREO becomes XOver3WayProperty_VM(blockVM,
                // true).
                case BLOCK_TYPE.XOVER_2WAY_MONO:
                    blockPropertyVM = new XOver2WayProperty_VM(blockVM, false); 
                    break;

                case BLOCK_TYPE.XOVER_3WAY_MONO:
                    blockPropertyVM = new XOver3WayProperty_VM(blockVM, false); 
                    break;

                case BLOCK_TYPE.XOVER_4WAY_MONO:
                    blockPropertyVM = new XOver4WayProperty_VM(blockVM, false); 
                    break;

                case BLOCK_TYPE.XOVER_2WAY_STEREO:
                    blockPropertyVM = new XOver2WayProperty_VM(blockVM, true); 
                    break;

                case BLOCK_TYPE.XOVER_3WAY_STEREO:
                    blockPropertyVM = new XOver3WayProperty_VM(blockVM, true);
                    break;

                case BLOCK_TYPE.XOVER_4WAY_STEREO:
                    blockPropertyVM = new XOver4WayProperty_VM(blockVM, true);
                    break;

                case BLOCK_TYPE.ALL_PASS:
                    blockPropertyVM = new AllPassProperty_VM(blockVM); 					
                    break;

                case BLOCK_TYPE.CDHORN_EQ:
                    blockPropertyVM = new HornEqProperty_VM(blockVM);
                    break;

                // The top-level LEVEL block uses the constructor without an index map; the paging
                // station, zone processor, room processor and expander zone level sub-blocks
                // further down pass their own LevelPropertyIndexMap.
                case BLOCK_TYPE.LEVEL:
                    blockPropertyVM = new LevelProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.DELAY_SIMPLE:
                    blockPropertyVM = new DelaySimpleProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.DELAY_DISTANCE:
                    blockPropertyVM = new DelayDistanceProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.DELAY_VIDEO:
                    blockPropertyVM = new DelayVideoProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.METER:
                    blockPropertyVM = new MeterProperty_VM(blockVM);
                    break;

                // Each of the three noise types has its own editor class, and the sine block has
                // one more.
                case BLOCK_TYPE.NOISE_SIMPLE:
                    blockPropertyVM = new PinkNoiseSimpleProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.NOISE_RAMPED:
                    blockPropertyVM = new PinkNoiseRampedProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.NOISE_SWEPT:
                    blockPropertyVM = new PinkNoiseSweptProperty_VM(blockVM); 
                    break;

                case BLOCK_TYPE.SINE:
                    blockPropertyVM = new SineWaveSimpleProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.VOICE_DETECT:
                    blockPropertyVM = new VoiceDetectProperty_VM(blockVM);
                    break;

                // The four top-level mixer types pass null as the second argument, whereas the
                // room processor mixers further down pass blockVM.ParentBlockVM there.
                case BLOCK_TYPE.MIXER:
                case BLOCK_TYPE.MATRIX_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MIXER:
                case BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER:
                    blockPropertyVM = new MixerProperty_VM(blockVM, null);
                    break;

                case BLOCK_TYPE.DIST_PROG_BUS:
                    blockPropertyVM = new DistributedProgramBusProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION:
                    blockPropertyVM = new PagingStationProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION_PEQ:
                    blockPropertyVM = new PagingStationPEQProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.PAGING_STATION_COMP:
                    blockPropertyVM = new PagingStationCompProperty_VM(blockVM);
                    break;

                // A paging station level sub-block reuses LevelProperty_VM with the map (0, 1, 0).
                // By the argument labels of the later cases, that sets fade time to 0, fade
                // attenuation to 1 and embedded meter to 0, where the zone and room processor maps
                // pass -1 for the meter.
                case BLOCK_TYPE.PAGING_STATION_LEVEL:
                    blockPropertyVM = new LevelProperty_VM(blockVM, new LevelPropertyIndexMap(0, 1, 0));
                    break;

                case BLOCK_TYPE.PAGING_ZONE:
                    blockPropertyVM = new PagingZoneProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.ZONE_PROCESSOR:
                    blockPropertyVM = new ZoneProcessorProperty_VM(blockVM);
                    break;

                // blockVM.ParentBlockVM is read here for its InputNodes, so a priority selector
                // sub-block whose parent is unset throws NullReferenceException. The map is the
                // same as in the expander zone priority selector case except for its last
                // argument, which is 16 here and 9 there.
                case BLOCK_TYPE.ZONE_PROCESSOR_PRIORITY_SELECTOR:
                    blockPropertyVM = new PrioritySelectorProperty_VM
                    (
                        blockVM,
                        new PrioritySelectorPropertyIndexMap
                        (
                            0,
                            4,
                            5,
                            6,
                            8,
                            7,
                            new int[3]{ 1, 2, 3 },
                            16
                        ),
                        blockVM.ParentBlockVM.InputNodes
                    );
                    break;

                // Each container type gives its level sub-block its own indices: 9 and 10 here, 8
                // and 17 for RP_LEVEL, and 0 and 1 for EXP3x_ZONE_ZP_LEVEL. All three pass -1 for
                // the embedded meter.
                case BLOCK_TYPE.ZONE_PROCESSOR_LEVEL:
                    blockPropertyVM = new LevelProperty_VM(blockVM, new LevelPropertyIndexMap(
                        9,                                                                                                                  // int levelIDFADETIME,
                        10,                                                                                                                 // int levelIDFADEATTEN,
                        -1//USE EMBEDDED METER UNSUPPORTED                                                                                  // int levelIDEMBEDDEDMETER
                    ));
                    break;

                // This paging zone uses the overload without a parent view model, while RP_PAGING
                // and RP_PAGING_CONF use the one that also takes blockVM.ParentBlockVM. Its map
                // starts with -1, as the inline note explains.
                case BLOCK_TYPE.ZONE_PROCESSOR_PAGING_ZONE:
                    blockPropertyVM = new PagingZoneProperty_VM(blockVM, new PagingZonePropertyIndexMap(
                        -1,//ATTENUATION SINCE HAVE COMBINED ROOM LEVEL CONTROL                                                             // int pagingIDATTENUATION,
                        15,                                                                                                                 // int pagingIDLEVELOFFSET,
                        13,                                                                                                                 // int pagingIDCOMPOFFSET,
                        11,                                                                                                                 // int pagingIDPEQOFFSET,
                        12,                                                                                                                 // int pagingIDOVERRIDEOFFSET,
                        0                                                                                                                   // int zoneProcessorZoneExtendedID
                    ));
                    break;

                // The room combine and room processor editors are named by full namespace path.
                // Their conference types further down map to these same two classes.
                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR:
                    blockPropertyVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomCombineProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR:
                    blockPropertyVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomProcessorProperty_VM(blockVM);
                    break;

                // Room processor automixers and mixers pass the parent block view model as the
                // second argument, unlike the top-level mixers, which pass null.
                case BLOCK_TYPE.RP_AUTOMIXER:
                case BLOCK_TYPE.RP_MIXER:
                    blockPropertyVM = new MixerProperty_VM(blockVM, blockVM.ParentBlockVM); 
                    break;

                // The room processor selector and its conference variant build identical one-index
                // maps with 7; the plain SELECTOR further down uses the constructor without a map.
                case BLOCK_TYPE.RP_SELECTOR:
                    blockPropertyVM = new SelectorProperty_VM(blockVM, new SelectorPropertyIndexMap(
                        7                                                                                                                   // int idxMU1LATCH
                    ));
                    break;

                case BLOCK_TYPE.RP_LEVEL:
                    blockPropertyVM = new LevelProperty_VM(blockVM, new LevelPropertyIndexMap(
                        8,                                                                                                                  // int levelIDFADETIME,
                        17,                                                                                                                 // int levelIDFADEATTEN,
                        -1                                                                                                                  // int levelIDEMBEDDEDMETER
                    ));
                    break;

                // RP_PAGING and RP_PAGING_CONF build the same map (9, 10, 11, 12, 13, 0) and both
                // pass the parent, so a change to one of them probably belongs in the other as
                // well.
                case BLOCK_TYPE.RP_PAGING:
                    blockPropertyVM = new PagingZoneProperty_VM(blockVM, blockVM.ParentBlockVM, new PagingZonePropertyIndexMap(
                        9,                                                                                                                  // int pagingIDATTENUATION,
                        10,                                                                                                                 // int pagingIDLEVELOFFSET,
                        11,                                                                                                                 // int pagingIDCOMPOFFSET,
                        12,                                                                                                                 // int pagingIDPEQOFFSET,
                        13,                                                                                                                 // int pagingIDOVERRIDEOFFSET,
                        0                                                                                                                   // int pagingIDEXTENDED
                    ));
                    break;

                // The emergency paging zone editor is also used for EXP3x_ZONE_EMERGPAGE further
                // down.
                case BLOCK_TYPE.PAGING_ZONE_EMERG:
                    blockPropertyVM = new EmergencyPagingZoneProperty_VM(blockVM);
                    break;

                case  BLOCK_TYPE.CONF_SWITCHBOARD:
                    blockPropertyVM = new SwitchboardProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF:
                    blockPropertyVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomCombineProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.ROOM_PROCESSOR_CONF:
                    blockPropertyVM = new global::Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP.RoomCombine.RoomProcessorProperty_VM(blockVM);
                    break;

                // All six conference room processor mix types share MixerProperty_VM with the
                // parent block view model, as the non-conference RP_AUTOMIXER and RP_MIXER do.
                case BLOCK_TYPE.RP_FAREND_AUTOMIX_CONF:
                case BLOCK_TYPE.RP_LOCAL_AUTOMIX_CONF:
                case BLOCK_TYPE.RP_LOCALAV_MIX_CONF:
                case BLOCK_TYPE.RP_FROMFAREND_MIX_CONF:
                case BLOCK_TYPE.RP_TOFAREND_MIX_CONF:
                case BLOCK_TYPE.RP_ROOMOUT_MATRIXMIX_CONF:
                    blockPropertyVM = new MixerProperty_VM(blockVM, blockVM.ParentBlockVM); 
                    break;

                case BLOCK_TYPE.RP_SELECTOR_CONF:
                    blockPropertyVM = new SelectorProperty_VM(blockVM, new SelectorPropertyIndexMap(
                        7                                                                                                                   // int idxMU1LATCH
                    ));
                    break;

                case BLOCK_TYPE.RP_PAGING_CONF:
                    blockPropertyVM = new PagingZoneProperty_VM(blockVM, blockVM.ParentBlockVM, new PagingZonePropertyIndexMap(
                        9,                                                                                                                  // int pagingIDATTENUATION,
                        10,                                                                                                                 // int pagingIDLEVELOFFSET,
                        11,                                                                                                                 // int pagingIDCOMPOFFSET,
                        12,                                                                                                                 // int pagingIDPEQOFFSET,
                        13,                                                                                                                 // int pagingIDOVERRIDEOFFSET,
                        0                                                                                                                   // int pagingIDEXTENDED
                    ));
                    break;

                // The selector, priority selector and router editors built here are the same ones
                // CreateBlockVM attaches right after building those blocks.
                case BLOCK_TYPE.SELECTOR:
                    blockPropertyVM = new SelectorProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.PRIORITY_SELECTOR:
                    blockPropertyVM = new PrioritySelectorProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.ROUTER:
                    blockPropertyVM = new RouterProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.FIXED_MICLINE_INPUT:
                    blockPropertyVM = new HalAnalogInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.FIXED_LINEPLUS_INPUT:
                    blockPropertyVM = new HalLinePlusInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.FIXED_LINEPLUSPLUS_INPUT:
                    blockPropertyVM = new HalLinePlusPlusInputProperty_VM(blockVM);
                    break;

                // The fixed line output shares HAL_EXPAnalogOutputProperty_VM with the expander
                // zone and line outputs further down.
                case BLOCK_TYPE.FIXED_LINE_OUTPUT:
                    blockPropertyVM = new HAL_EXPAnalogOutputProperty_VM(blockVM);
                    break;
                    
                // Four input types share the RAD line/digital input editor, and the three output
                // types below share its output counterpart.
                case BLOCK_TYPE.FIXED_DIGITAL_INPUT:
                case BLOCK_TYPE.RAD_LINE_INPUT:
                case BLOCK_TYPE.RAD_DIGITAL_INPUT:
                case BLOCK_TYPE.RAD_MIX_INPUT:
                    blockPropertyVM = new RadLineDigitalInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.FIXED_DIGITAL_OUTPUT:
                case BLOCK_TYPE.RAD_LINE_OUTPUT:
                case BLOCK_TYPE.RAD_DIGITAL_OUTPUT:
                    blockPropertyVM = new RadLineDigitalOutputProperty_VM(blockVM);
                    break;

                // The RAD16 input and the two RAD26 types each have an editor of their own;
                // RAD26_HEADAMPLINE_OUTPUT also has its own block view model in CreateBlockVM.
                case BLOCK_TYPE.RAD16_INPUT:
                    blockPropertyVM = new Rad16InputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.RAD26_LINEPLUSAUX_INPUT:
                    blockPropertyVM = new Rad26LinePlusAuxInputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.RAD26_HEADAMPLINE_OUTPUT:
                    blockPropertyVM = new Rad26HeadAmpLineOutputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.RAD_LINEPLUSPLUS_INPUT:
                    blockPropertyVM = new RadLinePlusPlusInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.RAD_MIC_INPUT:
                    blockPropertyVM = new RadMicInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.RAD_MIC_NOPHANTOM_INPUT:
                    blockPropertyVM = new RadMicNoPhantomInputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.RAD_AMP_OUTPUT:
                    blockPropertyVM = new RadAmpOutputProperty_VM(blockVM);
                    break;

                // The pager block and its mic input sub-block get separate editors.
                case BLOCK_TYPE.PAGER1:
                    blockPropertyVM = new Pager1Property_VM(blockVM);
                    break;

                case BLOCK_TYPE.PAGER1_MIC_INPUT:
                    blockPropertyVM = new Pager1MicInputProperty_VM(blockVM);
                    break;
                
                // Expander zone cases cover the container block and then its sub-blocks, each
                // sub-block being its own BLOCK_TYPE with its own case.
                case BLOCK_TYPE.EXP3x_ZONE:
                    blockPropertyVM = new EXP3xZoneProperty_VM(blockVM);
                    break;

                // The zone processor inside an expander zone reuses the editor of the top-level
                // ZONE_PROCESSOR.
                case BLOCK_TYPE.EXP3x_ZONE_ZONEPROCESSOR:
                    blockPropertyVM = new ZoneProcessorProperty_VM(blockVM);
                    break;

                // This is the same map as ZONE_PROCESSOR_PRIORITY_SELECTOR except that the last
                // argument is 9 rather than 16. It also reads ParentBlockVM.InputNodes and needs a
                // parent set.
                case BLOCK_TYPE.EXP3x_ZONE_ZP_PRIORITYSELECTOR:
                    blockPropertyVM = new PrioritySelectorProperty_VM
                    (
                        blockVM,
                        new PrioritySelectorPropertyIndexMap
                        (
                            0,
                            4,
                            5,
                            6,
                            8,
                            7,
                            new int[3]{ 1, 2, 3 },
                            9
                        ),
                        blockVM.ParentBlockVM.InputNodes
                    );
                    break;

                case BLOCK_TYPE.EXP3x_ZONE_ZP_LEVEL:
                    blockPropertyVM = new LevelProperty_VM(blockVM, new LevelPropertyIndexMap(
                        0,                                                                                                                  // int levelIDFADETIME,
                        1,                                                                                                                  // int levelIDFADEATTEN,
                        -1//USE EMBEDDED METER UNSUPPORTED                                                                                  // int levelIDEMBEDDEDMETER
                    ));
                    break;

                // The expander zone paging map (3, 4, 2, 0, 1, 0) sets all six indices, unlike the
                // zone processor paging map, which passes -1 first; no parent is passed.
                case BLOCK_TYPE.EXP3x_ZONE_ZP_PAGINGZONE:
                    blockPropertyVM = new PagingZoneProperty_VM(blockVM, new PagingZonePropertyIndexMap(
                        3,                                                                                                                  // int pagingIDATTENUATION,
                        4,                                                                                                                  // int pagingIDLEVELOFFSET,
                        2,                                                                                                                  // int pagingIDCOMPOFFSET,
                        0,                                                                                                                  // int pagingIDPEQOFFSET,
                        1,                                                                                                                  // int pagingIDOVERRIDEOFFSET,
                        0                                                                                                                   // int zoneProcessorZoneExtendedID
                    ));
                    break;

                case BLOCK_TYPE.EXP3x_ZONE_EMERGPAGE:
                    blockPropertyVM = new EmergencyPagingZoneProperty_VM(blockVM);
                    break;

                // Compressor and PEQ sub-blocks of the expander zone, line and mic/line blocks all
                // reuse the general CompressorProperty_VM and PEQProperty_VM.
                case BLOCK_TYPE.EXP3x_ZONE_COMP:
                    blockPropertyVM = new CompressorProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_ZONE_PEQ:
                    blockPropertyVM = new PEQProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_ZONE_OUTPUT:
                    blockPropertyVM = new HAL_EXPAnalogOutputProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_LINE:
                    blockPropertyVM = new EXP3xLineProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_LINE_COMP:
                    blockPropertyVM = new CompressorProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_LINE_PEQ:
                    blockPropertyVM = new PEQProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.EXP3x_LINE_OUTPUT:
                    blockPropertyVM = new HAL_EXPAnalogOutputProperty_VM(blockVM);
                    break;

                // The expander mic/line container has its own editor, and its input sub-block uses
                // EXPMicLinePlusInputProperty_VM.
                case BLOCK_TYPE.EXP5x_MICLINE:
                    blockPropertyVM = new EXP5xMicLineProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP5x_MICLINE_INPUT:
                    blockPropertyVM = new EXPMicLinePlusInputProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP5x_MICLINE_COMP:
                    blockPropertyVM = new CompressorProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP5x_MICLINE_PEQ:
                    blockPropertyVM = new PEQProperty_VM(blockVM);
                    break;

                // Within the AEC expander, the AGC and PEQ sub-blocks reuse the general AGC and
                // PEQ editors, while the AEC itself uses AECProperty_VM.
                case BLOCK_TYPE.EXP7x_AEC:
                    blockPropertyVM = new EXP7xAECProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP7x_AEC_AEC:
                    blockPropertyVM = new AECProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP7x_AEC_AGC:
                    blockPropertyVM = new AgcProperty_VM(blockVM);
                    break;
                case BLOCK_TYPE.EXP7x_AEC_PEQ:
                    blockPropertyVM = new PEQProperty_VM(blockVM);
                    break;

                // LABEL and WIRE_TAG_SOURCE are the last cases. There is no default branch, so
                // WIRE_TAG_DESTINATION, WEB_CONTROL and every other unmatched type leave the
                // result null.
                case BLOCK_TYPE.LABEL:
                    blockPropertyVM = new LabelProperty_VM(blockVM);
                    break;

                case BLOCK_TYPE.WIRE_TAG_SOURCE:
                    blockPropertyVM = new WireTagSourceProperty_VM(blockVM);
                    break;
            }

            // Null here means no editor exists for the type, and CreateBlockVM would store that
            // null in PropertyVM.
            return blockPropertyVM;
        }
        #endregion                    
    }
}
