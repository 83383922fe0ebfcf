namespace Elsalix.Rooster.Model
{
    public class ControlParameter
    {
    }
}
