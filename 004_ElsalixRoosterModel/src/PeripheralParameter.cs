namespace Elsalix.Rooster.Model
{
    public class PeripheralParameter
    {
    }
}
