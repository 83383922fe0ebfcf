/*
 * Keeps the logic-input property panel bound to the single control item of the LogicRelayIO_VM and
 * adapts it to the input's control mode. The constructor hooks Loaded. On the first load with a
 * LogicInProperty_VM as DataContext, the current mode is applied, and a property observer applies
 * it again whenever ControlMode changes. Each time, the image and the name editor are rebound to
 * the first item of ControlItemList. Only Boolean mode also binds and shows the toggle sub-type
 * combo box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for LogicInModeControl.xaml
    /// </summary>
    public partial class LogicInModeControl : UserControl
    {
        #region Fields

        private PropertyObserver<LogicRelayIO_VM> _observerMode; // Used for mode changed
        private LogicRelayIO_VM _logicRelayIoVm;

        private bool _loadedEventCalled;
        #endregion

        #region Constructor
        public LogicInModeControl()
        {
            InitializeComponent();
            Loaded += LogicInModeControl_Loaded;
        }
        #endregion

        #region Event Handlers
        private void LogicInModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded may be raised again after the control is re-attached, and the flag stops a
            // second observer from being registered.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            var viewModel = DataContext as LogicInProperty_VM;
            // With any other DataContext nothing is bound and no observer is created.
            if (viewModel != null)
            {
                _logicRelayIoVm = viewModel.DeviceVM as LogicRelayIO_VM;
                ModeChanged(_logicRelayIoVm.ControlMode);

                _observerMode = new PropertyObserver<LogicRelayIO_VM>(_logicRelayIoVm)
                    .RegisterHandler(n => n.ControlMode,
                        n => ModeChanged(n.ControlMode));
            }
        }
        #endregion

        // Changes the bindings depending on the type
        private void ModeChanged(LOGICIN_CONTROL_MODE mode)
        {
            // The image and name bindings are rebuilt on every mode change, so they point at
            // whatever object is the first item at that moment.
            BindingOperations.ClearBinding( _imageControl, Image.SourceProperty);
            // The image follows the item's Type property, which ControlTypeToImage turns into an
            // image source.
            var sourceBinding = new Binding
            {
               Source = _logicRelayIoVm.ControlItemList[0],
                Converter = new ControlTypeToImage(),
                Path = new PropertyPath("Type")
            };
            BindingOperations.SetBinding(_imageControl, Image.SourceProperty, sourceBinding);
            BindingOperations.ClearBinding(_nameControl, NameControl.DataContextProperty);
            var dataContextBinding = new Binding
            {
                Source = _logicRelayIoVm.ControlItemList[0],
            };
            BindingOperations.SetBinding(_nameControl, NameControl.DataContextProperty, dataContextBinding);

            // Only used with Boolean (toggle) mode
            if (mode == LOGICIN_CONTROL_MODE.Boolean)
            {
                // The toggle sub-type combo box only gets a selection and an enabled state in
                // Boolean mode; in every other mode both are unbound so it stops following the item.
                BindingOperations.ClearBinding(_comboboxToggleSubType, Selector.SelectedIndexProperty);
                // ToggleControlSubTypeToIndex maps the item's ToggleSubType to the combo box's
                // SelectedIndex.
                var bindingToggleSubTypeEnum = new Binding
                {
                    Source = _logicRelayIoVm.ControlItemList[0],
                    Converter = new ToggleControlSubTypeToIndex(),
                    Path = new PropertyPath("ToggleSubType")
                };
                BindingOperations.SetBinding(_comboboxToggleSubType, Selector.SelectedIndexProperty, bindingToggleSubTypeEnum);

                BindingOperations.ClearBinding(_comboboxToggleSubType, IsEnabledProperty);
                // The combo box can be edited only while the item reports IsEditControlEnabled as
                // true.
                var isEnabledBinding = new Binding
                {
                    Source = _logicRelayIoVm.ControlItemList[0],
                    Path = new PropertyPath("IsEditControlEnabled"),
                };
                
                BindingOperations.SetBinding(_comboboxToggleSubType, IsEnabledProperty, isEnabledBinding);

                _textblockToggleSubType.Visibility = System.Windows.Visibility.Visible;
                _comboboxToggleSubType.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed keeps the label and combo box holding their layout
                // space, so the elements around them do not shift between modes.
                _textblockToggleSubType.Visibility = System.Windows.Visibility.Hidden;
                _comboboxToggleSubType.Visibility = System.Windows.Visibility.Hidden;
                BindingOperations.ClearBinding(_comboboxToggleSubType, Selector.SelectedIndexProperty);
                BindingOperations.ClearBinding(_comboboxToggleSubType, IsEnabledProperty);
            }
        }
    }
}
