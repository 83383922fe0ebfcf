using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// The base of the expansions' bird's-eye controls: drawn only, without handlers of their own.
    /// </summary>
    public class BaseEXP_BEControl : UserControl
    {
    }
}
