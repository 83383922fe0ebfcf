using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Converts the Model's parameter values (fonts, themes, font sizes) to the ViewModel's enums
    /// and back.
    /// </summary>
    public static class Model_ParamConverters
    {
        public static FONT_FAMILY ModelFontFamily_ToFontFamily(FontFamily fontFamily)
        {
            return (FONT_FAMILY)(int)fontFamily;
        }

        public static FontFamily FontFamily_ToModelFontFamily(FONT_FAMILY fontFamily)
        {
            return (FontFamily)(int)fontFamily;
        }

        public static Theme ControlPageTheme_ToModelControlPageTheme(PAGE_THEME theme)
        {
            return (Theme)(int)theme;
        }

        public static PAGE_THEME ControlPageTheme_FromModelControlPageTheme(Theme theme)
        {
            return (PAGE_THEME)(int)theme;
        }

        public static DISPLAY_FONT_SIZE DisplayFontSize_FromModelDisplayFontSize(RAD26.fontSize fontSize)
        {
            return (DISPLAY_FONT_SIZE)(int)fontSize;
        }

        public static RAD26.fontSize DisplayFontSize_ToModelDisplayFontSize(DISPLAY_FONT_SIZE fontSize)
        {
            return (RAD26.fontSize)(int)fontSize;
        }
    }
}
