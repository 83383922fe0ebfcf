/*
 * Code-behind for a user control that only loads its markup, with no added properties or
 * behaviour.
 */
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// RAD26_DynamicSelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class RAD26_DynamicSelectorControl : UserControl
    {
        public RAD26_DynamicSelectorControl()
        {
            InitializeComponent();
        }


    }
}
