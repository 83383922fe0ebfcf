/*
 * Registers the web controls designer and its five dialogs; each dialog also gets a "Close " token
 * that closes every open window of that token.
 */
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.View.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View.Managers
{
    public partial class PropertyWinMessageManager
    {
        /// <summary>
        /// The web controls designer and its dialogs, each closed by "Close " and its token.
        /// </summary>
        partial void registerWebControlsWindows(Framework_VM main)
        {
            // The designer gets no close token of its own.
            register(main.PropertyWinMessenger, "Web Controls Window", payload => new WebControlsWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls User Access Window", payload => new WebControlsUserAccessWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls Generate QR Window", payload => new WebControlsGenerateQRWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls IP Address Window", payload => new WebControlsIPAddressWindow());
            registerPair(main.PropertyWinMessenger, "Web Controls Image Properties Window", payload => new WebControlsImagePropertyWindow());
            // Opened on the operation messenger, not the property one, so it must be sent there;
            // its close token is listened for on that messenger too.
            registerPair(main.OperationWinMessenger, "Web Controls Page Item Properties Window", payload => new WebControlsPageItemPropertyWindow());
        }
    }
}
