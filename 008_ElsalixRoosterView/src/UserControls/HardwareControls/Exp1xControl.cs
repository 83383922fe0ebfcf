using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Elsalix.Rooster.InputCollectors;
using Elsalix.Rooster.Messages.Messages;
using Elsalix.Rooster.View.ExtensionMethods;
using Elsalix.Rooster.View.Input;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp1xControl
    {
        public Exp1xControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since gridDevice is only created there; the
            // drag-copy cursor covers the whole port area.
            BridaNix.Utilities.CursorHelper.SetOnElement(BridaNix.Utilities.ElsalixCursorType.DragCopy, gridDevice);
        }

    }
}
