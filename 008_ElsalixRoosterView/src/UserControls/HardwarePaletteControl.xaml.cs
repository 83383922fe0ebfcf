using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.View.Utility;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Elsalix.Rooster.View.UserControls
{
    /// <summary>
    /// Control to display all possible hardware that can be configured
    /// </summary>
    public partial class HardwarePaletteControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwarePaletteControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A single click does nothing here; only the second click of a double-click (ClickCount of
        /// 2) adds the device, and a triple click does not add it again.
        /// </summary>
        private void stackpanelDevice_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // if double click, an item of HardwarePalette added to Hardware Layout
            if (e.ClickCount == 2)
            {
                // The cast runs on the sender's DataContext, so a context that is not a
                // HardwarePaletteDevice_VM throws here rather than reaching the null check.
                HardwarePaletteDevice_VM device = (HardwarePaletteDevice_VM)(sender as FrameworkElement).DataContext;
                if (device != null)
                {
                    // Only family and model are handed to the host device, so the palette entry
                    // itself is never placed in the layout.
                    VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.AddDeviceFromPalette(device.Family, device.Model);
                }
            }
        }

        private void ButtonExpandAll_Click(object sender, RoutedEventArgs e)
        {
            expandRecursively(treeViewHardwarePalette, true);
        }

        private void ButtonCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            expandRecursively(treeViewHardwarePalette, false);
        }

        private void MenuItemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ContainerFromItem returns a TreeViewItem only for items whose containers exist;
                // for Host or empty space the call fails and the catch below swallows it.
                expandRecursively(treeViewHardwarePalette.ContainerFromItem((sender as MenuItem).DataContext), true);
            }
            catch (Exception)
            {
                // if the expand operation fails, just ignore it because whatever object which
                // raises the event is not TreeViewItem.
                // for example, a user can right-click on Host or an Empty space of treemview.
            }
        }

        private void MenuItemCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                expandRecursively(treeViewHardwarePalette.ContainerFromItem((sender as MenuItem).DataContext), false);
            }
            catch (Exception)
            {
                // if the expand operation fails, just ignore it because whatever object which
                // raises the event is not TreeViewItem.
                // for example, a user can right-click on Host or an Empty space of treemview.
            }
        }

        /// <summary>
        /// Only generated containers are visited: a child whose container is null (collapsed and
        /// never realized) is skipped, so its own subtree is left as it was.
        /// </summary>
        private static void expandRecursively(ItemsControl itemsControl, bool expand)
        {
            ItemContainerGenerator itemContainerGenerator = itemsControl.ItemContainerGenerator;

            // stated from the bottom of the tree because expand operation is faster
            for (Int32 i = itemsControl.Items.Count - 1; i >= 0; --i)
            {
                // ContainerFromIndex yields null for items not yet realized, which is why the null
                // check guards the recursion.
                ItemsControl subControl = itemContainerGenerator.ContainerFromIndex(i) as ItemsControl;
                if (subControl != null)
                {
                    expandRecursively(subControl, expand);
                }
            }

            // The root TreeView is not a TreeViewItem, so only nested items get IsExpanded set.
            TreeViewItem item = itemsControl as TreeViewItem;
            if (item != null)
            {
                // expnad current after expanding its children because it needs to be rescursive twice
                item.IsExpanded = expand;
            }
        }
    }
}
