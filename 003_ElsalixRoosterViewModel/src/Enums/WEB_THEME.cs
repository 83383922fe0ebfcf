namespace Elsalix.Rooster.ViewModel.Enums
    {
    /// <summary>
    /// LIGHT is fixed at 0 and the rest follow on from it, so the order of the entries matters.
    /// </summary>
    public enum WEB_THEME
        {
        LIGHT = 0,
        DARK,
        BLUE,
        GREEN,
        RED,
        YELLOW,
        // Themes of the View's color picker (their colors fall back to white, GetThemeColorString)
        WHITE,
        GRAY,
        WHITEGRAY,
        DARKGRAY,
        DARKDARK,
        }
    }
