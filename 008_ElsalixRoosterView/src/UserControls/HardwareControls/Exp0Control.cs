/*
 * Code-behind for an expansion slot panel bound to a Device_VM. Each time the data context
 * changes, it creates a one-way binding that mirrors the device's drag-and-drop highlight state.
 * That state recolours the content border using brushes loaded once from resources. Mouse and menu
 * handlers forward to workspace commands for the device's port: mouse-down selects it, and a
 * double-click or menu click starts model picking.
 */
#region Using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

#endregion //using

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class Exp0Control : UserControl
    {
        #region Locals

        /// <summary>
        /// _brushPanelBorder and _brushPanelBackground are the resting colours. The highlight
        /// stroke marks any drop target, and the hover background is used only for a valid one.
        /// </summary>
        private System.Windows.Media.Brush _brushPanelBorder = null;
        private System.Windows.Media.Brush _brushPanelBorder_Highlight = null;
        private System.Windows.Media.Brush _brushPanelBackground = null;
        private System.Windows.Media.Brush _brushPanelBackground_Hover = null;

        #endregion //Locals


        #region DP UIDnDHighlightState

        public static readonly DependencyProperty UIDnDHighlightStateProperty =
            DependencyProperty.Register("UIDnDHighlightState", typeof(ViewModel.Enums.UI_DND_HIGHLIGHT_STATE),
                typeof(Exp0Control), new FrameworkPropertyMetadata(ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.NORMAL, OnUIDnDHighlightStateChanged));

        public ViewModel.Enums.UI_DND_HIGHLIGHT_STATE UIDnDHighlightState
        {
            get { return (ViewModel.Enums.UI_DND_HIGHLIGHT_STATE)GetValue(UIDnDHighlightStateProperty); }
            set { SetValue(UIDnDHighlightStateProperty, value); }
        }

        private static void OnUIDnDHighlightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            Exp0Control control = source as Exp0Control;
            // A source of another type is ignored.
            if (control != null)
            {
                control.setDnDHighlightState();
            }
        }

        private void Exp0Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The binding is rebuilt on every DataContext change so UIDnDHighlightState follows
            // the new Device_VM, and SetBinding replaces the previous binding on this property.
            // Source is null when DataContext is not a Device_VM.
            Binding binding = new Binding();
            binding.Source = DataContext as Device_VM;
            binding.Path = new PropertyPath("UIDnDHighlightState");
            binding.Mode = BindingMode.OneWay;
            SetBinding(UIDnDHighlightStateProperty, binding);
        }

        #endregion  //DP UIDnDHighlightState


        #region Ctor

        public Exp0Control()
        {
            InitializeComponent();

            // The brushes must be loaded before the setDnDHighlightState call below, which assigns
            // them to the border.
            _brushPanelBorder            = (System.Windows.Media.Brush)ElsalixFrame.Utilities.RH.Get("Brush.HardwareDeviceEmptyStroke.EXP");
            _brushPanelBackground        = (System.Windows.Media.Brush)ElsalixFrame.Utilities.RH.Get("Brush.HardwareDeviceEmpty.EXP");

            _brushPanelBorder_Highlight  = (System.Windows.Media.Brush)ElsalixFrame.Utilities.RH.Get("Brush.HardwareDeviceHighlightStroke");
            _brushPanelBackground_Hover  = (System.Windows.Media.Brush)ElsalixFrame.Utilities.RH.Get("Brush.HardwareDeviceHover");

            // Applies the default NORMAL state, so the border starts with the resting brushes
            // before any binding exists.
            setDnDHighlightState();

            // The binding is created only from this handler, i.e. once a DataContext is assigned.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(Exp0Control_DataContextChanged);
        }

        #endregion  //Ctor


        #region Events
        private void LayoutRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Selects the port that owns this device, which requires DataContext to be a
            // Device_VM. Handled stops the event from bubbling further.
            Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.HardwareWorkspaceVM.SelectDevice.Execute((DataContext as Device_VM).PortVM);
            e.Handled = true;
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute((DataContext as Device_VM).PortVM);
        }

        /// <summary>
        /// A menu click runs the same model-picking command as a double-click.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.PickPortModel.Execute((DataContext as Device_VM).PortVM);
        }
        #endregion //Events


        #region Misc


        private void setDnDHighlightState()
        {
            // Does nothing while the named border from the markup is absent.
            if (_borderContent == null) return;

            // Example: DROP_TARGET_VALID gives the highlight stroke with the hover background,
            // while DROP_TARGET_INVALID gives the highlight stroke with the resting background.
            // Values not listed leave the brushes unchanged.
            switch (UIDnDHighlightState)
            {
                case ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.DROP_TARGET_INVALID:
                    _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                    _borderContent.Background = _brushPanelBackground;
                    break;

                case ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.DROP_TARGET_VALID:
                    _borderContent.BorderBrush = _brushPanelBorder_Highlight;
                    _borderContent.Background = _brushPanelBackground_Hover;
                    break;

                case ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.NORMAL:
                case ViewModel.Enums.UI_DND_HIGHLIGHT_STATE.NOT_DROP_TARGET:
                    _borderContent.BorderBrush = _brushPanelBorder;
                    _borderContent.Background = _brushPanelBackground;
                    break;
            }
        }

        #endregion //Misc
    }
}
