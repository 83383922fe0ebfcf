using System;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Converts the Model's parameter values (fonts, themes, font sizes, web element settings and
    /// colors) to the ViewModel's enums and back.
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

        #region Web elements

        /// <summary>
        /// The Model stores a web element's size as Size (labels, links, login buttons) or as the
        /// messages' Size (the other elements); both number normal 1 and large 2.
        /// </summary>
        public static Size WebElementSize_ToModelSize(WEB_ELEMENT_SIZE size)
        {
            return size == WEB_ELEMENT_SIZE.LARGE ? Size.Large : Size.Medium;
        }

        public static common.messages.model.interfaces.Size WebElementSize_ToModelMessageSize(WEB_ELEMENT_SIZE size)
        {
            return (common.messages.model.interfaces.Size)(int)WebElementSize_ToModelSize(size);
        }

        public static WEB_ELEMENT_SIZE WebElementSize_FromModelSize(Size size)
        {
            return size >= Size.Large ? WEB_ELEMENT_SIZE.LARGE : WEB_ELEMENT_SIZE.NORMAL;
        }

        public static WEB_ELEMENT_SIZE WebElementSize_FromModelSize(common.messages.model.interfaces.Size size)
        {
            return WebElementSize_FromModelSize((Size)(int)size);
        }

        /// <summary>
        /// The level control's orientation is stored as the messages' Orientation, numbered as
        /// the Model's.
        /// </summary>
        public static common.messages.model.interfaces.Orientation WebElementOrientation_ToModelOrientation(LEVEL_CONTROL_ORIENTATION orientation)
        {
            return orientation == LEVEL_CONTROL_ORIENTATION.HORIZONTAL ? common.messages.model.interfaces.Orientation.Horizontal
                : common.messages.model.interfaces.Orientation.Vertical;
        }

        public static LEVEL_CONTROL_ORIENTATION WebElementOrientation_FromModelOrientation(Orientation orientation)
        {
            return orientation == Orientation.Horizontal ? LEVEL_CONTROL_ORIENTATION.HORIZONTAL : LEVEL_CONTROL_ORIENTATION.VERTICAL;
        }

        public static LEVEL_CONTROL_ORIENTATION WebElementOrientation_FromModelOrientation(common.messages.model.interfaces.Orientation orientation)
        {
            return WebElementOrientation_FromModelOrientation((Orientation)(int)orientation);
        }

        public static TextSize WebElementTextSize_ToModelTextSize(WEB_ELEMENT_TEXT_SIZE textSize)
        {
            return (TextSize)(int)textSize;
        }

        public static WEB_ELEMENT_TEXT_SIZE WebElementTextSize_FromModelTextSize(TextSize textSize)
        {
            return textSize > TextSize.Grande ? WEB_ELEMENT_TEXT_SIZE.GRANDE : (WEB_ELEMENT_TEXT_SIZE)(int)textSize;
        }

        /// <summary>
        /// The Model numbers its alignments from 1.
        /// </summary>
        public static HorizontalAlignment WebElementTextHorizontalAlignment_ToModelHorizontalAlignment(WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT alignment)
        {
            return (HorizontalAlignment)((int)alignment + 1);
        }

        public static WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT WebElementTextHorizontalAlignment_FromModelHorizontalAlignment(HorizontalAlignment alignment)
        {
            return (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)((int)alignment - 1);
        }

        public static VerticalAlignment WebElementTextVerticalAlignment_ToModelVerticalAlignment(WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT alignment)
        {
            return (VerticalAlignment)((int)alignment + 1);
        }

        public static WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT WebElementTextVerticalAlignment_FromModelVerticalAlignment(VerticalAlignment alignment)
        {
            return (WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT)((int)alignment - 1);
        }

        /// <summary>
        /// The Model's toggle types are a switch (also the standard one), a button and an
        /// indicator; a check box is the standard switch there.
        /// </summary>
        public static ToggleType WebElementToggleType_ToModelToggleType(TOGGLE_CONTROL_TYPE toggleType)
        {
            switch (toggleType)
            {
                case TOGGLE_CONTROL_TYPE.BUTTON: return ToggleType.Button;
                case TOGGLE_CONTROL_TYPE.STATUS: return ToggleType.Indicator;
                default: return ToggleType.Switch;
            }
        }

        public static TOGGLE_CONTROL_TYPE WebToggleControlType_FromModelToggleType(ToggleType toggleType)
        {
            switch (toggleType)
            {
                case ToggleType.Button: return TOGGLE_CONTROL_TYPE.BUTTON;
                case ToggleType.Indicator: return TOGGLE_CONTROL_TYPE.STATUS;
                default: return TOGGLE_CONTROL_TYPE.SWITCH;
            }
        }

        public static Theme WebTheme_ToModelWebTheme(this WEB_THEME theme)
        {
            return (Theme)(int)theme;
        }

        public static WEB_THEME WebTheme_FromModelWebTheme(this Theme theme)
        {
            return (WEB_THEME)(int)theme;
        }

        /// <summary>
        /// The Model keeps colors as "#RRGGBB" strings (as the web pages use them); "#AARRGGBB"
        /// is read too. A string that is no color reads as white.
        /// </summary>
        public static string WebElementColor_ToModelColorString(this Color color)
        {
            return String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        public static Color WebElementColor_FromModelColorString(this string color)
        {
            uint value;
            string hex = (color ?? String.Empty).TrimStart('#');
            if ((hex.Length != 6 && hex.Length != 8) || !UInt32.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out value))
            {
                return Colors.White;
            }
            return Color.FromArgb(hex.Length == 8 ? (byte)(value >> 24) : (byte)0xFF, (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        #endregion

        /// <summary>
        /// A display page keeps its colors as the web pages do.
        /// </summary>
        public static string ControlPageElementColor_ToModelColorString(Color color)
        {
            return WebElementColor_ToModelColorString(color);
        }

        public static Color ControlPageElementColor_FromModelColorString(string color)
        {
            return WebElementColor_FromModelColorString(color);
        }
    }
}
