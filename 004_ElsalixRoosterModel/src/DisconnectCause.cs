namespace Elsalix.Rooster.Model
{

    /// <summary>
    /// Indicates why the Processing View was disconnected from a host device.
    /// </summary>
    public enum DisconnectCause
    {
        /// <summary>
        /// Processing View is being shut down to recompile.
        /// </summary>
        Recompile = 0,

        /// <summary>
        /// The connection to the host was lost.
        /// </summary>
        ConnectionLost = 1,

        /// <summary>
        /// The user disconnected from the host.
        /// </summary>
        UserDisconnected = 2
    }

}
