namespace Elsalix.Rooster.Model
{
    public class ControlPage
    {
    }
}
