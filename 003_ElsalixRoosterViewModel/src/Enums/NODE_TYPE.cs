/*
 * A node is either PROC_BLOCK (0) or WIRE_TAG.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum NODE_TYPE
    {
        PROC_BLOCK,
        WIRE_TAG
    }
}
