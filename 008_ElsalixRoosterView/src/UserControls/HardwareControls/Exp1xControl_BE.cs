/*
 * Builds the control's content from its XAML and adds no behavior in code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp1xControl_BE
    {
        public Exp1xControl_BE()
        {
            InitializeComponent();
        }
    }
}
