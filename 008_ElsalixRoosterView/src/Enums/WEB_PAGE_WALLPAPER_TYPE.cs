namespace Elsalix.Rooster.View.Enums
{
    /// <summary>
    /// The tiled wallpapers a web page's background can take.
    /// </summary>
    public enum WEB_PAGE_WALLPAPER_TYPE
    {
        None,
        White,
        Parchment,
        Stone,
        BlueTextile,
        GreyTextile
    }
}
