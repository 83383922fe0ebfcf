namespace Elsalix.Rooster.Model
{
    public enum ControlLinkType
    {
    }
}
