using System;
using System.Windows.Controls;
using System.Windows.Input;

using Elsalix.Rooster.View.Utility;
using static Elsalix.Rooster.View.Utility.PaletteSelection;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;

using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.View.UserControls
{
	/// <summary>
	/// Interaction logic for ProcessingPaletteControl.xaml
	/// </summary>
	public partial class ProcessingPaletteControl : UserControl
	{
		#region Constructors ***************************************************
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProcessingPaletteControl()
		{
			InitializeComponent();

			this.Loaded += PaletteControl_OnLoaded;
		}

		void PaletteControl_OnLoaded(object sender, System.Windows.RoutedEventArgs routedEventArgs)
		{
			// The tab control has its selected index only once loaded, so the tree for the initial
			// tab is chosen here and not in the constructor.
			updateActiveTreeView();
		}
		#endregion // Constructors


		#region Event Handlers *************************************************
		/// <summary>
		/// The event handler for the top level hw-proc items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _hardwareProcessingTopLevelItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Any failure, such as a sender without a DataContext, is swallowed by the empty
				// catch, so a bad item just leaves the selection unchanged.
				var itemVM = (sender as System.Windows.FrameworkElement).DataContext as ViewModelBase;

				// Check the keyboard modifier, if this is a control, or a shift then
				// we will multiple select, else deselect all first.
				if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
				{
					// Deselect all.
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.DeselectAll();
				}

				// Select/Deselect this hw-proc top level item.
				selectHardwareProcessingItems(itemVM);
			}
			catch
			{
			}
		}

		/// <summary>
		/// The event handler for an audio top level item.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _borderAudioPort_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// The datacontext is a Port_VM; its configured device is used when it is an audio port.
				AudioPort_VM audioPortVM = ((sender as System.Windows.FrameworkElement).DataContext as Port_VM).ConfiguredDeviceVM as AudioPort_VM;

				if (audioPortVM != null)
				{
					// Ports already placed on the workspace can't be selected from the palette.
					if (audioPortVM.IsNOTUsedOnWorkspace)
					{
						// Check the keyboard modifier, if this is a control, or a shift then
						// we will multiple select, else deselect all first.
						if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
						{
							// Add to the selection list and IOSelectionManager.
							if (audioPortVM.IsSelected)
							{
								VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.RemoveFromSelection(audioPortVM);
							}
							else
							{
								VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.AddToSelection(audioPortVM);
							}
						}
						else if (!audioPortVM.IsSelected)
						{
							// Selection manager only.
							VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.SelectItem(audioPortVM);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Event handler for the tabHardwareProcessing.  Used to de-select and 
		/// setup for a drag and drop from the Hardware Processing Palette.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tabHardwareProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.DeselectAll();
		}

		private void tabProcessing_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			updateActiveTreeView();
		}

		private void stackpanelHostProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Only a double click adds a block. A block that is not enabled is skipped.
			if (e.ClickCount == 2)
			{
			    // A direct cast, so a DataContext of another type throws here and nothing catches
			    // it.
			    var hostBlockVM = (ProcessingPalette_HostProcessing_Block_VM)(sender as System.Windows.FrameworkElement).DataContext;

			    if (hostBlockVM != null && hostBlockVM.IsEnabled == true)
			    {
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHostProcessingBlock(hostBlockVM);
			    }
			}
		}

        private void stackpanelLabelWireTagProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                // Same direct cast as the host items. Unlike them, no IsEnabled check is made.
                var hostBlockVM = (ProcessingPalette_HostProcessing_Block_VM)(sender as System.Windows.FrameworkElement).DataContext;

                if (hostBlockVM != null)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHostProcessingBlock(hostBlockVM);
                }
            }
        }


		/// <summary>
		/// Set by a double click that added a block, and cleared by the next left button up.
		/// </summary>
		private bool _eatMouseUp;
		private void stackpanelHardwareProcessing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount == 2)
			{
				// Add the block on a double click and remember to
				// swallow the following mouse up.
			    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.AddHardwareProcessingBlock();
				_eatMouseUp = true;
			}
		}

		// Paired with MouseLeftButtonDown above.  Eats the MouseUp event that
		// follows the double click which added the hardware processing block.
		private void stackpanelHardwareProcessing_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (_eatMouseUp == true)
			{
				// Marking the preview event handled stops the button-up that ends the double click
				// from reaching the tree and the workspace.
				e.Handled = true;
				_eatMouseUp = false;
			}
		}
		#endregion // Event Handlers


		#region Tree View Extension Methods ************************************
		private void ButtonExpandAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The busy notice brackets the expand because it can be slow. The same payload object
            // is reused for DONE, so its Parameter must be changed between the two sends.
            MessagingPayload payload = new MessagingPayload();
            payload.Parameter = BUSY_ACTION.EXPAND_PALETTE;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Set Busy Action");

            // Int32.MaxValue sets no depth limit, so every level is opened.
            _activeTreeView.ExpandRecursively(true, Int32.MaxValue);

            payload.Parameter = BUSY_ACTION.DONE;
            VMLocator.MainStatic.UIMessenger.Send<MessagingPayload>(payload, "Set Busy Action");
        }

        private void ButtonCollapseAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _activeTreeView.ExpandRecursively(false, 0);
        }

        private void MenuItemExpandAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // ContainerFromItem finds only containers that exist. Items in closed or
                // virtualized branches give null, the call throws, and the catch turns that into
                // no action.
                _activeTreeView.ContainerFromItem((sender as MenuItem).DataContext)
                        .ExpandRecursively(true, Int32.MaxValue);
            }
            catch (Exception)
            {
            }
        }
        private void MenuItemCollapseAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                _activeTreeView.ContainerFromItem((sender as MenuItem).DataContext)
                        .ExpandRecursively(false, 0);
            }
            catch (Exception)
            {
            }
        }
		#endregion // Tree View Extension Methods

		#region AudioPort Methods **********************************************
		private void selectAudioPortFromTopLevel(AudioPort_VM audioPortVM)
		{
			if (audioPortVM != null && audioPortVM.IsNOTUsedOnWorkspace)
			{

				if (audioPortVM.IsSelected)
				{
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.RemoveFromSelection(audioPortVM);
				}
				else
				{
					VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.AddToSelection(audioPortVM);
				}
			}
		}
		#endregion // AudioPort Methods

        private TreeView _activeTreeView;
		/// <summary>
		/// For the appropriate TreeView that corresponds to the selected tab on the Processing Palette.
		/// </summary>
		private void updateActiveTreeView()
		{
			// The index order must match the TabItem order in the XAML: 0 hardware processing, 1
			// host processing, 2 hardware control. Any other index, such as -1 with no selection,
			// keeps the last tree.
			switch (tabProcessing.SelectedIndex)
			{
				case 0:
					_activeTreeView = treeViewHardwareProcessing;
					break;

				case 1:
					_activeTreeView = treeViewHostProcessing;
					break;

				case 2:
					_activeTreeView = treeViewHardwareControl;
					break;

				default:
					break;
			}
		}
	}
}
