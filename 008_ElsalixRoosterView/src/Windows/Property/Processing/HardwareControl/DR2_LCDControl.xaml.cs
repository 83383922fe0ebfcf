using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    ///
    /// This is used to show the appropriate DR2 LCD Controls
    /// 
    public partial class DR2_LCDControl : UserControl
    {
        /// <summary>
        /// Stays null until a DataContext of the DR2 view model type is assigned; OnModeChanged
        /// builds nothing while it is null.
        /// </summary>
        DR2ControlProperty_VM _controlPropertyVM = null;

        /// <summary>
        /// Changing Mode rebuilds the preview through OnModeChanged, but only after the view model
        /// is known.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
          DependencyProperty.Register("Mode", propertyType: typeof(DR2_CONTROL_MODE), ownerType: typeof(DR2_LCDControl),
            typeMetadata: new FrameworkPropertyMetadata(default(DR2_CONTROL_MODE), new PropertyChangedCallback(OnModeChanged)));
        

        public DR2_LCDControl()
        {
            InitializeComponent();
            // Mode is copied from the view model each time the DataContext changes, which is what
            // triggers the first rebuild.
            DataContextChanged += DR2_LCDControl_DataContextChanged;
        }

        /// <summary>
        /// When the context changes, setup the others
        /// </summary>
        private void DR2_LCDControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type gives null here, and the preview is left as it is.
            _controlPropertyVM = DataContext as DR2ControlProperty_VM;
            if (_controlPropertyVM == null)
                return;
            if (Mode == _controlPropertyVM.ControlMode)
                OnModeChanged(this, default(DependencyPropertyChangedEventArgs));
            else
                Mode = _controlPropertyVM.ControlMode;
        }

        #region public data

        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DR2_CONTROL_MODE Mode
        {
            get => (DR2_CONTROL_MODE)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        #endregion public data


        #region private helpers

        /// <summary>
        /// Replaces the children of _gridControlList with the preview for the current mode; modes
        /// not listed here leave the grid unchanged.
        /// </summary>
        private static void OnModeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(o is DR2_LCDControl DR2_control))
                return;

            // Mode can be set from XAML or a binding before the DataContext arrives; without the
            // view model there is no control list to bind to.
            if (DR2_control._controlPropertyVM == null)
                return;


            DR2_CONTROL_MODE modeValue = DR2_control.Mode;
            switch (modeValue)
            {
                case DR2_CONTROL_MODE.Select:
                    {
                        // setup a list of selectors
                        DR2_control._gridControlList.Children.Clear();

                        // Uses ControlItemList[0], so the list must hold at least one item in this
                        // mode or the index throws.
                        LCD_SelectorControl selector = new LCD_SelectorControl
                        {
                            Margin = new Thickness(0, 1, 0, 0), 
                            Width = 100,
                            DataContext = DR2_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[0]
                        };

                        // Set a multibinding to change a value based on the Link button state.  When unlinked, turn off the button
                        // Note that we are assuming the LINK remote control is the first element in our list of controls
                        MultiBinding multiBinding = new MultiBinding();
                        // The selector is enabled only when the first item is linked and its
                        // enable value is true.
                        multiBinding.Bindings.Add(new Binding
                        {
                            Source = DR2_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[0] as ControlItem_VM,
                            Path = new PropertyPath("IsLinked")
                        });
                        // The "as" cast gives null if the first item is not a ControlItem_VM, and
                        // reading ControlEnableVM then throws.
                        multiBinding.Bindings.Add(new Binding
                        {
                            Source = (DR2_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[0] as ControlItem_VM).ControlEnableVM,
                            Path = new PropertyPath("Value")
                        });
                        multiBinding.Converter = new ControlLinkedAndEnabledConverter();
                        BindingOperations.SetBinding(selector, LCD_SelectorControl.ControlEnabledProperty, multiBinding);

                        DR2_control._gridControlList.Children.Add(selector);
                    }
                    break;

                case DR2_CONTROL_MODE.ListOfBools:
                    {
                        // setup a series selected toggle and Command controls
                        DR2_control._gridControlList.Children.Clear();

                        LCD_ListOfToggCommsControl CommandControl = new LCD_ListOfToggCommsControl
                        {
                            Margin = new Thickness(0, 20, 0, 0), 
                            Width = 100
                        };
                        DR2_control._gridControlList.Children.Add(CommandControl);
                    }
                    break;
            }
        }

        #endregion private helpers
    }

    /// <summary>
    /// A local multivalue converter, a bool from the UI and a bool based on whether the remote control is linked
    /// </summary>
    internal class ControlLinkedAndEnabledConverter : MultiValueConverterBase<ControlLinkedAndEnabledConverter>
    {
        /// <summary>
        /// Both values must be bools; an unset binding value such as DependencyProperty.UnsetValue
        /// makes the cast throw.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((bool)value[0] && (bool)value[1]);
        }
    }
}
