/*
 * Code-behind for a WPF control that shows or hides the add and remove buttons and two
 * control-type combo boxes to match the view model's selected control group. It also keeps the
 * name column of each of four list views sized as its list view resizes. On first load it applies
 * the current group once, then registers an observer so that later group changes re-run the same
 * switch.
 */
namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
    using System.Windows;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
    using Elsalix.ElsalixFrame.MVVM;
    using Elsalix.BridaNix.Utilities;

    public partial class DR4ModeControl
    {
        /// <summary>
        /// Kept in a field so the registration made on load stays referenced while this control
        /// exists.
        /// </summary>
        PropertyObserver<DR4Property_VM> _observer;

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the control is re-added to the
        /// visual tree, so this flag stops a second observer being registered.
        /// </summary>
        bool _loadedEventCalled = false;

        #region Constructor

        public DR4ModeControl()
        {
            this.InitializeComponent();

            this.Loaded += DR4ModeControl_Loaded;
        }

        void DR4ModeControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loadedEventCalled == false)
            {
                // Set before the DataContext check, so if the context is not a DR4Property_VM on
                // the first load, setup is never retried.
                _loadedEventCalled = true;
                var viewModel = this.DataContext as DR4Property_VM;
                if (viewModel != null)
                {
                    // Applies the current group at once; the observer registered next handles
                    // changes from here on.
                    SelectedControlGroupChanged(viewModel.SelectedControlGroup);

                    this._observer = new PropertyObserver<DR4Property_VM>(viewModel)
                        .RegisterHandler(n => n.SelectedControlGroup, n => SelectedControlGroupChanged(n.SelectedControlGroup));
                }
            }
        }

        #endregion

        private void _listviewLogicIn_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each resize handler gives its name column the width that
            // ControlHelper.ResizeListView returns for that list view, column and 30. The four
            // handlers differ only in which pair they use.
            this._listviewColumnLogicInName.Width = ControlHelper.ResizeListView(this._listviewLogicIn, this._listviewColumnLogicInName, 30);
        }

        private void _listviewLogicOut_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this._listviewColumnLogicOutName.Width = ControlHelper.ResizeListView(this._listviewLogicOut, this._listviewColumnLogicOutName, 30);
        }

        private void _listviewAnalogControls_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this._listviewColumnAnalogControlsName.Width = ControlHelper.ResizeListView(this._listviewAnalogControls, this._listviewColumnAnalogControlsName, 30);
        }

        private void _listviewIRRemotes_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this._listviewColumnIRRemotesName.Width = ControlHelper.ResizeListView(this._listviewIRRemotes, this._listviewColumnIRRemotesName, 30);
        }

        private void buttonControl_Click(object sender, RoutedEventArgs e)
        {
            this._tabcontrol.Focus();
        }

        private void SelectedControlGroupChanged(DEVICE_CONTROL_GROUP selectedControlGroup)
        {
            // LOGIC_IN alone shows the add and remove buttons, LOGIC_OUT shows only its own combo
            // box, and the other two groups collapse all four elements. Any value outside these
            // cases leaves visibility unchanged.
            switch (selectedControlGroup)
            {
                case DEVICE_CONTROL_GROUP.LOGIC_IN:
                    this.buttonAddControl.Visibility = Visibility.Visible;
                    this.buttonRemoveControl.Visibility = Visibility.Visible;
                    this.comboboxLogicInControlType.Visibility = Visibility.Visible;
                    this.comboboxLogicOutControlType.Visibility = Visibility.Collapsed;
                    break;

                case DEVICE_CONTROL_GROUP.LOGIC_OUT:
                    this.buttonAddControl.Visibility = Visibility.Collapsed;
                    this.buttonRemoveControl.Visibility = Visibility.Collapsed;
                    this.comboboxLogicInControlType.Visibility = Visibility.Collapsed;
                    this.comboboxLogicOutControlType.Visibility = Visibility.Visible;
                    break;

                case DEVICE_CONTROL_GROUP.ANALOG_CONTROL_IN:
                    this.buttonAddControl.Visibility = Visibility.Collapsed;
                    this.buttonRemoveControl.Visibility = Visibility.Collapsed;
                    this.comboboxLogicInControlType.Visibility = Visibility.Collapsed;
                    this.comboboxLogicOutControlType.Visibility = Visibility.Collapsed;
                    break;

                case DEVICE_CONTROL_GROUP.IR_REMOTES:
                    this.buttonAddControl.Visibility = Visibility.Collapsed;
                    this.buttonRemoveControl.Visibility = Visibility.Collapsed;
                    this.comboboxLogicInControlType.Visibility = Visibility.Collapsed;
                    this.comboboxLogicOutControlType.Visibility = Visibility.Collapsed;
                    break;
            }
        }
    }
}
