namespace Elsalix.Rooster.Model
{
    public class DevicePort
    {
    }
}
