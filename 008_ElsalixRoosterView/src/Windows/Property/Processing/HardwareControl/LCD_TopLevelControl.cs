using System.Windows.Controls;
using System.Windows.Data;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// The top line of a digital remote's virtual display: the name of the control item in its
    /// DataContext (the page control).
    /// </summary>
    public class LCD_TopLevelControl : UserControl
    {
        public LCD_TopLevelControl()
        {
            TextBlock name = new TextBlock();
            name.SetBinding(TextBlock.TextProperty, new Binding("NameVM.Name"));
            Content = name;
        }
    }
}
