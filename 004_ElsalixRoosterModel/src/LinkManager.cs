namespace Elsalix.Rooster.Model
{
    public class LinkManager
    {
    }
}
