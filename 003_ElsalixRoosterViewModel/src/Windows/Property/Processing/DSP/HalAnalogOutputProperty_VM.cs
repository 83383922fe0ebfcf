/*
 * Property-panel view model for an analog output block. It binds the block's ECM parameters by
 * fixed index: level as the output gain in dB, invert as a boolean, and mute as a linkable
 * block-state checkbox tied to the first node of the block's first input node group. Meter index 0
 * becomes the single output meter, whose visibility EnableMeters switches.
 */
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    using ProcessingWorkspace;

    /// <summary>
    /// Function Block
    /// </summary>
    public class HalAnalogOutputProperty_VM : BaseDSPBlockProperty_VM
    {
        private const int _levelECMIndex = 0;
        private const int _muteECMIndex = 1;
        private const int _invertECMIndex = 2;

        private const int _outputMETERIndex = 0;

        
        public HalAnalogOutputProperty_VM(Block_VM blockVM)
            : base(blockVM)
        {
            this.OutputGain = new SystemLevel_VM(_paramGroupECM[_levelECMIndex], Enums.SYSTEMLEVEL_UNITS.DB, 1);
            this.Invert = new Bool_VM(_paramGroupECM[_invertECMIndex]);
            this.OutputMeter = new StandardMeter_VM(_meterGroup[_outputMETERIndex]);

            // MUTE_LINKABLE ties the mute checkbox to an input node. This requires the block to
            // have at least one input node group holding at least one node.
            SetupBlockStateCheckbox(this._paramGroupECM[_muteECMIndex], BLOCK_STATE_CHECKBOX_TYPE.MUTE_LINKABLE, 
                this.BlockVM.Input.NodeGroups[0].Nodes[0]);

            // Subscribed after SetupBlockStateCheckbox has configured the checkbox value it
            // listens to.
            this.BlockStateCheckBoxValue.OnValueChanged += new Bool_VM.ValueChangedHandler(BlockStateCheckBoxValue_OnValueChanged);
        }

        #region properties
        public SystemLevel_VM OutputGain { get; private set; }
        public Bool_VM Invert { get; private set; }
        #endregion

        #region meters
        public StandardMeter_VM OutputMeter { get; private set; }
        #endregion

        /// <summary>
        /// Only toggles visibility. The meter object itself stays in place.
        /// </summary>
        public void EnableMeters(bool enabled)
        {
            this.OutputMeter.IsVisible = enabled;
        }
    }
}
