namespace Elsalix.Rooster.Model
{
    public enum PageElementType
    {
        LevelControl = 1,
        ToggleControl,
        CommandControl,
        SelectorControl,
        Link,
        Label,
        /// <summary>
        /// Image is pinned to 9, so 7 and 8 are unassigned, and Title through NavPanel follow as 10
        /// to 19.
        /// </summary>
        Image = 9, // Image -> got super confused about it's value with Theme value being 7, updated it to 9 to avoid confusion
        Title,
        Theme,
        Backround,
        AccessCode,
        Logout,
        ErrorText,
        Login,
        LoginPage,
        Line,
        NavPanel,
    }
}
