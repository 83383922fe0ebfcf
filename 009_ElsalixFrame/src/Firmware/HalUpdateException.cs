using System;

namespace Elsalix.Firmware
{
    /// <summary>
    /// A firmware update or reboot of a HAL that failed: the HAL refused it or could not be reached.
    /// </summary>
    public class HalUpdateException : Exception
    {
        public HalUpdateException(string message)
            : base(message)
        {
        }

        public HalUpdateException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
