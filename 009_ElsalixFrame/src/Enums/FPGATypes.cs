namespace Elsalix.ElsalixFrame.Enums
{
    /// <summary>
    /// Device families as the expansion-bus routing compares them with a device's FamilyID. A RAD
    /// has no FPGA of its own: its audio goes through the FPGA of the device on whose port it
    /// sits.
    /// </summary>
    public enum FPGATypes : uint
    {
        /// <summary>
        /// The same number as the RAD device family (DeviceFamily.RAD).
        /// </summary>
        RAD = 1
    }
}
