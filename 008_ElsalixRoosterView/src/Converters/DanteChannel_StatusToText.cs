/*
 * Produces the short status label for a Dante channel from a connection flag, the block type and a
 * channel status, passing a fixed key for each label to SH.Get. For a disconnected channel, an
 * Offline key is chosen by direction and value[2] is never read. For a connected channel, the
 * status is mapped to a key. The RX statuses fall into the same five groups that
 * DanteChannel_StatusToLEDType uses for its colours (off, subscribed, in progress, warning,
 * error), so a change to the grouping in one converter should be matched in the other. Block types
 * other than DANTE_INPUT and DANTE_OUTPUT yield an empty string.
 */
using System;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Converters
{
    public class DanteChannel_StatusToText : BridaNix.Converters.MultiValueConverterBase<DanteChannel_StatusToText>
    {
        public DanteChannel_StatusToText() : base() { }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // The empty string is returned when no branch assigns. This includes a connected
            // output whose TX status is none of the three cased members, because that switch has
            // no default.
            string statusDesc = string.Empty;

            bool isConnected = (bool)value[0];
            // value[1] is unboxed before the connection check, so it must hold a BLOCK_TYPE value
            // even when the channel is offline; otherwise the cast throws.
            BLOCK_TYPE blockType = (BLOCK_TYPE)value[1];

            if (!isConnected)   // Offline
            {
                if (blockType == BLOCK_TYPE.DANTE_INPUT)
                {
                    statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.Offline");
                }
                else if (blockType == BLOCK_TYPE.DANTE_OUTPUT)
                {
                    statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.Offline");
                }
            }
            else
            {
                if (blockType == BLOCK_TYPE.DANTE_INPUT)
                {
                    switch ((DANTE_RX_CHANNEL_STATUS)value[2])
                    {
                        // NONE and IDLE share the Off label, the same pair that the LED converter
                        // shows as LED_OFF.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NONE:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IDLE:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.Off");
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_SUBSCRIBE_SELF:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_DYNAMIC:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_STATIC:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_MANUAL:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.Subscribed");
                            break;
                        // RESOLVED and IN_PROGRESS share one label here, just as they share
                        // LED_BLINK_GREEN.
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RESOLVED:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IN_PROGRESS:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.InProgress");
                            break;
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_UNRESOLVED:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.Warning");
                            break;
                        default:    // DANTE_RXSTATUS_RESOLVE_FAIL, DANTE_RXSTATUS_NO_CONNECTION, DANTE_RXSTATUS_CHANNEL_FORMAT, DANTE_RXSTATUS_BUNDLE_FORMAT, DANTE_RXSTATUS_NO_RX, DANTE_RXSTATUS_RX_FAIL, DANTE_RXSTATUS_NO_TX, DANTE_RXSTATUS_TX_FAIL, DANTE_RXSTATUS_QOS_FAIL_RX, DANTE_RXSTATUS_QOS_FAIL_TX, DANTE_RXSTATUS_TX_REJECTED_ADDR, DANTE_RXSTATUS_INVALID_MSG, DANTE_RXSTATUS_CHANNEL_LATENCY, DANTE_RXSTATUS_CLOCK_DOMAIN, DANTE_RXSTATUS_UNSUPPORTED, DANTE_RXSTATUS_RX_LINK_DOWN, DANTE_RXSTATUS_TX_LINK_DOWN, DANTE_RXSTATUS_DYNAMIC_PROTOCOL, DANTE_RXSTATUS_INVALID_CHANNEL, DANTE_RXSTATUS_TX_SCHEDULER_FAILURE, DANTE_RXSTATUS_TEMPLATE_MISMATCH_DEVICE, DANTE_RXSTATUS_TEMPLATE_MISMATCH_FORMAT, DANTE_RXSTATUS_TEMPLATE_MISSING_CHANNEL, DANTE_RXSTATUS_TEMPLATE_MISMATCH_CONFIG, DANTE_RXSTATUS_TEMPLATE_FULL, DANTE_RXSTATUS_SYSTEM_FAIL
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.RxChannelStatus.Error");
                            break;
                    }
                }
                else if (blockType == BLOCK_TYPE.DANTE_OUTPUT)
                {
                    switch ((DANTE_TX_CHANNEL_STATUS)value[2])
                    {
                        // A connected output with Unknown status gets the same Offline key as a
                        // disconnected output, so the text alone cannot tell the two apart. The
                        // tooltip converter uses a separate Unknown key for this case.
                        case DANTE_TX_CHANNEL_STATUS.Unknown:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.Offline");
                            break;
                        case DANTE_TX_CHANNEL_STATUS.Unused:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.Off");
                            break;
                        case DANTE_TX_CHANNEL_STATUS.Enabled:
                            statusDesc = ElsalixFrame.Utilities.SH.Get("String.ProcPropWin.HWProc.Dante.TxChannelStatus.Active");
                            break;
                    }
                }
            }

            return statusDesc;
        }
    }
}
