/*
 * Time units run from Milliseconds = 1 up to Days = 5.
 */
namespace Elsalix.Rooster.Model
{
    public enum TimeUnit
    {
        Milliseconds = 1,
        Seconds,
        Minutes,
        Hours,
        Days
    }
}
