namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// This enum indicates the type of clock time synchronization utilized by the host.
    /// </summary>
    public enum SyncType
    {
        Unknown     = 0, // (This value should never make it into the host)
        Manual      = 1 << 0,
        OnConnect   = 1 << 1,
        /// <summary>
        /// NTP is 3, which equals Manual | OnConnect, so a bit test cannot tell NTP from both bits
        /// set.
        /// </summary>
        NTP         = 3,
        /// <summary>
        /// The clock window's two synchronised modes: daily, and at start-up as well as daily.
        /// </summary>
        Daily       = 1 << 2,
        StartUpDaily = OnConnect | Daily
    };
}
