/*
 * Switches the DR2 property panel between its two control modes and keeps the control list
 * scrolled to the selected entry. On the first load it applies the current mode and selection. It
 * then registers property observers, so later changes of ControlMode on the DigitalRemote_VM and
 * of SelectedControlIndex on the DR2Property_VM re-run the same two methods. In Select mode a
 * single name editor is bound to the first item of ControlItemList. In ListOfBools mode that
 * editor is hidden and unbound, and the list panel with its label is shown instead. The type combo
 * box is visible only in ListOfBools mode.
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
    /// Interaction logic for DR2ModeControl.xaml
    /// </summary>
    public partial class DR2ModeControl : UserControl
    {
        #region Fields

        private PropertyObserver<DR2Property_VM> _observerControlIndex; // Used for control index changed
        private PropertyObserver<DigitalRemote_VM> _observerMode; // Used for mode changed
        private DigitalRemote_VM _digitalRemoteVM;

        private bool _loadedEventCalled;
        #endregion

        #region Constructor
        public DR2ModeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same control, and the flag makes sure the
            // observers are registered only once so their handlers do not stack up.
            if (_loadedEventCalled)
                return;
            _loadedEventCalled = true;

            var viewModel = DataContext as DR2Property_VM;
            // _digitalRemoteVM has to be set before ModeChanged runs, because ModeChanged reads
            // ControlItemList from it.
            _digitalRemoteVM = viewModel.DeviceVM as DigitalRemote_VM;
            ModeChanged(_digitalRemoteVM.ControlMode);
            SelectionChanged(viewModel.SelectedControlIndex);

            _observerMode = new PropertyObserver<DigitalRemote_VM>(_digitalRemoteVM)
                .RegisterHandler(n => n.ControlMode,
                    n =>
                    {
                        ModeChanged(n.ControlMode);
                        // ModeChanged does not touch comboboxControlType, so the observer sets its
                        // visibility here to follow the new mode without waiting for a selection
                        // change.
                        comboboxControlType.Visibility = (DR2_CONTROL_MODE)n.ControlMode == DR2_CONTROL_MODE.ListOfBools
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    });

            _observerControlIndex = new PropertyObserver<DR2Property_VM>(viewModel)
                .RegisterHandler(n => n.SelectedControlIndex,
                    n => SelectionChanged(n.SelectedControlIndex));
        }
        #endregion

        // Changes the bindings depending on the type
        private void ModeChanged(uint mode)
        {
            // A mode value that matches neither case falls through and leaves the current layout
            // unchanged.
            switch ((DR2_CONTROL_MODE)mode)
            {
                case DR2_CONTROL_MODE.Select:
                    {
                        textblockControlListLabel.Text = string.Empty;
                        textblockControlListLabel.Visibility = Visibility.Collapsed;
                        stackpanelControlList.Visibility = Visibility.Collapsed;
                        
                        BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                        var bindingSelectControl = new Binding
                        {
                            Source = _digitalRemoteVM.ControlItemList[0],
                        };
                        BindingOperations.SetBinding(_nameSelectControl, NameControl.DataContextProperty, bindingSelectControl);
                        _stackpanelSelectControl.Visibility = Visibility.Visible;
                        break;
                    }
                case DR2_CONTROL_MODE.ListOfBools:
                    {
                        _stackpanelSelectControl.Visibility = Visibility.Collapsed;
                        // Clearing the local binding lets the name editor's DataContext fall back
                        // to the inherited one, so the editor no longer points at the first item
                        // while it is hidden.
                        BindingOperations.ClearBinding(_nameSelectControl, NameControl.DataContextProperty);
                        textblockControlListLabel.Text = SH.Get("String.HWPropWin.DRControl.LBL.DefineListOfBools");
                        textblockControlListLabel.Visibility = Visibility.Visible;
                        stackpanelControlList.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        private void SelectionChanged(int selectedIndex)
        {
            var viewModel = DataContext as DR2Property_VM;
            if (viewModel.ControlMode == DR2_CONTROL_MODE.ListOfBools)
            {
                comboboxControlType.Visibility = Visibility.Visible;
            }
            else
            {
                comboboxControlType.Visibility = Visibility.Collapsed;
            }

            // An empty list, or an index of -1 when nothing is selected, skips the scroll.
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
