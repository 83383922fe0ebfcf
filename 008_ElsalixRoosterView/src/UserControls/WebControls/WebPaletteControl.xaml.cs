/*
 * Code-behind for the web controls palette tree: a left click on a page link item asks its view
 * model to select that web page, and two context menu commands expand or collapse a node and its
 * realized descendants. Both menu commands look up the tree container for the menu item's
 * DataContext in treeViewWebControlsPalette and hand it to expandRecursively, which walks the
 * container tree depth first.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Elsalix.Rooster.View.Utility;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;




    /// <summary>
    /// Interaction logic for WebPaletteControl.xaml
    /// </summary>
    public partial class WebPaletteControl : UserControl
    {
        #region Constructor

        public WebPaletteControl()
        {
            InitializeComponent();
        } // WebPaletteControl Constructor

        #endregion

        #region Mouse Event Handlers

        /// <summary>
        /// The view model comes from the clicked element's DataContext; a click on an element bound
        /// to any other type does nothing.
        /// </summary>
        private void PageItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;

            if (frameworkElement == null)
            {
                return;
            }

            var pageLinkPaletteItemVM = frameworkElement.DataContext as PageLinkPaletteItem_VM;
            
            if (pageLinkPaletteItemVM != null)
            {
                pageLinkPaletteItemVM.SelectWebPage();
            }
        } // PageItem_MouseLeftButtonDown()

        #endregion

        #region Context Menu Event Handlers

        private void MenuItemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the sender isn't a MenuItem, or the lookup or the walk throws, the exception
                // is swallowed and the click has no effect.
                var tvi = treeViewWebControlsPalette.ContainerFromItem((sender as MenuItem).DataContext);
                expandRecursively(tvi, true);
            }
            catch (Exception){ }

        } // MenuItemExpandAll_Click()

        private void MenuItemCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var tvi = treeViewWebControlsPalette.ContainerFromItem((sender as MenuItem).DataContext);
                expandRecursively(tvi, false);
            }
            catch (Exception){ }
        } // MenuItemCollapseAll_Click()


        /// <summary>
        /// Children are visited from the last index to the first, and each subtree is finished
        /// before its own IsExpanded is set, so the node passed in changes last. Items without a
        /// generated container are skipped, so only already-realized parts of the subtree change.
        /// </summary>
        private static void expandRecursively(ItemsControl itemsControl, bool expand)
        {
            var containerGenerator = itemsControl.ItemContainerGenerator;

            for (var i = itemsControl.Items.Count - 1; i >= 0; --i)
            {
                // Virtualized panels can make this null.
                //
                var childContainer = containerGenerator.ContainerFromIndex(i) as ItemsControl;

                if (childContainer != null)
                {
                    expandRecursively(childContainer, expand);
                }
            }

            // If this isn't an item, it's probably the ItemsControl itself.  You can't expand that,
            // so we'll leave the UI alone.
            //
            var item = itemsControl as TreeViewItem;
            if (item != null)
            {
                item.IsExpanded = expand;
            }
        } // expandRecursively()

        #endregion
    } // class WebPaletteControl

} // namespace
