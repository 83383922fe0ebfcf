namespace Elsalix.Rooster.Model
{
    public class DetectedDevice
    {
    }
}
