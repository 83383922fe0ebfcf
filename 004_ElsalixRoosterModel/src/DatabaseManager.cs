namespace Elsalix.Rooster.Model
{
    public class DatabaseManager
    {
    }
}
