namespace Elsalix.Rooster.Model
{
    public class Link
    {
    }
}
