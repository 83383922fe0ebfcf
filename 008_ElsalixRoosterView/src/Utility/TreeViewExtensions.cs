using System.Windows.Controls;

namespace Elsalix.Rooster.View.Utility
{
    /// <summary>
    /// The palettes' tree helpers: the tree item that shows a data item, at any depth, and
    /// expanding or collapsing a tree item and its children.
    /// </summary>
    public static class TreeViewExtensions
    {
        /// <summary>
        /// The TreeViewItem that holds the item, searched through the items already generated;
        /// null when none does.
        /// </summary>
        public static TreeViewItem ContainerFromItem(this TreeView treeView, object item)
        {
            return containerFromItem(treeView, item);
        }

        /// <summary>
        /// Expands (or collapses) the item and its children down to the given depth; the children
        /// of an item are generated once it is expanded, so they are walked after it.
        /// </summary>
        public static void ExpandRecursively(this ItemsControl itemsControl, bool expand, int depth)
        {
            TreeViewItem treeViewItem = itemsControl as TreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.IsExpanded = expand;
                if (expand)
                {
                    treeViewItem.UpdateLayout();
                }
            }
            if (depth <= 0 && treeViewItem != null && expand)
            {
                return;
            }
            for (int i = 0; i < itemsControl.Items.Count; i++)
            {
                ItemsControl child = itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as ItemsControl;
                if (child != null)
                {
                    child.ExpandRecursively(expand, depth - 1);
                }
            }
        }

        private static TreeViewItem containerFromItem(ItemsControl parent, object item)
        {
            TreeViewItem found = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            for (int i = 0; found == null && i < parent.Items.Count; i++)
            {
                ItemsControl child = parent.ItemContainerGenerator.ContainerFromIndex(i) as ItemsControl;
                if (child != null)
                {
                    found = containerFromItem(child, item);
                }
            }
            return found;
        }
    }
}
