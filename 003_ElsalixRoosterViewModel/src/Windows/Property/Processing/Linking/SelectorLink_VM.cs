using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of selector values.
    /// </summary>
    public class SelectorLink_VM : Link_VM
    {
        public SelectorLink_VM(Link link)
            : base(link)
        {
        }
    }
}
