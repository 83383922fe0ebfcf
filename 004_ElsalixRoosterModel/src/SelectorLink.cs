namespace Elsalix.Rooster.Model
{
    public class SelectorLink
    {
    }
}
