using System;
using System.Globalization;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Shapes;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Maps an enum-backed value to its integer position, for example for a selector index, with 0
    /// as the fallback.
    /// </summary>
    public class WebPagePropertyTypeToIndex : ValueConverterBase<WebPagePropertyTypeToIndex>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            if (IsValueValid)
            {
                // This unboxing cast only succeeds when the boxed value is exactly an int; a boxed
                // enum throws an InvalidCastException here.
                index = (int)value;
            }
            return index;
        }
    }


    /// <summary>
    /// Converts the Web Page Item cursor type to a Cursor
    /// </summary>
    public class WebPagePaletteCursor : ValueConverterBase<WebPagePaletteCursor>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Cursor lookup is handed to the shared cursor converter so that both paths give the
            // same cursor objects.
            BridaNix.Converters.ElsalixCursorTypeToCursor c = new BridaNix.Converters.ElsalixCursorTypeToCursor();
            // The default cursor is fetched up front, so an invalid value still returns a usable
            // Cursor rather than null.
            Cursor result = (Cursor)c.Convert(BridaNix.Utilities.ElsalixCursorType.Default, null, null, null);
            
            if (IsValueValid)
            {
                result = (Cursor)c.Convert((BridaNix.Utilities.ElsalixCursorType)value, null, null, null);
            }
            
            return(result);
        }
    }

    /// <summary>
    /// Returns the foreground for the Web Control Item, based on whether the Control is on the Palette.
    /// </summary>
    public class IsSelectedToForegroundBrush_WebControl : BridaNix.Converters.MultiValueConverterBase<IsSelectedToForegroundBrush_WebControl>
    {
        /// <summary>
        /// Expects value[0] to be the on-palette flag and value[1] to be the brush to use on the
        /// page.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Items on the palette always use the dark text brush, whatever brush is supplied in
            // value[1].
            Brush result = (Brush)RH.Get("RFUI.Brush.Text_Dark");
            bool isOnPalette = (bool)value[0];

            if (isOnPalette == false)
            {
                result = (Brush)value[1];
            }
            return result;
        }
    }

    /// <summary>
    /// Returns the border brush for the layout control, based on whether the item is selected or not.
    /// </summary>
    public class IsSelectedToLayoutBorderBrush_WebControl : BridaNix.Converters.ValueConverterBase<IsSelectedToLayoutBorderBrush_WebControl>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any state other than PRIMARY or SECONDARY, the default included, falls back to the
            // temporary selection brush.
            Brush result = (Brush)RH.Get("RFUI.Brush.Selection_Temp");

            UI_SELECTION_STATE selectedState = (UI_SELECTION_STATE)value;

            if (selectedState == UI_SELECTION_STATE.PRIMARY)
            {
                result = (Brush)RH.Get("RFUI.Brush.Selection_Primary");
            }
            else if(selectedState == UI_SELECTION_STATE.SECONDARY)
            {
                result = (Brush)RH.Get("RFUI.Brush.Selection_Secondary");
            }
            
            return result;
        }
    }

    /// <summary>
    /// Returns the layout background brusf for the Web Control Item, based on whether the Control is on the Palette.
    /// </summary>
    public class IsSelectedToBackgroundBrush_WebControl : BridaNix.Converters.MultiValueConverterBase<IsSelectedToBackgroundBrush_WebControl>
    {
        /// <summary>
        /// Expects value[0] to be the on-palette flag and value[1] to be the page background brush.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A fully transparent brush still fills the area, which keeps palette items
            // hit-testable, while showing nothing.
            Brush result = new SolidColorBrush(Color.FromArgb(0,0,0,0));
            bool isOnPalette = (bool)value[0];

            if (isOnPalette == false)
            {
                result = (Brush)value[1];
            }
            return result;
        }
    }

    /// <summary>
    /// Returns the string for the Web Palette Item, for tooltip or drag item.
    /// </summary>
    public class WebPaletteItemTypeToText : BridaNix.Converters.ValueConverterBase<WebPaletteItemTypeToText>
    {
        /// <summary>
        /// A type with no case returns the empty string, so the tooltip or drag text is left blank.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = "";

            if (IsValueValid)
            {
                WEB_PAGE_ITEM_TYPE webPageItemType = (WEB_PAGE_ITEM_TYPE)value;
                
                switch (webPageItemType)
                {
                    // Each case reads a localised resource string rather than a literal.
                    case WEB_PAGE_ITEM_TYPE.WEB_PAGE:

                        str = SH.Get("String.WebControls.Properties_DragText_WebPage");

                        break;
                    case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:

                        str = SH.Get("String.WebControls.Properties_DragText_CommandControl");

                        break;
                    case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:

                        str = SH.Get("String.WebControls.Properties_DragText_LevelControl");

                        break;
                    case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:

                        str = SH.Get("String.WebControls.Properties_DragText_SelectorControl");

                        break;
                    case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:

                        str = SH.Get("String.WebControls.Properties_DragText_ToggleControl");

                        break;
                    case WEB_PAGE_ITEM_TYPE.PAGE_LINK:

                        str = SH.Get("String.WebControls.Properties_DragText_PageLink");

                        break;
                    case WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT:

                        str = SH.Get("String.WebControls.Properties_DragText_Image");

                        break;
                    case WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT:

                        str = SH.Get("String.WebControls.Properties_DragText_Label");

                        break;
                    case WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT:

                        str = SH.Get("String.WebControls.Properties_DragText_Horizontal_Separator");

                        break;
                    case WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT:

                        str = SH.Get("String.WebControls.Properties_DragText_Vertical_Separator");

                        break;
                    case WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT:

                        str = SH.Get("String.WebControls.Properties_DragText_Logout_Button");

                        break;
               }
            }

            return str;
        }
    }

    /// <summary>
    /// Returns the image for the Web Palette Item, for tooltip or drag item.
    /// </summary>
    public class WebPaletteItemTypeToImage : BridaNix.Converters.ValueConverterBase<WebPaletteItemTypeToImage>
    {
         /// <summary>
         /// A type with no case, including BLUFIN_PAGE, returns null and no image is shown.
         /// </summary>
         public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource imageSource = null;
            
            if (IsValueValid)
            {
                WEB_PAGE_ITEM_TYPE webPageItemType = (WEB_PAGE_ITEM_TYPE)value;
                
                switch (webPageItemType)
                {
                    case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:

                        // These are the Adorner variants of the icons, used while an item is being
                        // dragged; WebElementTypeToImage uses the plain variants.
                        imageSource = (ImageSource)RH.Get("Image.WebControls.CommandControlIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.LevelControlIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.SelectorControlIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.ToggleControlIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.PAGE_LINK:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.PageLinkIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.ImageIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.WorkspaceLabelIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.HorizontalSeparatorIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.VerticalSeparatorIcon_Adorner");

                        break;
                    case WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT:

                        imageSource = (ImageSource)RH.Get("Image.WebControls.LogoutButtonIcon_Adorner");

                        break;
                    
               }
            }
            
            return imageSource;
        }
    }
    

    /// <summary>
    /// Returns whether the Web Control size rectangle is visible, based on whether the page link background is used and the mouse or a drag is over the item.
    /// </summary>
    public class IsWebControlSizingLineVisible : BridaNix.Converters.MultiValueConverterBase<IsWebControlSizingLineVisible>
    {
        /// <summary>
        /// Expects three bools: whether the page link background is used, mouse-over, and
        /// drag-over.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            bool usePageLinkBackground = (bool)value[0];
            bool isMouseOver = (bool)value[1];
            bool isDragOver = (bool)value[2];

            // Without the page link background the sizing line stays collapsed, even while
            // hovering or dragging.
            if(usePageLinkBackground == true)
            {
                if (isMouseOver == true || isDragOver == true)
                {
                    result = Visibility.Visible;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Returns whether the Web Control border is visible, based on selection, web page, mouse over or drag over.
    /// </summary>
    public class IsWebControlBorderVisible : BridaNix.Converters.MultiValueConverterBase<IsWebControlBorderVisible>
    {
        /// <summary>
        /// Expects value[0] to be the selection state, followed by three bools: is web page,
        /// mouse-over and drag-over.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Collapsed;
            UI_SELECTION_STATE selectedState = (UI_SELECTION_STATE)value[0];
            bool isWebPage = (bool)value[1];
            bool isMouseOver = (bool)value[2];
            bool isDragOver = (bool)value[3];
            

            // Any one of these conditions is enough to show the border.
            if (selectedState == UI_SELECTION_STATE.PRIMARY || selectedState == UI_SELECTION_STATE.SECONDARY ||
                isWebPage == true || isMouseOver == true || isDragOver == true)
            {
                result = Visibility.Visible;
            }
             
            return result;
        }
    }

    /// <summary>
    /// Returns the brush for the Web Control Inner Rectangle, based on whether the item is selected or not.
    /// </summary>
    public class WebPageItemSelectionToBrush : BridaNix.Converters.ValueConverterBase<WebPageItemSelectionToBrush>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush result = (Brush)RH.Get("RFUI.Brush.Transparent");
            // Only PRIMARY selection fills the inner rectangle; SECONDARY stays transparent,
            // unlike the border brush.
            bool isSelected =((UI_SELECTION_STATE)value == UI_SELECTION_STATE.PRIMARY);

            if (isSelected == true)
            {
                result = (Brush)RH.Get("SelectedBackgroundBrush");
            }
            
            return result;
        }
    }

    /// <summary>
    /// Converts the Web Element Item Type to an Image for the tooltip.
    /// </summary>
    public class WebElementTypeToImage : BridaNix.Converters.ValueConverterBase<WebElementTypeToImage>
    {
        #region Convert Method
        /// <summary>
        /// Performs the conversion from Web Element Item Type an ImageSource.
        /// </summary>
        /// <param name="value">A WEB_ELEMENT_TYPE value</param>
        /// <param name="targetType">Type of target</param>
        /// <param name="parameter">No conversation parameter</param>
        /// <param name="culture">format culture</param>
        /// <returns>corresponding image</returns>
        public override object DoConvert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource imageSource = null;
            // The value is cast with no validity check, so an unset or null value throws here.
            WEB_ELEMENT_TYPE webElementType = (WEB_ELEMENT_TYPE) value;

            // Only the four element types below have an icon; all others give a null image.
            switch (webElementType)
            {
                case WEB_ELEMENT_TYPE.WORKSPACELABEL:
                    imageSource = (ImageSource)Elsalix.ElsalixFrame.Utilities.RH.Get("Image.WebControls.WorkspaceLabelIcon");
                    break;
                case WEB_ELEMENT_TYPE.HORIZONTAL_SEPARATOR:
                    imageSource = (ImageSource)Elsalix.ElsalixFrame.Utilities.RH.Get("Image.WebControls.HorizontalSeparatorIcon");
                    break;
                case WEB_ELEMENT_TYPE.VERTICAL_SEPARATOR:
                    imageSource = (ImageSource)Elsalix.ElsalixFrame.Utilities.RH.Get("Image.WebControls.VerticalSeparatorIcon");
                    break;
                case WEB_ELEMENT_TYPE.LOGOUT_BUTTON:
                    imageSource = (ImageSource)Elsalix.ElsalixFrame.Utilities.RH.Get("Image.WebControls.LogoutButtonIcon");
                    break;
            }

            return imageSource;
        }
        #endregion
    }
    

    

    /// <summary>
    /// A converter that returns the visibility based on the web control on the palette
    /// </summary>
    public class RemoveWebControlVisiblity : BridaNix.Converters.MultiValueConverterBase<RemoveWebControlVisiblity>
    {
        #region Convert Method
        /// <summary>
        /// This will return the visibility for the web control on the palette
        /// </summary>
        /// <param name="value">true/false if web control is on the palette</param>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden rather than Collapsed keeps the layout space reserved, so nearby items do not
            // move when the control shows.
            Visibility result = Visibility.Hidden;
            bool isWebControlOnPalette = (bool)value[0];

            if (isWebControlOnPalette == true)
            {
                result = Visibility.Visible;
            }
          
            return result;
        }
        #endregion
    }

    /// <summary>
    /// A converter that returns the visibility based on the web control on the palette
    /// </summary>
    public class RemoveWebImageVisiblity : BridaNix.Converters.MultiValueConverterBase<RemoveWebImageVisiblity>
    {
        #region Convert Method
        /// <summary>
        /// This will return the visibility for the web control on the palette
        /// </summary>
        /// <param name="value">true/false if web control is on the palette</param>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Same rule as RemoveWebControlVisiblity: only value[0] is read.
            Visibility result = Visibility.Hidden;
            bool isWebControlOnPalette = (bool)value[0];

            if (isWebControlOnPalette == true)
            {
                result = Visibility.Visible;
            }

            return result;
        }
        #endregion
    }
    
    /// <summary>
    /// A converter that returns the visibility based on the web control on the palette
    /// </summary>
    public class RemoveWebPageVisiblity : BridaNix.Converters.MultiValueConverterBase<RemoveWebPageVisiblity>
    {
        #region Convert Method
        /// <summary>
        /// This will return the visibility for the web control on the palette
        /// </summary>
        /// <param name="value">true/false if web control is on the palette, true/false if the remove web control is visible</param>
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden rather than Collapsed keeps the layout space reserved while the control is
            // not shown.
            Visibility result = Visibility.Hidden;
            bool isWebControlOnPalette = (bool)value[0];
            bool isRemoveWebControlVisible = (bool)value[1];

            // Both flags must be true; for example, on-palette with the remove control not visible
            // still gives Hidden.
            if (isRemoveWebControlVisible == true)
            {
                if (isWebControlOnPalette == true)
                {
                    result = Visibility.Visible;
                }
            }
            return result;
        }
        #endregion
    }
    
    /// <summary>
    /// A converter that returns the rotation angle based on the label orientation.
    /// </summary>
    public class WebLabelOrientationToAngle : BridaNix.Converters.ValueConverterBase<WebLabelOrientationToAngle>
    {
        #region Convert Method
        /// <summary>
        /// This will return the angle for the label
        /// </summary>
        /// <param name="value">true/false if the label is vertical</param>
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double angle = 0;
            bool isVertical = (bool)value;

            if (isVertical == true)
            {
                // A vertical label is rotated -90 degrees, which is counter-clockwise in WPF, so
                // it reads bottom to top.
                angle = -90;
            }

            return angle;
        }
        #endregion
    }
    
    /// <summary>
    /// Maps the control type to a two-entry index, BUTTON to 0 and JOG_WHEEL to 1; ConvertBack
    /// reverses this mapping.
    /// </summary>
    public class LogicOutControlTypeToListOfBoolsTypeIndex : BridaNix.Converters.ValueConverterBase<LogicOutControlTypeToListOfBoolsTypeIndex>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            CONTROL_TYPE control = (CONTROL_TYPE)value;

            // Any other control type falls back to index 0, so on the way back it reads as BUTTON.
            switch (control)
            {
                case CONTROL_TYPE.BUTTON:
                    index = 0;
                    break;

                case CONTROL_TYPE.JOG_WHEEL:
                    index = 1;
                    break;
            }

            return index;
        }

        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CONTROL_TYPE control = CONTROL_TYPE.BUTTON;
            // Indexes other than 0 and 1, such as -1 for no selection, return BUTTON.
            int index = (int)value;

            switch (index)
            {
                case 0:
                    control = CONTROL_TYPE.BUTTON;
                    break;

                case 1:
                    control = CONTROL_TYPE.JOG_WHEEL;
                    break;
            }

            return control;
        }
    }
}
