/*
 * Picks an LED state for a Dante channel from three bound values: a connection flag, the block
 * type and a channel status. A disconnected channel keeps the initial LED_RED, and so does a
 * connected block that is neither DANTE_INPUT nor DANTE_OUTPUT. Inputs read value[2] as an RX
 * status and outputs read it as a TX status, so the status binding must carry the enum that
 * matches the block type.
 */
using System;
using System.Globalization;

using Elsalix.Rooster.ViewModel.Enums;

using Elsalix.BridaNix.Controls;

namespace Elsalix.Rooster.View.Converters
{
    public class DanteChannel_StatusToLEDType : BridaNix.Converters.MultiValueConverterBase<DanteChannel_StatusToLEDType>
    {
        public DanteChannel_StatusToLEDType() : base() { }

        public override object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // LED_RED is the result on every path that assigns nothing else.
            LEDType lts = LEDType.LED_RED;

            if ((bool)value[0])     // IsConnected
            {
                BLOCK_TYPE blockType = (BLOCK_TYPE)value[1];
                if (blockType == BLOCK_TYPE.DANTE_INPUT)
                {
                    switch ((DANTE_RX_CHANNEL_STATUS)value[2])
                    {
                        // Any RX status without a case below shows LED_ERROR, including
                        // RESOLVE_FAIL and the other failure codes. A member added to
                        // DANTE_RX_CHANNEL_STATUS also lands here until it is given a case.
                        default:
                            lts = LEDType.LED_ERROR;
                            break;

                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_NONE:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IDLE:
                            lts = LEDType.LED_OFF;
                            break;

                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_SUBSCRIBE_SELF:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_DYNAMIC:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_STATIC:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_MANUAL:
                            lts = LEDType.LED_GREEN;
                            break;

                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_UNRESOLVED:
                            lts = LEDType.LED_YELLOW;
                            break;

                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_RESOLVED:
                        case DANTE_RX_CHANNEL_STATUS.DANTE_RXSTATUS_IN_PROGRESS:
                            lts = LEDType.LED_BLINK_GREEN;
                            break;
                    }
                }
                else if (blockType == BLOCK_TYPE.DANTE_OUTPUT)
                {
                    // Only Enabled lights the LED. Unknown, Unused and any other value show red,
                    // which is the same as a disconnected channel.
                    switch ((DANTE_TX_CHANNEL_STATUS)value[2])
                    {
                        case DANTE_TX_CHANNEL_STATUS.Enabled:
                            lts = LEDType.LED_ON;
                            break;

                        case DANTE_TX_CHANNEL_STATUS.Unknown:
                        case DANTE_TX_CHANNEL_STATUS.Unused:
                        default:
                            lts = LEDType.LED_RED;
                            break;
                    }
                }
            }

            return lts;
        }
    }
}
