namespace Elsalix.Rooster.Model
{
    public class Peripheral
    {
    }
}
