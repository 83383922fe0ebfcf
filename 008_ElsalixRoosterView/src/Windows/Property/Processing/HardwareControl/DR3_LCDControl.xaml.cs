/*
 * Shows a DR3 remote's LCD preview by rebuilding a grid of child controls to match the view
 * model's control mode. A DataContext change caches the DR3ControlProperty_VM and pushes its
 * ControlMode into the Mode dependency property. The property callback then points the top-level
 * display at the PAGE control item and fills _gridControlList with a selector, a list of toggles
 * and commands, or a list of levels. Setting Mode to its current value raises no change callback,
 * so the DataContext handler calls the callback directly in that case, and a new view model with
 * the same mode is still rendered.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    ///
    /// This is used to show the appropriate DR3 LCD Controls
    /// 
    public partial class DR3_LCDControl : UserControl
    {
        /// <summary>
        /// Set only from DataContext. OnModeChanged does nothing while it is null, so a Mode set
        /// before a matching DataContext arrives builds nothing until the context changes.
        /// </summary>
        private DR3ControlProperty_VM _controlPropertyVM;
        
        public static readonly DependencyProperty ModeProperty =
          DependencyProperty.Register("Mode", propertyType: typeof(DR3_CONTROL_MODE), ownerType: typeof(DR3_LCDControl),
            typeMetadata: new FrameworkPropertyMetadata(default(DR3_CONTROL_MODE), new PropertyChangedCallback(OnModeChanged)));
        
        public DR3_LCDControl()
        {
            InitializeComponent();
            // Rendering is driven from DataContext changes rather than from the constructor,
            // because the view model is not known yet at construction.
            DataContextChanged += DR3_LCDControl_DataContextChanged;
        }

        /// <summary>
        /// When the context changes, setup the others
        /// </summary>
        private void DR3_LCDControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type gives null here, and the preview is left as it is.
            _controlPropertyVM = DataContext as DR3ControlProperty_VM;
            if (_controlPropertyVM == null)
                return;
            // Example: if Mode is already ListOfLevels and a new view model also reports
            // ListOfLevels, assigning Mode would not fire OnModeChanged. The callback is therefore
            // invoked by hand with empty event args, which it never reads.
            if (Mode == _controlPropertyVM.ControlMode)
                OnModeChanged(this, default(DependencyPropertyChangedEventArgs));
            else
                Mode = _controlPropertyVM.ControlMode;
        }

        #region public data

        [Category("Elsalix"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DR3_CONTROL_MODE Mode
        {
            get => (DR3_CONTROL_MODE)GetValue(ModeProperty);
            set => SetValue(ModeProperty, value);
        }

        #endregion public data

        #region private helpers

        /// <summary>
        /// Reads the mode from the control rather than from the event args, which is what lets the
        /// direct call with default args work. Each case clears the grid before adding one new
        /// child, so after a call the grid holds only the control added here.
        /// </summary>
        private static void OnModeChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(o is DR3_LCDControl DR3_control))
                return;


            if (DR3_control._controlPropertyVM == null)
                return;


            DR3_CONTROL_MODE modeValue = DR3_control.Mode;
            // A mode with no case leaves the top-level display and the grid as they were.
            switch (modeValue)
            {
                case DR3_CONTROL_MODE.LevelAndSelect:
                    {
                        // Every mode points the top-level display at the PAGE item, indexing
                        // ControlItemList by the enum's integer value.
                        DR3_control._topLevelControl.DataContext = DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.PAGE];
                        
                        // setup a list of selectors
                        DR3_control._gridControlList.Children.Clear();

                        LCD_SelectorControl selector = new LCD_SelectorControl
                        {
                            Margin = new Thickness(0, 38, 0, 0),
                            Width = 100,
                            DataContext = DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.LINK]
                        };

                        // Set a multibinding to change a value based on the Link button state.  When unlinked, turn off the button
                        // Note that we are assuming the LINK remote control is the first element in our list of controls
                        MultiBinding multiBinding = new MultiBinding();
                        // ControlEnabled becomes true only when the LINK item's IsLinked and its
                        // ControlEnableVM.Value are both true, since
                        // ControlLinkedAndEnabledConverter ANDs the two bools. Either one being
                        // false disables the selector.
                        multiBinding.Bindings.Add(new Binding
                        {
                            Source = DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.LINK] as ControlItem_VM,
                            Path = new PropertyPath("IsLinked")
                        });
                        multiBinding.Bindings.Add(new Binding
                        {
                            Source = (DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.LINK] as ControlItem_VM).ControlEnableVM,
                            Path = new PropertyPath("Value")
                        });
                        multiBinding.Converter = new ControlLinkedAndEnabledConverter();
                        BindingOperations.SetBinding(selector, LCD_SelectorControl.ControlEnabledProperty, multiBinding);

                        DR3_control._gridControlList.Children.Add(selector);
                    }
                    break;

                case DR3_CONTROL_MODE.LevelAndListOfBools:
                    {
                        DR3_control._topLevelControl.DataContext = DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.PAGE];

                        // setup a series selected toggle and Command controls
                        DR3_control._gridControlList.Children.Clear();

                        // Unlike the selector, the list controls get no DataContext of their own
                        // here, so they take whatever the grid passes down.
                        LCD_ListOfToggCommsControl CommandControl = new LCD_ListOfToggCommsControl
                        {
                            Margin = new Thickness(0, 38, 0, 0),
                            Width = 100
                        };
                        DR3_control._gridControlList.Children.Add(CommandControl);
                    }
                    break;

                case DR3_CONTROL_MODE.ListOfLevels:
                    {
                        DR3_control._topLevelControl.DataContext = DR3_control._controlPropertyVM.DigitalRemoteVM.ControlItemList[(int)DR_CONTROLS_BY_ID.PAGE];

                        DR3_control._gridControlList.Children.Clear();

                        // Uses the same 38 top margin and 100 width as the other DR3 modes, so the
                        // grid child sits in the same place whichever mode is active.
                        LCD_ListOfLevelsControl LevelControl = new LCD_ListOfLevelsControl
                        {
                            Margin = new Thickness(0, 38, 0, 0),
                            Width = 100
                        };
                        DR3_control._gridControlList.Children.Add(LevelControl);
                    }
                    break;
            }
        }

        #endregion private helpers
    }
}
