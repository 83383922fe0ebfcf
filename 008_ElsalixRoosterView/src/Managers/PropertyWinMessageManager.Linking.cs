using Elsalix.Rooster.View.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The linking windows: all links, one link of each type, a control's link references,
        /// and the making of a link.
        /// </summary>
        partial void registerLinkingWindows(Framework_VM main)
        {
            register(main.PropertyWinMessenger, "All Links Window", payload => new AllLinksWindow());
            register(main.PropertyWinMessenger, "Boolean Link Window", payload => new BooleanLinkWindow());
            register(main.PropertyWinMessenger, "Command Link Window", payload => new CommandLinkWindow());
            register(main.PropertyWinMessenger, "Level Link Window", payload => new LevelLinkWindow());
            register(main.PropertyWinMessenger, "Selector Link Window", payload => new SelectorLinkWindow());
            register(main.PropertyWinMessenger, "Link References Window", payload => new LinkReferencesWindow());
            register(main.OperationWinMessenger, "Create Link Window", payload => new CreateLinkWindow());
        }
    }
}
