/*
 * Builds the control from its XAML, then sets the DragCopy cursor type on its gridDevice element.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp1xControl
    {
        public Exp1xControl()
        {
            InitializeComponent();
            // Follows InitializeComponent, which creates gridDevice.
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.DragCopy, gridDevice);
        }

    }
}
