/*
 * Maps a wallpaper choice for a web page to the tiled background image used behind it. The enum
 * value is switched on, and each case loads its image by resource key through RH. An invalid
 * value, or one without a case, gives null.
 */
namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Media;

    using Elsalix.BridaNix.Converters;
    using Elsalix.Rooster.View.Enums;
    using Elsalix.ElsalixFrame.Utilities;


    public class WebPageWallPaperTileIndexToImage : ValueConverterBase<WebPageWallPaperTileIndexToImage>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays null unless a case below matches. Null is also what gets returned when
            // IsValueValid is false, so a binding target can end up with no image at all.
            ImageSource returnImageSource = null;

            if (IsValueValid)
            {
                WEB_PAGE_WALLPAPER_TYPE webPageItem_Type = (WEB_PAGE_WALLPAPER_TYPE)value;

                // Any enum value not listed in this switch leaves the result null rather than
                // falling back to the white tile.
                switch (webPageItem_Type)
                {
                    // None falls through to White, so "no wallpaper" still shows the white tiled
                    // image rather than no image.
                    case WEB_PAGE_WALLPAPER_TYPE.None:
                    case WEB_PAGE_WALLPAPER_TYPE.White:
                        returnImageSource = (ImageSource)RH.Get("Image.WebControls.WebPageTiledBackground.White");
                        break;
                    case WEB_PAGE_WALLPAPER_TYPE.Parchment:
                        returnImageSource = (ImageSource)RH.Get("Image.WebControls.WebPageTiledBackground.Parchment");
                        break;
                    case WEB_PAGE_WALLPAPER_TYPE.Stone:
                        returnImageSource = (ImageSource)RH.Get("Image.WebControls.WebPageTiledBackground.Stone");
                        break;

                    case WEB_PAGE_WALLPAPER_TYPE.BlueTextile:
                        returnImageSource = (ImageSource)RH.Get("Image.WebControls.WebPageTiledBackground.BlueTextile");
                        break;
                    case WEB_PAGE_WALLPAPER_TYPE.GreyTextile:
                        returnImageSource = (ImageSource)RH.Get("Image.WebControls.WebPageTiledBackground.GreyTextile");
                        break;
                }

            }


            return returnImageSource;
        }
    }
}
