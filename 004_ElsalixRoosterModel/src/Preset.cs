namespace Elsalix.Rooster.Model
{
    public class Preset
    {
    }
}
