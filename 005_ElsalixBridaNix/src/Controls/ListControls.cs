using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// The framework's list view (columns fitted by ControlHelper.ResizeListView); its look comes
    /// from the application's styles.
    /// </summary>
    public class ListViewControl : ListView
    {
    }

    /// <summary>
    /// A list box without frame; its look comes from the application's styles.
    /// </summary>
    public class MinimalListBox : ListBox
    {
    }

    /// <summary>
    /// The framework's tab control; its look comes from the application's styles.
    /// </summary>
    public class FrameworkTabControl : TabControl
    {
    }
}
