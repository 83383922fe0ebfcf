using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking
{
    /// <summary>
    /// A link of level values.
    /// </summary>
    public class LevelLink_VM : Link_VM
    {
        public LevelLink_VM(Link link)
            : base(link)
        {
        }
    }
}
