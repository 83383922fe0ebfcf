using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of toggle (boolean) values.
    /// </summary>
    public class BooleanLink_VM : Link_VM
    {
        public BooleanLink_VM(Link link)
            : base(link)
        {
        }
    }
}
