/*
 * Code-behind for a list item that shows a command. Its one extra behaviour is the ControlEnabled
 * property, which links enablement to visibility: true shows the control and false collapses it.
 * The default is true, and the change callback only fires when the value actually changes, so a
 * control that is never bound or set keeps whatever Visibility it had.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// RAD26Display_ListCommandItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class RAD26Display_ListCommandItemControl : UserControl
    {
        public RAD26Display_ListCommandItemControl()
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
        /// The metadata default is true, so a false value has to be set or bound before the item
        /// hides.
        /// </summary>
        public static readonly DependencyProperty ControlEnabledProperty =
            DependencyProperty.Register("ControlEnabled", typeof(bool), typeof(RAD26Display_ListCommandItemControl), new FrameworkPropertyMetadata(true, OnControlEnabledChanged));

        /// <summary>
        /// The sender is checked with a type pattern, so the callback does nothing for any other
        /// DependencyObject.
        /// </summary>
        static void OnControlEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is RAD26Display_ListCommandItemControl control)
            {
                if ((bool)e.NewValue)
                {
                    control.Visibility = Visibility.Visible;
                }
                else
                {
                    // Collapsed removes the item from layout altogether, so the items after it in
                    // the list move up into its space.
                    control.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion
    }
}
