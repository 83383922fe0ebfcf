/*
 * Code-behind for the top-level display item. It turns a float Value into the width of a fill bar
 * and uses ControlEnabled to show or collapse the whole control. The Value callback sizes the
 * named element _borderFill on each change, using a fixed inner width of 226. Zero and negative
 * values give an empty bar. The default of -10000 never runs the callback, so the fill keeps the
 * width given in markup until Value first changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// RAD26Display_TopLevelControl.xaml 的交互逻辑
    /// </summary>
    public partial class RAD26Display_TopLevelControl : UserControl
    {
        private const double _knobWidth = 200;
 
        public RAD26Display_TopLevelControl()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        [Category("Elsalix")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float Value
        {
            get => (float)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// With a default of -10000, any value of 0 or below that is later assigned gives a width
        /// of 0.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(float), typeof(RAD26Display_TopLevelControl), new FrameworkPropertyMetadata(-10000f, OnValueChanged));

        /// <summary>
        /// Each Value change writes directly to _borderFill.Width, so the bar always reflects the
        /// latest value.
        /// </summary>
        static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is RAD26Display_TopLevelControl control)
            {
                float value = (float)e.NewValue;
                // 234 - 8 gives 226, the width of a completely full bar.
                double innerWidth = 234 - 8;
                // Positive values scale linearly and are not clamped. For example, 0.5 gives 113,
                // 1 gives 226 and 1.5 gives 339. Zero, negative values and NaN give 0.
                double knobW = value > 0 ? innerWidth * value : 0;
 
                control._borderFill.Width = knobW;
            }
        }

        [Category("Elsalix")]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ControlEnabled
        {
            get => (bool)GetValue(ControlEnabledProperty);
            set => SetValue(ControlEnabledProperty, value);
        }

        /// <summary>
        /// Default true. The callback only runs when the value changes, so an unset control keeps
        /// its current Visibility.
        /// </summary>
        public static readonly DependencyProperty ControlEnabledProperty =
            DependencyProperty.Register("ControlEnabled", typeof(bool), typeof(RAD26Display_TopLevelControl), new FrameworkPropertyMetadata(true, OnControlEnabledChanged));

        static void OnControlEnabledChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is RAD26Display_TopLevelControl control)
            {
                if ((bool)e.NewValue)
                {
                    control.Visibility = Visibility.Visible;
                }
                else
                {
                    // Collapsed takes the whole top-level item, fill bar included, out of layout.
                    control.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion
    }
}
