#region Usings
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using System;
using System.Windows;
using System.Windows.Controls;
#endregion Usings

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// A class to choose a template at run time.
    /// </summary>
    public class ProcessingTemplateSelector : DataTemplateSelector
    {
        #region Public Variables
        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockChannelsTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockChannelsTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s channel block items.
        /// </summary>
        public DataTemplate WorkspaceBlockChannelsTemplate
        {
            get { return _workspaceBlockChannelsTemplate; }
            set { _workspaceBlockChannelsTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockChannelsAllTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockChannelsAllTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s all-channels block items.
        /// </summary>
        public DataTemplate WorkspaceBlockChannelsAllTemplate
        {
            get { return _workspaceBlockChannelsAllTemplate; }
            set { _workspaceBlockChannelsAllTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockFixedTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockFixedTemplate;

        /// <summary>
        ///  Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s fixed block items.
        /// </summary>
        public DataTemplate WorkspaceBlockFixedTemplate
        {
            get { return _workspaceBlockFixedTemplate; }
            set { _workspaceBlockFixedTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockDanteInputTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockDanteInputTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s Dante input block items.
        /// </summary>
        public DataTemplate WorkspaceBlockDanteInputTemplate
        {
            get { return _workspaceBlockDanteInputTemplate; }
            set { _workspaceBlockDanteInputTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockDanteOutputTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockDanteOutputTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s Dante output block items.
        /// </summary>
        public DataTemplate WorkspaceBlockDanteOutputTemplate
        {
            get { return _workspaceBlockDanteOutputTemplate; }
            set { _workspaceBlockDanteOutputTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockGhostsTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockGhostsTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s ghosts block items.
        /// </summary>
        public DataTemplate WorkspaceBlockGhostsTemplate
        {
            get { return _workspaceBlockGhostsTemplate; }
            set { _workspaceBlockGhostsTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockGhostsCascadeTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockGhostsCascadeTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s ghosts cascade block items.
        /// </summary>
        public DataTemplate WorkspaceBlockGhostsCascadeTemplate
        {
            get { return _workspaceBlockGhostsCascadeTemplate; }
            set { _workspaceBlockGhostsCascadeTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceBlockGhostsAllTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBlockGhostsAllTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s all-ghosts block items.
        /// </summary>
        public DataTemplate WorkspaceBlockGhostsAllTemplate
        {
            get { return _workspaceBlockGhostsAllTemplate; }
            set { _workspaceBlockGhostsAllTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceRoomCombineBlockTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceRoomCombineBlockTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s <see cref="RoomCombineBlock_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceRoomCombineBlockTemplate
        {
            get { return _workspaceRoomCombineBlockTemplate; }
            set { _workspaceRoomCombineBlockTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceRoomCombineMMBlockTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceRoomCombineMMBlockTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s meeting mode <see cref="RoomCombineBlock_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceRoomCombineMMBlockTemplate
        {
            get { return _workspaceRoomCombineMMBlockTemplate; }
            set { _workspaceRoomCombineMMBlockTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceRoomCombineConfBlockTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceRoomCombineConfBlockTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s confidence monitor <see cref="RoomCombineBlock_VM"/> items.
        /// </summary>

        public DataTemplate WorkspaceRoomCombineConfBlockTemplate
        {
            get { return _workspaceRoomCombineConfBlockTemplate; }
            set { _workspaceRoomCombineConfBlockTemplate = value; }
        }
        /// <summary>
        /// Backing variable of <see cref="WorkspaceLabelTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceLabelTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s <see cref="LabelBlock_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceLabelTemplate
        {
            get { return _workspaceLabelTemplate; }
            set { _workspaceLabelTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceWireTagSourceTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceWireTagSourceTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s <see cref="WireTagSourceBlock_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceWireTagSourceTemplate
        {
            get { return _workspaceWireTagSourceTemplate; }
            set { _workspaceWireTagSourceTemplate = value; }
        }

        /// <summary>
        /// Backing variable of <see cref="WorkspaceWireTagDestinationTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceWireTagDestinationTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s <see cref="WireTagDestinationBlock_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceWireTagDestinationTemplate
        {
            get { return _workspaceWireTagDestinationTemplate; }
            set { _workspaceWireTagDestinationTemplate = value; }
        }


        /// <summary>
        /// Backing variable of <see cref="WorkspaceBranchTemplate"/>.
        /// </summary>
        private DataTemplate _workspaceBranchTemplate;

        /// <summary>
        /// Gets or sets the <see cref="DataTemplate"/> for the <see cref="ProcessingWorkspace_VM"/>'s <see cref="Branch_VM"/> items.
        /// </summary>
        public DataTemplate WorkspaceBranchTemplate
        {
            get { return _workspaceBranchTemplate; }
            set { _workspaceBranchTemplate = value; }
        }
        #endregion Public Variables

        #region Public Methods
        /// <summary>
        /// Select the template based on the container and the item type.
        /// </summary>
        /// <param name="item">The data item</param>
        /// <param name="container">The dependency object contsructing UI</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Stays null for item types not matched below, so WPF falls back to its default item
            // presentation.
            DataTemplate dataTemplate = null;

            //// Room combine Template selection
            if (item is RoomCombineBlock_VM)
            {
                var blockRoomCombine = item as Block_VM;
                // A room combine block whose Type is none of the three room kinds gets no template
                // and leaves dataTemplate null.
                switch (blockRoomCombine.Type)
                {
                    case BLOCK_TYPE.ROOM_PARTITION:
                        dataTemplate = this._workspaceRoomCombineBlockTemplate;
                        break;
                    case BLOCK_TYPE.ROOM_MEETING_MODE_SELECTION:
                        dataTemplate = this._workspaceRoomCombineMMBlockTemplate;
                        break;
                    case BLOCK_TYPE.ROOM_CONFIDENCE_MONITOR:
                        dataTemplate = this._workspaceRoomCombineConfBlockTemplate;
                        break;
                    default:
                        break;
                }


            }

            ////Label Template selection
            else if (item is LabelBlock_VM)
            {
                dataTemplate = this._workspaceLabelTemplate;
            }

            ////Wire tag source Template selection
            else if (item is WireTagSourceBlock_VM)
            {
                dataTemplate = this._workspaceWireTagSourceTemplate;
            }

            ////Wire tag destination Template selection
            else if (item is WireTagDestinationBlock_VM)
            {
                dataTemplate = this._workspaceWireTagDestinationTemplate;
            }

            else if (item is Block_VM )
            {
                // Every BLOCK_TYPE listed here must appear in exactly one group; a type added to
                // BLOCK_TYPE without a case falls to the default.
                switch ((item as Block_VM).Type)
                {
                    // Channels Template selection
                    case BLOCK_TYPE.DUCK:
                    case BLOCK_TYPE.AUTO_GAIN_CONTROL:
                    case BLOCK_TYPE.ECHO_CANCEL:
                    case BLOCK_TYPE.AUDIO_CONTROL_MODULE:
                    case BLOCK_TYPE.VOLUME_CONTROL_MODULE:
                    case BLOCK_TYPE.SIGNAL_PRESENT_DETECTION:
                    case BLOCK_TYPE.NOISE_GATE_MODULE:
                    case BLOCK_TYPE.NOISE_SUPPRESSION_MODULE:
                    case BLOCK_TYPE.AUTO_MIXER:
                    case BLOCK_TYPE.MANUAL_ROUTER:
                    case BLOCK_TYPE.AUTO_MATRIX:
                    case BLOCK_TYPE.MIXER:
                    case BLOCK_TYPE.ZONE_MIXER:
                    case BLOCK_TYPE.CLIP_METER_INPUT:
                    case BLOCK_TYPE.CLIP_METER_OUTPUT:
                    case BLOCK_TYPE.SIGNAL_GENERATOR:
                    case BLOCK_TYPE.SYMMETRICOM_BRIDGE:
                    case BLOCK_TYPE.LEVEL:
                    case BLOCK_TYPE.PLI_LEVEL:
                    case BLOCK_TYPE.LogicOutput:
                    case BLOCK_TYPE.TwoByOneMixer:
                    case BLOCK_TYPE.CrossPointRouter:
                    case BLOCK_TYPE.MeetingMode:
                        // The channels template serves blocks whose port count follows their
                        // channel setting.
                        dataTemplate = this._workspaceBlockChannelsTemplate;
                        break;

                    // Channels All Template selection
                    case BLOCK_TYPE.MATRIX_MIXER:
                    case BLOCK_TYPE.GEQ_MIC:
                    case BLOCK_TYPE.EQ_MIC:

                        // The all-channels template also serves as the default for any unlisted
                        // block type.
                        dataTemplate = this._workspaceBlockChannelsAllTemplate;
                        break;

                    // Dante input Template selection
                    case BLOCK_TYPE.DANTE_INPUT:
                        dataTemplate = this._workspaceBlockDanteInputTemplate;
                        break;

                    // Dante Output Template selection
                    case BLOCK_TYPE.DANTE_OUTPUT:
                        dataTemplate = this._workspaceBlockDanteOutputTemplate;
                        break;

                    // Fixed number of Ports Template selection
                    case BLOCK_TYPE.VOLUME_INPUT:
                    case BLOCK_TYPE.SEVEN_BAND_GEQ:
                    case BLOCK_TYPE.FIVE_BAND_EQ:
                    case BLOCK_TYPE.FIVE_X_SEVEN_GEQ:
                    case BLOCK_TYPE.EXECUTIVE:
                    case BLOCK_TYPE.CLIPPING_ALARM:
                    case BLOCK_TYPE.MODEL_CHANGE:
                    case BLOCK_TYPE.DANTE_MULTICHANNEL_OUT:
                    case BLOCK_TYPE.GAINSHARING:
                    case BLOCK_TYPE.ATTENUATION:
                    case BLOCK_TYPE.FOUR_X_FOUR_MIXMINUS:
                    case BLOCK_TYPE.PARAMETRIC_EQ:
                    case BLOCK_TYPE.TUNNEL:
                    case BLOCK_TYPE.ZONE_MIXER_SINGLE:
                    case BLOCK_TYPE.FILTER_HPF_SINGLE:
                    case BLOCK_TYPE.FILTER_LPF_SINGLE:
                    case BLOCK_TYPE.FILTER_BPF:
                    case BLOCK_TYPE.COMPRESSOR_LIMITER_EXPANDER:
                            
                    
                    case BLOCK_TYPE.FilterSeept:
                    case BLOCK_TYPE.LE400ButtonPanel:
                    case BLOCK_TYPE.SoftButton:
                    case BLOCK_TYPE.VoipDialer:
                    case BLOCK_TYPE.GainSwitch:
                    case BLOCK_TYPE.GainSwitchReporting:
                    
                    
                    
                    

                    case BLOCK_TYPE.SwitchedDestination:
                    
                    case BLOCK_TYPE.AvbFsbAudioSource:
                    case BLOCK_TYPE.AvbFsbAudioSink:
                    case BLOCK_TYPE.AntennaBoostControl:
                    case BLOCK_TYPE.Dante800Tx:
                    case BLOCK_TYPE.Dante800Rx:
                    case BLOCK_TYPE.TdmInput:
                    case BLOCK_TYPE.TdmOutput:
                    
                    case BLOCK_TYPE.ELSALIX_LOGIC_NAND:
                    case BLOCK_TYPE.ELSALIX_LOGIC_NEGATION:
                    case BLOCK_TYPE.ELSALIX_LOGIC_RETRIGGERABLE_TIME_PERIOD:
                    case BLOCK_TYPE.ELSALIX_LOGIC_TIME_PERIOD:
                    case BLOCK_TYPE.BIAMP_ATTNDUCK:
                    case BLOCK_TYPE.StepMixer:
                    case BLOCK_TYPE.GpioRampControl:
                    case BLOCK_TYPE.UsbClassDeviceInput:
                    case BLOCK_TYPE.UsbClassDeviceOutput:

                    case BLOCK_TYPE.GpioInput:
                    case BLOCK_TYPE.GpioOutput:
                    case BLOCK_TYPE.FixedGpioToAudioConverter:
                    case BLOCK_TYPE.FixedAudioToGpioConverter:
                    case BLOCK_TYPE.SubstituteDevice:
                    case BLOCK_TYPE.LE400Ingest:
                        
                        // The fixed template serves blocks with a fixed number of ports, which is
                        // the meaning given by this group's heading.
                        dataTemplate = this._workspaceBlockFixedTemplate;
                        break;
                    

                    // Ghosts Template selection
                    // - IPAudioStreamRtp, IPAudioStreamRtpInput, IPAudioStreamRtpOutput, AvbAudioStreamOutput, AvbAudioStreamInput
                    // - IPAudioStreamAes67Input, IPAudioStreamAes67Output; MultiChannelAudioType
                    case BLOCK_TYPE.IP_AUDIO_STREAM_RTP:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_RTP_INPUT:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_RTP_OUTPUT:
                    case BLOCK_TYPE.AVB_AUDIO_STREAM_OUTPUT:
                    case BLOCK_TYPE.AVB_AUDIO_STREAM_INPUT:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_AES67_INPUT:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_AES67_OUTPUT:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_AES67_X2_OUT:
                    case BLOCK_TYPE.IP_AUDIO_STREAM_AES67_X2_IN:
                    case BLOCK_TYPE.MULTICHANNEL_AUDIO_TYPE_INPUT:
                    case BLOCK_TYPE.MULTICHANNEL_AUDIO_TYPE_OUTPUT:
                    case BLOCK_TYPE.MULTICHANNEL_AUDIO_TYPE:
                        // The ghosts template covers the IP, AVB and multichannel stream blocks
                        // named in the heading above.
                        dataTemplate = this._workspaceBlockGhostsTemplate;
                        break;

                    // Ghosts cascade Template selection
                    case BLOCK_TYPE.AUDIO_INPUT_KIT:
                    case BLOCK_TYPE.AUDIO_OUTPUT_KIT:
                    case BLOCK_TYPE.AUDIO_SOURCE_KIT:
                        // The kit blocks use a separate cascading ghosts layout.
                        dataTemplate = this._workspaceBlockGhostsCascadeTemplate;
                        break;

                    // Ghosts all Template selection
                    case BLOCK_TYPE.STEREO_SWITCH_2X1:
                    case BLOCK_TYPE.FLASH_BACK:
                    case BLOCK_TYPE.ELSALIX_DUCKER:
                    case BLOCK_TYPE.ROUTER_2X1:
                    case BLOCK_TYPE.ROUTER_3X1:
                    case BLOCK_TYPE.ROUTER_2X1_MIXER:
                    case BLOCK_TYPE.MIX_MINUS_2X1:
                    case BLOCK_TYPE.LOGIC_REPORT_NAND_CONTROL:
                    case BLOCK_TYPE.USER_PROC_DEV_IN:
                    case BLOCK_TYPE.USER_PROC_DEV_OUT:
                    case BLOCK_TYPE.CONTROL_REPORTING:
                    case BLOCK_TYPE.AUX_IN:
                    case BLOCK_TYPE.AUX_OUT:
                    case BLOCK_TYPE.LEGACY_GPIO_IN:
                    case BLOCK_TYPE.LEGACY_GPIO_OUT:
                    case BLOCK_TYPE.VOLUME_CONTROL_REMOTE:
                    case BLOCK_TYPE.DVC:
                    case BLOCK_TYPE.POWER_STATUS:
                    case BLOCK_TYPE.HEADPHONE_AMP:
                    case BLOCK_TYPE.PRO_TOKENS_METERS:
                    case BLOCK_TYPE.MIC_MIXER_4X1:
                    case BLOCK_TYPE.GRAPH_CONTROL:
                    case BLOCK_TYPE.MIC_MIXER:
                    case BLOCK_TYPE.METRICS_CLIPPING_ALARM:
                    case BLOCK_TYPE.USB_IN:
                    case BLOCK_TYPE.USB_OUT:
                    case BLOCK_TYPE.HARDWARE_INPUT:
                    case BLOCK_TYPE.HARDWARE_OUTPUT:
                    case BLOCK_TYPE.MatrixMixerModule:
                    case BLOCK_TYPE.ExternalCard:
                    case BLOCK_TYPE.ElsalixPacketStreamModule:
                    case BLOCK_TYPE.ELSALIX_CLIP_METER:
                    case BLOCK_TYPE.ELSALIX_SIGNAL_PRESENT:
                    case BLOCK_TYPE.AbiSarxGpioInput:
                    case BLOCK_TYPE.AbiSarxGpioOutput:
                    case BLOCK_TYPE.MediaMixerModule:
                    case BLOCK_TYPE.ClipMeterXChannelInput:
                    case BLOCK_TYPE.ClipMeterXChannelOutput:
                    case BLOCK_TYPE.ControlIframeDevice:
                    case BLOCK_TYPE.IframeDevice:
                    case BLOCK_TYPE.DigitalSpeakerIframe:
                    case BLOCK_TYPE.SoundLevelFxDeviceIframe:
                    case BLOCK_TYPE.SensorDataProcessorIframe:
                        // The largest group shares the all-ghosts template; a type listed here and
                        // also in another group would not compile because duplicate case labels
                        // are an error.
                        dataTemplate = this._workspaceBlockGhostsAllTemplate;
                        break;

                    default:
                        // Unlisted block types receive the all-channels template rather than null,
                        // so new types still render.
                        dataTemplate = this._workspaceBlockChannelsAllTemplate;
                        break;
                }
            }

            else if (item is Branch_VM)
            {
                // Branches are tested last, after every Block_VM check, and receive their own
                // template.
                dataTemplate = this._workspaceBranchTemplate;
            }
           
            return dataTemplate;
        }
        #endregion Public Methods
    }
}
