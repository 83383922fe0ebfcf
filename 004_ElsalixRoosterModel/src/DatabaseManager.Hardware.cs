namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// The device's place in the hardware: the port it stands on.
    /// </summary>
    public partial class DatabaseManager
    {
        /// <summary>
        /// Puts the device on another device's port.
        /// </summary>
        internal void UpdateDevicePort(uint deviceId, uint parentDeviceId, uint portNumber)
        {
            const string sql = "UPDATE Device SET ParentDeviceID = @parentDeviceId, PortNumber = @portNumber WHERE DeviceID = @deviceId;";

            lock (_lock)
            {
                execute(nameof(UpdateDevicePort), sql,
                    param("@parentDeviceId", parentDeviceId),
                    param("@portNumber", portNumber),
                    param("@deviceId", deviceId));
            }
        }
    }
}
