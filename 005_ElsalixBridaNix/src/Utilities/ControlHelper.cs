using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Elsalix.BridaNix.Utilities
{
    /// <summary>
    /// Finds elements in the visual tree, fits list view columns to their list, and lets the
    /// dispatcher catch up.
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// The first element below parent in the visual tree of type T named childName (any of
        /// type T when childName is null or empty); null when there is none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T;
                if (found != null)
                {
                    FrameworkElement element = child as FrameworkElement;
                    if (string.IsNullOrEmpty(childName) || (element != null && element.Name == childName))
                    {
                        return found;
                    }
                }
                found = FindChild<T>(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The first element below parent in the visual tree whose Tag equals tag; null when there
        /// is none.
        /// </summary>
        public static FrameworkElement getElementByTag(DependencyObject parent, object tag)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                FrameworkElement element = child as FrameworkElement;
                if (element != null && Equals(element.Tag, tag))
                {
                    return element;
                }
                element = getElementByTag(child, tag);
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// The width that column takes to fill the list: the list's width less margin and the
        /// other columns' widths, never below zero.
        /// </summary>
        public static double ResizeListView(ListView listView, GridViewColumn column, double margin)
        {
            return Math.Max(0, spareWidth(listView, margin, column));
        }

        /// <summary>
        /// The width that each of two columns takes when they share what the list leaves them:
        /// half of the list's width less margin and the other columns' widths, never below zero.
        /// </summary>
        public static double ResizeListViewTwoColumns(ListView listView, GridViewColumn column1, GridViewColumn column2, double margin)
        {
            return Math.Max(0, spareWidth(listView, margin, column1, column2) / 2);
        }

        private static double spareWidth(ListView listView, double margin, params GridViewColumn[] resized)
        {
            double width = listView.ActualWidth - margin;
            GridView view = listView.View as GridView;
            if (view != null)
            {
                foreach (GridViewColumn other in view.Columns)
                {
                    if (Array.IndexOf(resized, other) < 0)
                    {
                        width -= other.ActualWidth;
                    }
                }
            }
            return width;
        }

        /// <summary>
        /// Returns once the dispatcher has run its queued work down to priority (Background: the
        /// layout and rendering pending now).
        /// </summary>
        public static void WaitForPriority(DispatcherPriority priority)
        {
            Dispatcher.CurrentDispatcher.Invoke(priority, new Action(() => { }));
        }
    }
}
