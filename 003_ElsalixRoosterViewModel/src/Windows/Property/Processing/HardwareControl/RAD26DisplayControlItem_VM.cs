using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// A control of a RAD26's display, and the display panel it is configured in (set by the
    /// panel).
    /// </summary>
    public class RAD26DisplayControlItem_VM : ControlItem_VM
    {
        public RAD26DisplayControlItem_VM(Control control, Device_VM deviceVM, bool isSelectable)
            : base(control, deviceVM, isSelectable)
        {
        }

        public RAD26ControlProperty_VM RAD26ControlPropertyVM { get; set; }
    }
}
