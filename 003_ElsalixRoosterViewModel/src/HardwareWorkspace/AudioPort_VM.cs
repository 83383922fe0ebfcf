using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// An audio port of a RAD, and the processing block that stands for it once the processing
    /// workspace made one.
    /// </summary>
    public class AudioPort_VM : BaseDevice_VM
    {
        private Block_VM _blockVM;
        private bool _isVisibleToUser = true;

        public AudioPort_VM(AudioPort audioPort)
        {
            AudioPort = audioPort;
        }

        public AudioPort AudioPort { get; private set; }

        /// <summary>
        /// The block of the port in the processing workspace; null while there is none.
        /// </summary>
        public Block_VM BlockVM
        {
            get { return _blockVM; }
            set
            {
                _blockVM = value;
                RaisePropertyChanged("BlockVM");
                RaisePropertyChanged("IsNOTUsedOnWorkspace");
            }
        }

        public bool IsVisibleToUser
        {
            get { return _isVisibleToUser; }
            set
            {
                _isVisibleToUser = value;
                RaisePropertyChanged("IsVisibleToUser");
            }
        }

        /// <summary>
        /// Whether the port is selected on the processing palette.
        /// </summary>
        public bool IsSelected
        {
            get { return UISelectionState != Enums.UI_SELECTION_STATE.NONE && UISelectionState != Enums.UI_SELECTION_STATE.NORMAL; }
        }

        /// <summary>
        /// True while the port has no block on the processing workspace.
        /// </summary>
        public bool IsNOTUsedOnWorkspace
        {
            get { return _blockVM == null; }
        }

        public bool IsMatch(AudioPort audioPort)
        {
            return AudioPort == audioPort;
        }
    }
}
