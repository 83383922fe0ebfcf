/*
 * A user control that draws one group of ports, styled by the port family set through its
 * PortFamilyType dependency property. When that value changes, a static callback sets the colour
 * band, label text, connector image template, tooltip and minimum width of named XAML parts. It
 * looks up strings and templates by resource key and then caps the width at 300. A second
 * dependency property carries the group's ports as an observable collection. Its change callback
 * is empty, so nothing in this code reacts when the collection is replaced.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Interaction logic for WorkPortGroupControl.xaml
    /// </summary>
    public partial class WorkPortGroupControl : UserControl
    {

    #region Static Variables

        /// <summary>
        /// Defaults to DEFAULT, and the callback runs only when the effective value changes. A
        /// control left at DEFAULT is never restyled here and gets no MaxWidth, and DEFAULT has no
        /// case in the switch anyway.
        /// </summary>
        public static readonly DependencyProperty PortFamilyTypeProperty = DependencyProperty.Register("PortFamilyType", typeof(FAMILY_TYPE), typeof(WorkPortGroupControl),
            new FrameworkPropertyMetadata(FAMILY_TYPE.DEFAULT, new PropertyChangedCallback(OnPortFamilyTypeChanged)));

        /// <summary>
        /// Defaults to null; the registered callback does no work, so replacing the collection has
        /// no effect in this code.
        /// </summary>
        public static readonly DependencyProperty PortVMCollectionProperty = DependencyProperty.Register("PortVMCollection", typeof(ObservableCollection<Port_VM>), typeof(WorkPortGroupControl), 
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPortVMCollectionChanged)));

        /// <summary>
        /// Minimum widths by family: 175 for the five HAL families, 150 for logic, relay, IR and
        /// logic-out, 205 for MODE_1L and 185 for REMOTE.
        /// </summary>
        private const double _fixedIOPortGroupMinWidth = 175;
        private const double _fixedLogicPortGroupMinWidth = 150;
        private const double _radPortGroupMinWidth = 205;
        private const double _drPortGroupMinWidth = 185;
        /// <summary>
        /// Applied after every family change, whichever case matched, including families with no
        /// case.
        /// </summary>
        private const double _portGroupMaxWidth = 300;

    #endregion Static Variables


    #region Constructors

        public WorkPortGroupControl()
        {
            InitializeComponent();
        }

    #endregion Constructors


    #region Properties

        /// <summary>
        /// Get/set the bar color type for maintaining common color for all parent ports within the same family
        /// </summary>
        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FAMILY_TYPE PortFamilyType
        {
            get { return (FAMILY_TYPE)GetValue(PortFamilyTypeProperty); }
            set { SetValue(PortFamilyTypeProperty, value); }
        }

        /// <summary>
        /// Static because WPF registers one callback per property for the type; the instance
        /// arrives as source. FindResource throws when a key is not found, and the casts throw when
        /// a resource has another type.
        /// </summary>
        private static void OnPortFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            WorkPortGroupControl workPortGroupControl = source as WorkPortGroupControl;
            if (workPortGroupControl != null)
            {
                // Reads the value back through the property, which already holds the new value
                // when the callback runs. Families without a case leave every part as it was.
                switch (workPortGroupControl.PortFamilyType)
                {
                    case FAMILY_TYPE.HAL_IO_IN:
                        // The colour band is given the family itself, so every group of one family
                        // shares one bar colour.
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        // Each case uses one resource string for both the label text and the
                        // tooltip.
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.InputPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroIn_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.InputPorts");
                        // Overwritten on each family change, so switching to a family without a
                        // case keeps the width from the previous family.
                        workPortGroupControl.MinWidth = _fixedIOPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.HAL_IO_OUT:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.OutputPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroOut_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.OutputPorts");
                        workPortGroupControl.MinWidth = _fixedIOPortGroupMinWidth;
                        break;
                    // Line-plus-input groups reuse the EuroIn_Low connector of HAL_IO_IN and
                    // differ only in their label string.
                    case FAMILY_TYPE.HAL_LINE_IN:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.LinePlusInputPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroIn_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.LinePlusInputPorts");
                        workPortGroupControl.MinWidth = _fixedIOPortGroupMinWidth;
                        break;
                    // The digital HAL families switch to XLR connector images instead of the Euro
                    // ones.
                    case FAMILY_TYPE.HAL_INPUT:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.DigitalInputPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.XLRIn_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.DigitalInputPorts");
                        workPortGroupControl.MinWidth = _fixedIOPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.HAL_OUTPUT:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.DigitalOutputPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.XLROut_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.DigitalOutputPorts");
                        workPortGroupControl.MinWidth = _fixedIOPortGroupMinWidth;
                        break;
                    // This and the next three families all use the narrower 150 minimum width.
                    case FAMILY_TYPE.LOGIC_INOUT:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.LogicPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroControl_3_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.LogicPorts");
                        workPortGroupControl.MinWidth = _fixedLogicPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.RELAY:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.RelayPorts");
                        // RELAY and LOGICOUT share the EuroControl_2_Low connector image.
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroControl_2_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.RelayPorts");
                        workPortGroupControl.MinWidth = _fixedLogicPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.IR:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.IRPorts");
                        // IR, REMOTE and MODE_1L share the RJ45_High connector image.
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.RJ45_High");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.IRPorts");
                        workPortGroupControl.MinWidth = _fixedLogicPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.LOGICOUT:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.LogicOutPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.EuroControl_2_Low");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.LogicOutPorts");
                        workPortGroupControl.MinWidth = _fixedLogicPortGroupMinWidth;
                        break;
                    case FAMILY_TYPE.REMOTE:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.DigitalRemotePorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.RJ45_High");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.DigitalRemotePorts");
                        workPortGroupControl.MinWidth = _drPortGroupMinWidth;
                        // The negative top margin pulls the port items up by 16 units. Only REMOTE
                        // and MODE_1L set it and no case resets it, so a later change to another
                        // family keeps the -16.
                        workPortGroupControl._itemscontrolPortDevice.Margin = new Thickness(0, -16, 0, 0);

                        break;
                    case FAMILY_TYPE.MODE_1L:
                        workPortGroupControl._barColorBand.BarColor = workPortGroupControl.PortFamilyType;
                        workPortGroupControl._ioText.Text = (string)workPortGroupControl.FindResource("String.Hardware.RadPorts");
                        workPortGroupControl._ioConnector.Template = (ControlTemplate)workPortGroupControl.FindResource("Template.Image.RJ45_High");
                        workPortGroupControl._portBar.ToolTip = (string)workPortGroupControl.FindResource("String.Hardware.RadPorts");
                        workPortGroupControl.MinWidth = _radPortGroupMinWidth;
                        // Same upward shift as REMOTE, with the wider 205 minimum width.
                        workPortGroupControl._itemscontrolPortDevice.Margin = new Thickness(0, -16, 0, 0);
                        break;
                }

                // Placed outside the switch, so the cap holds for any family, including unlisted
                // ones.
                workPortGroupControl.MaxWidth = _portGroupMaxWidth;
            }
        }

        /// <summary>
        /// CLR wrapper over PortVMCollectionProperty; the getter casts the stored value and returns
        /// null until a collection is set.
        /// </summary>
        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<Port_VM> PortVMCollection
        {
            get { return (ObservableCollection<Port_VM>)GetValue(PortVMCollectionProperty); }
            set { SetValue(PortVMCollectionProperty, value);  }
        }

        /// <summary>
        /// Registered only to satisfy the metadata constructor; the body is empty.
        /// </summary>
        private static void OnPortVMCollectionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }

    #endregion Properties
    }
}
