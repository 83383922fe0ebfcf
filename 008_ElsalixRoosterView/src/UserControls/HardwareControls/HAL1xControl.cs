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
    public partial class HAL1xControl
    {
        public HAL1xControl()
        {
            // Must come before the cursor call, since it creates _imagebuttonProperties.
            InitializeComponent();

            // set mouse cursor
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.Help, _imagebuttonProperties);
        }
    }
}
