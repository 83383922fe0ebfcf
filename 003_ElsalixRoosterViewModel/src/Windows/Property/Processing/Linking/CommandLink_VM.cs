using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of command values.
    /// </summary>
    public class CommandLink_VM : Link_VM
    {
        public CommandLink_VM(Link link)
            : base(link)
        {
        }
    }
}
