namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The HAL's third-party controls, which a control system or the web pages drive: a device
    /// control of its own, stored with the HAL once it is first used.
    /// </summary>
    public partial class Device
    {
        /// <summary>
        /// The device's third-party device control, made and stored when it has none.
        /// </summary>
        internal DeviceControl getThirdPartyDeviceControl()
        {
            DeviceControlList dcl;
            if (_deviceControls.TryGetValue(DeviceControl.THRD_PRTY, out dcl) && dcl.Count > 0)
            {
                return dcl[0];
            }
            DeviceControl dc = DeviceFactory.GetDeviceControlForAdd(_configMgr, createDeviceControl(DeviceControl.THRD_PRTY, 0, 1), this, 1, false);
            addDeviceControl(dc);
            return dc;
        }
    }
}
