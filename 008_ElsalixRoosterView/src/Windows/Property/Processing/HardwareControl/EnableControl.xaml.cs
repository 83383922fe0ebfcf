/*
 * A user control whose only code loads its XAML layout; the window appends it when EnabledIsValid
 * is true.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for EnableControl.xaml
    /// </summary> 
    public partial class EnableControl : UserControl
    {
        public EnableControl()
        {
            InitializeComponent();
        }
 
    }
}
