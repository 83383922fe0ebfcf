using Elsalix.ElsalixFrame.MVVM;
using Elsalix.BridaNix.Utilities;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Presets;
using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.PresetControls
{
    /// <summary>
    /// Preset Tab
    /// </summary>
    public partial class PresetControl : UserControl
    {
        /// <summary>
        /// Holds the observer in a field so it stays referenced for as long as the control;
        /// replaced each time a new Preset_VM arrives as DataContext.
        /// </summary>
        private PropertyObserver<Preset_VM> _presetVMObserver;
        /// <summary>
        /// Guards the one-time height restore in Loaded, and blocks the links-height save during
        /// that first layout so startup sizing does not overwrite the stored preference.
        /// </summary>
        private bool _loaded = false;

        /// <summary>
        /// Dependency property used only to be notified when DataContext changes
        /// </summary>
        public static readonly DependencyProperty CatchDataContextChangeProperty =
            DependencyProperty.Register("CatchDataContextChange", typeof(object), typeof(PresetControl),
                new PropertyMetadata(new PropertyChangedCallback(DataContextChanged)));

        /// <summary>
        /// Constructor
        /// Dummy Binding of CatchDataContextChangeProperty is to check DataContext change event
        /// </summary>
        public PresetControl()
        {
            InitializeComponent();
            // An empty Binding binds to the DataContext itself, so every DataContext change fires
            // DataContextChanged through the property's callback.
            this.SetBinding(CatchDataContextChangeProperty, new System.Windows.Data.Binding()/* this binding is not useful at all. just dummy for DataContextChanged event */);
        }

        
        /// <summary>
        /// static event raised when DataContext changed
        /// </summary>
        /// <param name="sender">PresetControl</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private static void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as PresetControl;
            if (control != null)
            {
                // A DataContext that is not a Preset_VM leaves the previous observer in place
                // rather than clearing it.
                var presetVM = control.DataContext as Preset_VM;
                if (presetVM != null)
                {
                    control._presetVMObserver = new PropertyObserver<Preset_VM>(presetVM)
                        .RegisterHandler(n => n.IsPresetUpdateSuccessful, n =>
                        {
                            // Only a change in IsPresetUpdateSuccessful triggers the cue, and only
                            // a true value plays it; a false value shows nothing.
                            control.indicateSuccessfulUpdate(n.IsPresetUpdateSuccessful);
                        });
                }
            }
        }

        private void rootControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if(!_loaded)
            {
                // Loaded can fire again when the control is re-parented or a tab is reselected;
                // the flag keeps the stored height from being applied more than once.
                linksPanel.Height = new GridLength(VMLocator.UserPrefsStatic.PresetLinksPanelHeight);
                _loaded = true;
            }
        }

        /// <summary>
        /// animate which indicate preset is successfully sent to device
        /// </summary>
        /// <param name="updateSuccess">boolean if preset is successfully sent to device</param>
        private void indicateSuccessfulUpdate(bool updateSuccess)
        {
            if(updateSuccess)
            {
                // Going back to DEFAULT first lets UPDATE_SUCCESS start over when a second success
                // comes in while the state is still UPDATE_SUCCESS.
                VisualStateManager.GoToState(this, "DEFAULT", true);
                VisualStateManager.GoToState(this, "UPDATE_SUCCESS", true);
            }
        }

        private void _listviewMember_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // if increased count is one, the current item is only one selected
            if (e.AddedItems.Count > 0)
            {
                Preset_VM presetVM = e.AddedItems[0] as Preset_VM;
                if (presetVM != null)
                {
                    // With a multi-selection only the first added item is brought into view.
                    _listviewMembers.ScrollIntoView(presetVM);
                }
            }
        }

        private void _listviewLink_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // if increased count is one, the current item is only one selected
            if (e.AddedItems.Count > 0)
            {
                Preset_VM presetVM = e.AddedItems[0] as Preset_VM;
                if (presetVM != null)
                {
                    _listviewLinks.ScrollIntoView(presetVM);
                }
            }
        }

        private void _listviewMembers_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The name column gets the width left over in the list, with 30 passed as the margin.
            double width = ControlHelper.ResizeListView(_listviewMembers, _listviewColumnMemberName, 30);
            _listviewColumnMemberName.Width = width;
        }

        private void _listviewLinks_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double width = ControlHelper.ResizeListView(_listviewLinks, _listviewColumnLinkName, 30);
            _listviewColumnLinkName.Width = width;

            // HeightChanged is checked so width-only resizes do not write the preference; the
            // saved value is the panel's actual rendered height.
            if(_loaded && e.HeightChanged)
            {
                VMLocator.UserPrefsStatic.PresetLinksPanelHeight = linksPanel.ActualHeight;
            }
        }
    }
}
