
namespace Elsalix.Rooster.ViewModel.Enums
{
    ///===============================================================================
    /// 漠‘μβ −£’Φ内 channel typeΊ”–Ά
    public enum CHANNEL_TYPE
    {
        /// <summary>
        /// Zero is the fallback when an input has no specific type; combined kinds use their own
        /// values instead of flag bits.
        /// </summary>
        DEFAULT = 0,  // ΡΏ»œ 
        MIC = 1,      // ΝΎΖη ‰»κ
        LINE = 2,     // ŒΣ∫≈ ‰»κ
        /// <summary>
        /// MICLINE is value 3, a distinct member rather than MIC | LINE combined.
        /// </summary>
        MICLINE = 3,  // ΝΎΖη£Ψ ‰»κ
        AES3 = 4,     // digital ‰»κ
        USB = 5,      // USB ‰»κ
        LINEPLUS = 6, // ŒΣ∫≈+ ‰»κ
    }
}
