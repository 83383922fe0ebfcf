namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Devices that define web control pages expose them through Pages.
    /// </summary>
    public interface IControlPageDevice
    {
        /// <summary>
        /// List of control pages that are defined for this device.
        /// </summary>
        /// <returns></returns>
        ControlPageList Pages { get; }
    }
}
