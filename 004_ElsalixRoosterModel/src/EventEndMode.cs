/*
 * Ways an event can end, implicitly numbered 0 to 2 in order.
 */
namespace Elsalix.Rooster.Model
{
    public enum EventEndMode
    {
        EndAt,
        EndAfter,
        EndOn
    }
}
