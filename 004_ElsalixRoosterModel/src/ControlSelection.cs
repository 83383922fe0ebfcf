namespace Elsalix.Rooster.Model
{
    public class ControlSelection
    {
    }
}
