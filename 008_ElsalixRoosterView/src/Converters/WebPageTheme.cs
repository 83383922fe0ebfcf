/*
 * Turns view-model enum values into WPF brushes, font sizes, radii, grid lengths and margins, with
 * one small converter class per visual property. The theme converters read the input as WEB_THEME
 * and ask WebControlsUtil either for a solid brush or for two colours, which they join into a
 * top-to-bottom LinearGradientBrush. Most size converters read the input as WEB_ELEMENT_SIZE and
 * choose between two fixed numbers or Thickness values, taking the larger one only for LARGE. The
 * level converters take two inputs, a flag and a size, and return a pixel GridLength from
 * WebControlsUtil, or zero when the flag is false. None of the converters declares fields, so each
 * result comes from the call's arguments and WebControlsUtil.
 */
using System;
using System.Globalization;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
   //
   // COLOR ID ----------------------------------------------------------------
   //

   public class WebPageTheme_ControlText :
      ValueConverterBase<WebPageTheme_ControlText>
   {
      /// <summary>
      /// The input is unboxed to WEB_THEME, so a null value, or a value of another type such as a
      /// string, throws at the cast instead of giving a default brush. Every theme converter below
      /// has this same precondition.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // WebControlsUtil builds the solid brush for control text. This converter adds no logic
         // beyond choosing the colour id.
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_TEXT);
      }
   }

   /// <summary>
   /// Returns the edge colour of a control's border as a single solid brush.
   /// </summary>
   public class WebPageTheme_ControlBorder :
      ValueConverterBase<WebPageTheme_ControlBorder>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // CONTROL_BORDER_EDGE is a different id from the CONTROL_BORDER_BASE used by the next
         // converter, so changing one theme entry leaves the other brush unchanged.
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_BORDER_EDGE);
      }
   }

   /// <summary>
   /// The CONTROL_BORDER_BASE colour is shared. ControlIndicatorBorder returns a brush for the same
   /// id, and ControlButtonFill ends its gradient on it, so editing that theme entry changes all
   /// three results.
   /// </summary>
   public class WebPageTheme_ControlBorderBase :
      ValueConverterBase<WebPageTheme_ControlBorderBase>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_BORDER_BASE);
      }
   }

   public class WebPageTheme_ControlButtonFill :
      ValueConverterBase<WebPageTheme_ControlButtonFill>
   {
      /// <summary>
      /// Builds a two-stop gradient instead of a solid brush. Both colours are looked up for the
      /// same theme value.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // This colour is the first stop of the gradient, at offset 0.
         Color colBegin = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_BORDER_FADE);

         Color colEnd = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_BORDER_BASE);

         // With this constructor, an angle of 90 degrees runs the gradient from top to bottom, so
         // the fade colour sits at the top edge and the base colour at the bottom. A new brush is
         // created on every call.
         return new LinearGradientBrush(colBegin, colEnd, 90.0);
      }
   }

   /// <summary>
   /// Uses the same gradient construction as ControlButtonFill, but with the grip colour pair.
   /// </summary>
   public class WebPageTheme_ControlButtonGripFill :
      ValueConverterBase<WebPageTheme_ControlButtonGripFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         Color colBegin = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_GRIP_FADE);

         Color colEnd = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_GRIP_BASE);

         // The gradient again runs top to bottom, from CONTROL_GRIP_FADE at the top to
         // CONTROL_GRIP_BASE at the bottom.
         return new LinearGradientBrush(colBegin, colEnd, 90.0);
      }
   }

   /// <summary>
   /// Uses the same colour id as WebPageTheme_ControlBorderBase, so both converters give equal
   /// brushes for a given theme.
   /// </summary>
   public class WebPageTheme_ControlIndicatorBorder :
      ValueConverterBase<WebPageTheme_ControlIndicatorBorder>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.CONTROL_BORDER_BASE);
      }
   }

   /// <summary>
   /// This is the panel counterpart of ControlBorder and reads the panel edge id.
   /// </summary>
   public class WebPageTheme_PanelBorder :
      ValueConverterBase<WebPageTheme_PanelBorder>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.PANEL_BORDER_EDGE);
      }
   }

   /// <summary>
   /// Builds the panel frame gradient from PANEL_BORDER_FADE at the top to PANEL_BORDER_BASE at the
   /// bottom, the same way as the control and work-label fills.
   /// </summary>
   public class WebPageTheme_PanelFrameFill :
      ValueConverterBase<WebPageTheme_PanelFrameFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         Color colBegin = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.PANEL_BORDER_FADE);

         Color colEnd = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.PANEL_BORDER_BASE);

         return new LinearGradientBrush(colBegin, colEnd, 90.0);
      }
   }

   public class WebPageTheme_PanelFill :
      ValueConverterBase<WebPageTheme_PanelFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // PANEL_BACK is the only background id in this file. The panel border ids go to the edge
         // and frame converters.
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.PANEL_BACK);
      }
   }

   /// <summary>
   /// Returns the work-label edge colour as a solid brush, matching the pattern of the control and
   /// panel edge converters.
   /// </summary>
   public class WebPageTheme_WorkLabelBorder :
      ValueConverterBase<WebPageTheme_WorkLabelBorder>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.WORK_LABEL_BORDER_EDGE);
      }
   }

   public class WebPageTheme_WorkLabelFrameFill :
      ValueConverterBase<WebPageTheme_WorkLabelFrameFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         Color colBegin = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.WORK_LABEL_BORDER_FADE);

         Color colEnd = WebControlsUtil.GetThemeColor(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.WORK_LABEL_BORDER_BASE);

         // The fade colour forms the top stop and the base colour the bottom stop, as in the other
         // frame fills.
         return new LinearGradientBrush(colBegin, colEnd, 90.0);
      }
   }

   /// <summary>
   /// Returns PANEL_BORDER_BASE, the bottom stop of PanelFrameFill's gradient, as a solid brush, so
   /// this fill and the lower edge of that gradient share one theme entry.
   /// </summary>
   public class WebPageTheme_LevelSliderFill :
      ValueConverterBase<WebPageTheme_LevelSliderFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.PANEL_BORDER_BASE);
      }
   }

   public class WebPageTheme_SeparatorFill :
      ValueConverterBase<WebPageTheme_SeparatorFill>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Separators read their own SEPARATOR_BASE id instead of a panel or control colour, so
         // they can differ per theme on their own.
         return WebControlsUtil.GetThemeColorBrush(
            (WEB_THEME)value, WEB_ELEMENT_COLOR_ID.SEPARATOR_BASE);
      }
   }

   //
   // SIZE --------------------------------------------------------------------
   //

   public class WebPageControl_SizeToFontSize :
      ValueConverterBase<WebPageControl_SizeToFontSize>
   {
      /// <summary>
      /// Makes a two-way choice: 20.0 only when the value is WEB_ELEMENT_SIZE.LARGE, and 14.0 for
      /// every other size, including NORMAL.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // This starting value is also the result for every input that is not LARGE. For example,
         // NORMAL stays at 14.0.
         double ret = 14.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 20.0;
         }

         return ret;
      }
   }

   public class WebPageControl_TextSizeToFontSize :
      ValueConverterBase<WebPageControl_TextSizeToFontSize>
   {
      /// <summary>
      /// Maps the six named text sizes to font sizes: EXTRA_SMALL 12, SMALL 14, MEDIUM 20, LARGE
      /// 26, EXTRA_LARGE 36 and GRANDE 48.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The starting value equals the MEDIUM result, so it agrees with the default label below.
         double ret = 20.0;

         switch ((WEB_ELEMENT_TEXT_SIZE)value)
         {
         case WEB_ELEMENT_TEXT_SIZE.EXTRA_SMALL:
            ret = 12.0;
            break;

         case WEB_ELEMENT_TEXT_SIZE.SMALL:
            ret = 14.0;
            break;

         // The default label shares the MEDIUM case. An undefined enum value, such as one cast
         // from an out-of-range integer, therefore gives 20.0 instead of throwing.
         default:
         case WEB_ELEMENT_TEXT_SIZE.MEDIUM:
            ret = 20.0;
            break;

         case WEB_ELEMENT_TEXT_SIZE.LARGE:
            ret = 26.0;
            break;

         case WEB_ELEMENT_TEXT_SIZE.EXTRA_LARGE:
            ret = 36.0;
            break;

         case WEB_ELEMENT_TEXT_SIZE.GRANDE:
            ret = 48.0;
            break;
         }

         return ret;
      }
   }

   /// <summary>
   /// The toggle-switch radius converters return their normal value unless the size is LARGE. This
   /// one gives 12 or 20, and the next three give 9 or 17, 8 or 16, and 4 or 12.
   /// </summary>
   public class WebPageControl_SizeToToggleSwitchRadius :
      ValueConverterBase<WebPageControl_SizeToToggleSwitchRadius>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // For any size other than LARGE, the radius stays at 12.0.
         double ret = 12.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 20.0;
         }

         return ret;
      }
   }

   public class WebPageControl_SizeToToggleSwitchRadius2 :
      ValueConverterBase<WebPageControl_SizeToToggleSwitchRadius2>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // In this converter and the next two, LARGE adds exactly 8 to the normal radius, the same
         // gap as 12 to 20 in the first radius converter.
         double ret = 9.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 17.0;
         }

         return ret;
      }
   }

   public class WebPageControl_SizeToToggleSwitchRadius3 :
      ValueConverterBase<WebPageControl_SizeToToggleSwitchRadius3>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The normal value is 8.0. For LARGE it becomes 16.0.
         double ret = 8.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 16.0;
         }

         return ret;
      }
   }

   public class WebPageControl_SizeToToggleSwitchRadius4 :
      ValueConverterBase<WebPageControl_SizeToToggleSwitchRadius4>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // This is the smallest radius of the group: 4.0 normally and 12.0 for LARGE.
         double ret = 4.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 12.0;
         }

         return ret;
      }
   }

   public class WebPageControl_SizeToToggleSwitchFontSize :
      ValueConverterBase<WebPageControl_SizeToToggleSwitchFontSize>
   {
      /// <summary>
      /// Toggle-switch text is 9.0 normally and 14.0 for LARGE, smaller than the 14 or 20 returned
      /// by SizeToFontSize.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         double ret = 9.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 14.0;
         }

         return ret;
      }
   }

   //
   // LEVEL ----------------------------------------------------------------
   //

   public class WebPageControl_VertLevel_UpButtonHeight :
      MultiValueConverterBase<WebPageControl_VertLevel_UpButtonHeight>
   {
      /// <summary>
      /// Takes two inputs in order: value[0] is a bool that decides whether the row gets any
      /// height, and value[1] is a WEB_ELEMENT_SIZE. When the flag is true, the array needs at
      /// least two entries.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         // A zero-pixel GridLength is returned when the flag is false, and value[1] is not read at
         // all in that case.
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasHeight = (bool)value[0];

         if (hasHeight)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            // The single-value converters test for LARGE, but these test for NORMAL. Any size
            // other than NORMAL, not only LARGE, therefore picks the large dimension.
            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               // GridLength(double) gives an absolute pixel length, not a star or Auto size.
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Vertical_UpButton_Height);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Vertical_UpButton_Height);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevel_DownButtonHeight :
      MultiValueConverterBase<WebPageControl_VertLevel_DownButtonHeight>
   {
      /// <summary>
      /// Follows the same flag-and-size pattern as the up-button height, using the down-button
      /// height constants from WebControlsUtil.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasHeight = (bool)value[0];

         if (hasHeight)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Vertical_DownButton_Height);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Vertical_DownButton_Height);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevel_ValueHeight :
      MultiValueConverterBase<WebPageControl_VertLevel_ValueHeight>
   {
      /// <summary>
      /// Follows the same pattern for the value row: 0 when the flag is false, the normal height
      /// for NORMAL, and the large height for any other size.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasHeight = (bool)value[0];

         if (hasHeight)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Vertical_Value_Height);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Vertical_Value_Height);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevel_SliderHeight :
      MultiValueConverterBase<WebPageControl_VertLevel_SliderHeight>
   {
      /// <summary>
      /// Follows the same pattern for the slider row. A false flag collapses it to zero pixels.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasHeight = (bool)value[0];

         if (hasHeight)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Vertical_Slider_Height);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Vertical_Slider_Height);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevel_UpButtonWidth :
      MultiValueConverterBase<WebPageControl_HorzLevel_UpButtonWidth>
   {
      /// <summary>
      /// The horizontal converters return widths instead of heights but keep the same rule: false
      /// gives 0, NORMAL gives the normal width, and anything else gives the large width.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasWidth = (bool)value[0];

         if (hasWidth)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Horizontal_UpButton_Width);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Horizontal_UpButton_Width);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevel_DownButtonWidth :
      MultiValueConverterBase<WebPageControl_HorzLevel_DownButtonWidth>
   {
      /// <summary>
      /// This is the down-button width, and it also reads value[1] only when value[0] is true.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasWidth = (bool)value[0];

         if (hasWidth)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Horizontal_DownButton_Width);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Horizontal_DownButton_Width);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevel_ValueWidth :
      MultiValueConverterBase<WebPageControl_HorzLevel_ValueWidth>
   {
      /// <summary>
      /// This is the value column width, with the same NORMAL-versus-other test.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasWidth = (bool)value[0];

         if (hasWidth)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Horizontal_Value_Width);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Horizontal_Value_Width);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevel_SliderWidth :
      MultiValueConverterBase<WebPageControl_HorzLevel_SliderWidth>
   {
      /// <summary>
      /// This is the slider column width. As in the other level converters, a non-bool value[0]
      /// throws at its cast.
      /// </summary>
      public override object DoConvert(
         object[] value, Type targetType, object parameter, CultureInfo culture)
      {
         var ret = new System.Windows.GridLength(0.0);
            
         bool hasWidth = (bool)value[0];

         if (hasWidth)
         {
            var sizeID = (WEB_ELEMENT_SIZE)value[1];

            if (sizeID == WEB_ELEMENT_SIZE.NORMAL)
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.NormalLevelControl_Horizontal_Slider_Width);
            }
            else
            {
               ret = new System.Windows.GridLength(
                  WebControlsUtil.LargeLevelControl_Horizontal_Slider_Width);
            }
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevelValueMargin :
      ValueConverterBase<WebPageControl_HorzLevelValueMargin>
   {
      /// <summary>
      /// The input is a plain bool here, not a size id.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         bool drawWithSlider = (bool)value;

         // Thickness takes left, top, right and bottom in that order. True uses negative margins
         // to extend the element 5 units past both its left and right sides and moves it down by
         // 2. False gives no margin at all.
         return drawWithSlider ?
            new System.Windows.Thickness(-5.0, 2.0, -5.0, 0.0) :
            new System.Windows.Thickness(0.0, 0.0, 0.0, 0.0);
      }
   }

   public class WebPageControl_VertLevelSliderHandleOffset :
      ValueConverterBase<WebPageControl_VertLevelSliderHandleOffset>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The top inset is 16 normally and 24 for LARGE. The left and right insets stay at 2 in
         // both cases.
         var ret = new System.Windows.Thickness(2.0, 16.0, 2.0, 0.0);

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = new System.Windows.Thickness(2.0, 24.0, 2.0, 0.0);
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevelSliderHandleHeight :
      ValueConverterBase<WebPageControl_VertLevelSliderHandleHeight>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The handle height is 16.0 for any size other than LARGE, which gets 22.0.
         double ret = 16.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 22.0;
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevelSliderHandleOffset :
      ValueConverterBase<WebPageControl_HorzLevelSliderHandleOffset>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Only the left margin depends on size: 47 normally and 62 for LARGE. The other three
         // sides stay at 0.
         var ret = new System.Windows.Thickness(47.0, 0.0, 0.0, 0.0);

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = new System.Windows.Thickness(62.0, 0.0, 0.0, 0.0);
         }

         return ret;
      }
   }


   public class WebPageControl_HorzLevelSliderHandleWidth :
      ValueConverterBase<WebPageControl_HorzLevelSliderHandleWidth>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The horizontal handle width is 12.0 normally and 20.0 for LARGE.
         double ret = 12.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 20.0;
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevelSliderHandleRadius :
      ValueConverterBase<WebPageControl_VertLevelSliderHandleRadius>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The vertical handle radii pair up as 8 or 11 here and 4 or 7 in Radius2, so LARGE adds
         // 3 in both converters.
         double ret = 8.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 11.0;
         }

         return ret;
      }
   }

   public class WebPageControl_VertLevelSliderHandleRadius2 :
      ValueConverterBase<WebPageControl_VertLevelSliderHandleRadius2>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         double ret = 4.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 7.0;
         }

         return ret;
      }
   }

   /// <summary>
   /// The horizontal handle radii are 7 or 10 here and 3 or 6 in Radius2, again adding 3 for LARGE.
   /// </summary>
   public class WebPageControl_HorzLevelSliderHandleRadius :
      ValueConverterBase<WebPageControl_HorzLevelSliderHandleRadius>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         double ret = 7.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 10.0;
         }

         return ret;
      }
   }

   public class WebPageControl_HorzLevelSliderHandleRadius2 :
      ValueConverterBase<WebPageControl_HorzLevelSliderHandleRadius2>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         double ret = 3.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 6.0;
         }

         return ret;
      }
   }

   public class WebPageControl_LevelSliderSizeHW :
      ValueConverterBase<WebPageControl_LevelSliderSizeHW>
   {
      /// <summary>
      /// Returns 6.0 for every size except LARGE, which gets 10.0.
      /// </summary>
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         double ret = 6.0;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = 10.0;
         }

         return ret;
      }
   }

   public class WebPageControl_SelectorItemHeight :
      ValueConverterBase<WebPageControl_SelectorItemHeight>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Both item heights come from WebControlsUtil instead of being written here, so they are
         // changed in that class.
         double ret = WebControlsUtil.NormalSelectorControlItemHeight;

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = WebControlsUtil.LargeSelectorControlItemHeight;
         }

         return ret;
      }
   }

   public class WebPageControl_SizeToHorzSeparatorMargin :
      ValueConverterBase<WebPageControl_SizeToHorzSeparatorMargin>
   {
      public override object DoConvert(
         object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The margin is 3, 3, 2, 2 as left, top, right and bottom. LARGE keeps left 3 and right 2
         // but lowers top to 1 and bottom to 0.
         var ret = new System.Windows.Thickness(3.0, 3.0, 2.0, 2.0);

         if ((WEB_ELEMENT_SIZE)value == WEB_ELEMENT_SIZE.LARGE)
         {
            ret = new System.Windows.Thickness(3.0, 1.0, 2.0, 0.0);
         }

         return ret;
      }
   }

} // Elsalix.Rooster.View.Converters
