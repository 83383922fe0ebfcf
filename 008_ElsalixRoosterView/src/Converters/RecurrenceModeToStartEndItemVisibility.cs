/*
 * Decides whether one start/end item is shown, given the recurrence mode in value[0], the control
 * mode in value[1] and, as the converter parameter, the EVENT_STARTEND_ITEM being asked about. The
 * COMMON items depend only on the recurrence mode. The ABIT items are also hidden whenever the
 * control mode is EXTERNAL_CONTROL. Anything not matched, including an item without a case, stays
 * Collapsed.
 */
using System;
using System.Globalization;

using System.Windows;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.View.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class RecurrenceModeToStartEndItemVisibility : BridaNix.Converters.MultiValueConverterBase<RecurrenceModeToStartEndItemVisibility>
    {
        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility retValue = Visibility.Collapsed;

            EVENT_RECURRENCE_TOP recurrenceMode = (EVENT_RECURRENCE_TOP)value[0];
            EVENT_CONTROLMODE controlMode = (EVENT_CONTROLMODE)value[1];

            // The parameter must be an EVENT_STARTEND_ITEM. A null parameter throws when it is
            // unboxed here.
            switch ((EVENT_STARTEND_ITEM)parameter)
            {
                default:
                    break;

                case EVENT_STARTEND_ITEM.COMMON_STARTTIME:
                    if (recurrenceMode == EVENT_RECURRENCE_TOP.ONETIME)
                        retValue = Visibility.Visible;
                    break;

                case EVENT_STARTEND_ITEM.COMMON_ENDTIME:
                    if (recurrenceMode == EVENT_RECURRENCE_TOP.WEEKLY)
                        retValue = Visibility.Visible;
                    break;

                // Among the common items, ONETIME shows the start time, WEEKLY shows the end time,
                // and both AMNS and PMNS show the duration.
                case EVENT_STARTEND_ITEM.COMMON_DURATION:
                    if (recurrenceMode == EVENT_RECURRENCE_TOP.AMNS || recurrenceMode == EVENT_RECURRENCE_TOP.PMNS)
                        retValue = Visibility.Visible;
                    break;

                case EVENT_STARTEND_ITEM.STARTABIT_COMMON:
                    if (controlMode != EVENT_CONTROLMODE.EXTERNAL_CONTROL)
                    {
                        if (recurrenceMode == EVENT_RECURRENCE_TOP.ONETIME || recurrenceMode == EVENT_RECURRENCE_TOP.WEEKLY || recurrenceMode == EVENT_RECURRENCE_TOP.EXTERNAL_CONTROL)
                            retValue = Visibility.Visible;
                    }
                    break;

                case EVENT_STARTEND_ITEM.ENDABIT_COMMON:
                    if (controlMode != EVENT_CONTROLMODE.EXTERNAL_CONTROL)
                    {
                        if (recurrenceMode == EVENT_RECURRENCE_TOP.PMNS || recurrenceMode == EVENT_RECURRENCE_TOP.EXTERNAL_CONTROL)
                            retValue = Visibility.Visible;
                    }
                    break;

                // This item and STARTENDABIT_AMNS split the modes between them. Among ONETIME,
                // WEEKLY, PMNS, EXTERNAL_CONTROL and AMNS, exactly one of the two is visible: PMNS
                // shows this one, while AMNS shows the other. Both are hidden when the control
                // mode is EXTERNAL_CONTROL.
                case EVENT_STARTEND_ITEM.STARTENDABIT_NOT_AMNS:
                    if (controlMode != EVENT_CONTROLMODE.EXTERNAL_CONTROL)
                    {
                        if (recurrenceMode == EVENT_RECURRENCE_TOP.ONETIME || recurrenceMode == EVENT_RECURRENCE_TOP.WEEKLY || recurrenceMode == EVENT_RECURRENCE_TOP.PMNS || recurrenceMode == EVENT_RECURRENCE_TOP.EXTERNAL_CONTROL)
                            retValue = Visibility.Visible;
                    }
                    break;

                case EVENT_STARTEND_ITEM.STARTENDABIT_AMNS:
                    if (controlMode != EVENT_CONTROLMODE.EXTERNAL_CONTROL)
                    {
                        if (recurrenceMode == EVENT_RECURRENCE_TOP.AMNS)
                            retValue = Visibility.Visible;
                    }
                    break;
            }

            return retValue;
        }
    }
}
