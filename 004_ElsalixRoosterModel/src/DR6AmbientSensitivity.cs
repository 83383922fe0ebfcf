/*
 * Four ambient sensitivity levels, rising from Off to High.
 */
namespace Elsalix.Rooster.Model
{
	public enum DR6AmbientSensitivity
	{
        /// <summary>
        /// As zero, Off is the default value.
        /// </summary>
        Off = 0,
		Low = 1,
        Medium = 2,
        High = 3,
	}
}
