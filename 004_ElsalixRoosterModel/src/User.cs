namespace Elsalix.Rooster.Model
{
    public class User
    {
    }
}
