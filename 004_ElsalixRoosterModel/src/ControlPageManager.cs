namespace Elsalix.Rooster.Model
{
    public class ControlPageManager
    {
    }
}
