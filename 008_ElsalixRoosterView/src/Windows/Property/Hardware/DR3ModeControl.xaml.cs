/*
 * Lays out the DR3 property panel for its three control modes and keeps the control list scrolled
 * to the selected entry. On the first load it applies the current ControlMode of the
 * DigitalRemote_VM and the SelectedControlIndex of the DR3Property_VM. Property observers then
 * re-run ModeChanged and SelectionChanged whenever either value changes. LevelAndSelect binds two
 * name editors to the first and second items of ControlItemList. LevelAndListOfBools keeps the
 * level editor on the first item and shows the list panel, and ListOfLevels hides both editors and
 * shows only the list. The type combo box is shown only in LevelAndListOfBools, and both methods
 * set it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.Rooster.View.UserControls.CommonControls;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    /// <summary>
    /// Interaction logic for DR3ModeControl.xaml
    /// </summary>
    public partial class DR3ModeControl : UserControl
    {
        #region Fields

        private PropertyObserver<DR3Property_VM> _observerControlIndex; // Used for control index changed
        private PropertyObserver<DigitalRemote_VM> _observerMode; // Used for mode changed
        private DigitalRemote_VM _digitalRemoteVM;

        private bool _loadedEventCalled;
        #endregion

        #region Constructor
        public DR3ModeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This guards against a repeated Loaded event, which would otherwise register a second
            // pair of observers.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            var viewModel = DataContext as DR3Property_VM;
            _digitalRemoteVM = viewModel.DeviceVM as DigitalRemote_VM;
            ModeChanged(_digitalRemoteVM.ControlMode);
            SelectionChanged(viewModel.SelectedControlIndex);

            // Unlike DR2, no extra visibility step is needed here, because ModeChanged sets
            // comboboxControlType itself in every case.
            _observerMode = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                .RegisterHandler(n => n.ControlMode,
                    n => ModeChanged(n.ControlMode));

            _observerControlIndex = new PropertyObserver<DR3Property_VM>(viewModel)
                .RegisterHandler(n => n.SelectedControlIndex,
                    n => SelectionChanged(n.SelectedControlIndex));
        }
        #endregion

        // Changes the bindings depending on the type
        private void ModeChanged(uint mode)
        {
            // A mode value outside these three cases changes nothing.
            switch ((DR3_CONTROL_MODE)mode)
            {
                // Both fixed editors are used here, with item 0 as the level control and item 1 as
                // the select control, so ControlItemList needs at least two entries in this mode.
                case DR3_CONTROL_MODE.LevelAndSelect:
                    {
                        textblockControlListLabel.Text = string.Empty;
                        textblockControlListLabel.Visibility = Visibility.Collapsed;
                        stackpanelControlList.Visibility = Visibility.Collapsed;
                        comboboxControlType.Visibility = Visibility.Collapsed;

                        BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);
                        var bindingLevelControl = new Binding
                        {
                            Source = _digitalRemoteVM.ControlItemList[0],
                        };
                        BindingOperations.SetBinding(_nameLevelControl, NameControl.DataContextProperty, bindingLevelControl);
                        BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                        var bindingSelectControl = new Binding
                        {
                            Source = _digitalRemoteVM.ControlItemList[1],
                        };
                        BindingOperations.SetBinding(_nameSelectControl, NameControl.DataContextProperty, bindingSelectControl);
                        _stackpanelLevelControl.Visibility = Visibility.Visible;
                        _stackpanelSelectControl.Visibility = Visibility.Visible;
                        break;
                    }
                // Only the level editor stays bound to item 0. The select editor is hidden and
                // unbound, and the list panel takes over for the boolean entries.
                case DR3_CONTROL_MODE.LevelAndListOfBools:
                    {
                        BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);
                        var bindingLevelControl = new Binding
                        {
                            Source = _digitalRemoteVM.ControlItemList[0],
                        };
                        BindingOperations.SetBinding(_nameLevelControl, NameControl.DataContextProperty, bindingLevelControl);
                        _stackpanelLevelControl.Visibility = Visibility.Visible;
                        _stackpanelSelectControl.Visibility = Visibility.Collapsed;
                        BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                        textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfBools");
                        comboboxControlType.Visibility = Visibility.Visible;
                        textblockControlListLabel.Visibility = Visibility.Visible;
                        stackpanelControlList.Visibility = Visibility.Visible;
                        break;
                    }
                // Neither fixed editor applies in this mode. Both are unbound, the whole list is
                // edited through the list panel, and the type combo box is hidden.
                case DR3_CONTROL_MODE.ListOfLevels:
                    {
                        _stackpanelLevelControl.Visibility = Visibility.Collapsed;
                        BindingOperations.ClearBinding(_nameLevelControl, NameControl.DataContextProperty);
                        _stackpanelSelectControl.Visibility = Visibility.Collapsed;
                        BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                        textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfLevels");
                        comboboxControlType.Visibility = Visibility.Collapsed;
                        textblockControlListLabel.Visibility = Visibility.Visible;
                        stackpanelControlList.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        private void SelectionChanged(int selectedIndex)
        {
            var viewModel = DataContext as DR3Property_VM;
            // The same rule as in ModeChanged is applied again here, so the combo box stays
            // consistent when only the selection changes.
            if (viewModel.ControlMode == DR3_CONTROL_MODE.LevelAndListOfBools)
            {
                comboboxControlType.Visibility = Visibility.Visible;
            }
            else
            {
                comboboxControlType.Visibility = Visibility.Collapsed;
            }

            // Scrolling needs a non-empty list and a non-negative index, so -1, meaning no
            // selection, is skipped.
            if (viewModel.ControlList.Count > 0 && selectedIndex >= 0)
            {
                listboxControls.ScrollIntoView(viewModel.ControlList[selectedIndex]);
            }
        }
        /// <summary>
        /// Put focus on control list for scroll highlighting to display on the selected item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonControl_Click(object sender, RoutedEventArgs e)
        {
            listboxControls.Focus();
        }
    }
}
