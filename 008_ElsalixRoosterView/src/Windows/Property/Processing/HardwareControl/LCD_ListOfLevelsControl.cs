using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// The level list of a digital remote's virtual display: the names of the remote's control
    /// items (DigitalRemoteVM.ControlItemList of the control property VM it inherits).
    /// </summary>
    public class LCD_ListOfLevelsControl : UserControl
    {
        public LCD_ListOfLevelsControl()
        {
            FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("NameVM.Name"));
            ItemsControl list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = name } };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("DigitalRemoteVM.ControlItemList"));
            Content = list;
        }
    }
}
