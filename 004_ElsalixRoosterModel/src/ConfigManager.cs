namespace Elsalix.Rooster.Model
{
    public class ConfigManager
    {
    }
}
