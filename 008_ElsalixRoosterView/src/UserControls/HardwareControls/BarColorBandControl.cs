/*
 * Paints a thin band in a solid colour picked by the BarColor family value. The colour is set once
 * in the constructor and again by the property-changed callback whenever BarColor changes, and
 * each update builds a new brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// The coloured band under a port group or device title: each family of ports has its colour.
    /// </summary>
    public class BarColorBandControl : UserControl
    {
        #region Locals

        /// <summary>
        /// Indexed by the family value modulo the table length, so values past the last entry wrap
        /// around: a value of 12 picks index 2, SeaGreen.
        /// </summary>
        private static readonly Color[] _familyColors =
        {
            Colors.Gray, Colors.SteelBlue, Colors.SeaGreen, Colors.DarkOrange, Colors.MediumPurple,
            Colors.Goldenrod, Colors.IndianRed, Colors.Teal, Colors.OliveDrab, Colors.SlateBlue
        };

        #endregion Locals

        #region Dependency Properties

        public static readonly DependencyProperty BarColorProperty = DependencyProperty.Register("BarColor",
            typeof(FAMILY_TYPE), typeof(BarColorBandControl), new FrameworkPropertyMetadata(default(FAMILY_TYPE), OnBarColorChanged));

        public FAMILY_TYPE BarColor
        {
            get { return (FAMILY_TYPE)GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }

        private static void OnBarColorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as BarColorBandControl).updateBand();
        }

        #endregion Dependency Properties

        #region Constructor

        public BarColorBandControl()
        {
            MinHeight = 4;
            // The change callback does not run for the default value, so without this call the
            // band would stay unpainted until BarColor first changes; the default, value 0, paints
            // Gray.
            updateBand();
        }

        #endregion Constructor

        private void updateBand()
        {
            Background = new SolidColorBrush(_familyColors[(int)BarColor % _familyColors.Length]);
        }
    }
}
