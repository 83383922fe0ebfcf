
namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.DSP
{
    /// <summary>
    /// Enum used to determine which type of block state checkbox needs to be setup
    /// </summary>
    public enum BLOCK_STATE_CHECKBOX_TYPE
    {
        NONE,           // nothing to do
        BYPASS,         // standard bypass block state checkbox
        BYPASSALL,      // So far only card blocks have this.  Refer to Alias_GetBlockStateGroupName for more info
        MUTE,           // standard mute block state checkbox
        /// <summary>
        /// With a linkable type, the caller passes the input node to link the mute to, as
        /// HalAnalogOutputProperty_VM does with its first input node.
        /// </summary>
        MUTE_LINKABLE,  // this is for mute blocks that use the input as the mute source (hal_in, hal_out, avb_audio_in, avb_audio_out, etc)
        MUTEALL,        // So far only card blocks have this.  Refer to Alias_GetBlockStateGroupName for more info
        MUTEALL_LINKABLE    // This doesn't seem to do anything, left in for completion 
    }
}
