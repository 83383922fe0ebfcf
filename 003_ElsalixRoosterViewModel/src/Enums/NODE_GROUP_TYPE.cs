/*
 * Kinds of node group; NormalChannels is 0 and so the default.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum NODE_GROUP_TYPE
    {
        NormalChannels,
        DistributedProgramBusChannels,
        PagingChannels,
        InternalChannles,
        CascadeAutoMixer,
        RC_BaseRoomNode
    }
}
