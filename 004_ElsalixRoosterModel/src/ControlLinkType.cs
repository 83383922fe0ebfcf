namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// What kind of object an IControllable is, for links.
    /// </summary>
    public enum ControlLinkType
    {
        ControlParameter
    }
}
