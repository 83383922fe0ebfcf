/*
 * Builds the control from its XAML, then gives its _imagebuttonProperties element the Help cursor
 * through CursorHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.Rooster.View;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class HAL3Control
    {
        public HAL3Control()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates _imagebuttonProperties.
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.Help, _imagebuttonProperties);
        }
    }
}
