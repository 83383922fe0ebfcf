/*
 * Maps a device control mode, plus a control type for one of the modes, to the kind of display
 * item to draw, either a button or a fader. Bound value 0 is the mode. Value 1 is read only when
 * the mode is Mixing_TwinFader.
 */
using System;

using System.Windows;
using System.Windows.Data;

using GalaSoft.MvvmLight;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// This converter converts the device control mode and control type to a display item type
    /// </summary>
    [ValueConversion(typeof(DEVICE_CONTROL_MODE), typeof(DISPLAY_ITEM_TYPE))]
    public class DisplayLabel_Type : MultiValueConverterBase<DisplayLabel_Type>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts at the enum's zero value. That value is returned when AreValuesValid is false
            // or when the mode matches none of the cases below.
            DISPLAY_ITEM_TYPE retVal = 0;
            // The base class AreValuesValid check guards both casts below. When it fails, no
            // element of the array is touched.
            if(AreValuesValid)
            {
                // AVL and VolumeTone_TwinFader both give a button. VolumeTone and
                // Mixing_BalanceFader both give a fader.
                switch ((DEVICE_CONTROL_MODE)value[0])
                {
                    case DEVICE_CONTROL_MODE.AVL:        
                        retVal = DISPLAY_ITEM_TYPE.Button;
                        break;
                    case DEVICE_CONTROL_MODE.VolumeTone:
                        retVal = DISPLAY_ITEM_TYPE.Fader;
                        break;
                    case DEVICE_CONTROL_MODE.VolumeTone_TwinFader:
                        retVal = DISPLAY_ITEM_TYPE.Button;
                        break;
                    case DEVICE_CONTROL_MODE.Mixing_TwinFader:
                        {
                            // Only this mode looks at the control type. BUTTON gives a button, and
                            // every other control type gives a fader.
                            retVal = ((CONTROL_TYPE)value[1] == CONTROL_TYPE.BUTTON) ? DISPLAY_ITEM_TYPE.Button : DISPLAY_ITEM_TYPE.Fader;
                        }
                        break;
                    case DEVICE_CONTROL_MODE.Mixing_BalanceFader:
                        retVal = DISPLAY_ITEM_TYPE.Fader;
                        break;
                }
            }

            return retVal;
        }
    }
}
