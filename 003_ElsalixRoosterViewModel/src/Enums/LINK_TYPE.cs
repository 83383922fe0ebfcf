/*
 * Kinds of link: Level (0), Select, Boolean or Command.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum LINK_TYPE
    {
        Level,
        Select,
        Boolean,
        Command
    }
}
