namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// Whether a property window is in view (NORMAL) or out of it (HIDDEN: hidden or minimized);
    /// PropertyWindow.ModeChanging is told of each change.
    /// </summary>
    public enum WINDOW_MODE
    {
        NORMAL,
        HIDDEN
    }
}
