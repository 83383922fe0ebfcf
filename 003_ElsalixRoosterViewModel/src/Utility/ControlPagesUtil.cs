using System;
using System.Windows.Media;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// The themes of the devices' display pages: the web pages' themes, whose colors they share
    /// by name.
    /// </summary>
    public static class ControlPagesUtil
    {
        public static Color GetThemeColor(PAGE_THEME theme, PAGE_ITEM_COLOR_ID colorId)
        {
            return WebControlsUtil.GetThemeColor((WEB_THEME)(int)theme, (WEB_ELEMENT_COLOR_ID)Enum.Parse(typeof(WEB_ELEMENT_COLOR_ID), colorId.ToString()));
        }
    }
}
