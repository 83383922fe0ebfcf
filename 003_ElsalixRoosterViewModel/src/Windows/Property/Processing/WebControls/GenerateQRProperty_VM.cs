using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
/// <summary>
/// Property panel for QR generation; it keeps the web manager but exposes only itself as
/// PropertyVM.
/// </summary>
public class GenerateQRProperty_VM : BaseProperty_VM
{
    #region Constructors

    public GenerateQRProperty_VM(WebManager webManager)
        : base(Rooster.ViewModel.Enums.WINDOW_OWNER.PROCESSING,
              Rooster.ViewModel.Enums.WINDOW_FAMILY.DEFAULT)
    {
        _webManager = webManager;
        HelpTopicID = 1361;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Returns itself so bindings that expect a PropertyVM path can use this panel directly.
    /// </summary>
    public BaseProperty_VM PropertyVM { get { return this; } }

    #endregion

    #region Private Data - WebManager

    WebManager _webManager;

    #endregion
}
}
