/*
 * Shows the property editor for one hardware control item. The window binds to the given property
 * view model, and once it has loaded it fills one panel with the remote's display and another with
 * a stack of editors. The editors are chosen from the item's control type, its device model and
 * its flags. After loading, each new ControlItemVM reported by the view model clears and rebuilds
 * only the editor stack, while the display stays. Pressing Enter while focus is inside the
 * standard label editor closes the window, and the change handler is detached when the window
 * closes.
 */
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.View.Windows.Property.Processing.ThirdPartyControl;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    /// <summary>
    /// Interaction logic for HardwareControlWindow.xaml 
    /// </summary>
    public partial class HardwareControlWindow : PropertyWindow
    {
        /// <summary>
        /// Also set as DataContext: the display binds to it, the stacked editors to its
        /// ControlItemVM (_stackpanelSettings's DataContext).
        /// </summary>
        HardwareControlProperty_VM _hardwareControlPropertyVM;

        public HardwareControlWindow(HardwareControlProperty_VM hardwareControlPropertyVM)
        {
            _hardwareControlPropertyVM = hardwareControlPropertyVM;
            // DataContext is set before InitializeComponent, so the XAML's bindings already have
            // the view model when the markup is loaded.
            DataContext = _hardwareControlPropertyVM;

            InitializeComponent();

            // The editors are built again for each control item the window is given (a RAD26's
            // selected row).
            _hardwareControlPropertyVM.PropertyChanged += hardwareControlPropertyVM_PropertyChanged;
            // Detaching on close stops the view model's event from keeping a reference to this
            // window and from rebuilding editors in a closed window.
            Closed += (sender, e) => _hardwareControlPropertyVM.PropertyChanged -= hardwareControlPropertyVM_PropertyChanged;
        }

        private void hardwareControlPropertyVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Before Loaded has run, a change is ignored because Loaded builds the editors itself;
            // without the flag they would be added twice.
            if (_loadedEventCalled && e.PropertyName == "ControlItemVM")
            {
                // Clearing first removes the previous item's editors; only the settings panel is
                // rebuilt, and the display panel is left as it is.
                _stackpanelSettings.Children.Clear();
                addHardwareControlSettings();
            }
        }

        /// <summary>
        /// A click in one of a RAD26's lists makes its group (the list's Tag) the one that Add and
        /// Move act on.
        /// </summary>
        private void listRAD26Controls_GotFocus(object sender, RoutedEventArgs e)
        {
            ((RAD26ControlProperty_VM)_hardwareControlPropertyVM).SelectedControlGroup = (DEVICE_CONTROL_GROUP)((FrameworkElement)sender).Tag;
        }

        /// <summary>
        /// Set once by the first Loaded. It blocks later Loaded events, which WPF raises again when
        /// the element re-enters the tree, and it gates the rebuilds triggered by property changes.
        /// </summary>
        bool _loadedEventCalled = false;

        private void PropertyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled)
            {
                return;
            }
            _loadedEventCalled = true;

            // The display is added once per window, but the settings are rebuilt on every item
            // change, so the two are kept in separate methods.
            addDisplay();
            addHardwareControlSettings();
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    // Enter closes the window only when the focused element is a LabelControl or
                    // lies inside one; a TPLabelControl is a different type and does not match.
                    // Handled stops other handlers from acting on the same key.
                    if (FindVisualAncestor<LabelControl>(Keyboard.FocusedElement as UIElement) != null)
                    {
                        e.Handled = true;
                        Close();
                    }
                    break;
            }
        }
        /// <summary>
        /// Builds the editor stack: the type switch adds one editor and picks the display item type
        /// for the label, then the enable, sub-type and cancel-override editors are appended, and
        /// the label is inserted at the top last. Example: a LEVEL item on a non-RAD26 device with
        /// INCREMENT_DECREMENT mode and a valid label gives Label(LABEL_FOR_SELECTOR), Level, and
        /// further editors after those. A null ControlItemVM adds nothing.
        /// </summary>
        void addHardwareControlSettings()
        {
            // LABEL stays in effect for any control type that the switch does not handle; such
            // items get no type-specific editor.
            DISPLAY_ITEM_TYPE displayItemType = DISPLAY_ITEM_TYPE.LABEL;

            ControlItem_VM controlItemVM = _hardwareControlPropertyVM.ControlItemVM;
            if (controlItemVM != null)
            {
                switch (controlItemVM.Type)
                {
                    case CONTROL_TYPE.BOOLEAN:
                        // A null DeviceVM counts as a non-RAD26 device, here and in each of the
                        // later model checks.
                        if ((controlItemVM.DeviceVM != null) && (controlItemVM.DeviceVM.Model == DEVICE_MODEL.RAD26))
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_BOOLEAN_CONDITIONAL_COMMAND;
                        }
                        else
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_FOR_SELECTOR;
                        }

                        _stackpanelSettings.Children.Add(new BooleanControl());
                        break;

                    case CONTROL_TYPE.COMMAND:
                        if ((controlItemVM.DeviceVM != null) && (controlItemVM.DeviceVM.Model == DEVICE_MODEL.RAD26))
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_BOOLEAN_CONDITIONAL_COMMAND;
                        }
                        else
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_FOR_SELECTOR;
                        }

                        _stackpanelSettings.Children.Add(new CommandControl());
                        break;

                    case CONTROL_TYPE.LEVEL:
                        if ((controlItemVM.DeviceVM != null) && (controlItemVM.DeviceVM.Model == DEVICE_MODEL.RAD26))
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_BOOLEAN_CONDITIONAL_COMMAND;
                        }
                        else if (controlItemVM.DeviceControlMode == DEVICE_CONTROL_MODE.INCREMENT_DECREMENT)
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_FOR_SELECTOR;
                        }
                        else
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL;
                        }

                        _stackpanelSettings.Children.Add(new LevelControl());
                        break;

                    case CONTROL_TYPE.SELECTOR:
                        if ((controlItemVM.DeviceVM != null) && (controlItemVM.DeviceVM.Model == DEVICE_MODEL.RAD26))
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL_ENUM_SELECT;
                        }
                        else
                        {
                            displayItemType = DISPLAY_ITEM_TYPE.LABEL;
                        }

                        // Order matters: third-party wins over RAD26, so a third-party dynamic
                        // selector on a RAD26 device gets the TP editor.
                        if (controlItemVM.IsDynamicSelector) 
                        {
                            if(controlItemVM.IsThirdPartyControl)
                            {
                                _stackpanelSettings.Children.Add(new TPDynamicSelectorControl());

                            }
                            else if ((controlItemVM.DeviceVM != null) && (controlItemVM.DeviceVM.Model == DEVICE_MODEL.RAD26))
                            {
                                _stackpanelSettings.Children.Add(new RAD26_DynamicSelectorControl());
                            }
                            else
                            {
                                _stackpanelSettings.Children.Add(new DynamicSelectorControl());
                            }
                        }
                        else 
                        {
                            _stackpanelSettings.Children.Add(new StaticSelectorControl());
                        }
                        break;
                }

                if (controlItemVM.EnabledIsValid)
                {
                    _stackpanelSettings.Children.Add(new EnableControl());
                }

                // Only pin items get these editors. The sub-type editor appears when either
                // sub-type is in use, and the cancel-override editor is added for every pin item.
                if (controlItemVM is PinControlItem_VM)
                {
                    if ((controlItemVM as PinControlItem_VM).IsToggleSubTypeUsed || (controlItemVM as PinControlItem_VM).IsSelectorSubTypeUsed)
                    {
                        _stackpanelSettings.Children.Add(new SubTypeControl());
                    }
                    _stackpanelSettings.Children.Add(new CancelOverrideControl());
                }

                if (controlItemVM.LabelIsValid)
                {
                    if(controlItemVM.IsThirdPartyControl)
                    {
                        // Insert at index 0 places the label above every editor added earlier,
                        // even though it is added last.
                        _stackpanelSettings.Children.Insert(0, new TPLabelControl());
                    }
                    else
                    {
                        _stackpanelSettings.Children.Insert(0, new LabelControl(displayItemType));
                    }
                }
            }
        }

        /// <summary>
        /// The remote's display above its control's settings; a RAD26's lists of controls below
        /// its display.
        /// </summary>
        void addDisplay()
        {
            // Any view model that is neither DR1 nor RAD26 leaves the display panel empty.
            if (_hardwareControlPropertyVM is DR1ControlProperty_VM)
            {
                _stackpanelDisplay.Children.Add(new DR1_LCDControl());
            }
            else if (_hardwareControlPropertyVM is RAD26ControlProperty_VM)
            {
                // Each ContentControl's Content is the property view model, so both templates bind
                // to it. FindResource throws if a template key cannot be found in the resource
                // lookup.
                _stackpanelDisplay.Children.Add(new System.Windows.Controls.ContentControl { Content = _hardwareControlPropertyVM, ContentTemplate = (DataTemplate)FindResource("Template.RAD26Display") });
                _stackpanelDisplay.Children.Add(new System.Windows.Controls.ContentControl { Content = _hardwareControlPropertyVM, ContentTemplate = (DataTemplate)FindResource("Template.RAD26Controls") });
            }
        }

        /// <summary>
        /// Returns obj itself when it is already a T, otherwise the nearest T among its visual
        /// parents, and null when obj is null or no parent matches. VisualTreeHelper.GetParent
        /// requires a Visual or Visual3D.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                T currType = obj as T;
                if (currType != null)
                    return currType;

                obj = VisualTreeHelper.GetParent(obj);
            }
            return null;
        }
    }
}
