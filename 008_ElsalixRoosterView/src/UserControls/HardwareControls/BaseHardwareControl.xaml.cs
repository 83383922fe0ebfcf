using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// This is the base class for hardware controls.
    /// </summary>
    public class BaseHardwareControl : UserControl
    {
        /// <summary>
        /// Construct.
        /// </summary>
        public BaseHardwareControl()
        {

        }
    }
}
