/*
 * Code-behind that only loads the control's markup.
 */
namespace Elsalix.Rooster.View.Windows.Property.Hardware
{

    public partial class IRModeControl
    {
        public IRModeControl()
        {
            this.InitializeComponent();
        }
    }
}
