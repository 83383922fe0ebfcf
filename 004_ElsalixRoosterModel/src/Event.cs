namespace Elsalix.Rooster.Model
{
    public class Event
    {
    }
}
