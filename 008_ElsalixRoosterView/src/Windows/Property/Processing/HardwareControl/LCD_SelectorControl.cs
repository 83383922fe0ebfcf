using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// A selector on a digital remote's virtual display: the name of the control item in its
    /// DataContext, dimmed while the control is not enabled (ControlEnabled).
    /// </summary>
    public class LCD_SelectorControl : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty ControlEnabledProperty = DependencyProperty.Register("ControlEnabled",
            typeof(bool), typeof(LCD_SelectorControl), new FrameworkPropertyMetadata(true, OnControlEnabledChanged));

        public bool ControlEnabled
        {
            get { return (bool)GetValue(ControlEnabledProperty); }
            set { SetValue(ControlEnabledProperty, value); }
        }

        private static void OnControlEnabledChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as LCD_SelectorControl).Opacity = (bool)e.NewValue ? 1.0 : 0.4;
        }

        #endregion Dependency Properties

        public LCD_SelectorControl()
        {
            TextBlock name = new TextBlock();
            name.SetBinding(TextBlock.TextProperty, new Binding("NameVM.Name"));
            Content = name;
        }
    }
}
