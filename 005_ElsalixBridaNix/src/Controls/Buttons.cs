using System.Windows.Controls;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// A button shown as an image; the image comes from the application's styles.
    /// </summary>
    public class ImageButton : Button
    {
    }

    /// <summary>
    /// A button on a window's tool bar.
    /// </summary>
    public class ToolbarButton : Button
    {
    }
}
