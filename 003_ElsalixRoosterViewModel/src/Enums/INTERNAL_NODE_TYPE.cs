
/*
 * Whether a node is an INPUT (0), OUTPUT or INTERNAL node.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum INTERNAL_NODE_TYPE
    {
        INPUT,
        OUTPUT,
        INTERNAL
    }
}
