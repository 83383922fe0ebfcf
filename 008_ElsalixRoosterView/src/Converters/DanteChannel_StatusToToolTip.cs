/*
 * Builds the tooltip text for a Dante channel from three bound values (connection flag, block type
 * and channel status) plus an optional string converter parameter. Each key is a fixed prefix,
 * then a status name, then a postfix taken from the parameter. Every status therefore has its own
 * tooltip entry, unlike the grouped entries of the short text and LED converters. A disconnected
 * channel gets an Offline tooltip whatever its status. A connected input or output switches on the
 * status, cast to the RX or TX enum. Any other block type, or a status with no case, yields an
 * empty string.
 */
using System;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class DanteChannel_StatusToToolTip : BridaNix.Converters.MultiValueConverterBase<DanteChannel_StatusToToolTip>
    {
        public DanteChannel_StatusToToolTip() : base() { }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // This check runs before any of value[0..2] is unboxed. When the base reports the
            // values as not valid, no cast is attempted and the tooltip is simply empty.
            if (!AreValuesValid)
                return string.Empty;

            // Stays empty for block types other than DANTE_INPUT and DANTE_OUTPUT, and for
            // statuses that match no case, since neither switch below has a default.
            string statusDesc = string.Empty;

            bool isConnected = (bool)value[0];
            BLOCK_TYPE blockType = (BLOCK_TYPE)value[1];
            // The parameter selects a variant of every key. A null parameter leaves the keys as
            // they are, while a parameter of "Short" turns "...ToolTip.Offline" into
            // "...ToolTip.Offline_Short". An empty-string parameter still appends a lone "_". A
            // non-string parameter throws InvalidCastException at this cast.
            string postfix = parameter != null ? "_" + (string)parameter : string.Empty;

            // While offline, value[2] is not read, so its type does not matter on this path.
            if (!isConnected)   // Offline
            {
                // The offline key differs only by its Rx or Tx segment, and the same postfix is
                // appended to both.
                if (blockType == BLOCK_TYPE.DANTE_INPUT)
                {
                    statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.Offline" + postfix);
                }
                else if (blockType == BLOCK_TYPE.DANTE_OUTPUT)
                {
                    statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.ToolTip.Offline" + postfix);
                }
            }
            else
            {
                if (blockType == BLOCK_TYPE.DANTE_INPUT)
                {
                    // Each RX status has its own key, built from the enum member's name. Adding a
                    // member to DANTE_RX_CHANNEL_STATUS therefore needs both a new case here and a
                    // matching string entry. Without a case, the new status falls through to the
                    // empty string rather than to a generic error text.
                    switch ((DANTE_RX_CHANNEL_STATUS)value[2])
                    {
                        // NONE and IDLE share the Off label in the text converter, but here they
                        // get separate keys, so the tooltip can tell them apart.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NONE:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_NONE" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_UNRESOLVED:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_UNRESOLVED" + postfix);
                            break;
                        // RESOLVED and, further down, IN_PROGRESS are merged into InProgress by
                        // the text converter but are kept distinct here.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RESOLVED:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_RESOLVED" + postfix);
                            break;
                        // RESOLVE_FAIL is one of the statuses that the text converter reports as
                        // Error and the LED converter as LED_ERROR. Here it gets its own message.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RESOLVE_FAIL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_RESOLVE_FAIL" + postfix);
                            break;
                        // SUBSCRIBE_SELF, DYNAMIC, STATIC and MANUAL all read as Subscribed and
                        // light green elsewhere. This case and the three that follow later give
                        // each one a separate tooltip.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_SUBSCRIBE_SELF:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_SUBSCRIBE_SELF" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IDLE:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_IDLE" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IN_PROGRESS:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_IN_PROGRESS" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_DYNAMIC:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_DYNAMIC" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_STATIC:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_STATIC" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_MANUAL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_MANUAL" + postfix);
                            break;
                        // NO_CONNECTION through SYSTEM_FAIL are the remaining statuses that the
                        // other two converters send to their error branch. Each keeps a distinct
                        // key here, so the tooltip can name the exact failure.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NO_CONNECTION:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_NO_CONNECTION" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_CHANNEL_FORMAT:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_CHANNEL_FORMAT" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_BUNDLE_FORMAT:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_BUNDLE_FORMAT" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NO_RX:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_NO_RX" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RX_FAIL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_RX_FAIL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NO_TX:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_NO_TX" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TX_FAIL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TX_FAIL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_QOS_FAIL_RX:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_QOS_FAIL_RX" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_QOS_FAIL_TX:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_QOS_FAIL_TX" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TX_REJECTED_ADDR:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TX_REJECTED_ADDR" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_INVALID_MSG:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_INVALID_MSG" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_CHANNEL_LATENCY:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_CHANNEL_LATENCY" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_CLOCK_DOMAIN:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_CLOCK_DOMAIN" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_UNSUPPORTED:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_UNSUPPORTED" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RX_LINK_DOWN:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_RX_LINK_DOWN" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TX_LINK_DOWN:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TX_LINK_DOWN" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_DYNAMIC_PROTOCOL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_DYNAMIC_PROTOCOL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_INVALID_CHANNEL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_INVALID_CHANNEL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TX_SCHEDULER_FAILURE:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TX_SCHEDULER_FAILURE" + postfix);
                            break;
                        // The four TEMPLATE_ cases and TEMPLATE_FULL follow the same pattern: the
                        // key segment is exactly the enum member's name.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TEMPLATE_MISMATCH_DEVICE:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TEMPLATE_MISMATCH_DEVICE" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TEMPLATE_MISMATCH_FORMAT:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TEMPLATE_MISMATCH_FORMAT" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TEMPLATE_MISSING_CHANNEL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TEMPLATE_MISSING_CHANNEL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TEMPLATE_MISMATCH_CONFIG:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TEMPLATE_MISMATCH_CONFIG" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_TEMPLATE_FULL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_TEMPLATE_FULL" + postfix);
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_SYSTEM_FAIL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.ToolTip.DANTE_RXSTATUS_SYSTEM_FAIL" + postfix);
                            break;
                    }
                }
                else if (blockType == BLOCK_TYPE.DANTE_OUTPUT)
                {
                    // Only the three TX members are cased. Any other TX value leaves the result
                    // empty.
                    switch ((DANTE_TX_CHANNEL_STATUS)value[2])
                    {
                        // Unknown has a dedicated key here, whereas the short text converter shows
                        // the Offline label for it.
                        case DANTE_TX_CHANNEL_STATUS.Unknown:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.ToolTip.Unknown" + postfix);
                            break;
                        case DANTE_TX_CHANNEL_STATUS.Unused:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.ToolTip.Unused" + postfix);
                            break;
                        case DANTE_TX_CHANNEL_STATUS.Enabled:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.ToolTip.Enabled" + postfix);
                            break;
                    }
                }
            }

            // The result is either the empty string or the result of SH.Get for the composed key.
            return statusDesc;
        }
    }
}
