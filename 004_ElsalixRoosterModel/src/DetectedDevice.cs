using Elsalix.ElsalixFrame.MVVM;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The device the HAL finds on a port, beside the one the configuration puts there: its
    /// model and the health the HAL reports for it. ModelID 0 is no device found.
    /// </summary>
    public class DetectedDevice : ObservableObject
    {
        #region Fields
        private uint _modelID;
        private DeviceHealth? _status;
        private DanteModuleStatus? _danteStatus;
        private RAD26AmpStatus? _rad26AmpStatus;
        #endregion

        internal DetectedDevice() : base(true)
        {
        }

        #region Properties
        public uint ModelID
        {
            get { return _modelID; }
            internal set
            {
                _modelID = value;
                RaisePropertyChanged("ModelID");
            }
        }

        public bool IsDetected
        {
            get { return _modelID != 0; }
        }

        public DeviceHealth? Status
        {
            get { return _status; }
            internal set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        public DanteModuleStatus? DanteStatus
        {
            get { return _danteStatus; }
            internal set
            {
                _danteStatus = value;
                RaisePropertyChanged("DanteStatus");
            }
        }

        public RAD26AmpStatus? RAD26AmpStatus
        {
            get { return _rad26AmpStatus; }
            internal set
            {
                _rad26AmpStatus = value;
                RaisePropertyChanged("RAD26AmpStatus");
            }
        }
        #endregion
    }
}
