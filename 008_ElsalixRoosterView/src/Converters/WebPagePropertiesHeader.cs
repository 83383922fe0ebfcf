/*
 * Builds the header text for the web page properties box from the type of the selected page item.
 * A localized base header is fetched through SH, and when the value is valid a type-specific
 * localized suffix is appended to it. Types with no case, or an invalid value, give the base
 * header alone.
 */
namespace Elsalix.Rooster.View.Converters
{
    using System;
    using System.Globalization;

    using Elsalix.BridaNix.Converters;
    using Elsalix.Rooster.ViewModel.Enums;
    using Elsalix.ElsalixFrame.Utilities;


    public class WebPagePropertiesHeader : ValueConverterBase<WebPagePropertiesHeader>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This prefix is always part of the result, so even an unknown item type still shows a
            // header rather than an empty string.
            string returnString = SH.Get("String.WebControls.PropertiesBox_Header");

            // IsValueValid is a base-class property; when it is false the enum cast is skipped and
            // only the base header is returned.
            if (IsValueValid)
            {
				WEB_PAGE_ITEM_TYPE webPageItem_Type = (WEB_PAGE_ITEM_TYPE)value;

                // The suffix is joined with plain string concatenation, with no separator added.
                // For example, WEB_PAGE yields the base header string immediately followed by the
                // web page string, so any spacing has to be in the resource strings themselves.
                // Enum values with no case here leave the header unchanged.
                switch (webPageItem_Type)
                {
                    // webpage
                    case WEB_PAGE_ITEM_TYPE.WEB_PAGE: 
                        returnString += SH.Get("String.WebControls.Properties_Header_WebPage");
                        break;

                    // control: command
                    case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:
                        returnString += SH.Get("String.WebControls.Properties_Header_CommandControl");
                        break;
                    // control: level
                    case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                        returnString += SH.Get("String.WebControls.Properties_Header_LevelControl");
                        break;
                    // control: selector
                    case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                        returnString += SH.Get("String.WebControls.Properties_Header_SelectorControl");
                        break;
                    // control: toggle
                    case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                        returnString += SH.Get("String.WebControls.Properties_Header_ToggleControl");
                        break;

                    // control: pagelink
                    case WEB_PAGE_ITEM_TYPE.PAGE_LINK:
                        returnString += SH.Get("String.WebControls.Properties_Header_PageLink");
                        break;

                    // control: label
                    case WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT:
                        returnString += SH.Get("String.WebControls.Properties_Header_Label");
                        break;

                    // control: separator
                    case WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT: case WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT:
                        returnString += SH.Get("String.WebControls.Properties_Header_Separator");
                        break;
                }
            }


            return returnString;
        }
    }
}
