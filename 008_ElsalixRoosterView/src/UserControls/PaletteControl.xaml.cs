/*
 * Lays out the designer's palette and turns clicks on it into calls on the hardware and processing
 * workspace view models: double clicks add devices or blocks, and presses change the I/O
 * selection. The ActiveState property, the processing tab selection and the Loaded event each
 * re-pick the tree that _activeTreeView points at. The expand and collapse buttons and menu items
 * then act on that tree. A double click that adds a hardware processing block sets a flag, and the
 * next preview mouse-up reads and clears it.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.View.Utility;
using static Elsalix.Rooster.View.Utility.PaletteSelection;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel;
using Elsalix.BridaNix.Controls;

#endregion

namespace Elsalix.Rooster.View.UserControls {
    public partial class PaletteControl: UserControl {

        #region FIELDS

        /// <summary>
        /// The tree the expand/collapse commands act on. It is null until the first call to
        /// updateActiveTreeView, which runs on Loaded, on an ActiveState change and on a processing
        /// tab change.
        /// </summary>
        private TreeView _activeTreeView;

        // Bug Fix: 31281: Guard against issues where we could be tearing down devices
        //                 being added in the palette with double clicks, which causes
        //                 the windows application framework to stop multi-click and
        //                 simulate mouse up
        private bool _eatMouseUp;

        #endregion //FIELDS
        #region CONSTRUCTORS

        public PaletteControl() {
            InitializeComponent();
            // The tree is re-picked on Loaded because ActiveState may be set, or left unset,
            // before the named trees and tabs are in use.
            Loaded += PaletteControl_OnLoaded;
        }

        #endregion //CONSTRUCTORS

        #region DEPENDENCY_PROPERTIES

        /// <summary>
        /// The change callback drives both the visual state and the active tree, so setting this
        /// property from a binding is enough to switch the palette.
        /// </summary>
        public static readonly DependencyProperty ActiveStateProperty = DependencyProperty.Register(
            "ActiveState",
            typeof(ACTIVE_WORKSPACE?),
            typeof(PaletteControl),
            new FrameworkPropertyMetadata(
                default(ACTIVE_WORKSPACE?),
                OnActiveStateChanged
            ));

        public ACTIVE_WORKSPACE? ActiveState {
            get { return (ACTIVE_WORKSPACE?)GetValue(ActiveStateProperty); }
            set { SetValue(ActiveStateProperty, value); }
        }

        #endregion //DEPENDENCY_PROPERTIES
        #region POINTER_EVENTS

        private static void OnActiveStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            var thisPaletteControl = source as PaletteControl;
            if (thisPaletteControl != null && e.NewValue != null) {
                // The visual state name is the enum value's text, such as "Hardware", so the XAML
                // states must carry the enum member names. A null new value skips this, and the
                // previous state and tree stay.
                VisualStateManager.GoToState(thisPaletteControl, e.NewValue.ToString(), true);
                thisPaletteControl.updateActiveTreeView();
            }
        }

        #endregion //POINTER_EVENTS
        #region MOUSE_EVENTS

        private void PaletteControl_OnLoaded(object sender, RoutedEventArgs routedEventArgs) {
            updateActiveTreeView();
        }

        private void stackpanelDevice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Only the second click of a double click acts; single clicks do nothing here.
            if (e.ClickCount == 2) {
                // A direct cast throws if the DataContext is another type; the null check only
                // covers a missing DataContext.
                var item = (HardwarePaletteDevice_VM)((FrameworkElement)sender).DataContext;
                if (null != item) {
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.AddDeviceFromPalette(item.Family, item.Model);
                }
            }
        }

        private void _hardwareProcessingTopLevelItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                var item = ((FrameworkElement)sender).DataContext as ViewModelBase;

                //deselect everything if the mouse click was NOT a SHIFT/CTRL modifier to a select/deselect/marquee
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == ModifierKeys.None) {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.DeselectAll();
                }
                // The item is null when the DataContext is not a ViewModelBase, and it is passed
                // on as is; any exception from this handler is swallowed.
                selectHardwareProcessingItems(item);
            }
            catch{}
        }

        private void _borderAudioPort_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try{
                // If the DataContext is not a Port_VM, the member access throws, and the empty
                // catch ends the handler with the selection unchanged.
                var audioPortVM = (((FrameworkElement)sender).DataContext as Port_VM).ConfiguredDeviceVM as AudioPort_VM;
                
                // Only ports not yet used on the workspace can be selected from the palette.
                if (audioPortVM != null && audioPortVM.IsNOTUsedOnWorkspace) {
                    if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != ModifierKeys.None)
                    {
                        if (audioPortVM.IsSelected) {
                            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.RemoveFromSelection(audioPortVM);
                        } else {
                            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.AddToSelection(audioPortVM);
                        }
                    }
                    else if (!audioPortVM.IsSelected)
                    {
                        VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.SelectItem(audioPortVM);
                    }
                }
            }catch{}
        }

        private void tabHardwareProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Any left press on the processing tab area clears the I/O selection.
            VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.DeselectAll();
        }

        private void tabProcessing_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            updateActiveTreeView();
        }

        private void stackpanelHostProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (e.ClickCount == 2) {
                var item = (ProcessingPalette_HostProcessing_Block_VM)((FrameworkElement)sender).DataContext;
                // Disabled host processing blocks are ignored on double click.
                if (null != item && item.IsEnabled) {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHostProcessingBlock(item);
                }
            }
        }

        private void stackpanelLabelWireTagProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (e.ClickCount == 2) {
                // Unlike the host processing handler, this one adds the block without checking
                // IsEnabled.
                var item = (ProcessingPalette_HostProcessing_Block_VM)((FrameworkElement)sender).DataContext;
                if (null != item) {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHostProcessingBlock(item);
                }
            }
        }

        /// <summary>
        /// Bug Fix: 31175: Implement all device functions that are accessible from the palette
        ///                 to also be able to double click on the hardware processing device
        ///                 in the palette.
        /// </summary>
        private void stackpanelHardwareProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (e.ClickCount == 2) {
                // No DataContext is read; the workspace adds its hardware processing block on its
                // own.
                VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHardwareProcessingBlock();

                // Bug Fix: 31281: Guard against issues where we could be tearing down devices
                //                 being added in the palette with double clicks, which causes
                //                 the windows application framework to stop multi-click and
                //                 simulate mouse up
                _eatMouseUp = true;
            }
        }

        /// <summary>
        /// Bug Fix: 31281: Guard against issues where we could be tearing down devices
        //                  being added in the palette with double clicks, which causes
        //                  the windows application framework to stop multi-click and
        //                  simulate mouse up
        /// </summary>
        private void stackpanelHardwareProcessing_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // Bug Fix: 31281: Guard against issues where we could be tearing down devices
            //                 being added in the palette with double clicks, which causes
            //                 the windows application framework to stop multi-click and
            //                 simulate mouse up
            if (_eatMouseUp) {
                e.Handled = true;
                // The flag is cleared so only the one mouse-up following the double click is
                // swallowed; later clicks reach the tree normally.
                _eatMouseUp = false;
            }
        }


        private void ButtonExpandAll_Click(object sender, RoutedEventArgs e) {
            // Acts on whichever tree updateActiveTreeView picked last, not on the tree that raised
            // the click. The designer is busy while it expands.
            MessagingPayload payload = new MessagingPayload() { Parameter = BUSY_ACTION.EXPAND_PALETTE };
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Set Busy Action");
            expandRecursively(_activeTreeView, true);
            payload.Parameter = BUSY_ACTION.DONE;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Set Busy Action");
        }

        private void ButtonCollapseAll_Click(object sender, RoutedEventArgs e) {
            // Collapsing sends no busy messages, unlike expanding.
            expandRecursively(_activeTreeView, false);
        }

        private void MenuItemExpandAll_Click(object sender, RoutedEventArgs e) {
            try{
                // The context menu's DataContext is the tree item it was opened on; a failed
                // lookup or expansion is swallowed, leaving the tree unchanged.
                TreeViewItem nodeTreeView = _activeTreeView.ContainerFromItem(((MenuItem) sender).DataContext);
                expandRecursively(nodeTreeView, true);
            }catch(Exception){}

            
        }

        private void MenuItemCollapseAll_Click(object sender, RoutedEventArgs e) {
            try{
                TreeViewItem nodeTreeView = _activeTreeView.ContainerFromItem(((MenuItem) sender).DataContext);
                expandRecursively(nodeTreeView, false);
            }catch(Exception){}
           
        }

        /// <summary>
        /// Toggles a port's membership in the selection without looking at modifier keys, and
        /// ignores ports already used on the workspace.
        /// </summary>
        private void selectAudioPortFromTopLevel(AudioPort_VM audioPortVM) {
            if (audioPortVM != null && audioPortVM.IsNOTUsedOnWorkspace) {
                if (audioPortVM.IsSelected) {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.RemoveFromSelection(audioPortVM);
                } else {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.AddToSelection(audioPortVM);
                }
            }
        }
        #endregion //MOUSE_EVENTS
        #region PRIVATE_HELPER_FUNCTIONS

        private void updateActiveTreeView() {
            // A null ActiveState or the hardware workspace selects the hardware palette tree.
            if (!ActiveState.HasValue)
                _activeTreeView = treeViewHardwarePalette;

            else if (ActiveState == ACTIVE_WORKSPACE.Hardware)
                _activeTreeView = treeViewHardwarePalette;

            else
                switch (tabProcessing.SelectedIndex) {
                    case 0:
                        _activeTreeView = treeViewHardwareProcessing;
                        break;
                    case 1:
                        _activeTreeView = treeViewHostProcessing;
                        break;
                    case 2:
                        _activeTreeView = treeViewHardwareControl;
                        break;
                }
        }

        private static void expandRecursively(ItemsControl itemsControl, bool expand) {
            var childrenGenerator = itemsControl.ItemContainerGenerator;
            // Children are handled before their parent, last index first. ContainerFromIndex gives
            // null for items whose containers were never generated, so those branches are skipped.
            // Expanding can therefore open only the levels whose containers already exist, and a
            // later pass may reach deeper.
            for (var i = itemsControl.Items.Count - 1; 0 <= i; --i) {
                var children = childrenGenerator.ContainerFromIndex(i) as ItemsControl;
                if (children != null)
                    expandRecursively(children, expand);
            }

            var treeViewItem = itemsControl as TreeViewItem;
            // The root TreeView is not a TreeViewItem, so only nested items have IsExpanded
            // changed.
            if (null != treeViewItem)
                treeViewItem.IsExpanded = expand;
        }

        #endregion //PRIVATE_HELPER_FUNCTIONS
    }
}
