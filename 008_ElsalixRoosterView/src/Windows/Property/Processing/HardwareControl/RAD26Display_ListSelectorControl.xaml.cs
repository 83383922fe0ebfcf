/*
 * Code-behind for a selector item in the display list. The ControlEnabled property shows the
 * control when true and collapses it when false, starting from a default of true. The code also
 * stops mouse presses: a preview mouse-down handler marks the event handled. In WPF that stops the
 * tunneling event and also the bubbling MouseDown that pairs with it, so the selector itself does
 * not react to clicks.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// RAD26Display_ListSelectorControl.xaml 的交互逻辑
    /// </summary>
    public partial class RAD26Display_ListSelectorControl : UserControl
    {
        public RAD26Display_ListSelectorControl()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        [Category("Elsalix")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ControlEnabled
        {
            get => (bool)GetValue(ControlEnabledProperty);
            set => SetValue(ControlEnabledProperty, value);
        }

        /// <summary>
        /// Default true. The callback fires only when the value moves between true and false.
        /// </summary>
        public static readonly DependencyProperty ControlEnabledProperty =
            DependencyProperty.Register("ControlEnabled", typeof(bool), typeof(RAD26Display_ListSelectorControl), new FrameworkPropertyMetadata(true, OnControlEnabledChanged));

        /// <summary>
        /// The sender is tested against this type before its Visibility is changed.
        /// </summary>
        static void OnControlEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is RAD26Display_ListSelectorControl control)
            {
                if ((bool)e.NewValue)
                {
                    control.Visibility = Visibility.Visible;
                }
                else
                {
                    // Collapsed makes the selector take no layout space while it is disabled.
                    control.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion

        /// <summary>
        /// This runs for PreviewMouseDown on whatever element it is attached to. Setting Handled
        /// stops later tunneling handlers and suppresses the paired bubbling MouseDown, so the
        /// click never reaches the elements below.
        /// </summary>
        private void UIElement_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
