namespace Elsalix.Rooster.Model
{
    public class UserAccessManager
    {
    }
}
