/*
 * Fixed uint IDs for four parameter types that the code looks up by number.
 */
namespace Elsalix.Rooster.Model
{
    public static class ParameterTypeID
    {
        public const uint ROOM_SOURCE_SELECT_INDEX = 623;
        public const uint ZONE_PROCESSOR_DEFAULT_CHANNEL = 575;
        public const uint LINKABLE_PAGE_ACTIVE = 997;
        public const uint FIR_COEFFICIENT = 1241;
    }
}
