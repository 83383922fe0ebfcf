/*
 * Turns web element settings from the view model into WPF values for XAML bindings. Element size
 * becomes margins, border widths and padding, and text alignment enums become WPF alignments.
 * Flags become font weight, style, underline and image stretch, enabled state becomes opacity, and
 * selection state becomes a brush. Each class overrides DoConvert of ValueConverterBase or
 * MultiValueConverterBase and has no fields. Most start from a default and replace it only for the
 * case they test, so any other input keeps the default. Two converters also override DoConvertBack
 * to map a checked state to the enum option given as ConverterParameter.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.Utilities;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// convert the element size WEB_ELEMENT_SIZE to a vertical separator margin
    /// </summary>
    public class WebPageControl_SizeToVertSeparatorMargin : ValueConverterBase<WebPageControl_SizeToVertSeparatorMargin>
    {
        /// <summary>
        /// Gives LARGE elements a narrower separator margin, and every other size the default.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Thickness takes left, top, right, bottom, so the default is 3 left, 3 top, 2 right,
            // 2 bottom.
            Thickness margin = new Thickness(3d, 3d, 2d, 2d);

            // Value must be a boxed WEB_ELEMENT_SIZE; null or an unrelated type makes this
            // unboxing cast throw.
            WEB_ELEMENT_SIZE webELementSize = (WEB_ELEMENT_SIZE)value;

            // For LARGE, left drops from 3 to 1 and right from 2 to 0, while top and bottom stay
            // the same.
            if (webELementSize == WEB_ELEMENT_SIZE.LARGE)
            {
                margin = new Thickness(1d, 3d, 0.0d, 2d);
            }

            return margin;
        }
    }

    /// <summary>
    /// convert the label horizontal alignment property
    /// </summary>
    public class WebPageControl_WorkLabelHorzAlignment : ValueConverterBase<WebPageControl_WorkLabelHorzAlignment>
    {
        /// <summary>
        /// Maps the element's horizontal text alignment to the label's HorizontalAlignment within
        /// its parent.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            HorizontalAlignment toReturn = HorizontalAlignment.Center;

            WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT tha = (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)value;

            // There is no default branch, so an enum value other than LEFT, CENTER or RIGHT keeps
            // Center.
            switch (tha)
            {
                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.LEFT:
                    toReturn = HorizontalAlignment.Left;
                    break;

                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.CENTER:
                    toReturn = HorizontalAlignment.Center;
                    break;

                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.RIGHT:
                    toReturn = HorizontalAlignment.Right;
                    break;
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert the label text horizontal alignment property
    /// </summary>
    public class WebPageControl_WorkLabelTextHorzAlignment : ValueConverterBase<WebPageControl_WorkLabelTextHorzAlignment>
    {
        /// <summary>
        /// Same mapping as the previous converter, but to TextAlignment, which aligns the text
        /// inside the label instead of placing the label.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TextAlignment toReturn = TextAlignment.Center;

            WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT tha = (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)value;

            switch (tha)
            {
                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.LEFT:
                    toReturn = TextAlignment.Left;
                    break;

                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.CENTER:
                    toReturn = TextAlignment.Center;
                    break;

                case WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT.RIGHT:
                    toReturn = TextAlignment.Right;
                    break;
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert the label vertical alignment property
    /// </summary>
    public class WebPageControl_WorkLabelVertAlignment : ValueConverterBase<WebPageControl_WorkLabelVertAlignment>
    {
        /// <summary>
        /// MIDDLE maps to VerticalAlignment.Center, and any value without a case stays Center.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            VerticalAlignment toReturn = VerticalAlignment.Center;

            WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT tva = (WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT)value;

            switch (tva)
            {
                case WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.TOP:
                    toReturn = VerticalAlignment.Top;
                    break;

                case WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.MIDDLE:
                    toReturn = VerticalAlignment.Center;
                    break;

                case WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT.BOTTOM:
                    toReturn = VerticalAlignment.Bottom;
                    break;
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert a bool to a bold font weight
    /// </summary>
    public class WebPageControl_WorkLabelBoolToBold : ValueConverterBase<WebPageControl_WorkLabelBoolToBold>
    {
        /// <summary>
        /// A null value makes the bool unboxing throw, as it does in the italic and underline
        /// converters below.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isOn = (bool)value;

            return isOn ? FontWeights.Bold : FontWeights.Normal;
        }
    }

    /// <summary>
    /// convert a bool to a italic font style
    /// </summary>
    public class WebPageControl_WorkLabelBoolToItalic : ValueConverterBase<WebPageControl_WorkLabelBoolToItalic>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isOn = (bool)value;

            return isOn ? FontStyles.Italic : FontStyles.Normal;
        }
    }

    /// <summary>
    /// convert a bool to a text decoration (underline or none)
    /// </summary>
    public class WebPageControl_WorkLabelBoolToUnderlined : ValueConverterBase<WebPageControl_WorkLabelBoolToUnderlined>
    {
        /// <summary>
        /// Returns TextDecorations.Underline when the flag is set.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isOn = (bool)value;

            // When the flag is off it returns null instead of an empty collection, which leaves
            // the text without decoration.
            if (!isOn)
            {
                return null;
            }

            return TextDecorations.Underline;
        }
    }

    /// <summary>
    /// convert the label text border width selection property
    /// </summary>
    public class WebPageControl_WorkLabelBorderWidth : ValueConverterBase<WebPageControl_WorkLabelBorderWidth>
    {
        /// <summary>
        /// Border width is 3 for every size except LARGE, which doubles it to 6.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double toReturn = 3d;

            WEB_ELEMENT_SIZE tha = (WEB_ELEMENT_SIZE)value;

            if (tha == WEB_ELEMENT_SIZE.LARGE)
            {
                toReturn = 6d;
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert the label size to the background offset
    /// </summary>
    public class WebPageControl_WorkLabelBackgroundOffset : ValueConverterBase<WebPageControl_WorkLabelBackgroundOffset>
    {
        /// <summary>
        /// Uniform inset of 3 on all sides, or 6 for LARGE, matching the border width chosen by the
        /// previous converter.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Thickness toReturn = new Thickness(3d,
                                               3d,
                                               3d,
                                               3d);

            WEB_ELEMENT_SIZE tha = (WEB_ELEMENT_SIZE)value;

            if (tha == WEB_ELEMENT_SIZE.LARGE)
            {
                toReturn = new Thickness(6d,
                                               6d,
                                               6d,
                                               6d);
            }

            return toReturn;
        }
    }


    /// <summary>
    /// Checked is true only when the bound alignment equals the option passed as
    /// ConverterParameter. For example, a bound RIGHT and a parameter of LEFT gives false.
    /// </summary>
    public class WebControlsHorzAlignment_IsChecked : ValueConverterBase<WebControlsHorzAlignment_IsChecked>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT ths = (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)value;
            // The parameter must be the enum value itself; a plain string parameter would make
            // this cast throw.
            WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT cvs = (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)parameter;

            return (ths == cvs);
        }

        /// <summary>
        /// Returns the parameter whatever the check state is, so the source becomes the option this
        /// binding stands for.
        /// </summary>
        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (WEB_ELEMENT_TEXT_HORIZONTAL_ALIGNMENT)parameter;
        }
    }

    /// <summary>
    /// Vertical counterpart of the horizontal check converter, with the same parameter and
    /// write-back rules.
    /// </summary>
    public class WebControlsVertAlignment_IsChecked : ValueConverterBase<WebControlsVertAlignment_IsChecked>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT tvs = (WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT)value;
            WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT cvs = (WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT)parameter;

            return (tvs == cvs);
        }

        public override object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (WEB_ELEMENT_TEXT_VERTICAL_ALIGNMENT)parameter;
        }
    }

    /// <summary>
    /// convert the web control's IsEnabled to an Opacity value
    /// </summary>
    public class WebControlEnabledToOpacity1 : ValueConverterBase<WebControlEnabledToOpacity1>
    {
        /// <summary>
        /// An enabled control stays at opacity 1; a disabled one fades to 0.25.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double toReturn = 1d;

            // When IsValueValid is false, value is not cast and the result stays at full opacity.
            if (IsValueValid)
            {
                bool isEnabled = (bool)value;

                if (!isEnabled)
                {
                    toReturn = 0.25d;
                }
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert the web control's IsEnabled to an Opacity value
    /// </summary>
    public class WebControlEnabledToOpacity2 : ValueConverterBase<WebControlEnabledToOpacity2>
    {
        /// <summary>
        /// Same as the previous converter, but a disabled control drops only to 0.75.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double toReturn = 1d;

            if (IsValueValid)
            {
                bool isEnabled = (bool)value;

                if (!isEnabled)
                {
                    toReturn = 0.75d;
                }
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert the web control's UiSelectionState to a brush
    /// </summary>
    public class WebControlSelectionToBrush : ValueConverterBase<WebControlSelectionToBrush>
    {
        /// <summary>
        /// Highlights a selected control or a parent of the selected one; every other state gets
        /// the transparent brush.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The default is whatever RH.Get returns for the transparent key, cast to Brush.
            Brush toReturn = (Brush)RH.Get("RFUI.Brush.Transparent");

            if (IsValueValid)
            {
                UI_SELECTION_STATE selState = (UI_SELECTION_STATE)value;
                // PARENT_OF_SELECTED counts as selected, so a container is shaded while one of its
                // children is selected.
                bool isSelected = (selState == UI_SELECTION_STATE.SELECTED || selState == UI_SELECTION_STATE.PARENT_OF_SELECTED);

                if (isSelected)
                {
                    toReturn = (Brush)RH.Get("RFUI.Brush.Selection_TransShaded");
                }
            }

            return toReturn;
        }

    }

    /// <summary>
    /// convert the label background fill, isVisible and the brush used to fill it
    /// </summary>
    public class WebControl_WorkspaceLabelBackgroundBrush : MultiValueConverterBase<WebControl_WorkspaceLabelBackgroundBrush>
    {
        /// <summary>
        /// Multi-binding that picks between two bound brushes according to a bound flag.
        /// </summary>
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            Brush toReturn = (Brush)RH.Get("RFUI.Brush.Transparent");

            // The binding must supply at least three values: the flag at 0 and brushes at 1 and 2.
            // Fewer values throw on indexing.
            bool isVisible = (bool)value[0];

            if (isVisible)
            {
                toReturn = (Brush)value[1]; // background brush
            }
            else
            {
                // When the flag is false, the brush at index 2 is used.
                toReturn = (Brush)value[2]; // any other brush
            }

            return toReturn;
        }
    }

    /// <summary>
    /// convert a bool to stretch property for image stretching
    /// </summary>
    public class MaintainAspectRatioToStretch : ValueConverterBase<MaintainAspectRatioToStretch>
    {
        /// <summary>
        /// Uses Uniform to keep the aspect ratio when the flag is true; otherwise the image fills
        /// the area.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // default to fill
            System.Windows.Media.Stretch toReturn = Stretch.Fill;

            // If IsValueValid is false, the result stays Fill.
            if (IsValueValid)
            {
                bool maintainAspect = (bool)value;

                // maintain aspect ratio
                if (maintainAspect)
                {
                    toReturn = Stretch.Uniform;
                }
            }

            return toReturn;
        }
    }
}
