namespace Elsalix.Rooster.Model
{
    public class Participant
    {
    }
}
