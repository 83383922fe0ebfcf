/*
 * Wraps a detected device from the Model for the view and keeps its status in step with the device
 * configured on the same port. A property observer watches four of the detected device's
 * properties. Any change re-raises IsDeviceDetected, DeviceModel and DeviceFamily, and passes the
 * three statuses to the port's configured device view model. Cleanup unregisters the same four
 * handlers before base cleanup.
 */
using GalaSoft.MvvmLight;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
    /// <summary>
    /// The device the HAL finds on a port; its health sets the status of the device configured
    /// there.
    /// </summary>
    public class DetectedDevice_VM : ViewModelBase
    {
        private readonly Port_VM _portVM;
        private readonly PropertyObserver<DetectedDevice> _observer;

        public DetectedDevice_VM(DetectedDevice detectedDevice, Port_VM portVM)
        {
            DetectedDevice = detectedDevice;
            _portVM = portVM;
            // Each of the four handlers calls onDetectedChanged, so a change in any one of them
            // refreshes every derived property. Cleanup must unregister the same four.
            _observer = new PropertyObserver<DetectedDevice>(detectedDevice)
                .RegisterHandler(n => n.ModelID, n => onDetectedChanged())
                .RegisterHandler(n => n.Status, n => onDetectedChanged())
                .RegisterHandler(n => n.DanteStatus, n => onDetectedChanged())
                .RegisterHandler(n => n.RAD26AmpStatus, n => onDetectedChanged());
        }

        public DetectedDevice DetectedDevice { get; private set; }

        public bool IsDeviceDetected
        {
            get { return DetectedDevice.IsDetected; }
        }

        /// <summary>
        /// The model found; DEFAULT when none is.
        /// </summary>
        public DEVICE_MODEL DeviceModel
        {
            // When IsDetected is false, ModelID is not converted; DEFAULT is returned, and
            // DeviceFamily then follows from DEFAULT.
            get { return IsDeviceDetected ? Model_IDConverters.GetDeviceModel(DetectedDevice.ModelID) : DEVICE_MODEL.DEFAULT; }
        }

        public FAMILY_TYPE DeviceFamily
        {
            get { return Model_IDConverters.GetFamilyType(DeviceModel); }
        }

        public override void Cleanup()
        {
            _observer.UnregisterHandler(n => n.ModelID).UnregisterHandler(n => n.Status)
                .UnregisterHandler(n => n.DanteStatus).UnregisterHandler(n => n.RAD26AmpStatus);
            base.Cleanup();
        }

        private void onDetectedChanged()
        {
            RaisePropertyChanged("DeviceModel");
            RaisePropertyChanged("DeviceFamily");
            RaisePropertyChanged("IsDeviceDetected");
            // When the port's configured view model is not a Device_VM, only the view's properties
            // are refreshed.
            Device_VM deviceVM = _portVM.ConfiguredDeviceVM as Device_VM;
            if (deviceVM != null)
            {
                deviceVM.UpdateDeviceStatus(DetectedDevice.Status, DetectedDevice.DanteStatus, DetectedDevice.RAD26AmpStatus, this);
            }
        }
    }
}
