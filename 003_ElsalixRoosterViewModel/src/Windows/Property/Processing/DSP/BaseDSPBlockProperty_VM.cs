using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Base of a DSP block's property window: its block, the block's ECM parameters and meters,
    /// and the check box of its state (mute or bypass) in the window's title.
    /// </summary>
    public class BaseDSPBlockProperty_VM : BaseProperty_VM
    {
        protected readonly ControlParameterList _paramGroupECM;
        protected readonly MeterGroup _meterGroup;
        private bool _isBlockStateActive;

        public BaseDSPBlockProperty_VM(Block_VM blockVM)
            : base(WINDOW_OWNER.PROCESSING)
        {
            BlockVM = blockVM;
            _paramGroupECM = blockVM.Block.ECMParameters;
            _meterGroup = blockVM.Block.Meters;
            PropertyWindowTitle = blockVM.Block.Name;
        }

        public Block_VM BlockVM { get; private set; }

        /// <summary>
        /// The check box of the block's state; null for a block without one.
        /// </summary>
        public Bool_VM BlockStateCheckBoxValue { get; private set; }

        public BLOCK_STATE_CHECKBOX_TYPE BlockStateCheckBoxType { get; private set; }

        /// <summary>
        /// The node a linkable state follows (the input that is muted); null for the others.
        /// </summary>
        public Node_VM BlockStateLinkNodeVM { get; private set; }

        /// <summary>
        /// True while the block is muted or bypassed by its state check box.
        /// </summary>
        public bool IsBlockStateActive
        {
            get { return _isBlockStateActive; }
            private set
            {
                _isBlockStateActive = value;
                RaisePropertyChanged("IsBlockStateActive");
            }
        }

        /// <summary>
        /// Puts the block's state check box on the parameter.
        /// </summary>
        protected void SetupBlockStateCheckbox(ControlParameter parameter, BLOCK_STATE_CHECKBOX_TYPE type, Node_VM linkNodeVM = null)
        {
            BlockStateCheckBoxType = type;
            BlockStateLinkNodeVM = linkNodeVM;
            BlockStateCheckBoxValue = new Bool_VM(parameter);
            IsBlockStateActive = BlockStateCheckBoxValue.Value;
        }

        protected void BlockStateCheckBoxValue_OnValueChanged(bool value)
        {
            IsBlockStateActive = value;
        }

        public override void Cleanup()
        {
            if (BlockStateCheckBoxValue != null)
            {
                BlockStateCheckBoxValue.Cleanup();
            }
            base.Cleanup();
        }
    }
}
