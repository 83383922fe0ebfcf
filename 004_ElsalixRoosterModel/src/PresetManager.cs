namespace Elsalix.Rooster.Model
{
    public class PresetManager
    {
    }
}
