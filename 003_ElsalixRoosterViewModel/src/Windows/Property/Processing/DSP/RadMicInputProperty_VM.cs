namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    using Elsalix.BridaNix.Controls;
    using ProcessingWorkspace;

    /// <summary>
    /// A RAD's mic input channel: its gain, mute and invert (the channel's parameters) and its
    /// meter.
    /// </summary>
    public class RadMicInputProperty_VM : BaseDSPBlockProperty_VM
    {
        /// <summary>
        /// Positions in the base class's ECM parameter group and meter group, in the block's
        /// parameter order.
        /// </summary>
        private const int _levelECMIndex = 0;
        private const int _muteECMIndex = 1;
        private const int _invertECMIndex = 2;

        private const int _inputMETERIndex = 0;

        public RadMicInputProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            this.InputGain = new SystemLevel_VM(_paramGroupECM[_levelECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 1);
            this.Invert = new Bool_VM(_paramGroupECM[_invertECMIndex]);
            this.InputMeter = new StandardMeter_VM(_meterGroup[_inputMETERIndex]);

            // The mute follows the block's input node, the channel it mutes.
            SetupBlockStateCheckbox(this._paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE,
                this.BlockVM.Input.NodeGroups[0].Nodes[0]);
            this.BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);
        }

        #region properties
        public SystemLevel_VM InputGain { get; private set; }
        public Bool_VM Invert { get; private set; }
        #endregion

        #region meters
        public StandardMeter_VM InputMeter { get; private set; }
        #endregion

        /// <summary>
        /// The meter shows only while the window is in view (NORMAL mode).
        /// </summary>
        public void EnableMeters(WINDOW_MODE windowMode)
        {
            this.InputMeter.IsVisible = windowMode == WINDOW_MODE.NORMAL;
        }
    }
}
