using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Messaging;

namespace Elsalix.Rooster.ViewModel
{
    /// <summary>
    /// The framework's state: the messengers that open and close the View's windows, the
    /// configuration, the active workspace and the flags the views watch.
    /// </summary>
    public class Framework_VM : ViewModelBase
    {
        #region Fields
        private FRAMEWORK_STATE _frameworkState = FRAMEWORK_STATE.Normal;
        private ACTIVE_WORKSPACE _activeWorkspace = ACTIVE_WORKSPACE.Hardware;
        private bool _isDragInProgress;
        private bool _isHostConnected;
        private string _webControlsPreferredHostAddress = string.Empty;
        private BUSY_OPERATION _busyOperation;
        #endregion

        public Framework_VM()
        {
            PropertyWinMessenger = new Messenger();
            OperationWinMessenger = new Messenger();
            UIMessenger = new Messenger();
            PromptWinMessenger = new Messenger();
            CommonWinMessenger = new Messenger();
            ConfigurationVM = new Configuration_VM();

            // A hardware control window's controls dragged (to the presets panel): a payload
            // with controls starts the drag, one without ends it.
            UIMessenger.Register<MessagingPayload>(this, "Drag Drop State Change", payload => IsDragInProgress = payload != null && payload.Parameter != null);
        }

        #region Messengers
        /// <summary>Opens and closes the property windows.</summary>
        public Messenger PropertyWinMessenger { get; private set; }
        /// <summary>Opens and closes the operation windows.</summary>
        public Messenger OperationWinMessenger { get; private set; }
        /// <summary>Carries UI state between view models (drag and drop, selections).</summary>
        public Messenger UIMessenger { get; private set; }
        /// <summary>Shows prompts.</summary>
        public Messenger PromptWinMessenger { get; private set; }
        /// <summary>Shows the common dialogs (file browsing).</summary>
        public Messenger CommonWinMessenger { get; private set; }
        #endregion

        #region Properties
        public Configuration_VM ConfigurationVM { get; private set; }

        public FRAMEWORK_STATE FrameworkState
        {
            get { return _frameworkState; }
            set
            {
                _frameworkState = value;
                RaisePropertyChanged("FrameworkState");
            }
        }

        public ACTIVE_WORKSPACE ActiveWorkspace
        {
            get { return _activeWorkspace; }
            set
            {
                _activeWorkspace = value;
                RaisePropertyChanged("ActiveWorkspace");
            }
        }

        public bool IsDragInProgress
        {
            get { return _isDragInProgress; }
            set
            {
                _isDragInProgress = value;
                RaisePropertyChanged("IsDragInProgress");
            }
        }

        /// <summary>
        /// Set while a HAL is connected to the configuration.
        /// </summary>
        public bool IsHostConnected
        {
            get { return _isHostConnected; }
            set
            {
                _isHostConnected = value;
                RaisePropertyChanged("IsHostConnected");
            }
        }

        /// <summary>
        /// The connected HAL's address that the web controls' links point at.
        /// </summary>
        public string WebControlsPreferredHostAddress
        {
            get { return _webControlsPreferredHostAddress; }
            set
            {
                _webControlsPreferredHostAddress = value;
                RaisePropertyChanged("WebControlsPreferredHostAddress");
            }
        }

        /// <summary>
        /// The slow operation under way (connecting, disconnecting); the View shows the designer
        /// busy while it is not None.
        /// </summary>
        public BUSY_OPERATION BusyOperation
        {
            get { return _busyOperation; }
            set
            {
                _busyOperation = value;
                RaisePropertyChanged("BusyOperation");
            }
        }
        #endregion
    }
}
