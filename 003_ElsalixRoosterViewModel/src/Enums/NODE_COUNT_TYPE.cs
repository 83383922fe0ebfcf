/*
 * What a node count counts: channels, inputs or outputs.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum NODE_COUNT_TYPE
    {
        Channel,
        Input,
        Output
    }
}
