namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A link between selectors, whose selections map one to one.
    /// </summary>
    public class SelectorLink : Link
    {
        internal SelectorLink(uint linkID) : base(linkID)
        {
        }
    }
}
